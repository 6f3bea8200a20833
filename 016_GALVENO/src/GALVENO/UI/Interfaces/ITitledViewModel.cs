/*
 * A model whose title changes can be observed through property notification.
 */
using System.ComponentModel;

namespace GALVENO.UI.Interfaces
{
	public interface ITitledViewModel : INotifyPropertyChanged
	{
		string Title { get; }
	}
}
