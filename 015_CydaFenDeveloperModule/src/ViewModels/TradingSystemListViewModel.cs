/*
 * Specialises the shared algorithm listing for trading systems by overriding four string
 * properties with fixed resource-key strings. Beyond the constructor, no logic is defined here, so
 * listing behaviour comes from the base class.
 */
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using SolnoTix.Algo.Core.Interfaces;
using Prism.Events;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// TradingSystemListViewModel
    /// 
    /// Listing for all available TradingSystems
    /// </summary>
    public class TradingSystemListViewModel : AlgorithmListViewModel
    {
        #region Protected Properties

        /// <summary>
        /// Each key getter returns a constant, so changing a string here changes which localized
        /// entry is looked up.
        /// </summary>
        protected override string KeyConfirmDelete
        {
            get { return "TradingSystemList_KeyConfirmDelete"; }
        }

        protected override string TitleResourceKey
        {
            // Unlike the other three keys, this one carries a "Resources." prefix, so its lookup
            // form differs from theirs.
            get { return "Resources.TradingSystemList_Titlte"; }
        }

        protected override string KeyCreatePrompt
        {
            get { return "TradingSystemListViewModel_PromptTitle"; }
        }

        protected override string KeyCreatePromptTitle
        {
            // This key differs from KeyCreatePrompt's only by the trailing 1, which keeps the two
            // entries distinct.
            get { return "TradingSystemListViewModel_PromptTitle1"; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// PackageType.Strategy and StudioViews.TradingSystemEditor make this list handle only
        /// trading systems and open them in the trading-system editor.
        /// </summary>
        public TradingSystemListViewModel(ICodePackageRepository codePackageRepository, IStudioDockingService dockingService, IInteractionService interactionService, ILocalizationRegistry registry, IEventAggregator eventAggregator, IPropertyRegistry propertyRegistry, ICodePackageCommands codePackageCommands)
            : base(codePackageRepository, dockingService, interactionService, registry, PackageType.Strategy, StudioViews.TradingSystemEditor, eventAggregator, propertyRegistry, codePackageCommands)
        {
        }

        #endregion
    }
}
