/*
 * Models a rotatable text box on the chart whose center is either tied to a date and value
 * (CenterChartPoint) or floating at a fixed screen position (CenterPoint); the Floating flag
 * chooses which one counts, or the comment template does when the flag is null. Setting Text,
 * Font, Alignment or Floating clears IsWidthNormalized, which in turn clears IsSizeNormalized, and
 * setting Size clears IsSizeNormalized alone. NormalizeSize re-measures the text and sets both
 * flags again. GetCenter feeds GetPoints, GetRotatingPoint and GetResizePoint, and ToRegion builds
 * on GetPoints, so every geometry call needs the same transformation and template services.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using IxneDor.Computation;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Interfaces;
using System.Xml.Serialization;
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Comment chart object
    /// </summary>
    public class Comment : ChartObjectBase
    {
        #region Constructor

        /// <summary>
        ///     Comment chart object
        /// </summary>
        public Comment()
            : this(new ChartPoint(DateTime.Now, decimal.Zero))
        {
        }
        /// <summary>
        ///     Comment chart object
        /// </summary>
        public Comment(ChartPoint point)
        {
            // Assigned through the setter, so the object starts with empty text rather than null
            // and with width normalization cleared; NormalizeSize later measures empty text as a
            // single space.
            Text = string.Empty;
            // Floating is still null here, so the template decides whether this chart point or
            // CenterPoint is used, until SetFloating or the Floating setter stores a value. The
            // parameterless constructor passes the current time with a zero value.
            CenterChartPoint = point;
            // The rotate and resize handles get their own parts with the rotate and
            // diagonal-resize cursor types; the body part comes from the base constructor.
            RotatingPointPart = new ChartObjectPart(this, false, SolnoTix.Charts.Enums.CursorType.Rotate);
            ResizePointPart = new ChartObjectPart(this, false, SolnoTix.Charts.Enums.CursorType.SizeNWSE);
        }

        #endregion
        #region Fields and Properties

        /// <summary>
        /// Backing field for IsWidthNormalized; it should only change through the property setter,
        /// so that clearing it also clears IsSizeNormalized.
        /// </summary>
        private bool _isWidthNormalized;
        private Size _size;
        /// <summary>
        /// Backing fields for Font, Floating, Text and Alignment, whose setters all clear
        /// IsWidthNormalized so the measured box is redone.
        /// </summary>
        private FontTemplate _font;
        private bool? _floating;
        private string _text;
        private StringAlignment? _alignment;

        /// <summary>
        ///     Part for rotating
        /// </summary>
        [XmlIgnore]
        public IChartObjectPart RotatingPointPart { get; private set; }
        /// <summary>
        ///     Part for resizing
        /// </summary>
        [XmlIgnore]
        public IChartObjectPart ResizePointPart { get; private set; }
        /// <summary>
        ///     Flag indicating size normalization has been required
        /// </summary>
        [XmlIgnore]
        public bool IsSizeNormalized { get; private set; }
        /// <summary>
        ///     Flag indicating width normalization has been required
        /// </summary>
        [XmlIgnore]
        public bool IsWidthNormalized
        {
            get
            {
                return _isWidthNormalized;
            }

            set
            {
                _isWidthNormalized = value;
                // Only a change to false cascades: clearing width normalization forces size
                // normalization to be redone too, while setting true leaves IsSizeNormalized as it
                // was.
                if (!_isWidthNormalized)
                {
                    IsSizeNormalized = false;
                }
            }
        }
        /// <summary>
        ///     Comment size
        /// </summary>
        public Size Size
        {
            get
            {
                return _size;
            }

            set
            {
                _size = value;
                // Any size assignment, including the one NormalizeSize makes, marks the size as
                // not normalized; IsWidthNormalized is left untouched.
                IsSizeNormalized = false;
            }
        }
        /// <summary>
        ///     Fill color
        /// </summary>
        [XmlIgnore]
        public Color? BrushColor { get; set; }
        /// <summary>
        ///     Border color
        /// </summary>
        [XmlIgnore]
        public Color? BorderColor { get; set; }
        /// <summary>
        ///     Border width
        /// </summary>
        public int? BorderWidth { get; set; }
        /// <summary>
        ///     Border style
        /// </summary>
        public DashStyle? BorderStyle { get; set; }
        /// <summary>
        ///     Label font
        /// </summary>
        public FontTemplate Font
        {
            get
            {
                return _font;
            }

            set
            {
                _font = value;
                // A new font changes the text metrics, so width normalization and, through the
                // cascade, size normalization are cleared.
                IsWidthNormalized = false;
            }
        }
        /// <summary>
        ///     Flag indicating transparency presence
        /// </summary>
        public bool? Transparency { get; set; }
        /// <summary>
        ///     Chart point
        /// </summary>
        public ChartPoint CenterChartPoint { get; set; }
        /// <summary>
        ///     Center point
        /// </summary>
        public PointF? CenterPoint { get; set; }
        /// <summary>
        ///     Floating properties
        /// </summary>
        public bool? Floating
        {
            get
            {
                return _floating;
            }

            set
            {
                _floating = value;
                // Assigning Floating directly only flips the flag and clears width normalization.
                // It does not move the center between CenterChartPoint and CenterPoint;
                // SetFloating does that.
                IsWidthNormalized = false;
            }
        }
        /// <summary>
        ///     Text
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }

            set
            {
                _text = value;
                // Changed text has to be measured again, so normalization is cleared.
                IsWidthNormalized = false;
            }
        }
        /// <summary>
        ///     Text angle
        /// </summary>
        public float Angle { get; set; }
        /// <summary>
        ///     Text aligmnent in the comment rectangle
        /// </summary>
        public StringAlignment? Alignment
        {
            get
            {
                return _alignment;
            }

            set
            {
                _alignment = value;
                IsWidthNormalized = false;
            }
        }
        /// <summary>
        ///     Fill color value (for serialization)
        /// </summary>
        public string FillColorValue
        {
            get
            {
                // BrushColor is excluded from XML, so the fill color is saved and restored through
                // this string form.
                return SerializationHelper.ToSerializableString(BrushColor);
            }
            set
            {
                BrushColor = SerializationHelper.ToNullableColor(value);
            }
        }
        /// <summary>
        ///     Border color value (for serialization)
        /// </summary>
        public string BorderColorValue
        {
            get
            {
                // BorderColor is excluded from XML, so the border color is saved and restored
                // through this string form.
                return SerializationHelper.ToSerializableString(BorderColor);
            }
            set
            {
                BorderColor = SerializationHelper.ToNullableColor(value);
            }
        }
        /// <summary>
        ///     Flag indicating existence of custom properties in chart object
        /// </summary>
        public override bool HasCustomProperties
        {
            get
            {
                // Counts only the style overrides checked below. Text, Angle, Alignment and
                // position do not make the comment custom, and the base class check is not
                // consulted.
                if (BrushColor.HasValue) return true;
                if (BorderColor.HasValue) return true;
                if (BorderWidth.HasValue) return true;
                if (BorderStyle.HasValue) return true;
                if (Font != null) return true;
                if (Transparency.HasValue) return true;
                if (Floating.HasValue) return true;
                return false;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        ///     Get center point
        /// </summary>
        public PointF GetCenter(IXTransformationService xTransformationService, IYTransformationService yTransformationService, ITemplateService templateService)
        {
            // A null Floating defers to the template's Floating default. In chart-bound mode the
            // date and value are projected to screen coordinates. In floating mode CenterPoint
            // must hold a value, or reading Value throws InvalidOperationException.
            if (!(Floating ?? GetTemplate(templateService).Floating))
            {
                return CenterChartPoint.ToPoint(xTransformationService, yTransformationService);
            }

            return CenterPoint.Value;
        }
        /// <summary>
        ///     Set center point
        /// </summary>
        public void SetCenter(PointF center, IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            ITemplateService templateService)
        {
            if (Floating ?? GetTemplate(templateService).Floating)
            {
                // Floating comments keep the raw screen point.
                CenterPoint = center;
            }
            else
            {
                // Otherwise the existing CenterChartPoint is updated in place from the screen
                // position, so it must not be null in this mode.
                CenterChartPoint.FromPointF(center, xTransformationService, yTransformationService);
            }
        }
        /// <summary>
        ///     Set floating value
        /// </summary>
        public void SetFloating(bool? value, IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            ITemplateService templateService)
        {
            // Nothing happens when the stored flag already equals the request, including when both
            // are null.
            if (Floating == value) return;
            // A null request resolves through the template, but the stored flag always ends up as
            // an explicit true or false, never null.
            if (value ?? GetTemplate(templateService).Floating)
            {
                // The current chart-bound position is captured as a screen point before the chart
                // point is dropped, so the comment stays where it is drawn.
                if (CenterChartPoint != null) CenterPoint = CenterChartPoint.ToPoint(xTransformationService, yTransformationService);
                CenterChartPoint = null;
                Floating = true;
            }
            else
            {
                // Reuses an existing screen point, or derives one from the chart point when there
                // is none. It then builds a fresh chart point from that screen point, so the
                // comment is anchored at the same spot on the chart, and clears CenterPoint
                // afterwards.
                if (CenterPoint == null) CenterPoint = CenterChartPoint.ToPoint(xTransformationService, yTransformationService);
                CenterChartPoint = new ChartPoint();
                CenterChartPoint.FromPointF(CenterPoint.Value, xTransformationService, yTransformationService);
                CenterPoint = null;
                Floating = false;
            }
        }
        /// <summary>
        ///     Get comment template
        /// </summary>
        public ICommentTemplate GetTemplate(ITemplateService templateService)
        {
            // The template is fetched anew on each call, and templateService must not be null.
            return templateService.GetChartObjectTemplates().Comment;
        }
        /// <summary>
        ///     Normalize comment size
        /// </summary>
        public void NormalizeSize(IDrawingContext graphics, IGdiService gdiService, ITemplateService templateService)
        {
            // Empty or null text is measured as a single space, so the box still gets a line
            // height.
            var text = string.IsNullOrEmpty(Text) ? " " : Text;
            var template = GetTemplate(templateService);
            // The comment's own font takes precedence over the template font.
            var font = gdiService.CreateFont(Font ?? template.Font);

            // A zero width or height means there is no usable box yet, so the text is measured
            // unconstrained with WinForms TextRenderer. Otherwise it is measured within the
            // current box, using the alignment and the width-normalized flag.
            if (Size.Height == 0 || Size.Width == 0)
            {
                Size = System.Windows.Forms.TextRenderer.MeasureText(text, font);
            }
            else
            {
                Size = graphics.MeasureText(text, font, new SizeF(Size.Width, Size.Height), Alignment ?? template.Alignment, IsWidthNormalized);
            }

            if (!IsWidthNormalized)
            {
                // Setting the flag after Size is assigned keeps it true, because the Size setter
                // only clears IsSizeNormalized.
                IsWidthNormalized = true;
            }

            // Must come last, because the Size assignment above cleared this flag.
            IsSizeNormalized = true;
        }
        /// <summary>
        ///     Get rotating point (center + half height upper)
        /// </summary>
        public PointF GetRotatingPoint(IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            ITemplateService templateService)
        {
            var center = GetCenter(xTransformationService, yTransformationService, templateService);
            // The handle starts half the box height above the center, for example (100, 30) for a
            // center of (100, 50) and a height of 40, and is then rotated about the center by
            // Angle.
            var basic = new PointF(center.X, center.Y - Size.Height / 2f);
            var rotated = Geometry.RotateToAngle(center, basic, Angle);
            return Geometry.GetPointOnLine(center, rotated);
        }
        /// <summary>
        ///     Get resize point
        /// </summary>
        public PointF GetResizePoint(IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            ITemplateService templateService)
        {
            var points = GetPoints(xTransformationService, yTransformationService, templateService);
            // Index 2 is the corner built from the right edge and the lower half-height. At an
            // Angle of zero that is the bottom-right corner, matching the diagonal-resize handle.
            return points[2];
        }
        /// <summary>
        ///     Get comment rectangle
        /// </summary>
        public PointF[] GetPoints(IXTransformationService xTransformationService, IYTransformationService yTransformationService, ITemplateService templateService)
        {
            var center = GetCenter(xTransformationService, yTransformationService, templateService);
            // The object's border width overrides the template's. It widens the box only
            // horizontally; the height stays Size.Height.
            var borderWidth = BorderWidth ?? GetTemplate(templateService).BorderWidth;
            var halfWidth = Size.Width / 2f;
            // Float division keeps half pixels, so a height of 41 gives 20.5.
            var halfHeight = Size.Height / 2f;
            // Each side gets the border width added, so the box stays centered. Example: center X
            // 100, width 80, border 2 gives a right edge at 142 and a left edge at 58.
            var leftOffset = center.X - halfWidth - borderWidth;
            var rightOffset = center.X + halfWidth + borderWidth;

            // Corners are returned in the order top-left, top-right, bottom-right, bottom-left as
            // laid out before rotation, each rotated about the center by Angle.
            return new[]
            {
                Geometry.RotateToAngle(center, new PointF(leftOffset, center.Y - halfHeight), Angle),
                Geometry.RotateToAngle(center, new PointF(rightOffset, center.Y - halfHeight), Angle),
                Geometry.RotateToAngle(center, new PointF(rightOffset, center.Y + halfHeight), Angle),
                Geometry.RotateToAngle(center, new PointF(leftOffset, center.Y + halfHeight), Angle),
            };
        }
        /// <summary>
        ///     Get region
        /// </summary>
        public Region ToRegion(IGdiService gdiService, IXTransformationService xTransformationService, IYTransformationService yTransformationService,
            ITemplateService templateService)
        {
            var points = GetPoints(xTransformationService, yTransformationService, templateService);
            // The region covers the rotated four-corner outline, turned into a path by gdiService.
            return new Region(gdiService.ToLinePath(points));
        }
        /// <summary>
        ///     Incoming visitor for visitor pattern
        /// </summary>
        public override void Accept(IChartObjectVisitor visitor)
        {
            // Double dispatch: the visitor receives the concrete Comment type.
            visitor.VisitComment(this);
        }
        #endregion
    }
}
