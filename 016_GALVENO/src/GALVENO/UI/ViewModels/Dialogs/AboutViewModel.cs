/*
 * Supplies the About dialog with the application's full version text, version label color and
 * branch, reading each from IApplication on every get. It uses the parameterless base constructor,
 * so it has no localization registry or event aggregator.
 */
using System.Windows.Media;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.ViewModels.Dialogs
{
	/// <summary>
	/// Represents a view model for about view
	/// </summary>
	public class AboutViewModel : DialogViewModel
	{
		private readonly IApplication _application;

		#region Properties

		public string AppVersion
		{
			get { return _application.FullVersionText; }
		}

		public Color VersionColor
		{
			get { return _application.VersionLabelColor; }
		}

		public override ViewType ViewType
		{
			get { return DialogViews.About; }
		}

		public string Branch => _application.Branch;

		#endregion

		#region Ctor
		public AboutViewModel(IApplication application)
		{
			_application = application;
		}
		#endregion
	}
}
