/*
 * Groups the chart's appearance settings (crosshair, show/hide switches, grid lines, ruler,
 * surface, miscellaneous options, high/low zones and a balloon style) into one object. Each one is
 * also exposed through IAppearanceTemplates as a read-only interface view. The constructor fills
 * every slot with a fresh default instance, so no property starts null. It then passes ShowHide
 * and Miscellaneous to AddChild and turns TrackIsDirty on as its last step.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using IxneDor.Core;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public sealed class AppearanceTemplates : ObjectBase, IAppearanceTemplates
    {
        public CrossHairTemplate CrossHair { get; set; }

        public ShowHideTemplate ShowHide { get; set; }

        public LineTemplate GridLines
        {
            get;
            set;
        }

        public RulerTemplate Ruler { get; set; }

        
        public SurfaceTemplate Surface { get; set; }

        public MiscellaneousTemplate Miscellaneous { get; set; }
        public HighLowZonesTemplate HighLowZones { get; set; }
        
        public BalloonTemplateEx KnockoutLevelsBalloon { get; set; }

        ICrossHairTemplate IAppearanceTemplates.CrossHair
        {
            get { return CrossHair; }
        }

        /// <summary>
        /// The interface names this member GridLine while the class property is GridLines; both
        /// return the same instance.
        /// </summary>
        ILineTemplate IAppearanceTemplates.GridLine
        {
            get { return GridLines; }
        }

        IRulerTemplate IAppearanceTemplates.Ruler
        {
            get { return Ruler; }
        }

        ISurfaceTemplate IAppearanceTemplates.Surface
        {
            get { return Surface; }
        }

        IMiscellaneousTemplate IAppearanceTemplates.Miscellaneous
        {
            get { return Miscellaneous; }
        }

        IHighLowZonesTemplate IAppearanceTemplates.HighLowZones
        {
            get { return HighLowZones; }
        }

        IShowHideTemplate IAppearanceTemplates.ShowHide
        {
            get { return ShowHide; }
        }

        IBalloonTemplateEx IAppearanceTemplates.KnockoutLevelsBalloon
        {
            get { return KnockoutLevelsBalloon;    }
        }

        public AppearanceTemplates()
        {
            ShowHide = new ShowHideTemplate();

            CrossHair = new CrossHairTemplate();
            Ruler = new RulerTemplate();
            Surface = new SurfaceTemplate();
            // This uses the parameterless BalloonTemplateEx constructor, so LabelColor and
            // BorderColor stay at default(Color). Only Line is replaced, with a dashed line in a
            // fixed RGB colour.
            KnockoutLevelsBalloon =new BalloonTemplateEx {Line = new LineTemplate {Color = Color.FromArgb(63,13,99), Style = DashStyle.Dash}};

            GridLines = new LineTemplate { Color = Color.LightGray, Style = DashStyle.Dash };
            Miscellaneous = new MiscellaneousTemplate();
            HighLowZones = new HighLowZonesTemplate();

            // Only these two of the eight templates are passed to AddChild; the other six are held
            // here but not passed.
            AddChild(ShowHide);
            AddChild(Miscellaneous);
            // Enabled only after every default above has been assigned.
            TrackIsDirty = true;
        }
    }
}
