namespace SolnoTix.UI.ViewModels.Indicators
{
    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Charts.Templates.Implementation;
    using SolnoTix.UI.ViewModels.Indicators.Lines;

    /// <summary>
    /// Named line model
    /// <see cref="LineModel"/>
    /// </summary>
    public class NamedLineModel : LineModel
    {
        /// <summary>
        /// Gets or sets name of <see langword="this"/> line
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the property in the property grid
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedLineModel"/> class.
        /// </summary>
        /// <param name="output">
        /// The output of indicator in the chart
        /// <see cref="IOutput"/>
        /// <see cref="LineModel"/>
        /// </param>
        public NamedLineModel(IOutput output, NamedLineTemplate template)
            : base(output)
        {
            this.Name = output.Name;
            this.PropertyName = output.PropertyName;
            if (template != null)
            {
                // Copies width, color and style from the saved template, then takes LineStyle
                // directly from the template instead of the value converted by Update.
                this.Update(template);
                this.Style = template.LineStyle;
            }
        }

        public NamedLineTemplate ToTemplate()
        {
            // The saved name is the property name, not the display name, so restoring matches by
            // property name.
            var namedLineTemplate = new NamedLineTemplate() { Name = this.PropertyName, LineStyle = this.Style };
            this.Set(namedLineTemplate);
            return namedLineTemplate;
        }
    }
}
