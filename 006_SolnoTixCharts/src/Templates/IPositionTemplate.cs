/*
 * Extends the balloon base template with separate label and border colors for profit and for loss.
 */
namespace SolnoTix.Charts.Templates
{
    using SolnoTix.Charts.Templates.Interfaces;
    using System.Drawing;

    public interface IPositionTemplate : IBaloonBaseTemplate
    {
        Color ProfitLabelColor { get; }

        Color ProfitBorderColor { get; }

        Color LossLabelColor { get; }

        Color LossBorderColor { get; }
    }
}
