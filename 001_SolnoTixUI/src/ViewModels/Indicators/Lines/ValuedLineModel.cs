/*
 * Line model for a level line at a fixed decimal Value, with an optional Index that is copied to
 * and from ValuedLineTemplate.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.UI.ViewModels.Indicators.Lines
{
    public class ValuedLineModel : LineModel
    {
        internal static readonly decimal DefaultValue = 0;

        public decimal Value { get; set; }
        /// <summary>
        /// Only the constructors set this; the parameterless one leaves it null, and ToTemplate
        /// passes it into the template's constructor.
        /// </summary>
        public int? Index { get; }

        public ValuedLineModel()
        {
            Value = DefaultValue;
        }

        public ValuedLineModel(ILevelLine levelLine)
            : base(levelLine)
        {
            Value = levelLine.Value;
            Index = levelLine.Index;
        }

        public ValuedLineModel(ValuedLineTemplate template)
            : base(template)
        {
            Value = template.Value;
            Index = template.Index;
        }

        public ValuedLineTemplate ToTemplate()
        {
            var line = new ValuedLineTemplate(Index) { Value = Value };
            Set(line);
            return line;
        }
    }
}
