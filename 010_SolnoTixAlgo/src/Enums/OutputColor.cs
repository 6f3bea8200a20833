/*
 * Named chart colours, each stored as a 24-bit integer with red in the high byte, green in the
 * middle byte and blue in the low byte. For example, Red is 16711680, which is 0xFF0000, and Blue
 * is 255, which is 0x0000FF.
 */
namespace SolnoTix.Algo.Enums
{
    public enum OutputColor
    {
        /// <summary>
        /// Black is the zero value, so an unset OutputColor field or default(OutputColor) is black.
        /// </summary>
        Black = 0,

        Red = 16711680,

        Blue = 255,

        Green = 65280,

        /// <summary>
        /// White, 0xFFFFFF, is the largest value any member holds.
        /// </summary>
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

        /// <summary>
        /// Further colours as 0xRRGGBB values.
        /// </summary>
        AliceBlue = 15792383,

        Aquamarine = 8388564,

        Azure = 15794175,

        Blaze = 16738048,

        BlueGreen = 891066,

        Chartreuse = 8388352,

        Cyan = 65535,

        DarkGray = 11119017,

        DarkOrange = 16747520,

        DarkViolet = 9699539,

        DeepPink = 16716947,

        DeepSkyBlue = 49151,

        DimGray = 6908265,

        Gold = 16766720,

        Gray = 8421504,

        Indigo = 4915330,

        LightGray = 13882323,

        LightSeaGreen = 2142890,

        MediumPurpleOnUp = 9662683,

        MediumSlateBlue = 8087790,

        OceanBlue = 5194421,

        OrangeRed = 16729344,

        PaleCyan = 8901624,

        Purple = 8388736,

        RosyBrown = 12357519,

        RoyalBlue = 4286945,

        Sienna = 10506797,

        Silver = 12632256,

        SkyBlue = 8900331,

        SpringGreen = 65407,

        VioletRed = 13639824,

        Yellowmellow = 16309886
    }
}
