/*
 * Base class holding shared colour strings in #RRGGBB form and a default line width of 1 for
 * derived classes; being protected, they are only reachable from subclasses, and it has no
 * behaviour of its own.
 */
namespace SolnoTix.UI.Business.ChartTemplates
{
    public class Template
    {
        protected const string ColorYellow = "#FFFF00";
        protected const string ColorGreen = "#00FF00";
        protected const string ColorBlack = "#000000";
        protected const string ColorWhite = "#FFFFFF";
        protected const string ColorRed = "#FF0000";
        protected const string ColorDarkRed = "#A82828";
        protected const string ColorDeepSkyBlue = "#2868FF";
        protected const string ColorDarkBlue = "#2848A8";
        protected const string ColorGray = "#808080";
        protected const string ColorSilver = "#C0C0C0";



        protected const int WidthLine = 1;

    }
}
