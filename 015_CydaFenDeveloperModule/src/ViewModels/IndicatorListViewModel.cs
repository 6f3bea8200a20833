/*
 * Lists indicator packages by giving the algorithm list base PackageType.Indicator and the
 * indicator editor view. The overridden properties supply the localization keys for the delete
 * confirmation, the create prompt, the prompt title and the panel title.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using SolnoTix.Algo.Core.Interfaces;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
  public class IndicatorListViewModel : AlgorithmListViewModel
  {
    protected override string KeyConfirmDelete
    {
      get { return "IndicatorList_KeyConfirmDelete"; }
    }

    /// <summary>
    /// The prompt text and the prompt title use two separate keys, and the title key ends in 1.
    /// </summary>
    protected override string KeyCreatePrompt
    {
      get { return "IndicatorListViewModel_PromptTitle"; }
    }

    protected override string KeyCreatePromptTitle
    {
      get { return "IndicatorListViewModel_PromptTitle1"; }
    }

    protected override string TitleResourceKey
    {
      get { return "Resources.IndicatorList_Titlte"; }
    }

    /// <summary>
    /// The package type and the editor view are fixed here. Every other service is passed straight
    /// to the base in the order the base constructor takes them.
    /// </summary>
    public IndicatorListViewModel(
      ICodePackageRepository codePackageRepository, 
      IStudioDockingService dockingService,
      IInteractionService interactionService, 
      ILocalizationRegistry registry,
      IEventAggregator eventAggregator,
      IPropertyRegistry propertyRegistry, 
      ICodePackageCommands codePackageCommands) 
      : base(codePackageRepository, 
            dockingService,
            interactionService, 
            registry, 
            PackageType.Indicator, 
            StudioViews.IndicatorEditor,
            eventAggregator,
            propertyRegistry,
            codePackageCommands)
    {
    }
  }
}
