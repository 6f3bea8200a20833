/*
 * Dialog view model for an order form. Initialize sets it up asynchronously for a market, form
 * type and origin, optionally as an amendment.
 */
using System.Threading.Tasks;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
	public interface IOrderFormViewModel : IDialogViewModel
	{
		bool LinkedMode { get; set; }

		bool IsBuy { get; set; }

		decimal? Amount { get; set; }

		Task Initialize(OrderFormSettings settings, int marketId, OrderFormType type, Origin origin, bool isAmend = false);
	}
}
