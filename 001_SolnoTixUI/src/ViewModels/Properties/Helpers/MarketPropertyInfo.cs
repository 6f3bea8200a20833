/*
 * Holds chart display settings (chart type, interval, and arrow, price, closed-market and knockout
 * colors) and fills them in the constructor from branded configuration and the current session.
 * The constructor builds two up/down price color pairs once: a default pair and a ForexJp pair.
 * The price and knockout arrow setters compare each incoming color with these pairs and replace
 * one with the other, so the stored color follows the session's IsForexJp flag. Setting
 * PriceUpColor or PriceDownColor also overwrites the matching knockout arrow color.
 */
using IxneDor;
using SolnoTix.UI.Business.PropertyRegistry;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using GALVENO.UI.Helpers.Serialization;

namespace SolnoTix.UI.ViewModels.Properties.Helpers
{
    public class MarketPropertyInfo : SettingsBase
    {
        #region defaults

        /// <summary>
        /// The constructor turns these hex strings into new ColorModel instances with ToColor.
        /// Arrow, closed-market and knockout background colors take these fixed values, while price
        /// colors come from branding.
        /// </summary>
        private const string DefaultArrowUpColor = "#FFFFFFFF";
        private const string DefaultArrowDownColor = "#FF000000";
        private const string DefaultUnselectedKnockoutPriceColor = "#FFFFFFFF";
        private const string DefaultClosedMarketColor = "#FF000000";
        protected const ChartType DefaultChartType = ChartType.JapaneseCandlesticksFilled;
        #endregion
        /// <summary>
        /// The constructor builds these reference pairs once from branded colors. The color setters
        /// compare incoming values against them with Equals to decide whether to swap a default
        /// color for a ForexJp color or back.
        /// </summary>
        private readonly ColorModel _defaultUpColorModel;
        private readonly ColorModel _defaultDownColorModel;
        private readonly ColorModel _forexJpUpColorModel;
        private readonly ColorModel _forexJpDownColorModel;
        protected const PeriodType DefaultInterval = PeriodType.Day;
        private ColorModel _arrowUpColor;
        private ColorModel _arrowDownColor;
        private ColorModel _priceUpColor;
        private ColorModel _priceDownColor;
        private ColorModel _closedMarketColor;
        private ColorModel _unselectedKnockoutArrowDownColor;
        private ColorModel _unselectedKnockoutArrowUpColor;
        private ColorModel _unselectedKnockoutPriceBackgroundColor;

        /// <summary>
        /// The constructor never assigns AutoRollover, so it starts false. These three are plain
        /// auto-properties and, unlike the color properties, raise no change notification through
        /// Set.
        /// </summary>
        public bool AutoRollover { get; set; }
        public ChartType ChartType { get; set; }
        public PeriodType Interval { get; set; }

        /// <summary>
        /// Arrow up sign color
        /// </summary>
		public ColorModel ArrowUpColor
        {
            get { return _arrowUpColor; }
            set { Set(ref _arrowUpColor, value, nameof(ArrowUpColor)); }
        }
        /// <summary>
        /// Arrow down sign color
        /// </summary>
        public ColorModel ArrowDownColor
        {
            get { return _arrowDownColor; }
            set { Set(ref _arrowDownColor, value, nameof(ArrowDownColor)); }
        }
        /// <summary>
        /// Price if it is greater than previous
        /// </summary>
        public ColorModel PriceUpColor
        {
            get { return _priceUpColor; }
            set
            {
                // IsForexJp is read again on every set. If no session or no server settings are
                // present, the chain yields null and GetValueOrDefault treats it as false, so the
                // default pair applies.
                var forexJp = ServiceLocator.TryGetInstance<ISession>()?.ServerSettings?.IsForexJp;

                // value must be non-null, since Equals is called on it. Example: in a ForexJp
                // session, assigning a color equal to the default up color stores the ForexJp up
                // color instead.
                if ((forexJp.GetValueOrDefault()) && value.Equals(_defaultUpColorModel))
                {
                    //if user changes shared color - fix it
                    Set(ref _priceUpColor, _forexJpUpColorModel, nameof(PriceUpColor));
                    // The knockout up field is written directly, without its own setter. Every
                    // branch here writes both fields, so the price and knockout up colors match
                    // after any price change.
                    Set(ref _unselectedKnockoutArrowUpColor, _forexJpUpColorModel, nameof(PriceUpColor));
                }
                else
                {
                    // This is the reverse case: outside ForexJp, a color equal to the ForexJp up
                    // color is replaced with the default up color.
                    if ((!forexJp.GetValueOrDefault()) && value.Equals(_forexJpUpColorModel))
                    {
                        //if user changes shared color - fix it
                        Set(ref _priceUpColor, _defaultUpColorModel, nameof(PriceUpColor));
                        Set(ref _unselectedKnockoutArrowUpColor, _defaultUpColorModel, nameof(PriceUpColor));
                    }
                    else
                    {
                        // Any other color is stored as given, whatever the session kind.
                        Set(ref _priceUpColor, value, nameof(PriceUpColor));
                        Set(ref _unselectedKnockoutArrowUpColor, value, nameof(PriceUpColor));
                    }
                }
            }
        }
        /// <summary>
        /// Price if it is less than previous
        /// </summary>
        public ColorModel PriceDownColor
        {
            get { return _priceDownColor; }
            set
            {
                var forexJp = ServiceLocator.TryGetInstance<ISession>()?.ServerSettings?.IsForexJp;

                // This mirrors PriceUpColor with the down pair. It swaps the default and ForexJp
                // down colors by session and copies the result into the knockout arrow down field.
                if ((forexJp.GetValueOrDefault()) && value.Equals(_defaultDownColorModel))
                {
                    //if user changes shared color - fix it
                    Set(ref _priceDownColor, _forexJpDownColorModel, nameof(PriceDownColor));
                    Set(ref _unselectedKnockoutArrowDownColor, _forexJpDownColorModel, nameof(PriceDownColor));
                }
                else
                {
                    if ((!forexJp.GetValueOrDefault()) && value.Equals(_forexJpDownColorModel))
                    {
                        //if user changes shared color - fix it
                        Set(ref _priceDownColor, _defaultDownColorModel, nameof(PriceDownColor));
                        Set(ref _unselectedKnockoutArrowDownColor, _defaultDownColorModel, nameof(PriceDownColor));
                    }
                    else
                    {
                        Set(ref _priceDownColor, value, nameof(PriceDownColor));
                        Set(ref _unselectedKnockoutArrowDownColor, value, nameof(PriceDownColor));
                    }
                }
            }
        }
        /// <summary>
        /// Color of the closed market on the chart
        /// </summary>
        public ColorModel ClosedMarketColor
        {
            get { return _closedMarketColor; }
            set { Set(ref _closedMarketColor, value, nameof(ClosedMarketColor)); }
        }
        /// <summary>
        /// Unselected arrow (target bar) color, if arrow direction is down
        /// </summary>        
        public ColorModel UnselectedKnockoutArrowDownColor
        {
            get { return _unselectedKnockoutArrowDownColor; }
            set
            {
                var forexJp = ServiceLocator.TryGetInstance<ISession>()?.ServerSettings?.IsForexJp;

                // This is the same swap as in PriceDownColor, but it writes only this field, so
                // setting it leaves the price down color unchanged.
                if ((forexJp.GetValueOrDefault()) && value.Equals(_defaultDownColorModel))
                {
                    Set(ref _unselectedKnockoutArrowDownColor, _forexJpDownColorModel, nameof(UnselectedKnockoutArrowDownColor));
                }
                else
                {
                    if ((!forexJp.GetValueOrDefault()) && value.Equals(_forexJpDownColorModel))
                    {
                        Set(ref _unselectedKnockoutArrowDownColor, _defaultDownColorModel, nameof(UnselectedKnockoutArrowDownColor));
                    }
                    else
                    {

                        Set(ref _unselectedKnockoutArrowDownColor, value, nameof(UnselectedKnockoutArrowDownColor));
                    }
                }
            }
        }
        /// <summary>
        /// Unselected arrow (target bar) color, if arrow direction is up
        /// </summary>       
        public ColorModel UnselectedKnockoutArrowUpColor
        {
            get { return _unselectedKnockoutArrowUpColor; }
            set
            {
                var forexJp = ServiceLocator.TryGetInstance<ISession>()?.ServerSettings?.IsForexJp;

                // This is the same swap as in PriceUpColor, but only the knockout up field
                // changes.
                if ((forexJp.GetValueOrDefault()) && value.Equals(_defaultUpColorModel))
                {
                    Set(ref _unselectedKnockoutArrowUpColor, _forexJpUpColorModel, nameof(UnselectedKnockoutArrowUpColor));
                }
                else
                {
                    if ((!forexJp.GetValueOrDefault()) && value.Equals(_forexJpUpColorModel))
                    {
                        Set(ref _unselectedKnockoutArrowUpColor, _defaultUpColorModel, nameof(UnselectedKnockoutArrowUpColor));
                    }
                    else
                    {
                        Set(ref _unselectedKnockoutArrowUpColor, value, nameof(UnselectedKnockoutArrowUpColor));
                    }
                }
            }
        }
        /// <summary>
        /// Unselected price cell (target bar) color
        /// </summary>               
        public ColorModel UnselectedKnockoutPriceBackgroundColor
        {
            get { return _unselectedKnockoutPriceBackgroundColor; }
            set { Set(ref _unselectedKnockoutPriceBackgroundColor, value, nameof(UnselectedKnockoutPriceBackgroundColor)); }
        }

        public MarketPropertyInfo()
        {
            // Both services are treated as optional. A missing service becomes null through the ?.
            // chains, which fall back to new CiColors, new ForexJpCiColors, or false.
            var session = ServiceLocator.TryGetInstance<ISession>();
            var brandApp = ServiceLocator.TryGetInstance<IBrandedApplication>();

            var defaultBrandedColors = brandApp?.Configuration?.Colors ?? new CiColors();

            _defaultUpColorModel = new ColorModel(defaultBrandedColors.PriceUpColor.ToColor());
            _defaultDownColorModel = new ColorModel(defaultBrandedColors.PriceDownColor.ToColor());

            var forexJpBrandedColors = brandApp?.Configuration?.ForexJpColors ?? new ForexJpCiColors();

            _forexJpUpColorModel = new ColorModel(forexJpBrandedColors.PriceUpColor.ToColor());
            _forexJpDownColorModel = new ColorModel(forexJpBrandedColors.PriceDownColor.ToColor());

            // The pair is chosen here by the session flag, and each setter then checks the flag
            // again. Passing the pair that matches the session therefore stores it unchanged.
            if (session?.ServerSettings?.IsForexJp ?? false)
            {
                // Assigning PriceUpColor and PriceDownColor already writes the knockout arrow
                // fields, so the next two lines set those fields again to the same models.
                PriceUpColor = _forexJpUpColorModel;
                PriceDownColor = _forexJpDownColorModel;
                UnselectedKnockoutArrowDownColor = _forexJpDownColorModel;
                UnselectedKnockoutArrowUpColor = _forexJpUpColorModel;
            }
            else
            {
                PriceUpColor = _defaultUpColorModel;
                PriceDownColor = _defaultDownColorModel;
                UnselectedKnockoutArrowDownColor = _defaultDownColorModel;
                UnselectedKnockoutArrowUpColor = _defaultUpColorModel;
            }

            // The non-color defaults come from the protected constants.
            ChartType = DefaultChartType;
            Interval = DefaultInterval;

            // Each construction builds new ColorModel objects from the hex constants, so no two
            // instances share these color objects.
            ArrowUpColor = new ColorModel(DefaultArrowUpColor.ToColor());
            ArrowDownColor = new ColorModel(DefaultArrowDownColor.ToColor());
            ClosedMarketColor = new ColorModel(DefaultClosedMarketColor.ToColor());
            UnselectedKnockoutPriceBackgroundColor = new ColorModel(DefaultUnselectedKnockoutPriceColor.ToColor());
        }
    }
}
