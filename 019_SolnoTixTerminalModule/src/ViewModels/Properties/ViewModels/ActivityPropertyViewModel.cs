/*
 * Adds an auto-scroll-to-new flag to the common grid property model for activity grids and carries
 * that flag through defaults, saving and restoring. Each override works alongside the base.
 * SetDefaultState sets the flag before the base resets. GetState and RestoreState let the base
 * handle its own elements first, then write or read the flag under a single key.
 */
using GALVENO.Services.Time;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.Services;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public abstract class ActivityPropertyViewModel<T> : CommonGridPropertyViewModel<T>, IActivityPropertyViewModel where T : PropertyAdapterViewModel
    {
        #region Constants

        /// <summary>
        /// GetState, RestoreState and the property setter all use this name, so the three must stay
        /// in step.
        /// </summary>
        private const string IsAutoScrollToNewKey = "IsAutoScrollToNew";

        #endregion

        #region	Properties

        private bool _isAutoScrollToNew = true;
        public bool IsAutoScrollToNew
        {
            get { return _isAutoScrollToNew; }
            set { Set(ref _isAutoScrollToNew, value, IsAutoScrollToNewKey); }
        }

        #endregion

        #region Construction

        protected ActivityPropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator) 
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }

        #endregion

        #region Methods

        public override void SetDefaultState()
        {
            IsAutoScrollToNew = true;

            base.SetDefaultState();
        }

        protected override void GetState(PropertiesState document)
        {
            base.GetState(document);

            document.AddElement(IsAutoScrollToNewKey, IsAutoScrollToNew);
        }

        protected override void RestoreState(PropertiesState document)
        {
            base.RestoreState(document);

            // When the element is missing the fallback is false, unlike the field initializer and
            // SetDefaultState, which both use true.
            document.GetBool(value => { IsAutoScrollToNew = value; }, IsAutoScrollToNewKey, false);
        }

        #endregion
    }
}
