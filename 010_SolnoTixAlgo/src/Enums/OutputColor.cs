namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Values are 0xRRGGBB integers, for example Red 16711680 = 0xFF0000 and Blue 255 = 0x0000FF.
    /// </summary>
    public enum OutputColor
    {
        Black = 0,

        Red = 16711680,

        Blue = 255,

        Green = 65280,

        White = 16777215,

        Violet = 8323199,

        Aqua = 32639,

        LightAqua = 32960,

        Grey = 8355711,

        Olive = 8355584,

        Teal = 63479,

        DarkBlue = 128,

        DarkRed = 8388608,

        DarkGreen = 32512,

        Yellow = 16776960,

        LightBlue = 10469359,

        Pink = 16744640,

        DarkPink = 16711935,

        Orange = 16743441,

        LightRed = 16744576,

        BlueViolet = 8388863,
    }
}
