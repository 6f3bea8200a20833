/*
 * Base for Fibonacci adapters that carry alerts. Initialize adds the alert items for the model,
 * then the subclass items from InitializeSelf, then the shared Fibonacci items from the base.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
	using IxneDor.Interfaces.Localization;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

	public abstract class FibonacciObjectAlertHolderPropertyAdapterViewModel<TObject, TTemplate> : FibonacciObjectPropertyAdapterViewModel<TObject, TTemplate>
		where TObject : MultiLineObjectBase
		where TTemplate : IFibonacciObjectTemplate
	{
		/// <summary>
		/// Each subclass implements this to add its own editors at that point in Initialize.
		/// </summary>
		public abstract void InitializeSelf();

		protected FibonacciObjectAlertHolderPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
		{
		}

		public override void Initialize()
		{
			this.InitializeAlert(Model);

			this.InitializeSelf();

			base.Initialize();
		}
	}
}
