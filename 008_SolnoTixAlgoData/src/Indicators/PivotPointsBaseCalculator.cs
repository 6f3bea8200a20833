/*
 * Abstract indicator that, after the base calculation for each index, copies the H, L and C values
 * at that index from its Calculator into the _H, _L and _C fields for subclasses.
 */
using IxneDor.Algo;

namespace SolnoTix.Algo.Data.Indicators
{
    public abstract class PivotPointsBaseCalculator : Indicator
    {
        protected IPivotPointsCalculator Calculator;

        protected double _H;

        protected double _L;

        protected double _C;

        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);

            _H = Calculator.H[index];
            _L = Calculator.L[index];
            _C = Calculator.C[index];
        }
    }
}
