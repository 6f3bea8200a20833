/*
 * Holds the three Gann drawing templates. Fan and Grid are separate ComplexGannObjectTemplate
 * instances with identical defaults, so changing one leaves the other as it was. The interface
 * exposes each through its read-only interface type.
 */
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class GannObjectTemplateses : IGannObjectTemplates
    {
        public GannLineTemplate GannLine { get; set; }

        public ComplexGannObjectTemplate GannFan { get; set; }

        public ComplexGannObjectTemplate GannGrid { get; set; }

        IGannLineTemplate IGannObjectTemplates.GannLine => GannLine;

        IComplexGannObjectTemplate IGannObjectTemplates.GannFan => GannFan;

        IComplexGannObjectTemplate IGannObjectTemplates.GannGrid => GannGrid;

        public GannObjectTemplateses()
        {
            GannLine = new GannLineTemplate();
            GannFan = new ComplexGannObjectTemplate();
            GannGrid = new ComplexGannObjectTemplate();
        }
    }
}
