/*
 * A settings section holding one flag for the algorithm deletion disclaimer. The flag defaults to
 * true and is saved and restored under a key derived from the property's name.
 */
using System.Linq.Expressions;
using IxneDor.Helpers;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties;

namespace CydaFen.DeveloperModule.Business.PropertyRegistry
{
    public class GlobalSettingsPropertyViewModel : PropertyViewModelBase
    {
        /// <summary>
        /// The key is computed once from the property expression, so renaming the property also
        /// changes the stored key.
        /// </summary>
        private static readonly string IsAlgoDeletionDisclaimerPropertyName = PropertyName.For<GlobalSettingsPropertyViewModel>(p => p.IsAlgoDeletionDisclaimer);

        public bool IsAlgoDeletionDisclaimer { get; set; }
        
        public override void SetDefaultState()
        {
            base.SetDefaultState();
            IsAlgoDeletionDisclaimer = true;
        }

        protected override void RestoreState(PropertiesState document)
        {
            // The last argument is true, the same value SetDefaultState assigns.
            document.GetBool(value => IsAlgoDeletionDisclaimer = value, IsAlgoDeletionDisclaimerPropertyName, true);
        }

        protected override void GetState(PropertiesState document)
        {
            document.AddElement(IsAlgoDeletionDisclaimerPropertyName, IsAlgoDeletionDisclaimer);
        }

        #region Construstors

        public GlobalSettingsPropertyViewModel()
        {
        }
        #endregion
    }
}
