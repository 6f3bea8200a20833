namespace GALVENO.UI.Interfaces
{
	/// <summary>
	/// A properties (settings) dialog: groups of property items edited together and submitted at once.
	/// </summary>
	public interface IPropertyAdapterViewModel : IDialogViewModel
	{
	}
}
