/*
 * Dialog for editing the session's user key-value pairs, offering the sorted list of all server
 * setting keys. It starts from copies of the current pairs, or from a single row holding the first
 * key when there are none. The session is only updated on submit, when the edited rows replace
 * UserKvp as a new array.
 */
using System.Linq;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Settings;
using Prism.Events;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using ISessionManager = SolnoTix.Services.Interfaces.ISessionManager;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
	public sealed class SpoofKvpViewModel : DialogListViewModel<NameStringValuePair>
	{
		private readonly ISessionManager _sessionManager;

		public string[] Keys
		{
			get;
			private set;
		}

		public SpoofKvpViewModel(ISessionManager sessionManager, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
			_sessionManager = sessionManager;
			DialogWidth = UiHelper.MiddleDialogWidth;
			DialogHeight = UiHelper.DialogHeight;
			Keys = (from e in ServerSettings.GetAllKeys()
					orderby e
					select e).ToArray();
			base.Title = "Spoof KVP";
			if (_sessionManager.UserKvp.IsEmpty<NameStringValuePair>())
			{
				// With no keys at all, the starter row's name is null.
				base.Items.Add(new NameStringValuePair
				{
					Name = Keys.FirstOrDefault()
				});
				return;
			}
			// New pair objects are created, so edits in the dialog do not reach the session's
			// pairs until OnSubmit assigns them.
			base.Items.Fill(from e in _sessionManager.UserKvp
							select new NameStringValuePair(e.Name, e.Value));
		}

		protected override void OnSubmit()
		{
			base.OnSubmit();
			// Replaces the whole collection, so rows removed in the dialog are dropped from the
			// session.
			_sessionManager.UserKvp = base.Items.ToArray<NameStringValuePair>();
		}
	}
}
