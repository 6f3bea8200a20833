/*
 * A localization markup extension whose source is the application resource keyed
 * TerminalLocalization. The constructors only pass their arguments to the base class.
 */
using System.Windows;
using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Controls
{
	public class TerminalLocalizationExtension : LocalizationExtensionBase
	{
		public const string LocalizationKey = "TerminalLocalization";

		private static object _source;

		/// <summary>
		/// The first access looks the resource up and caches it in a static field shared by all
		/// instances. It needs Application.Current, and FindResource throws if the key is missing.
		/// </summary>
		protected override object Source => _source ?? (_source = Application.Current.FindResource(LocalizationKey));

		public TerminalLocalizationExtension()
		{
		}

		public TerminalLocalizationExtension(string path) : base(path)
		{
		}

		public TerminalLocalizationExtension(string path, bool ignoreAutomationId, string converter) : base(path, ignoreAutomationId, converter)
		{
		}
	}
}
