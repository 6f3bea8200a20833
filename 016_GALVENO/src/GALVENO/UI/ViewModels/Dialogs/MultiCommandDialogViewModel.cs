/*
 * Dialog that shows a message text, an image source and a list of commands filled by the caller,
 * all for XAML to bind to. The list starts empty and CanClose defaults to true. Submit and close
 * behavior come from DialogViewModel.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using Prism.Events;

namespace GALVENO.UI.ViewModels.Dialogs
{
	public class MultiCommandDialogViewModel : DialogViewModel
	{
		[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor", Justification = "Using for binding in xaml")]
		public List<ICommandBase> Commands { get; }
		[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor", Justification = "Using for binding in xaml")]
		public string MessageText { get; set; }
		[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor", Justification = "Using for binding in xaml")]
		public string ImageSource { get; set; }
		[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor", Justification = "Using for binding in xaml")]
		public bool CanClose { get; set; } = true;

		#region Constructors

		public MultiCommandDialogViewModel(
			ILocalizationRegistry localizationRegistry,
			IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
			// The list is created once and has no setter, so callers add commands to it rather
			// than assign a new list.
			Commands = new List<ICommandBase>();
		}

		#endregion
	}
}
