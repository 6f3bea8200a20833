/*
 * Win32 window style bits as flags. Some names share a value: MinimizeBox equals Group,
 * MaximizeBox equals TabStop, and Caption is Border plus DlgFrame.
 */
using System;

namespace GALVENO.UI.Core
{
	[Flags]
	public enum WS
	{
		Overlapped = 0x00000000,
		/// <summary>
		/// The top bit makes this hex literal exceed int, so the cast needs unchecked.
		/// </summary>
		Popup = unchecked((int)0x80000000),
		Child = 0x40000000,
		Minimize = 0x20000000,
		Visible = 0x10000000,
		Disabled = 0x08000000,
		ClipSiblings = 0x04000000,
		ClipChildren = 0x02000000,
		Maximize = 0x01000000,
		Caption = 0x00C00000,     /* WS_BORDER | WS_DLGFRAME  */
		Border = 0x00800000,
		DlgFrame = 0x00400000,
		VScroll = 0x00200000,
		HScroll = 0x00100000,
		SysMenu = 0x00080000,
		ThickFrame = 0x00040000,
		Group = 0x00020000,
		TabStop = 0x00010000,

		MinimizeBox = 0x00020000,
		MaximizeBox = 0x00010000,

		Tiled = 0x00000000,
		Iconic = Minimize,
		SizeBox = ThickFrame,
		TiledWindow = OverlappedWindow,

		// 
		// The common window styles
		//
		OverlappedWindow = Overlapped | Caption | SysMenu | ThickFrame | MinimizeBox | MaximizeBox,
		PopupWindow = unchecked(Popup | Border | SysMenu),
		ChildWindow = Child,
	}
}
