/*
 * Declares user32 P/Invoke signatures; handles are passed as Hwnd, except IsWindow, which takes a
 * raw IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace GALVENO.UI.Core
{
	/// <summary>
	/// The user32 functions behind <see cref="Hwnd"/>.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool IsWindow(IntPtr hWnd);

		/// <summary>
		/// SetLastError lets callers read the Win32 error through Marshal.GetLastWin32Error after a
		/// failed call.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		internal static extern int GetWindowLong(Hwnd hWnd, GWL nIndex);

		[DllImport("user32.dll", SetLastError = true)]
		internal static extern int SetWindowLong(Hwnd hWnd, GWL nIndex, int dwNewLong);

		[DllImport("user32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool PostMessage(Hwnd hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// The result says whether a message was waiting, and wRemoveMsg decides whether it is
		/// taken off the queue.
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool PeekMessage(out NativeMessage lpMsg, Hwnd hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

		[DllImport("user32.dll", SetLastError = true)]
		internal static extern IntPtr SetParent(Hwnd hWndChild, Hwnd hWndNewParent);
	}
}
