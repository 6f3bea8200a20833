/*
 * Declares the shared chart, data-inspection and chart-template-list view types, each created once
 * through ViewsBase.Create when the class is first used.
 */
using System.Diagnostics.CodeAnalysis;

namespace GALVENO.UI.Core
{
	[SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	public class CommonViews : ViewsBase
	{
		public static ViewType Chart { get; }

		public static ViewType DataInspection { get; }

		public static ViewType ChartTemplateList { get; }

		static CommonViews()
		{
			Chart = Create("Chart");
			DataInspection = Create("DataInspection");
			ChartTemplateList = Create("ChartTemplateLists");
		}
	}
}
