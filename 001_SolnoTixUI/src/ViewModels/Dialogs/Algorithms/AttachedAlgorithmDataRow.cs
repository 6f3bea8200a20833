/*
 * Generic list row that pairs a chart object with the model that manages it and a display name;
 * all three are fixed at construction.
 */
using IxneDor.Core;

namespace SolnoTix.UI.ViewModels.Dialogs.Algorithms
{
    public class AttachedAlgorithmDataRow<TChartObject, TModel>: ObjectBase
    {
        public string Name { get; private set; }

        public TChartObject ChartObject { get; private set; }

        public TModel Model { get; private set; }

        public AttachedAlgorithmDataRow(TChartObject chartObject, TModel model, string name)
        {
            Model = model;
            Name = name;
            ChartObject = chartObject;
        }
    }
}
