namespace SolnoTix.UI.ViewModels.Indicators
{
    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Charts.Templates.Implementation;
    using SolnoTix.UI.ViewModels.Indicators.Lines;

    /// <summary>
    /// Level line
    /// </summary>
    public class ValuedLineModel : LineModel
    {
        /// <summary>
        /// Gets or sets value of this level line
        /// </summary>
        public decimal Value { get; set; }

        /// <summary>
        /// Gets line index
        /// </summary>
        public int? Index { get; private set; }

        /// <summary>
        /// Level line creation method
        /// </summary>
        public ValuedLineModel()
        {
            this.Value = 0;
        }

        /// <summary>
        /// Level line creation method with parameters
        /// <see cref="ILevelLine"/>
        /// <see cref="LineModel"/>
        /// </summary>
        /// <param name="levelLine">Input parameter <see cref="ILevelLine"/></param>
        public ValuedLineModel(ILevelLine levelLine)
            : base(levelLine)
        {
            this.Value = levelLine.Value;
            this.Index = levelLine.Index;
        }

        /// <summary>
        /// Level line creation method with parameters
        /// <see cref="ValuedLineTemplate"/>
        /// <see cref="LineModel"/>
        /// </summary>
        /// <param name="levelLine">Input parameter <see cref="ValuedLineTemplate"/></param>
        public ValuedLineModel(ValuedLineTemplate levelLine)
            : base(levelLine)
        {
            this.Value = levelLine.Value;
            this.Index = levelLine.Index;
        }

        /// <summary>
        /// Transforms <see langword = "this"/> to <see cref="ValuedLineTemplate"/>
        /// </summary>
        /// <returns>Ready to work <see cref="ValuedLineTemplate"/></returns>
        public ValuedLineTemplate ToTemplate()
        {
            // Keeps the index, so the level line maps back to its original slot.
            var valuedLine = new ValuedLineTemplate(this.Index) { Value = this.Value };
            this.Set(valuedLine);
            return valuedLine;
        }
    }
}
