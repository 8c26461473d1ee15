/*
 * Brings this process's own top-level window to the front, but only while the static StarNum is
 * zero; it then sets StarNum to 1 so later instances skip the work. GetProcessWnd drives
 * EnumWindows with the nested finder's callback, which records the first parentless window owned
 * by the current process and stops the enumeration. Awake reads that window's screen rectangle and
 * passes the same position and size back to SetWindowPos, with insert-after 0 (HWND_TOP) and flag
 * 64 (SWP_SHOWWINDOW).
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ZhiDing : MonoBehaviour
{
	[DllImport("user32.dll")]
	private static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

	[DllImport("user32.dll", EntryPoint = "EnumWindows", SetLastError = true)]
	public static extern bool EnumWindows(ZhiDing.WNDENUMPROC lpEnumFunc, uint lParam);

	[DllImport("user32.dll", EntryPoint = "GetParent", SetLastError = true)]
	public static extern IntPtr GetParent(IntPtr hWnd);

	[DllImport("user32.dll")]
	public static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref uint lpdwProcessId);

	[DllImport("kernel32.dll")]
	public static extern void SetLastError(uint dwErrCode);

	[DllImport("user32.dll")]
	private static extern bool GetWindowRect(IntPtr hWnd, ref ZhiDing.RECT lpRect);

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		if (ZhiDing.StarNum != 0)
		{
			return;
		}
		ZhiDing.RECT rect;
		rect.left = 0;
		rect.right = 0;
		rect.top = 0;
		rect.bottom = 0;
		IntPtr processWnd = ZhiDing.GetProcessWnd();
		ZhiDing.GetWindowRect(processWnd, ref rect);
		// Size comes from the rectangle edges: left 100 and right 900 give a width of 800, so the
		// window keeps its current bounds.
		float width = (float)(rect.right - rect.left);
		float height = (float)(rect.bottom - rect.top);
		ZhiDing.SetWindowPos(processWnd, 0, rect.left, rect.top, (int)width, (int)height, 64U);
		ZhiDing.StarNum = 1;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static IntPtr GetProcessWnd()
	{
		ZhiDing.ce finder = new ZhiDing.ce();
		finder.ptrWnd = IntPtr.Zero;
		uint processId = (uint)Process.GetCurrentProcess().Id;
		bool completed = ZhiDing.EnumWindows(new ZhiDing.WNDENUMPROC(finder.re), processId);
		// EnumWindows returns false both when the callback stops it and when it fails. The
		// callback clears the last error before stopping, so false with error 0 means a window was
		// found. If no window matches, the enumeration completes and returns true, and the result
		// is IntPtr.Zero.
		if (!completed && Marshal.GetLastWin32Error() == 0)
		{
			return finder.ptrWnd;
		}
		return IntPtr.Zero;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ZhiDing()
	{
	}

	public static int StarNum;

	public Rect screenPosition;

	public delegate bool WNDENUMPROC(IntPtr hwnd, uint lParam);

	private struct RECT
	{
		public int left;

		public int top;

		public int right;

		public int bottom;
	}

	private sealed class ce
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ce()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool re(IntPtr hwnd, uint lParam)
		{
			uint windowProcessId = 0U;
			if (ZhiDing.GetParent(hwnd) == IntPtr.Zero)
			{
				ZhiDing.GetWindowThreadProcessId(hwnd, ref windowProcessId);
				if (windowProcessId == lParam)
				{
					this.ptrWnd = hwnd;
					ZhiDing.SetLastError(0U);
					return false;
				}
			}
			return true;
		}

		public IntPtr ptrWnd;
	}
}
