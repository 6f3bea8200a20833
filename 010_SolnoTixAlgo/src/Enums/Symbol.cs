namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Each value is a character code, with None as 0 for no symbol.
    /// </summary>
    public enum Symbol : byte
    {
        ArrowUp = (byte)'O',

        ArrowDown = (byte)'P',

        ArrowLeft = (byte)'Q',

        ArrowRight = (byte)'R',

        Bull = (byte)'T',

        Elephant = (byte)'U',

        NowWords = (byte)'W',

        Sorrow = (byte)'X',

        Smile = (byte)'V',

        Exclamation = (byte)'S',

        Exit = (byte)'Y',

        Stop = (byte)'Z',

        None = 0,

        /// <summary>
        /// Triangles are drawn with the arrow glyphs.
        /// </summary>
        TriangleUp = ArrowUp,

        ThinUpTriangle = ArrowUp,

        TriangleDown = ArrowDown,

        /// <summary>
        /// Squares are drawn with the stop glyph.
        /// </summary>
        Square = Stop,

        SquareFilled = Stop,

        /// <summary>
        /// A dot, the middle dot character; above or below the bar is set by SymbolLocation.
        /// </summary>
        Dot = (byte)'\u00B7',

        DotAbove = Dot,

        DotBelow = Dot
    }
}
