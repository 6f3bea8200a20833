/*
 * Line model for a named indicator output; it is turned into a NamedLineTemplate keyed by the
 * output's PropertyName.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.UI.ViewModels.Indicators.Lines
{
    public class NamedLineModel : LineModel
    {
        public string Name { get; set; }
        public string PropertyName { get; set; }

        public NamedLineModel(IOutput output, NamedLineTemplate template)
            : base(output)
        {
            Name = output.Name;
            PropertyName = output.PropertyName;
            if (template != null)
            {
                Update(template);
                // Update already set Style through ToLineStyle; this line replaces it with the
                // template's own LineStyle value.
                Style = template.LineStyle;
            }
        }

        public NamedLineTemplate ToTemplate()
        {
            // The template's Name takes PropertyName, not the display Name.
            var result = new NamedLineTemplate
            {
                Name = PropertyName,
                LineStyle = Style
            };
            Set(result);
            return result;
        }
    }
}
