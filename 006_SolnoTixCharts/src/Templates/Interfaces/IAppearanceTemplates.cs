namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a group of templates for appearance objects.
    /// </summary>
    public interface IAppearanceTemplates
    {
        /// <summary>
        /// Determines the template of the showing/hiding elements.
        /// </summary>
        IShowHideTemplate ShowHide
        {
            get;
        }

        /// <summary>
        /// Gets the crosshair panel template.
        /// </summary>
        ICrossHairTemplate CrossHair
        {
            get;
        }

        /// <summary>
        /// Gets the grid line template.
        /// </summary>
        ILineTemplate GridLine
        {
            get;
        }

        /// <summary>
        /// Gets the ruler template.
        /// </summary>
        IRulerTemplate Ruler
        {
            get;
        }

        /// <summary>
        /// Gets the surface template.
        /// </summary>
        ISurfaceTemplate Surface
        {
            get;
        }

        /// <summary>
        /// Gets the miscellaneous template.
        /// </summary>
        IMiscellaneousTemplate Miscellaneous
        {
            get;
        }

        /// <summary>
        /// Gets the highest and the lowest balloon template.
        /// </summary>
        IHighLowZonesTemplate HighLowZones
        {
            get;
        }

        /// <summary>
        /// Gets the knockout level balloon template.
        /// </summary>
        IBalloonTemplateEx KnockoutLevelsBalloon
        {
            // The same template is returned by ITemplateService.GetKnockoutLevelTemplate.
            get;
        }
    }
}
