/*
 * Draws a price button directly into four DrawingVisual layers: the high price part, the middle
 * and low parts, the buy/sell caption and a market status image. Nothing is drawn until the
 * element has a non-zero render size. Initialize runs from Loaded or SizeChanged, draws every
 * layer and then marks the element initialized. After that, Update and UpdatePriceMode redraw a
 * price layer only when its strings differ from the cached ones, and a change to any font property
 * rebuilds the cached typefaces and redraws every layer. Reset clears the price, the cache and the
 * flag, so the next Loaded or SizeChanged with a size draws everything again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using GALVENO.UI.Helpers;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Views.Converters;
using FontSizeConverter = SolnoTix.UI.Converters.FontSizeConverter;

namespace SolnoTix.TerminalModule.Controls.InstrumentTiles
{
    public class PriceVisual : FrameworkElement
    {
        /// <summary>
        /// Chooses the corner of the caption: Bid puts it bottom-left, and any other value puts it
        /// bottom-right.
        /// </summary>
        public static readonly DependencyProperty PriceButtonTypeProperty
            = DependencyProperty.Register("PriceButtonType", typeof(PriceButtonType), typeof(PriceVisual), new PropertyMetadata(PriceButtonType.Bid));

        /// <summary>
        /// A caption change redraws only the caption layer.
        /// </summary>
        public static readonly DependencyProperty BuySellTextProperty = DependencyProperty.Register(
            "BuySellText", typeof(string), typeof(PriceVisual), new PropertyMetadata(null, OnBuySellTextChanged));

        /// <summary>
        /// The font properties reuse TextElement's, so with Inherits they take values from
        /// ancestors, and every change goes through OnFontPropertiesChanged.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty = TextElement.FontFamilyProperty.AddOwner(
            typeof(PriceVisual),
            new FrameworkPropertyMetadata(SystemFonts.MessageFontFamily,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnFontPropertiesChanged));

        public static readonly DependencyProperty FontStyleProperty = TextElement.FontStyleProperty.AddOwner(
            typeof(PriceVisual),
            new FrameworkPropertyMetadata(SystemFonts.MessageFontStyle,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnFontPropertiesChanged));

        public static readonly DependencyProperty FontWeightProperty = TextElement.FontWeightProperty.AddOwner(
            typeof(PriceVisual),
            new FrameworkPropertyMetadata(SystemFonts.MessageFontWeight,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnFontPropertiesChanged));

        public static readonly DependencyProperty FontStretchProperty = TextElement.FontStretchProperty.AddOwner(
            typeof(PriceVisual),
            new FrameworkPropertyMetadata(FontStretches.Normal,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnFontPropertiesChanged));

        public static readonly DependencyProperty FontSizeProperty = TextElement.FontSizeProperty.AddOwner(
            typeof(PriceVisual),
            new FrameworkPropertyMetadata(SystemFonts.MessageFontSize,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnFontPropertiesChanged));

        /// <summary>
        /// SubPropertiesDoNotAffectRender stops changes inside the brush, such as an animated
        /// colour, from invalidating rendering; replacing the brush still triggers the font
        /// callback.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = TextElement.ForegroundProperty.AddOwner(
            typeof(PriceVisual),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits |
                FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender, OnFontPropertiesChanged));

        public static readonly DependencyProperty BackgroundProperty = TextElement.BackgroundProperty.AddOwner(
            typeof(PriceVisual),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// These are indexes into _visuals. Children later in a VisualCollection are drawn over
        /// earlier ones, so the image layer is on top.
        /// </summary>
        private const int PriceHighIndex = 0;
        private const int PriceMiddleLowIndex = 1;
        private const int TypeIndex = 2;
        private const int ImageIndex = 3;

        /// <summary>
        /// Holds the four layers created in the constructor; GetVisualChild and VisualChildrenCount
        /// expose them to WPF as this element's visual children.
        /// </summary>
        private readonly VisualCollection _visuals;

        /// <summary>
        /// These hold the last drawn strings. The draw methods compare against them to skip
        /// redrawing, and ResetCache nulls them so that non-null new text always counts as changed.
        /// </summary>
        private string _high;
        private string _middle;
        private string _low;
        private string _noWrap;

        /// <summary>
        /// While false, the cache comparisons are bypassed and every draw call paints.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Compared by reference in Update, so the image layer is repainted only when the converter
        /// returns a different object.
        /// </summary>
        private ImageSource _imageSource;

        private DisplayPriceMode _priceMode;
        private PriceViewModel _price;

        /// <summary>
        /// Built on first use and cleared whenever a font property changes.
        /// </summary>
        private Typeface _normalTypeFace;
        private Typeface _boldTypeFace;

        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }

        protected override int VisualChildrenCount
        {
            get { return _visuals.Count; }
        }

        public PriceButtonType PriceButtonType
        {
            get { return (PriceButtonType)GetValue(PriceButtonTypeProperty); }
            set { SetValue(PriceButtonTypeProperty, value); }
        }

        public string BuySellText
        {
            get { return (string)GetValue(BuySellTextProperty); }
            set { SetValue(BuySellTextProperty, value); }
        }

        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        public static void SetFontFamily(DependencyObject element, FontFamily value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                element.SetValue(FontFamilyProperty, value);
            }
        }

        public static FontFamily GetFontFamily(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            {
                return (FontFamily)element.GetValue(FontFamilyProperty);
            }
        }

        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }

        public static void SetFontStyle(DependencyObject element, FontStyle value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                element.SetValue(FontStyleProperty, value);
            }
        }

        public static FontStyle GetFontStyle(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            {
                return (FontStyle)element.GetValue(FontStyleProperty);
            }
        }

        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }

        public static void SetFontWeight(DependencyObject element, FontWeight value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                element.SetValue(FontWeightProperty, value);
            }
        }

        public static FontWeight GetFontWeight(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            {
                return (FontWeight)element.GetValue(FontWeightProperty);
            }
        }

        public FontStretch FontStretch
        {
            get { return (FontStretch)GetValue(FontStretchProperty); }
            set { SetValue(FontStretchProperty, value); }
        }

        public static void SetFontStretch(DependencyObject element, FontStretch value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                element.SetValue(FontStretchProperty, value);
            }
        }

        public static FontStretch GetFontStretch(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            {
                return (FontStretch)element.GetValue(FontStretchProperty);
            }
        }

        [TypeConverter(typeof(FontSizeConverter))]
        [Localizability(LocalizationCategory.None)]
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        public static void SetFontSize(DependencyObject element, double value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                element.SetValue(FontSizeProperty, value);
            }
        }

        [TypeConverter(typeof(FontSizeConverter))]
        public static double GetFontSize(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            {
                return (double)element.GetValue(FontSizeProperty);
            }
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public static void SetForeground(DependencyObject element, Brush value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                element.SetValue(ForegroundProperty, value);
            }
        }

        public static Brush GetForeground(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            {
                return (Brush)element.GetValue(ForegroundProperty);
            }
        }

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        private Typeface NormalTypeface
        {
            get
            {
                // Built from the current font properties; the bold variant differs only in weight.
                return _normalTypeFace ?? (_normalTypeFace = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch));
            }
        }

        private Typeface BoldTypeFace
        {
            get
            {
                return _boldTypeFace ?? (_boldTypeFace = new Typeface(FontFamily, FontStyle, FontWeights.Bold, FontStretch));
            }
        }
        
        private bool IsRendered
        {
            get
            {
                // Before the first layout RenderSize is 0 by 0, so every draw method returns early
                // until both dimensions are positive.
                return RenderSize.Width > 0 && RenderSize.Height > 0;
            }
        }

        public PriceVisual()
        {
            // Exactly four layers, in the order the index constants expect.
            _visuals = new VisualCollection(this)
            {
                new DrawingVisual(),
                new DrawingVisual(),
                new DrawingVisual(),
                new DrawingVisual()
            };
            Loaded += OnLoaded;
            SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Does not clear the layers themselves; their old drawings stay until the next redraw.
        /// </summary>
        public void Reset()
        {
            ResetCache();
            _price = null;
            _isInitialized = false;
        }

        public void UpdatePriceMode(DisplayPriceMode priceMode)
        {
            // Skipping an unchanged mode keeps the cache intact, so no redraw happens.
            if (_priceMode == priceMode)
                return;

            _priceMode = priceMode;

            // Clearing the cache forces SetPrice to repaint even when the price strings are
            // unchanged, because the layout differs between modes.
            ResetCache();

            SetPrice();
        }

        public void Update(PriceViewModel price, MarketStatusSummary marketStatus)
        {
            // The price is dereferenced here, so it must not be null. The image is redrawn before
            // the price is stored.
            var imageSource = MarketStatusImageConverter.GetImageSource(marketStatus, price.IsMovedUp);

            if (_imageSource != imageSource)
            {
                _imageSource = imageSource;
                DrawImage();
            }

            _price = price;
            SetPrice();
        }
        
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Loaded may come before layout gives a size, so SizeChanged also tries;
            // _isInitialized makes whichever comes second a no-op.
            if (IsRendered && !_isInitialized)
            {
                Initialize();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (IsRendered && !_isInitialized)
            {
                Initialize();
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == FlowDirectionProperty)
            {
                // FlowDirection affects alignment in CreateFormattedText. This only clears the
                // cached strings, so the next SetPrice repaints the price layers; the caption and
                // image are not redrawn here.
                ResetCache();
            }

            base.OnPropertyChanged(e);
        }

        private static void OnFontPropertiesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PriceVisual)?.OnFontPropertiesChanged();
        }

        /// <summary>
        /// The typefaces are always rebuilt; once the element has a size every layer is redrawn.
        /// </summary>
        private void OnFontPropertiesChanged()
        {
            // Clearing the typefaces makes the next access rebuild them from the new font values,
            // even when nothing can be drawn yet.
            _boldTypeFace = null;
            _normalTypeFace = null;
            if (!IsRendered)
                return;

            // Clearing the flag first disables the cache checks, so Initialize repaints every
            // price layer.
            _isInitialized = false;
            Initialize();
        }

        private static void OnBuySellTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PriceVisual)?.DrawBuySellText();
        }

        private void SetPrice()
        {
            // Without a price or a size there is nothing to draw. The caches are left as they are,
            // so a later call still compares correctly.
            if (_price == null || !IsRendered) return;

            string high;
            string middle;
            string low;

            // The out parameters come back in low, middle, high order, which differs from the
            // order the draw calls use.
            _price.GetPriceParts(out low, out middle, out high);

            // With FX formatting the price is split into three parts. OneLine puts them side by
            // side; the other mode centres middle and low and puts high at the top-left. Without
            // FX formatting a single string is drawn.
            if (_price.FxFormattingEnabled)
            {
                if (_priceMode == DisplayPriceMode.OneLine)
                {
                    DrawHighMiddleLowPrice(high, middle, low);
                }
                else
                {
                    DrawMiddleAndLowPrice(middle, low);
                    DrawHighPrice(high);
                }
                // The caches are updated only after drawing, so the draw methods above compared
                // the new strings against the previous ones.
                _high = high;
                _middle = middle;
                _low = low;
            }
            else
            {
                DrawMiddleNoWrap(_price.PriceValueNoWrap);
                _noWrap = _price.PriceValueNoWrap;
            }
        }

        private void ResetCache()
        {
            _high = null;
            _low = null;
            _middle = null;
            _noWrap = null;
        }

        private void Initialize()
        {
            // The caption, the price and then the image are drawn. The flag is set last so that
            // SetPrice inside paints without cache checks.
            DrawBuySellText();
            SetPrice();
            DrawImage();
            _isInitialized = true;
        }

        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes")]
        private void DrawBuySellText()
        {
            if (!IsRendered) return;

            // RenderOpen replaces the layer's previous content once closed, so a null caption
            // leaves the layer empty.
            using (DrawingContext drawingContext = GetDrawingContext(TypeIndex))
            {
                if (BuySellText != null)
                {
                    var typeText = CreateFormattedText(BuySellText, NormalTypeface, FontSize);
                    // For example, with a 100 by 40 element and 30 by 12 text, Bid draws at (0,
                    // 28) and Ask draws at (70, 28).
                    var text = PriceButtonType == PriceButtonType.Bid
                        ? new Point(0, RenderSize.Height - typeText.Height)
                        : new Point(RenderSize.Width - typeText.Width, RenderSize.Height - typeText.Height);
                    drawingContext.DrawText(typeText, text);
                }
                // Close commits the drawing; the using block then disposes the context again,
                // which the SuppressMessage attribute acknowledges.
                drawingContext.Close();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes")]
        private void DrawImage()
        {
            if (!IsRendered) return;

            using (DrawingContext drawingContext = GetDrawingContext(ImageIndex))
            {
                if (_imageSource != null)
                {
                    // The image is drawn at its natural size in the top-right corner; with width
                    // 100 and a 16-wide image, its left edge is at 84.
                    drawingContext.DrawImage(_imageSource, new Rect(RenderSize.Width - _imageSource.Width, 0, _imageSource.Width, _imageSource.Height));
                }
                drawingContext.Close();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes")]
        private void DrawHighMiddleLowPrice(string high, string middle, string low)
        {
            if (_isInitialized && high == _high && middle == _middle && low == _low) return;

            using (DrawingContext hiContext = GetDrawingContext(PriceHighIndex))
            using (DrawingContext mlContext = GetDrawingContext(PriceMiddleLowIndex))
            {
                // If any part is null, both layers are reopened and closed empty, which clears
                // them.
                if ((high != null) && (middle != null) && (low != null))
                {
                    // FontFamilyHelper picks the size from the total character count and the
                    // available width. High and low are drawn 5 points smaller, so a size of 20
                    // gives 15 for them.
                    var specFontSize = FontFamilyHelper.GetCompatibleSize(FontFamily, (high.Length + middle.Length + low.Length), RenderSize.Width);
                    var middleText = CreateFormattedText(middle, BoldTypeFace, specFontSize);
                    var highText = CreateFormattedText(high, BoldTypeFace, specFontSize - 5);
                    var lowText = CreateFormattedText(low, BoldTypeFace, specFontSize - 5);

                    // Centres the whole row. With width 120 and part widths 20, 40 and 20, x is
                    // 20, so high starts at 20, middle at 40 and low at 80.
                    var x = (RenderSize.Width / 2) - (highText.Width / 2) - (middleText.Width / 2) - (lowText.Width / 2);
                    var y = (RenderSize.Height / 2) - (middleText.Height / 2);
                    var middleBaseline = middleText.Baseline;
                    var highBaseline = highText.Baseline;
                    var lowBaseline = lowText.Baseline;
                    // High and low are shifted down by their baseline difference so that all three
                    // share middle's baseline; if middle's baseline is 16 and high's is 12, high
                    // is drawn 4 lower.
                    hiContext.DrawText(highText, new Point(x, y + middleBaseline - highBaseline));
                    mlContext.DrawText(middleText, new Point(x + highText.Width, y));
                    mlContext.DrawText(lowText, new Point(x + highText.Width + middleText.Width, y + middleBaseline - lowBaseline));
                }

                hiContext.Close();
                mlContext.Close();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes")]
        private void DrawHighPrice(string high)
        {
            if (_isInitialized && high == _high) return;

            using (DrawingContext drawingContext = GetDrawingContext(PriceHighIndex))
            {
                if (high != null)
                {
                    // In two-line mode the high part uses the normal typeface and FontSize at the
                    // top-left, unlike the bold, fitted size used in one-line mode.
                    var highText = CreateFormattedText(high, NormalTypeface, FontSize);
                    drawingContext.DrawText(highText, new Point(0, 0));
                }

                drawingContext.Close();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes")]
        private void DrawMiddleNoWrap(string noWrap)
        {
            if (_isInitialized && noWrap == _noWrap) return;
            // The high layer is opened and closed empty so that any high part left from FX
            // formatting disappears.
            using (DrawingContext hiContext = GetDrawingContext(PriceHighIndex))
            using (DrawingContext mlContext = GetDrawingContext(PriceMiddleLowIndex))
            {
                if ((noWrap != null))
                {
                    var specFontSize = FontFamilyHelper.GetCompatibleSize(FontFamily, noWrap.Length, RenderSize.Width);
                    var text = CreateFormattedText(noWrap, BoldTypeFace, specFontSize);
                    // For example, width 120 and text 60 by 20 in a 40-high element puts the text
                    // at (30, 10).
                    mlContext.DrawText(text, new Point((RenderSize.Width / 2) - (text.Width / 2), (RenderSize.Height / 2) - (text.Height / 2)));
                }
                mlContext.Close();
                hiContext.Close();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes")]
        private void DrawMiddleAndLowPrice(string middle, string low)
        {
            if (_isInitialized && middle == _middle && low == _low) return;

            using (DrawingContext mlContext = GetDrawingContext(PriceMiddleLowIndex))
            {
                if ((middle != null) && (low != null))
                {
                    // Only the middle part is bold and sized to fit the width; low uses the normal
                    // typeface and FontSize, and both share the same top edge rather than a
                    // baseline.
                    var middleText = CreateFormattedText(middle, BoldTypeFace, FontFamilyHelper.GetCompatibleSize(FontFamily, middle.Length, RenderSize.Width));
                    var lowText = CreateFormattedText(low, NormalTypeface, FontSize);

                    var x = (RenderSize.Width / 2) - (middleText.Width / 2) - (lowText.Width / 2);
                    var y = (RenderSize.Height / 2) - (middleText.Height / 2);
                    mlContext.DrawText(middleText, new Point(x, y));
                    mlContext.DrawText(lowText, new Point(x + middleText.Width, y));
                }
                mlContext.Close();
            }
        }

        private DrawingContext GetDrawingContext(int index)
        {
            // The index must be 0 to 3. The cast holds because the constructor fills every slot
            // with a DrawingVisual.
            var visual = (DrawingVisual)GetVisualChild(index);
            return visual?.RenderOpen();
        }

        private FormattedText CreateFormattedText(string text, Typeface typeface, double fontSize)
        {
            // The text uses the current culture and this element's FlowDirection, with no number
            // substitution, and right-to-left flow also aligns the text to the right.
            return new FormattedText(
                text,
                CultureInfo.CurrentCulture,
                FlowDirection,
                typeface,
                fontSize,
                Foreground,
                null,
                TextFormattingMode.Display)
            {
                TextAlignment = FlowDirection == FlowDirection.RightToLeft ? TextAlignment.Right : TextAlignment.Left
            };
        }
    }
}
