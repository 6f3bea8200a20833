using GALVENO.UI.Interfaces.Control;
using GALVENO.UI.ViewModels.Dialogs;

namespace GALVENO.UI.ViewModels.Properties
{
	/// <summary>
	/// State of the <see cref="IPropertyControl"/>.
	/// </summary>
	public abstract class PropertyViewModelBase : DialogViewModel
	{
		/// <summary>
		/// Restores a state from document
		/// </summary>
		/// <param name="document">Control panel state storage document</param>
		protected abstract void RestoreState(PropertiesState document);

		/// <summary>
		/// Getting current state of the control panel
		/// </summary>
		/// <param name="document">Control panel state storage document</param>
		protected abstract void GetState(PropertiesState document);

		/// <summary>
		/// Sets the control panel state from XML document
		/// </summary>
		/// <param name="xmlDocument">XML document</param>
		public void SetState(string xmlDocument)
		{
			// Null or whitespace input leaves the current state untouched, and RestoreState is not
			// called.
			if (!string.IsNullOrWhiteSpace(xmlDocument))
				RestoreState(new PropertiesState(xmlDocument));
		}

		/// <summary>
		/// Gets the control panel state in the form of an XML document
		/// </summary>
		/// <returns>XML document</returns>
		public string GetState()
		{
			// A fresh empty document is used, so only what GetState writes is saved.
			var document = new PropertiesState();
            GetState(document);
			return document.ToString();
		}

		/// <summary>
		/// Sets zero state of the control panel.
		/// </summary>
		public virtual void SetDefaultState()
		{
		}
	}
}
