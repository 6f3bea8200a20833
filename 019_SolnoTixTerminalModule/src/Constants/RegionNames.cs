namespace SolnoTix.TerminalModule.Constants
{
    /// <summary>
    /// Names of the terminal shell's regions; they must match the region names declared in the
    /// shell XAML, or the views registered with them never appear.
    /// </summary>
    public static class RegionNames
    {
        public static readonly string MainMenuRegion = "MainMenuRegion";
        public static readonly string ToolBarRegion = "ToolBarRegion";
        public static readonly string AccountBarRegion = "AccountBarRegion";
        public static readonly string DockingAreaRegion = "DockingAreaRegion";
        public static readonly string StatusBarRegion = "StatusBarRegion";
        public static readonly string TaskbarIconRegion = "TaskbarIconRegion";
    }
}
