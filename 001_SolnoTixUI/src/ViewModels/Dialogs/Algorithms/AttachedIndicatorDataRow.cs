/*
 * List row for an attached indicator: the indicator's full name becomes the row name and its short
 * name the description, and the owning indicators model is kept for commands.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.Dialogs.Algorithms
{
    public class AttachedIndicatorDataRow: AttachedAlgorithmDataRow<IIndicatorObject, IIndicatorsViewModel>
    {
        public string Description { get; set; }

        public AttachedIndicatorDataRow(IIndicatorsViewModel model, IIndicatorObject obj)
            : base(obj, model, obj.FullName)
        {
            Description = obj.ShortName;
        }
    }
}
