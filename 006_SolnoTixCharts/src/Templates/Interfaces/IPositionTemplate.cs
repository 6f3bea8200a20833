using System.Drawing;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for the <see cref="IBalloonTemplate">balloon</see> for the positions.
    /// </summary>
    public interface IPositionTemplate : IBalloonBaseTemplate
    {
        /// <summary>
        /// Get the label color for the profitable postion.
        /// </summary>
        Color ProfitLabelColor
        {
            // Positions pick label and border colors by profit or loss, so there are four colors
            // and no single LabelColor.
            get;
        }

        /// <summary>
        /// Получает цвет рамки для профитного позиции.
        /// </summary>
        Color ProfitBorderColor
        {
            get;
        }

        /// <summary>
        /// Get the label color for the loss position.
        /// </summary>
        Color LossLabelColor
        {
            get;
        }

        /// <summary>
        /// Get the ribbon color for the loss position.
        /// </summary>
        Color LossBorderColor
        {
            get;
        }
    }
}
