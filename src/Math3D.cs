/*
 * Static 3D geometry helpers: dropping a perpendicular from a point onto a plane or onto a line or
 * segment, intersecting a line with a plane, and turning an (x, y) vector into a polar angle. Each
 * method works only on its arguments; none of them reads or writes the two static int fields.
 */
using UnityEngine;

public static class Math3D
{
	public static int intValue;

	// 累计数（如发出的气泡数）
	public static int intVar1;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static Vector3 GetFootOfPlane3D(Vector3 point, Vector3 vp, Vector3 pp)
	{
		// The plane passes through pp with normal vp, written as Ax+By+Cz+D=0, and vp must be
		// nonzero. t is the point's plane value divided by the squared normal length, so
		// subtracting t*vp lands on the plane. For example, point (0,5,0), vp (0,1,0) and pp at
		// the origin give D=0, t=5 and a result of (0,0,0).
		float A, B, C, D, t;
		A = vp.x;
		B = vp.y;
		C = vp.z;
		D = -A * pp.x - B * pp.y - C * pp.z;
		t = (A * point.x + B * point.y + C * point.z + D) / (A * A + B * B + C * C);
		return new Vector3(point.x - A * t, point.y - B * t, point.z - C * t);
	}

	//---------
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static Vector3 CrossPointOfLineAndPlane(Vector3 m, Vector3 vl, Vector3 n, Vector3 vp)
	{
		float A, B, temp;
		Vector3 cross;
		// temp is the dot product of the plane normal and the line direction. A value near zero
		// means the line runs parallel to the plane, and the result is then the far point (1e20,
		// 1e20, 1e20) instead of a real crossing.
		temp = vp.x * vl.x + vp.y * vl.y + vp.z * vl.z;
		if (Mathf.Abs(temp) < 0.0000000001f)
		{
			cross = new Vector3(100000000000000000000.0f, 100000000000000000000.0f, 100000000000000000000.0f);
			return cross;
		}
		else
		{
			// B is the dot product of (n - m) and vp, so A = B/temp is the line parameter that
			// puts m + vl*A on the plane. For example, m at the origin, vl (0,0,1), n (0,0,3) and
			// vp (0,0,1) give (0,0,3).
			B = (n.x - m.x) * vp.x + (n.y - m.y) * vp.y + (n.z - m.z) * vp.z;
			A = B / temp;
			cross.x = m.x + vl.x * A;
			cross.y = m.y + vl.y * A;
			cross.z = m.z + vl.z * A;
			return cross;
		}
	}

	//---------此函数返回ab上的点c1，使得cc1距离最短
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static Vector3 GetFootOfLine3D(Vector3 point, Vector3 begin, Vector3 end, bool IsIn)
	{
		Vector3 pFootOfPerpendicular;
		float fDis, fx_dt, fy_dt, fz_dt, fPTbDis, fPTeDis, fLineDis;
		float fx_det = begin.x - end.x;
		float fy_det = begin.y - end.y;
		float fz_det = begin.z - end.z;

		//线段起点终点重合
		if (Mathf.Abs(fx_det) < 0.000001f && Mathf.Abs(fy_det) < 0.000001f && Mathf.Abs(fz_det) < 0.000001f)
		{
			pFootOfPerpendicular = begin;
			return pFootOfPerpendicular;
		}

		// The step is measured along (begin - end), not (end - begin). For example, begin (0,0,0),
		// end (2,0,0) and point (1,1,0) give fDis = -2/4 = -0.5, and the foot is begin +
		// (-0.5)(-2,0,0) = (1,0,0).
		fDis = (point.x - begin.x) * (begin.x - end.x) +
			   (point.y - begin.y) * (begin.y - end.y) +
			   (point.z - begin.z) * (begin.z - end.z);

		fDis /= (fx_det * fx_det + fy_det * fy_det + fz_det * fz_det);
		fx_dt = fDis * fx_det;
		fy_dt = fDis * fy_det;
		fz_dt = fDis * fz_det;
		pFootOfPerpendicular.x = begin.x + fx_dt;
		pFootOfPerpendicular.y = begin.y + fy_dt;
		pFootOfPerpendicular.z = begin.z + fz_dt;

		if (IsIn)
		{
			fLineDis = Vector3.Distance(begin, end);
			fPTbDis = Vector3.Distance(pFootOfPerpendicular, begin);
			fPTeDis = Vector3.Distance(pFootOfPerpendicular, end);
			// The foot lies outside the segment when its distances to both ends add up to more
			// than the segment length, allowing a small relative tolerance. In that case the
			// nearer endpoint is returned.
			if (fPTbDis + fPTeDis - fLineDis > fLineDis * 0.000001f)
			{
				if (fPTbDis < fPTeDis)
				{
					return begin;
				}
				else
				{
					return end;
				}
			}
		}

		return pFootOfPerpendicular;
	}


	// Return angle by x and y
	// x:x坐标
	// y:y坐标
	// return: 0 ~ 6.28319 (0°~360°)  0: Direct right ,return plus angle with upstream.
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static float XYToRad(float x, float y)
	{
		float res;
		// A zero x is handled on its own so the division below is never by zero. The origin gives
		// 0.
		if (Mathf.Abs(x) < 0.000001f)
		{
			if (Mathf.Abs(y) < 0.000001f) res = 0;
			else if (y > 0) res = 1.5707964f;
			else res = 4.712389f;
		}
		else
		{
			// Atan covers only (-π/2, π/2), so adding π moves the result to the left half-plane.
			// For example, (-1,-1) gives π/4 + π ≈ 3.93.
			res = Mathf.Atan(y / x);
			if (x < 0) res += Mathf.PI;
		}
		// A negative angle is wrapped by adding 2π. For example, (1,-1) gives -π/4 + 2π ≈ 5.50.
		if (res < 0) res += 6.2831855f;
		return res;
	}
}
