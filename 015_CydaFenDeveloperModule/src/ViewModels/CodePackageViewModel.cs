using System.ComponentModel;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.ViewModels
{
	/// <summary>
	/// Compiled package view model.
	/// </summary>
	public class CodePackageViewModel : LocalizableObject
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="package">Package, <see cref="ICodePackage"/> instance.</param>
		public CodePackageViewModel(ICodePackage package, ILocalizationRegistry registry): base(registry)
		{
			// Title depends on the package's IsPublished flag and on a localized suffix, so
			// changes to either raise Title.
			Package = package;
			Package.PropertyChanged += OnPackagePropertyChanged;
		}

		private void OnPackagePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only IsPublished affects Title here. Other package property changes are not
			// forwarded.
			if (e.PropertyName == nameof(Package.IsPublished))
			{
				OnPropertyChanged(nameof(Title));
			}
		}

		/// <inheritdoc />
		protected override void OnLocalizationChangedEvent(System.EventArgs obj)
		{
			base.OnLocalizationChangedEvent(obj);
			// The unpublished suffix is re-read in the new language.
			OnPropertyChanged(nameof(Title));
		}

		/// <summary>
		/// Compiled package info, <see cref="ICodePackage"/>.
		/// </summary>
		public ICodePackage Package { get; }

		/// <summary>
		/// Custom or Standard.
		/// </summary>
		public CodeCategory Category => Package.IsSystem ? CodeCategory.Standard : CodeCategory.UserDefined;

		/// <summary>
		/// this is a standard signal/study
		/// </summary>
		public bool IsSystem => Package.IsSystem;

		/// <summary>
		/// title
		/// </summary>
		public string Title => Package.Title + (Package.IsPublished ? string.Empty : $" {GetString("CodePackage_Unpublished")}");
	}
}
