/*
 * Inspection data for point-and-figure bars. The bar text shows the date, high and low. FillData
 * lists each box of the inspected bar as an item named X for a rising column or O for a falling
 * one, with the box date and price.
 */
using IxneDor.Data;
using IxneDor.Algo.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Interfaces;
using System.Collections.Generic;

namespace SolnoTix.Charts.Services.DataInspection
{
  public class PointFigurenIspectionDataProvider : InspectionDataProviderBase
  {
    private readonly DataItemGroup _boxes = new DataItemGroup();

    public PointFigurenIspectionDataProvider(ILocalizationRegistry localizationRegistry, IModelTracker modelTracker)
      : base(localizationRegistry, modelTracker)
    {}

    protected override void GetGroups(IList<IDataItemGroup> list)
    {
      list.Add(_boxes);
    }

    public override string GetBarText(IDataBar bar)
    {
      return GetString( "PointFigurenIspectionDataProvider_BarText", Formatter.FormatDate(bar.Date), GetPrice(bar.Max), GetPrice(bar.Min));
    }

    protected override void FillData()
    {
      _boxes.Items.Clear();
      IList<IDataBar> bars = Model.Bars;

      // An index outside the bar list leaves the box list empty.
      if (BarIndex < 0 || BarIndex >= bars.Count)
        return;

      // The model's bars must be PointFigureDataBar, or the cast throws InvalidCastException.
      var bar = (PointFigureDataBar)bars[BarIndex];
      string typeName = bar.IsUp ? "X" : "O";

      foreach (PointFigureDataBar.Box box in bar.Boxes)
      {
        _boxes.Items.Add(new DataItem
                           {
                             Name = typeName,
                             Value = string.Format("{0} {1}", box.Date, GetPrice(box.Value))
                           });
      }
    }
  }
}
