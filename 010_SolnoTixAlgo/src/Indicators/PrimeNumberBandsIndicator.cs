/*
 * Draws two bands for each bar from its high and low. Bottom is the nearest value at or below the
 * truncated low for which All.IsPrimeNumer is true. Top is the nearest such value at or above the
 * truncated high, searched only up to twice the high.
 */
namespace SolnoTix.Algo.Indicators {
    using System;

    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    [Indicator("Prime Number Bands Indicator", "{969CC83E-F0C3-4BFB-8349-52B661E418DC}", IsOverlay = false, Format = "Prime Number Bands = %Top%", Description = "\r\nPrime Number Oscillator Indicator\r\n")]
    public class PrimeNumberBandsIndicator : Indicator {
        private IDataSeries _hSeries;
        private IDataSeries _lSeries;

        [Output("Prime Number Bands Top", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Green)]
        public IIndicatorDataSeries Top {
            get; set;
        }

        [Output("Prime Number Bands Bottom", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.LightAqua)]
        public IIndicatorDataSeries Bottom {
            get; set;
        }

        protected override void OnInitialize() {
            base.OnInitialize();

            this._hSeries = this.CreateSeries(DataSeriesType.High);
            this._lSeries = this.CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(Int32 index) {
            base.OnCalculate(index);

            // The cast truncates toward zero, and values under 10 are scaled by 10, so a low of
            // 7.6 becomes 7 and then 70.
            var price = (Int64)this._lSeries[index];
            if (price < 10) {
                price *= 10;
            }
            var up = price;
            var dn = price;

            // The search stops at 2; if no match is found, Bottom[index] is left unassigned for
            // this bar.
            while (dn > 1) {
                if (All.IsPrimeNumer(dn)) {
                    this.Bottom[index] = dn;
                    break;
                }
                dn--;
            }

            price = (Int64)this._hSeries[index];
            if (price < 10) {
                price *= 10;
            }
            up = price;

            // The search runs from the high up to but excluding twice its value, for example 24
            // through 47. With no match, Top[index] stays unassigned.
            while (up != price * 2) {
                if (All.IsPrimeNumer(up)) {
                    this.Top[index] = up;
                    return;
                }
                up++;
            }
        }
    }
}
