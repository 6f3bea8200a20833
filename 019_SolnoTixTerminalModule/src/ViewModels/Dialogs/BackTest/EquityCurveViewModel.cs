/*
 * Turns simulated trades into indexed curve points for a chart and derives a major tick interval
 * from the point count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IxneDor.Collections;
using GALVENO.UI.ViewModels;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
	public class CurvePoint
	{
		public int Index
		{
			get;
			set;
		}

		public decimal Value
		{
			get;
			set;
		}
	}

	public class EquityCurveViewModel : ViewModelBase, IEquityCurveViewModel, INotifyPropertyChanged
	{
		public ObservableCollectionEx<CurvePoint> Series
		{
			get;
		}

		public int MajorTickInterval
		{
			get
			{
				if (Series.Count <= 75)
				{
					return 1;
				}

				// Integer division keeps roughly 75 labelled ticks at most. For example, 200
				// points give 2, while 149 points give 1.
				return Series.Count / 75;
			}
		}

		public EquityCurveViewModel()
		{
			Series = new ObservableCollectionEx<CurvePoint>();
		}

		public void Initialize(IEnumerable<SimulatedTrade> trades)
		{
			// A null trades argument yields an empty series. Each point's index is the trade's
			// position in the sequence.
			Series.Fill(trades?.Select((b, index) => new CurvePoint { Index = index, Value = b.EquityCurve}) ?? Enumerable.Empty<CurvePoint>());
			// MajorTickInterval is computed from Series and has no setter, so bindings are told to
			// re-read it after the refill.
			OnPropertyChanged(nameof(MajorTickInterval));
		}
	}
}
