/*
 * Per-tool Gann templates: the line has its own type, while fan and grid share the minor/major
 * type.
 */
namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IGannObjectTemplates
    {
        IGannLineTemplate GannLine
        {
            get;
        }

        IComplexGannObjectTemplate GannFan
        {
            get;
        }

        IComplexGannObjectTemplate GannGrid
        {
            get;
        }
    }
}
