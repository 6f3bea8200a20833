/*
 * Initializes the charts module by running the cursor service's static Init.
 */
using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts
{
    public static class Module
    {
        public static void Init()
        {
            CursorService.Init();
        }
    }
}
