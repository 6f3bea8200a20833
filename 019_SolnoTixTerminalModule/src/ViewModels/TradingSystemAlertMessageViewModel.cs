/*
 * Shows a trading system alert in the message list, exposing market, interval and system name from
 * the alert and using its text as the message text.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.ViewModels.Lists.Activity;

namespace SolnoTix.TerminalModule.ViewModels
{
	public class TradingSystemAlertMessageViewModel : MessageViewModel
	{
		private TradingSystemAlertMessage _alertMessage;

		public string MarketName
		{
			get { return _alertMessage.MarketName; }
		}

		public string IntervalName
		{
			get { return _alertMessage.Interval.FullName; }
		}

		public string Name
		{
			get { return _alertMessage.AdapterName; }
		}

		public TradingSystemAlertMessageViewModel(ILocalizationRegistry localizationRegistry, IDataFormatter dataFormatter)
			: base(dataFormatter, localizationRegistry)
		{
		}

		protected override void SetData()
		{
			base.SetData();
			// Throws if Message is not a TradingSystemAlertMessage; the properties above read this
			// field and fail before SetData has run.
			_alertMessage = (TradingSystemAlertMessage)Message;

			MessageText = _alertMessage.AlertText;

			OnPropertyChanged("Name");
			OnPropertyChanged("IntervalName");
		}

		public override string ToString()
		{
			// Joins date, market, interval, name and text with single spaces.
			return $"{MessageDate} {MarketName} {IntervalName} {Name} {MessageText}";
		}
	}
}
