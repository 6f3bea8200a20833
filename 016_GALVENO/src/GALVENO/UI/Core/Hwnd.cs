/*
 * Wraps a native window handle as a SafeHandle that never closes anything on release, and adds
 * comparison, style access and message helpers over NativeMethods. Equality is by handle value,
 * and a null reference counts as equal to any instance whose handle is zero. The static instances
 * provide fixed special handle values.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace GALVENO.UI.Core
{
	public class Hwnd : SafeHandle
	{
		public static Hwnd Null { get; private set; }
		public static Hwnd Broadcast { get; private set; }
		public static Hwnd Message { get; private set; }
		public static Hwnd Desktop { get; private set; }
		public static Hwnd Top { get; private set; }
		public static Hwnd Bottom { get; private set; }
		public static Hwnd Topmost { get; private set; }
		public static Hwnd NoTopmost { get; private set; }

		/// <summary>
		/// Invalid when the handle is zero (equal to Null) or no longer identifies an existing
		/// window.
		/// </summary>
		public override bool IsInvalid => this == Null || !NativeMethods.IsWindow(handle);

		public int Style
		{
			// Reads and writes the style slot through GetWindowLong and SetWindowLong.
			get { return NativeMethods.GetWindowLong(this, GWL.Style); }
			set { NativeMethods.SetWindowLong(this, GWL.Style, value); }
		}

		static Hwnd()
		{
			Null = new Hwnd(IntPtr.Zero);
			Broadcast = new Hwnd((IntPtr)0xFFFF);
			Message = new Hwnd((IntPtr)(-3));
			Desktop = new Hwnd(IntPtr.Zero);
			Top = new Hwnd(IntPtr.Zero);
			Bottom = new Hwnd((IntPtr)1);
			Topmost = new Hwnd((IntPtr)(-1));
			NoTopmost = new Hwnd((IntPtr)(-2));
		}

		public Hwnd()
			: base(IntPtr.Zero, false)
		{
		}

		/// <summary>
		/// Takes the handle from WindowInteropHelper, which gives zero if the window has no native
		/// source yet.
		/// </summary>
		public Hwnd(Window window)
			: this(new WindowInteropHelper(window).Handle)
		{
		}

		public Hwnd(nint hwnd)
			: this()
		{
			SetHandle(hwnd);
		}

		protected Hwnd(bool ownsHandle)
			: base(IntPtr.Zero, ownsHandle)
		{
		}

		protected Hwnd(nint hwnd, bool ownsHandle)
			: base(IntPtr.Zero, ownsHandle)
		{
			SetHandle(hwnd);
		}

		public static bool operator ==(Hwnd value1, Hwnd value2)
		{
			if (ReferenceEquals(value1, null))
			{
				// For example, null == Hwnd.Null is true, while null == Hwnd.Bottom is false.
				return ReferenceEquals(value2, null) || value2.handle == IntPtr.Zero;
			}
			if (ReferenceEquals(value2, null))
			{
				return value1.handle == IntPtr.Zero;
			}

			return value1.handle == value2.handle;
		}

		public static bool operator !=(Hwnd value1, Hwnd value2)
		{
			return !(value1 == value2);
		}

		protected override bool ReleaseHandle()
		{
			// Returns true without freeing anything, so disposing an Hwnd leaves the window
			// untouched.
			return true;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return handle == IntPtr.Zero;
			}

			var hwnd = obj as Hwnd;
			return hwnd != (Hwnd)null && Equals(hwnd);
		}

		public bool Equals(Hwnd other)
		{
			if (other == null)
                return handle == IntPtr.Zero;
            return other.handle == handle;
        }


		public override int GetHashCode()
		{
			return handle.GetHashCode();
		}

		public void PostMessage(uint msg, IntPtr wParameter, IntPtr lParameter)
		{
			if (NativeMethods.PostMessage(this, msg, wParameter, lParameter) == false)
			{
				// A PostMessage failure surfaces as a Win32Exception carrying the last error code.
				throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
			}
		}

		public bool PeekMessage(out NativeMessage message, uint messageFilterMin, uint messageFilterMax, uint wRemoveMsg)
		{
			return NativeMethods.PeekMessage(out message, this, messageFilterMin, messageFilterMax, wRemoveMsg);
		}

		public void SetParent(Hwnd hwndNewParent)
		{
			NativeMethods.SetParent(this, hwndNewParent);
		}
	}
}
