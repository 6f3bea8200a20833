/*
 * Builds default balloon templates for chart labels: orders, alerts, indicators, positions, the
 * current rate, knockout levels and high/low lines. Fixed colours are set first; the high/low
 * lines then read colours from the service locator, choosing a ForexJp palette or the general
 * price palette from the current session. Colours are fixed at construction, so a later session
 * change does not update an existing instance.
 */
using System.Drawing;

using IxneDor;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Services.Interfaces;

using GALVENO.Services;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class LabelsTemplates : ILabelsTemplates
    {
        public BalloonTemplate IndicatorBalloon { get; set; }
        public BalloonTemplate IndicatorOrder { get; set; }
        public PositionTemplate PositionTemplate { get; set; }
        public BalloonTemplate PriceAlert { get; set; }
        public BalloonTemplate StopOrder { get; set; }
        public BalloonTemplate LimitOrder { get; set; }
        public BalloonTemplate AttachedOrder { get; set; }
        public CurrentRateBalloonTemplate CurrentRate { get; set; }
        public BalloonTemplateEx KnockoutLevelBalloon { get; set; }
        public CurrentRateBalloonTemplate KnockoutLevelRulerBalloon { get; set; }
        public BalloonTemplateEx HighLine { get; set; }
        public BalloonTemplateEx LowLine { get; set; }

        /// <summary>
        /// Explicit getters return the concrete objects as interface types, not copies.
        /// </summary>
        IBalloonTemplate ILabelsTemplates.PriceAlert
        {
            get { return PriceAlert; }
        }

        IBalloonTemplate ILabelsTemplates.IndicatorBalloon
        {
            get { return IndicatorBalloon; }
        }
        IPositionTemplate ILabelsTemplates.PositionTemplate
        {
            get { return PositionTemplate; }
        }

        IBalloonTemplate ILabelsTemplates.StopOrder
        {
            get { return StopOrder; }
        }

        IBalloonTemplate ILabelsTemplates.LimitOrder
        {
            get { return LimitOrder; }
        }

        IBalloonTemplate ILabelsTemplates.AttachedOrder
        {
            get { return AttachedOrder; }
        }

        IBalloonTemplate ILabelsTemplates.IndicatorOrder
        {
            get { return IndicatorOrder; }
        }

        ICurrentRateBalloonTemplate ILabelsTemplates.CurrentRate
        {
            get { return CurrentRate; }
        }

        ICurrentRateBalloonTemplate ILabelsTemplates.KnockoutLevelRulerBalloon
        {
            get { return KnockoutLevelRulerBalloon;}
        }

        IBalloonTemplateEx ILabelsTemplates.HighLine
        {
            get { return HighLine;}
        }

        IBalloonTemplateEx ILabelsTemplates.LowLine
        {
            get { return LowLine;}
        }

        IBalloonTemplateEx ILabelsTemplates.KnockoutLevelBalloon
        {
            get { return KnockoutLevelBalloon;}
        }

        public LabelsTemplates()
        {
            // Each balloon template takes two colours; stop and limit orders use the same pair but
            // are distinct objects.
            PriceAlert = new BalloonTemplate(Color.DarkRed, Color.Red);
            PositionTemplate = new PositionTemplate();
            StopOrder = new BalloonTemplate(Color.Black, Color.Gray);
            LimitOrder = new BalloonTemplate(Color.Black, Color.Gray);
            AttachedOrder = new BalloonTemplate(Color.Orange, Color.Yellow);
            IndicatorOrder = new BalloonTemplate(Color.Black, Color.SkyBlue);
            IndicatorBalloon = new BalloonTemplate(Color.Black, Color.White);
            CurrentRate = new CurrentRateBalloonTemplate(Color.FromArgb(230, 115, 0), Color.FromArgb(255, 150, 45));
            // The nested initializer Font = {...} changes the Font object the constructor already
            // created instead of assigning a new one, so it relies on that object being non-null;
            // the text is set to white on a fill whose two colours are identical.
            KnockoutLevelRulerBalloon = new CurrentRateBalloonTemplate(Color.FromArgb(63, 13, 99), Color.FromArgb(63, 13, 99)) {Font = {Color = Color.White}};
            KnockoutLevelBalloon = new BalloonTemplateEx(Color.FromArgb(63, 13, 99), Color.FromArgb(63, 13, 99));

            // The session is looked up with TryGetInstance and may be absent; the colour provider
            // comes from GetInstance and is used below without a null check, so it must be
            // registered before this runs (PositionTemplate, created above, reads it too).
            var session = ServiceLocator.TryGetInstance<ISession>();
            var colorProvider = ServiceLocator.GetInstance<IColorProvider>();
            
            // Comparing with true makes a missing session, missing server settings or a false flag
            // all fall through to the general palette.
            if (session?.ServerSettings?.IsForexJp == true)
            {
                // High and low lines pass the same provider colour for both arguments, converting
                // the provider value with ToColor.
                HighLine = new BalloonTemplateEx(
                    SerializationHelper.ToColor(colorProvider.ForexJPUpColor),
                    SerializationHelper.ToColor(colorProvider.ForexJPUpColor));

                LowLine = new BalloonTemplateEx(
                    SerializationHelper.ToColor(colorProvider.ForexJPDownColor),
                    SerializationHelper.ToColor(colorProvider.ForexJPDownColor));
            }
            else
            {
                // Example: without ForexJp, HighLine uses PriceUpColor and LowLine uses
                // PriceDownColor.
                HighLine = new BalloonTemplateEx(
                    SerializationHelper.ToColor(colorProvider.PriceUpColor),
                    SerializationHelper.ToColor(colorProvider.PriceUpColor));

                LowLine = new BalloonTemplateEx(
                    SerializationHelper.ToColor(colorProvider.PriceDownColor),
                    SerializationHelper.ToColor(colorProvider.PriceDownColor));
            }
        }
    }
}
