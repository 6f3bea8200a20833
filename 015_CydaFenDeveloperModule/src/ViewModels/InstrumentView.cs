using System.Collections.Generic;
using System.Windows.Data;
using CydaFen.DeveloperModule.Business.QuoteStorage;

namespace CydaFen.DeveloperModule.ViewModels
{
	/// <summary>
	/// View for instrument
	/// </summary>
	public class InstrumentView
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public InstrumentView(Instrument instrument)
		{
			// The CollectionViewSource wraps the instrument's own Series list, so Series and the
			// grouped view show the same items.
			Instrument = instrument;
			ViewSource = new CollectionViewSource {Source = instrument.Series};
			// Series are grouped by their DataSeries.Type value.
			ViewSource.GroupDescriptions.Add(new PropertyGroupDescription(nameof(DataSeries.Type)));
		}

		/// <summary>
		/// Instrument
		/// </summary>
		public Instrument Instrument { get; }

		/// <summary>
		/// View source
		/// </summary>
		public CollectionViewSource ViewSource { get; }

		/// <summary>
		/// List of data series
		/// </summary>
		public IList<DataSeries> Series => Instrument.Series;

		/// <summary>
		/// id
		/// </summary>
		public long InstrumentId => Instrument.InstrumentId;

		/// <summary>
		/// Short name
		/// </summary>
		public string Symbol => Instrument.Symbol;
	}
}
