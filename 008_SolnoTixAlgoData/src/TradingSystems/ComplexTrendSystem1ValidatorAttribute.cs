using IxneDor.Algo.Interfaces;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.TradingSystems
{
	/// <summary>
	/// Ensures the supplied parameter values within a given strategy are valid before it is deployed in an automated trading session.
	/// </summary>
	public sealed class ComplexTrendSystem1ValidatorAttribute : ValidatorAttribute
	{
		/// <summary>
		/// Adds an error for each violated pair and does not stop at the first. Equal periods are
		/// rejected as well, for example Fast 10 with Slow 10.
		/// </summary>
		protected override void OnValidate()
		{
            // Parameters are looked up by property name string, so renaming FastPeriod or
            // SlowPeriod requires updating these keys.
            if (Get<int>("FastPeriod") >= Get<int>("SlowPeriod"))
            {
                AddError("InputError: \"" + "Fast MA Periods" + "\" cannot be greater than or equal to \"" + "Slow MA Periods" + "\"!");
            }
            // Same string-key coupling applies to MacdFastPeriod and MacdSlowPeriod.
            if (Get<int>("MacdFastPeriod") >= Get<int>("MacdSlowPeriod"))
            {
                AddError("InputError: \"" + "MACD Fast MA Periods" + "\" cannot be greater than or equal to \"" + "MACD Slow MA Periods" + "\"!");
            }
           
        }
	}
}
