using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 容器内液体、气体、固体的网格。容器的轮廓由 HRStep 给出：每行 [高度, 半径]，高度自下而上；
/// 轮廓绕 y 轴旋转一周得到容器内腔，degStep 为相邻两点间的角度（度）。
/// </summary>
public static class LabMesh
{
    /// <summary>
    /// 由轮廓生成封闭的旋转体：isAroud 生成侧面，isTop 封住最上一圈，isBottom 封住最下一圈。
    /// </summary>
    public static Mesh CreatMesh(int HRCount, float degStep, float[,] HRStep, bool isAroud, bool isTop, bool isBottom)
    {
        // With uvScale 1, v runs from 0 at the bottom row to 1 at the top row.
        return CreatRevolution(HRCount, degStep, HRStep, isAroud, isTop, isBottom, 1f);
    }

    /// <summary>
    /// 烧杯的内腔：与 CreatMesh 相同的旋转体，贴图坐标按 initMeshScale 缩放，使大小不同的烧杯上贴图大小一致。
    /// </summary>
    public static Mesh CreatMeshShaoBei(int HRCount, float degStep, float[,] HRStep, bool isAroud, bool isTop, bool isBottom, float initMeshScale)
    {
        // With initMeshScale 2, v spans only 0 to 0.5 over the height, which halves the texture
        // tiling.
        return CreatRevolution(HRCount, degStep, HRStep, isAroud, isTop, isBottom, initMeshScale);
    }

    /// <summary>
    /// 用过 cutPlanePosition 的平面切割 initMesh，结果写入 mesh 并返回。平面的法线为 y 轴绕 z 轴转过 deg 度；
    /// iType 为 1 时保留平面以下部分（液体），为 -1 时保留平面以上部分（气体），切口用平面封住。
    /// </summary>
    public static Mesh CreatCutMesh(int iType, float deg, Vector3 cutPlanePosition, Mesh initMesh, Mesh mesh)
    {
        // A null target gets a fresh mesh; otherwise FillMesh clears the given mesh and reuses it.
        if (mesh == null)
        {
            mesh = new Mesh();
        }
        // At deg 0 the normal is +y; at deg 90 it turns about z to -x.
        Vector3 normal = Quaternion.AngleAxis(deg, Vector3.forward) * Vector3.up;
        // ClipTriangle keeps the side opposite the normal, so flipping the normal keeps the part
        // above the plane instead.
        if (iType < 0)
        {
            normal = -normal;
        }

        List<Vector3> verts = new List<Vector3>();
        List<Vector3> cutPoints = new List<Vector3>();
        List<Vector3[]> cutSegments = new List<Vector3[]>();
        // A null initMesh yields an empty mesh rather than an error.
        if (initMesh != null)
        {
            Vector3[] v = initMesh.vertices;
            int[] t = initMesh.triangles;
            // Triangles are read in threes, and any trailing partial triple is ignored.
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                ClipTriangle(v[t[i]], v[t[i + 1]], v[t[i + 2]], cutPlanePosition, normal, verts, cutSegments);
            }
        }

        // 切口：以交线中点为中心，按交线逐段连成扇形，法线朝向保留部分之外（即 normal 方向）
        if (cutSegments.Count > 0)
        {
            // Each endpoint is counted once per segment it belongs to, hence the division by count
            // * 2.
            Vector3 center = Vector3.zero;
            foreach (Vector3[] seg in cutSegments)
            {
                center += seg[0] + seg[1];
            }
            center /= cutSegments.Count * 2;
            foreach (Vector3[] seg in cutSegments)
            {
                // The cap triangles face along normal, away from the kept part.
                AddTriangle(verts, center, seg[0], seg[1], normal);
            }
        }

        // No UVs are written, so the cut mesh has no texture coordinates.
        FillMesh(mesh, verts, null);
        return mesh;
    }

    /// <summary>
    /// 粉末状固体：从容器底部（轮廓第一行）堆到 fInitHeight 高，侧面贴着容器内壁，顶面是中间略高的堆，
    /// 高出量为 gutiNaiReRongjieXiShu * SQXb2，表面起伏（幅度 gutiNaiReRongjieXiShu）由 randomIndex 决定。
    /// </summary>
    public static void CreatSolidMesh(ref Mesh mesh, int HRCount, float[,] HRStep, float fInitHeight, float degStep, float gutiNaiReRongjieXiShu, int randomIndex, bool isAroud, bool isTop, bool isBottom, float SQXb2)
    {
        if (mesh == null)
        {
            mesh = new Mesh();
        }
        List<Vector3> verts = new List<Vector3>();
        // A height of zero or less, or a single-row profile, gives an empty mesh.
        if (fInitHeight > 0f && HRCount > 1)
        {
            // Builds a full turn from -180 to 180 degrees with no x offset.
            BuildPile(verts, HRCount, HRStep, fInitHeight, degStep, gutiNaiReRongjieXiShu, randomIndex, isAroud, isTop, isBottom, SQXb2, -180f, 180f, 0f);
        }
        FillMesh(mesh, verts, null);
    }

    /// <summary>
    /// 颗粒状固体的一种：占固体堆中心角为 ±fSectorDeg 的一块（fSectorDeg = 体积份额 * 180），
    /// 倾倒时沿 x 偏移 fXPianYi，并用水平面（容器转过 deg 度，|deg| 小于 solidKLDeg 时视为直立）切出表面。
    /// psR 返回固体顶面处容器内腔的半径（固体气泡粒子的发射半径）。initMesh 有顶点时以它为固体堆。
    /// </summary>
    public static void UpdateSolidMesh(ref float psR, ref Mesh mesh, Mesh initMesh, int HRCount, float[,] HRStep, float fInitHeight, float fXPianYi, float degStep, float fSectorDeg, float gutiNaiReRongjieXiShu, float solidKLDeg, bool isAroud, bool isTop, bool isBottom, float deg, bool isQingDao, float SQXb2, int iType)
    {
        if (mesh == null)
        {
            mesh = new Mesh();
        }
        // psR is the wall radius at the top of the solid, and a negative height is treated as
        // zero.
        psR = RadiusAt(HRCount, HRStep, HRStep[0, 0] + Mathf.Max(fInitHeight, 0f));

        Mesh pile;
        // A non-empty initMesh is used as it is, and the sector and offset arguments are then
        // ignored.
        if (initMesh != null && initMesh.vertexCount > 0)
        {
            pile = initMesh;
        }
        else
        {
            List<Vector3> pileVerts = new List<Vector3>();
            if (fInitHeight > 0f && HRCount > 1 && fSectorDeg > 0f)
            {
                // The half-angle is capped at 180 so the sector never exceeds a full turn. For
                // example, a share of 0.25 gives fSectorDeg 45, which is a 90-degree wedge.
                float half = Mathf.Min(fSectorDeg, 180f);
                // randomIndex is 0 here, so every sector pile gets the same surface bumps.
                BuildPile(pileVerts, HRCount, HRStep, fInitHeight, degStep, gutiNaiReRongjieXiShu, 0, isAroud, isTop, isBottom, SQXb2, -half, half, fXPianYi);
            }
            pile = new Mesh();
            FillMesh(pile, pileVerts, null);
        }

        // Only a tipped vessel past solidKLDeg is cut; an upright one shows the whole pile.
        if (isQingDao && Mathf.Abs(deg) >= solidKLDeg && pile.vertexCount > 0)
        {
            // The normal is turned by -deg, undoing the vessel's tilt of deg, so the cut surface
            // stays level.
            CreatCutMesh(1, -deg, new Vector3(fXPianYi, fInitHeight, 0f), pile, mesh);
        }
        else
        {
            // Only the vertices are copied; FillMesh rebuilds sequential triangles and normals.
            FillMesh(mesh, new List<Vector3>(pile.vertices), null);
        }
    }

    // ---------------------------------------------------------------------------------------

    static Mesh CreatRevolution(int HRCount, float degStep, float[,] HRStep, bool isAroud, bool isTop, bool isBottom, float uvScale)
    {
        // degStep 30 gives 12 segments. The count is at least 3, and steps below 0.5 are treated
        // as 0.5.
        int seg = Segments(degStep);
        List<Vector3> verts = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        // Needs HRCount of at least 1, with rows sorted by height from bottom to top.
        float top = HRStep[HRCount - 1, 0];
        float bottom = HRStep[0, 0];
        for (int i = 0; i < HRCount - 1 && isAroud; i++)
        {
            for (int j = 0; j < seg; j++)
            {
                Vector3 a = Ring(HRStep[i, 1], HRStep[i, 0], j, seg);
                Vector3 b = Ring(HRStep[i, 1], HRStep[i, 0], j + 1, seg);
                Vector3 c = Ring(HRStep[i + 1, 1], HRStep[i + 1, 0], j + 1, seg);
                Vector3 d = Ring(HRStep[i + 1, 1], HRStep[i + 1, 0], j, seg);
                // The outward direction is horizontal from the axis, so the side faces point
                // toward the wall.
                Vector3 outward = (a + c) * 0.5f;
                outward.y = 0f;
                AddQuad(verts, a, b, c, d, outward);
            }
        }
        if (isBottom)
        {
            for (int j = 0; j < seg; j++)
            {
                // The bottom cap faces down and the top cap faces up, which closes the body.
                AddTriangle(verts, new Vector3(0f, bottom, 0f), Ring(HRStep[0, 1], bottom, j, seg), Ring(HRStep[0, 1], bottom, j + 1, seg), Vector3.down);
            }
        }
        if (isTop)
        {
            for (int j = 0; j < seg; j++)
            {
                AddTriangle(verts, new Vector3(0f, top, 0f), Ring(HRStep[HRCount - 1, 1], top, j, seg), Ring(HRStep[HRCount - 1, 1], top, j + 1, seg), Vector3.up);
            }
        }
        // 贴图：u 为绕轴角度，v 为高度（按 uvScale 缩放）
        float height = Mathf.Max(top - bottom, 1e-6f);
        foreach (Vector3 p in verts)
        {
            // Atan2 returns -pi..pi, which maps to u 0..1; angle 0 along +x gives u 0.5.
            float u = Mathf.Atan2(p.z, p.x) / (2f * Mathf.PI) + 0.5f;
            // height is kept at 1e-6 or more, so a flat profile does not divide by zero.
            uvs.Add(new Vector2(u, (p.y - bottom) / height / uvScale));
        }
        Mesh mesh = new Mesh();
        FillMesh(mesh, verts, uvs);
        return mesh;
    }

    // 固体堆：侧面沿轮廓从底部到 height（相对底部），顶面为中间隆起的堆；角度范围 fromDeg..toDeg，整体沿 x 偏移 xOffset
    static void BuildPile(List<Vector3> verts, int HRCount, float[,] HRStep, float height, float degStep, float xiShu, int randomIndex, bool isAroud, bool isTop, bool isBottom, float SQXb2, float fromDeg, float toDeg, float xOffset)
    {
        float baseY = HRStep[0, 0];
        // The segment count covers the span: 360 degrees at step 10 gives 36, and there is always
        // at least 1.
        int seg = Mathf.Max(1, (int)System.Math.Ceiling((toDeg - fromDeg) / Mathf.Max(degStep, 0.5f)));
        // Treats a span of 360 as full despite float rounding; a full pile needs no side caps.
        bool full = toDeg - fromDeg >= 359.999f;
        // 侧面用到的高度：底部、轮廓中低于 height 的各行、height
        List<float> hs = new List<float>();
        // hs starts at 0 and ends at height, with the profile heights strictly between them added
        // in row order.
        hs.Add(0f);
        for (int i = 1; i < HRCount; i++)
        {
            float h = HRStep[i, 0] - baseY;
            if (h > 0f && h < height)
            {
                hs.Add(h);
            }
        }
        hs.Add(height);

        Vector3 offset = new Vector3(xOffset, 0f, 0f);
        // The top ring radius follows the wall at the pile height.
        float topR = RadiusAt(HRCount, HRStep, baseY + height);
        // Four rings run from the rim to the apex; TopPoint divides k by the same 4.
        const int topRings = 4;
        for (int j = 0; j < seg; j++)
        {
            float a0 = fromDeg + (toDeg - fromDeg) * j / seg;
            float a1 = fromDeg + (toDeg - fromDeg) * (j + 1) / seg;
            if (isAroud)
            {
                for (int k = 0; k < hs.Count - 1; k++)
                {
                    float r0 = RadiusAt(HRCount, HRStep, baseY + hs[k]);
                    float r1 = RadiusAt(HRCount, HRStep, baseY + hs[k + 1]);
                    Vector3 a = Polar(r0, hs[k], a0) + offset;
                    Vector3 b = Polar(r0, hs[k], a1) + offset;
                    Vector3 c = Polar(r1, hs[k + 1], a1) + offset;
                    Vector3 d = Polar(r1, hs[k + 1], a0) + offset;
                    // The outward direction is horizontal at the mid-angle and is used only to
                    // orient the triangles.
                    Vector3 outward = Polar(1f, 0f, (a0 + a1) * 0.5f);
                    AddQuad(verts, a, b, c, d, outward);
                }
            }
            if (isBottom)
            {
                float rb = RadiusAt(HRCount, HRStep, baseY);
                AddTriangle(verts, offset, Polar(rb, 0f, a0) + offset, Polar(rb, 0f, a1) + offset, Vector3.down);
            }
            if (isTop)
            {
                // 顶面分若干圈，由外向内升高：外圈在 height，中心高出 xiShu * SQXb2，并加上随机起伏
                for (int k = 0; k < topRings; k++)
                {
                    // k = 0 is the rim at full radius, and t falls by 0.25 per ring.
                    float t0 = 1f - (float)k / topRings;
                    float t1 = 1f - (float)(k + 1) / topRings;
                    Vector3 p00 = TopPoint(topR * t0, a0, height, xiShu, SQXb2, randomIndex, j, k, seg) + offset;
                    // On a full turn the last segment reuses index 0, so its bump matches the
                    // first edge and the top closes without a crack.
                    Vector3 p01 = TopPoint(topR * t0, a1, height, xiShu, SQXb2, randomIndex, full && j == seg - 1 ? 0 : j + 1, k, seg) + offset;
                    // The innermost ring closes with a triangle to the apex, raised xiShu * SQXb2
                    // above height.
                    if (k == topRings - 1)
                    {
                        Vector3 apex = new Vector3(0f, height + xiShu * SQXb2, 0f) + offset;
                        AddTriangle(verts, apex, p00, p01, Vector3.up);
                    }
                    else
                    {
                        Vector3 p10 = TopPoint(topR * t1, a0, height, xiShu, SQXb2, randomIndex, j, k + 1, seg) + offset;
                        Vector3 p11 = TopPoint(topR * t1, a1, height, xiShu, SQXb2, randomIndex, full && j == seg - 1 ? 0 : j + 1, k + 1, seg) + offset;
                        AddQuad(verts, p00, p01, p11, p10, Vector3.up);
                    }
                }
            }
        }
        // 不满一周时，用两个竖直截面封住扇形的两侧
        if (!full)
        {
            // Signs -1 and 1 turn each side face outward, away from the wedge.
            AddSectorSide(verts, HRCount, HRStep, hs, height, fromDeg, offset, xiShu, SQXb2, -1f);
            AddSectorSide(verts, HRCount, HRStep, hs, height, toDeg, offset, xiShu, SQXb2, 1f);
        }
    }

    static void AddSectorSide(List<Vector3> verts, int HRCount, float[,] HRStep, List<float> hs, float height, float angle, Vector3 offset, float xiShu, float SQXb2, float sign)
    {
        float baseY = HRStep[0, 0];
        // angle ± 90 is perpendicular to the cut edge and points out of the wedge.
        Vector3 outward = Polar(1f, 0f, angle + sign * 90f);
        for (int k = 0; k < hs.Count - 1; k++)
        {
            float r0 = RadiusAt(HRCount, HRStep, baseY + hs[k]);
            float r1 = RadiusAt(HRCount, HRStep, baseY + hs[k + 1]);
            AddQuad(verts, new Vector3(0f, hs[k], 0f) + offset, Polar(r0, hs[k], angle) + offset, Polar(r1, hs[k + 1], angle) + offset, new Vector3(0f, hs[k + 1], 0f) + offset, outward);
        }
        // The upper triangle joins the rim point to the pile's apex above the axis.
        AddTriangle(verts, new Vector3(0f, height, 0f) + offset, Polar(RadiusAt(HRCount, HRStep, baseY + height), height, angle) + offset, new Vector3(0f, height + xiShu * SQXb2, 0f) + offset, outward);
    }

    static Vector3 TopPoint(float r, float angle, float height, float xiShu, float SQXb2, int randomIndex, int j, int k, int seg)
    {
        // t is 0 at the centre, so a point at radius 0 gets no bump.
        float t = r <= 0f ? 0f : 1f;
        // Rise grows by a quarter of xiShu * SQXb2 per ring. For example, xiShu 0.01 and SQXb2 2
        // give a rise of 0.01 at ring 2.
        float rise = xiShu * SQXb2 * (float)k / 4f;
        float bump = 0f;
        // The rim ring k = 0 gets no bump, so the top meets the side walls exactly.
        if (k > 0)
        {
            // 起伏按 randomIndex 与顶点序号取一个 0..1 的伪随机数，同一个 randomIndex 得到同样的表面
            float h = Mathf.Sin((randomIndex + k * seg + j) * 12.9898f) * 43758.547f;
            // The fractional part minus 0.5 gives a bump between -0.5 * xiShu and 0.5 * xiShu.
            bump = (h - Mathf.Floor(h) - 0.5f) * xiShu * t;
        }
        return Polar(r, height + rise + bump, angle);
    }

    // 轮廓在高度 y 处的半径（线性插值，超出轮廓取两端的半径）
    static float RadiusAt(int HRCount, float[,] HRStep, float y)
    {
        if (y <= HRStep[0, 0])
        {
            return HRStep[0, 1];
        }
        for (int i = 0; i < HRCount - 1; i++)
        {
            if (y >= HRStep[i, 0] && y <= HRStep[i + 1, 0])
            {
                float span = HRStep[i + 1, 0] - HRStep[i, 0];
                // Two rows at the same height give factor 0 and avoid a divide by zero. For
                // example, rows (0, 0.04) and (0.1, 0.06) at y 0.05 give a radius of 0.05.
                float f = span > 0f ? (y - HRStep[i, 0]) / span : 0f;
                return HRStep[i, 1] + f * (HRStep[i + 1, 1] - HRStep[i, 1]);
            }
        }
        return HRStep[HRCount - 1, 1];
    }

    static int Segments(float degStep)
    {
        return Mathf.Max(3, Mathf.RoundToInt(360f / Mathf.Max(degStep, 0.5f)));
    }

    static Vector3 Ring(float r, float y, int j, int seg)
    {
        // j % seg makes j = seg land back on angle 0, which closes the ring exactly.
        return Polar(r, y, 360f * (j % seg) / seg);
    }

    static Vector3 Polar(float r, float y, float angleDeg)
    {
        float a = angleDeg * Mathf.Deg2Rad;
        return new Vector3(r * Mathf.Cos(a), y, r * Mathf.Sin(a));
    }

    static void AddQuad(List<Vector3> verts, Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 outward)
    {
        AddTriangle(verts, a, b, c, outward);
        AddTriangle(verts, a, c, d, outward);
    }

    // 三角形的朝向：法线 Cross(b - a, c - a) 与 outward 同向
    static void AddTriangle(List<Vector3> verts, Vector3 a, Vector3 b, Vector3 c, Vector3 outward)
    {
        Vector3 n = Vector3.Cross(b - a, c - a);
        // Near-zero-area triangles are dropped, so the output can hold fewer vertices than were
        // passed in.
        if (n.sqrMagnitude < 1e-24f)
        {
            return;
        }
        verts.Add(a);
        // Swapping b and c flips the winding so the face normal points along outward.
        if (Vector3.Dot(n, outward) >= 0f)
        {
            verts.Add(b);
            verts.Add(c);
        }
        else
        {
            verts.Add(c);
            verts.Add(b);
        }
    }

    // 保留 Dot(p - point, normal) <= 0 的一侧；被平面切开的三角形记下切线段
    static void ClipTriangle(Vector3 a, Vector3 b, Vector3 c, Vector3 point, Vector3 normal, List<Vector3> verts, List<Vector3[]> cutSegments)
    {
        Vector3[] tri = { a, b, c };
        float[] d = { Vector3.Dot(a - point, normal), Vector3.Dot(b - point, normal), Vector3.Dot(c - point, normal) };
        // Points on the plane, at distance 0, count as kept.
        if (d[0] <= 0f && d[1] <= 0f && d[2] <= 0f)
        {
            verts.Add(a);
            verts.Add(b);
            verts.Add(c);
            return;
        }
        // Triangles entirely on the outer side are dropped.
        if (d[0] > 0f && d[1] > 0f && d[2] > 0f)
        {
            return;
        }
        List<Vector3> poly = new List<Vector3>();
        List<Vector3> onPlane = new List<Vector3>();
        for (int i = 0; i < 3; i++)
        {
            int n = (i + 1) % 3;
            if (d[i] <= 0f)
            {
                poly.Add(tri[i]);
            }
            if ((d[i] <= 0f) != (d[n] <= 0f))
            {
                // f is where the signed distance crosses zero. For example, d of 0.2 then -0.6
                // gives f 0.25.
                float f = d[i] / (d[i] - d[n]);
                Vector3 p = tri[i] + (tri[n] - tri[i]) * f;
                poly.Add(p);
                onPlane.Add(p);
            }
        }
        // Clipped pieces keep the original triangle's facing.
        Vector3 faceNormal = Vector3.Cross(b - a, c - a);
        for (int i = 1; i + 1 < poly.Count; i++)
        {
            AddTriangle(verts, poly[0], poly[i], poly[i + 1], faceNormal);
        }
        // A mixed triangle changes side on two edges, giving one segment of the cap outline.
        if (onPlane.Count == 2)
        {
            cutSegments.Add(new Vector3[] { onPlane[0], onPlane[1] });
        }
    }

    static void FillMesh(Mesh mesh, List<Vector3> verts, List<Vector2> uvs)
    {
        // Clearing first keeps old triangles from indexing past the new vertex array.
        mesh.Clear();
        mesh.vertices = verts.ToArray();
        if (uvs != null)
        {
            mesh.uv = uvs.ToArray();
        }
        // Vertices are not shared: triangle i uses vertices 3i to 3i+2, so RecalculateNormals
        // gives flat shading.
        int[] tris = new int[verts.Count];
        for (int i = 0; i < tris.Length; i++)
        {
            tris[i] = i;
        }
        mesh.triangles = tris;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }
}
