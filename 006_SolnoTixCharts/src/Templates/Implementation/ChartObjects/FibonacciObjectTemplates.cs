/*
 * Holds one template for each of the six Fibonacci drawing kinds. The constructor creates each
 * with its class defaults. Retracement and Expansion are two separate instances of the same class,
 * so editing one does not change the other. The explicit interface members expose each template
 * through its read-only interface type.
 */
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class FibonacciObjectTemplates : IFibonacciObjectTemplates
    {
        public FibonacciHorizontalLinearObjectTemplate FibonacciRetracement { get; set; }

        public FibonacciFanTemplate FibonacciFan { get; set; }

        public FibonacciTimeExtensionTemplate FibonacciTimeExtension { get; set; }

        public FibonacciArcTemplate FibonacciArc { get; set; }

        public FibonacciChannelTemplate FibonacciChannel { get; set; }

        public FibonacciHorizontalLinearObjectTemplate FibonacciExpansion { get; set; }

        IFibonacciHorizontalLinearObjectTemplate IFibonacciObjectTemplates.FibonacciRetracement => FibonacciRetracement;

        IFibonacciFanTemplate IFibonacciObjectTemplates.FibonacciFan => FibonacciFan;

        IFibonacciTimeExtensionTemplate IFibonacciObjectTemplates.FibonacciTimeExtension => FibonacciTimeExtension;

        IFibonacciArcTemplate IFibonacciObjectTemplates.FibonacciArc => FibonacciArc;

        IFibonacciChannelTemplate IFibonacciObjectTemplates.FibonacciChannel => FibonacciChannel;

        IFibonacciHorizontalLinearObjectTemplate IFibonacciObjectTemplates.FibonacciExpansion => FibonacciExpansion;

        /// <summary>
        /// Each property gets its own new instance; assigning the same object to two properties
        /// would tie their settings together.
        /// </summary>
        public FibonacciObjectTemplates()
        {
            FibonacciRetracement = new FibonacciHorizontalLinearObjectTemplate();
            FibonacciFan = new FibonacciFanTemplate();
            FibonacciTimeExtension = new FibonacciTimeExtensionTemplate();
            FibonacciArc = new FibonacciArcTemplate();
            FibonacciChannel = new FibonacciChannelTemplate();
            FibonacciExpansion = new FibonacciHorizontalLinearObjectTemplate();
        }
    }
}
