/*
 * Describes a dialog's model: submit and close commands, a nullable result, title, size and
 * position, and modal, single-instance and visibility flags. It also carries a view type and hooks
 * for initialization, closing, activation and re-measuring.
 */
using System;
using GALVENO.UI.Core;

namespace GALVENO.UI.Interfaces
{
	public interface IDialogViewModel : IViewModelBase
	{
		ICommandBase SubmitCommand { get; }
		IDelegateCommand CloseCommand { get; }
		bool? DialogResult { get; set; }
		string Title { get; set; }
		double DialogMinWidth { get; }
		double DialogMaxWidth { get; set; }
		bool SizeToContent { get; set; }
		double DialogWidth { get; set; }
		double DialogHeight { get; set; }
		double DialogTop { get; set; }
		double DialogLeft { get; set; }
		bool IsModal { get; set; }
		bool IsSingleInstance { get; set; }
		bool IsVisible { get; set; }
		ViewType ViewType { get; }

		event EventHandler InvalidateMeasure;
		void Initialize();

		bool OnClosing();

		void ActivateView();
	}
}
