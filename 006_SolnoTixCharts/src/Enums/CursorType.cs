/*
 * Names the mouse cursor shapes the chart can show: general pointers, drawing tools, rotation,
 * zoom, range selection and resizing.
 */
using System;

namespace SolnoTix.Charts.Enums
{
    [Serializable]
    public enum CursorType
    {
        /// <summary>
        /// Default is 0 and so is the value of an unassigned CursorType.
        /// </summary>
        Default,
        Target,
        CrossHair,
        Drag,
        Pointer,
        HorizontalLine,
        VerticalLine,
        Pencil,
        Triangle,
        Parallelogram,
        Ellipse,
        Rotate,
        FibonacciRetracement,
        FibonacciExpansion,
        FibonacciTimeExtension,
        FibonacciChannel,
        AndrewsPitchfork,
        SelectRange,
        Zoom,
        SizeNWSE,
    }
}
