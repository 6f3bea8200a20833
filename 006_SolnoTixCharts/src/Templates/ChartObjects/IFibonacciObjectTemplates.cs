/*
 * Groups per-tool Fibonacci templates. Retracement and expansion share the horizontal-linear type,
 * while fan, time extension, arc and channel each add their own flags. Every type here carries
 * alert settings through IFibonacciObjectTemplate.
 */
namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IFibonacciObjectTemplates
    {
        IFibonacciHorizontalLinearObjectTemplate FibonacciRetracement
        {
            get;
        }

        IFibonacciFanTemplate FibonacciFan
        {
            get;
        }

        IFibonacciTimeExtensionTemplate FibonacciTimeExtension
        {
            get;
        }

        IFibonacciArcTemplate FibonacciArc
        {
            get;
        }

        IFibonacciChannelTemplate FibonacciChannel
        {
            get;
        }

        IFibonacciHorizontalLinearObjectTemplate FibonacciExpansion
        {
            get;
        }
    }
}
