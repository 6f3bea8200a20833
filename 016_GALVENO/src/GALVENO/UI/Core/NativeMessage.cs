/*
 * Mirrors the Win32 MSG structure field by field: window handle, message id, two parameters,
 * timestamp and cursor point. Field order and types follow MSG, so the layout matches when the
 * struct is marshaled.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace GALVENO.UI.Core
{
	public struct NativeMessage
	{
		[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public IntPtr handle;

		[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public uint msg;

		[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public IntPtr wParam;

		[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public IntPtr lParam;

		[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public uint time;

		[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public Point p;
	}
}
