/*
 * Three marker sizes; GraphicsAttribute starts every marker at Normal.
 */
namespace SolnoTix.Algo.Enums
{
    public enum SymbolSize
    {
        Small,

        Normal,

        Big
    }
}
