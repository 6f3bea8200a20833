namespace SolnoTix.Algo.Indicators {
    using System;

    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Plots how far the whole-number price sits from its nearest prime, signed so a value above
    /// the prime is positive.
    /// </summary>
    [Indicator("Prime Number Oscillator Indicator", "{58A62DD8-466A-4084-8AEF-065EC13449A2}", IsOverlay = false, Format = "Prime Number Oscillator = %Result%", Description = "\r\nPrime Number Oscillator Indicator\r\n")]
    public class PrimeNumberOscilatorIndicator : Indicator {
        private IDataSeries _series;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price {
            get; set;
        }

        [Output("Prime Number Oscillator", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Result {
            get; set;
        }

        /// <summary>
        /// 	<para>This method is called once when the indicator is initialized.</para>
        /// 	<para>This is the place where you auxiliary and custom series.</para>
        /// </summary>
        protected override void OnInitialize() {
            this._series = this.CreateSeries(this.Price);
        }

        /// <summary>
        /// 	<para>This method is called multiple times to calculate indicator's values, starting from the first suitable bar index.</para>
        /// 	<para>You should assign correct indicator's values for given index.</para>
        /// </summary>
        /// <param name="index">Index of bar to produce values for.</param>
        protected override void OnCalculate(Int32 index) {
            // The fraction is dropped before the search, so 17.8 is treated as 17, which is prime,
            // and gives 0.
            var price = (Int64)this._series[index];
            // Values under 10 are multiplied by ten, so 4 is measured as 40 and the result is on
            // that scaled value.
            if (price < 10) {
                price *= 10;
            }
            // A side with no prime found stays 0, so its distance equals the price and it is not
            // picked unless the other side is also 0.
            var pu = (Int64)0;
            var pd = (Int64)0;
            var up = price;
            var dn = price;

            while (dn > 1) {
                if (All.IsPrimeNumer(dn)) {
                    pd = dn;
                    break;
                }
                dn--;
            }

            while (up != price * 2) {
                if (All.IsPrimeNumer(up)) {
                    pu = up;
                    break;
                }
                up++;
            }

            // The closer prime wins and a tie goes to the lower one; for 20 the primes are 19 and
            // 23, the distances 1 and 3, giving 1.
            if ((Math.Abs((Double)(price - pu))) < (Math.Abs((Double)(price - pd)))) {
                this.Result[index] = price - pu;
            } else {
                this.Result[index] = price - pd;
            }
        }
    }
}
