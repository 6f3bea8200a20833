/*
 * Carries the instrument and origin for a market order; the one-argument constructor chains to the
 * two-argument one with Origin.Unknown.
 */
using SolnoTix.Services.Origins;
using SolnoTix.TerminalModule.Business.Instruments;

namespace SolnoTix.TerminalModule.ViewModels
{
	public class MarketOrderParameters
	{
		public IInstrumentViewModel Instrument { get; set; }
		public Origin Origin { get; set; }

		public MarketOrderParameters(IInstrumentViewModel instrument)
			: this(instrument, Origin.Unknown)
		{
		}

		public MarketOrderParameters(IInstrumentViewModel instrument, Origin origin)
		{
			Instrument = instrument;
			Origin = origin;
		}
	}
}
