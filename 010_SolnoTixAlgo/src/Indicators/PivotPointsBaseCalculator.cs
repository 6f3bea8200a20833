/*
 * Holds the pivot calculator and, at each index, copies its high, low and close into _H, _L and _C
 * so subclasses can compute levels after calling base.OnCalculate. Calculator must be set before
 * then.
 */
namespace SolnoTix.Algo.Indicators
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
