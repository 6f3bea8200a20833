/*
 * Collects a chart template name in a dialog and checks it before the base dialog is allowed to
 * submit. Every change to Name re-evaluates the submit command, so the button stays disabled while
 * the name is blank. OnSubmit runs three checks in a fixed order: whether the name is a valid file
 * name, whether it is a predefined template, and whether another template already uses it. It
 * stops at the first failure and shows an error. InitialName seeds Name and lets a template keep
 * the name it was opened with.
 */
using GALVENO.UI.ViewModels.Dialogs;
using IxneDor.Interfaces.Localization;
using System;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.Business.ChartTemplates;
using GALVENO.Services.Interfaces;

namespace SolnoTix.UI.ViewModels.Dialogs
{
	public class ChartTemplateNameViewModel : DialogViewModel
	{
		#region Constants

		internal const string CantUpdatePredefinedKey = "ChartTemplateName_CantUpdatePredefined";
		internal const string AlreadyExistsKey = "ChartTemplateName_TemplateAlreadyExists";
		internal const string InvalidTempalteKey = "ChartTemplateName_InvalidChartTemplateName";
		#endregion

		#region Fields

		private readonly IInteractionService _interactionService;
		private readonly IChartTemplateService _chartTemplateService;
		private readonly IStorageService _storageService;

		/// <summary>
		/// Holds the name the dialog was opened with. Unlike Name, it does not follow the user's
		/// typing.
		/// </summary>
		private string _initialName;
		#endregion

		#region Properties

		public string Name
		{
			get { return _name; }
			set
			{
				Set(ref _name, value);
				// Without this call the submit button would keep the enabled state it had before
				// the edit.
				SubmitCommand.RaiseCanExecuteChanged();
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether this instance is busy.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is busy; otherwise, <c>false</c>.
		/// </value>
		public bool IsBusy { get; set; }

		protected override string KeyTitle => "ChartTemplateName_EnterTemplateNameTitle";

		public string InitialName
		{
			get { return _initialName; }
			set
			{
				_initialName = value;
				// Assigned through the Name property rather than the field, so the submit state is
				// refreshed as well.
				Name = value;
			}
		}

		private string _name = string.Empty;
		#endregion

		#region Init

		public ChartTemplateNameViewModel(IInteractionService interactionService, ILocalizationRegistry localizationRegistry,
			IChartTemplateService chartTemplateService, IStorageService storageService)
			: base(localizationRegistry)
		{
			if (interactionService == null)
				throw new ArgumentNullException(nameof(interactionService));
			if (chartTemplateService == null)
				throw new ArgumentNullException(nameof(chartTemplateService));

			_interactionService = interactionService;
			_chartTemplateService = chartTemplateService;
			_storageService = storageService;

			IsBusy = false;
		}
		#endregion

		#region SubmitButton

		protected override bool CanSubmit()
		{
			// IsNullOrWhiteSpace rejects names such as "   " here, so OnSubmit never sees a blank
			// name.
			return base.CanSubmit() && !string.IsNullOrWhiteSpace(Name);
		}

		protected override void OnSubmit()
		{
			// The file-name check runs first, so a name the storage service rejects never reaches
			// the template service.
			if (!_storageService.IsValidFileName(Name))
			{
				_interactionService.ShowErrorBox(GetString(InvalidTempalteKey));
				return;
			}
			if (_chartTemplateService.IsPredefinedTemplate(Name))
			{
				_interactionService.ShowErrorBox(GetString(CantUpdatePredefinedKey), Name);
				return;
			}
			// With InitialName "Trend", keeping "Trend" passes even though it exists, while
			// "Daily" fails if a "Daily" template exists. The != comparison is case-sensitive, so
			// "trend" counts as a different name.
			if (_chartTemplateService.Exists(Name) && Name != InitialName)
			{
				_interactionService.ShowErrorBox(GetString(AlreadyExistsKey));
				return;
			}
			base.OnSubmit();
		}
		#endregion
	}
}
