/*
 * Fixed names for chart templates, exposed as public static string fields; each value is the same
 * text as its field name, for example Default holds "Default".
 */
namespace SolnoTix.UI.Business.ChartTemplates
{
    public static class ChartTemplateDefaultName
    {
        public static string Black = "Black";
        public static string BlackOnWhite = "BlackOnWhite";
        public static string Blue = "Blue";
        public static string Default = "Default";
        public static string GreenOnBlack = "GreenOnBlack";
        public static string Silver = "Silver";
        public static string YellowOnBlack = "YellowOnBlack";
        public static string ForexJpTemplate = "ForexJpTemplate";
    }
}
