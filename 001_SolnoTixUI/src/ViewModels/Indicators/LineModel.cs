namespace SolnoTix.UI.ViewModels.Indicators
{
    using System.Drawing;

    using SolnoTix.Algo.Enums;
    using SolnoTix.Charts.Helpers;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Charts.Templates.Implementation;
    using SolnoTix.Charts.Templates.Interfaces;
    using SolnoTix.Controls.Helpers;
    using SolnoTix.UI.ViewModels.Properties;
    using SolnoTix.UI.ViewModels.Properties.PropertyItems;

    /// <summary>
    /// Line model for visualization in indicators properties
    /// <see cref="ILine"/>
    /// </summary>
    public class LineModel
    {
        /// <summary>
        /// Gets or sets width of the line.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets line style.
        /// </summary>
        public LineStyle Style { get; set; }

        /// <summary>
        /// Gets or sets color of <see langword="this"/> line
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the color item.
        /// </summary>
        public ColorPropertyItem ColorItem { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineModel"/> class.
        /// </summary>
        public LineModel()
        {
            // Defaults: width 1, solid, red.
            this.Width = 1;
            this.Style = LineStyle.Solid;
            this.Color = Color.Red;
            // Must run after Color is set, because the color editor reads Color when it is
            // created.
            this.SetColor();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineModel"/> class.
        /// </summary>
        /// <param name="output">
        /// The output of indicator in chart.
        /// <see cref="ILine"/>
        /// </param>
        public LineModel(ILine output)
        {
            this.Width = output.Thickness;
            this.Style = output.Style;
            this.Color = output.Color.ToColor();
            this.SetColor();
        }

        public LineModel(ILineTemplate template)
        {
            this.Width = template.Width;
            this.Style = template.Style.ToLineStyle();
            this.Color = template.Color;
            this.SetColor();
        }

        public void Update(LineTemplate lineTemplate)
        {
            if (lineTemplate == null)
            {
                return;
            }
            this.Width = lineTemplate.Width;
            this.Color = lineTemplate.Color;
            this.Style = lineTemplate.Style.ToLineStyle();
            // Refreshes the color editor from the new Color. Without this it would still show the
            // old color.
            this.ColorItem.Set();
        }

        /// <summary>
        /// Sets the value of the given line template.
        /// </summary>
        /// <param name="template">The input template value for initialization.</param>
        protected void Set(LineTemplate template)
        {
            // Writes the editor's color into Color first, so the template gets the colour the user
            // chose.
            this.ColorItem.Update();
            template.Color = this.Color;
            template.Style = this.Style.ToDashStyle();
            template.Width = this.Width;
        }

        /// <summary>
        /// Sets the color.
        /// </summary>
        protected void SetColor()
        {
            // The color editor is bound to this model's Color property, converting between the
            // media and drawing color types.
            this.ColorItem = new ColorPropertyItem(null, () => new ColorModel { Color = this.Color.ToMediaColor() }, value => { this.Color = value.Color.ToDrawingColor(); }, string.Empty);
            this.ColorItem.Set();
        }
    }
}
