namespace SolnoTix.UI.ViewModels.Properties
{
    using System;

    using GALVENO.UI.Interfaces;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Dialogs;

    /// <summary>
    /// Represents base view model class for show adapters to easy set chart object properties.
    /// </summary>
    public abstract class PropertyViewModelBase : DialogViewModel
    {
        /// <summary>
        /// Restore state (all properties values) from string.
        /// </summary>
        /// <param name="document">String which represents properties collection in XML format.</param>
        protected abstract void RestoreState(PropertiesState document);

        /// <summary>
        /// Gets state of this instance - all property values. It must be contain symbol ID and interval as a mandatory properties.
        /// </summary>
        /// <param name="document">String represents properties collection in XMLfotmat.</param>
        protected abstract void GetState(PropertiesState document);

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="xmlDocument">Custom stored properties state.</param>
        public void SetState(string xmlDocument)
        {
            // A null, empty or whitespace-only string is treated as "nothing saved", and the
            // current property values are kept.
            if (string.IsNullOrWhiteSpace(xmlDocument))
            {
                return;
            }
            // Any other text must parse as XML, because PropertiesState throws on malformed input.
            // A missing Properties root is tolerated.
            this.RestoreState(new PropertiesState(xmlDocument));
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <returns>Current state of properties.</returns>
        public string GetState()
        {
            // Starts from an empty Properties root, so the result holds only what the derived
            // GetState adds.
            var document = new PropertiesState();
            this.GetState(document);
            return document.ToString();
        }


        /// <summary>
        /// Does nothing unless overridden. Derived screens override it to reset their values.
        /// </summary>
        public virtual void SetDefaultState()
        {
        }
    }
}
