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
        /// A dot, drawn with the middle dot character; above or below the bar is set by SymbolLocation.
        /// </summary>
        Dot = (byte)'\u00B7'
    }
}
