/*
 * Classifies a chart frame as a bars frame, an indicator frame or a trend frame.
 */
namespace SolnoTix.Charts.Interfaces
{
    public enum FrameType
    {
        Bars,
        Indicator,
        Trend,
    }
}
