/*
 * Specializes the algorithm properties dialog for indicators by keeping the indicator adapter and
 * a submit callback, then letting the base class build the collections. When the base class
 * accepts a submission, the validated parameters, output templates and level templates are
 * forwarded to the callback together with the adapter. The caller can then tell which indicator
 * they belong to.
 */
using SolnoTix.Algo.Core.Interfaces;
using GALVENO.UI.Interfaces;
using IxneDor.Interfaces.Localization;
using Prism.Events;
using System.Collections.Generic;
using System;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.UI.ViewModels.Indicators.Properties
{
  public class IndicatorPropertiesViewModel : AlgorithmPropertiesViewModel
  {
    #region Fields

    Action<IDictionary<string, object>, NamedLineTemplate[], ValuedLineTemplate[], IIndicatorAdapter> _onSubmit;
    IIndicatorAdapter _indicatorAdapter;


    #endregion //Fields

    #region Constructors

    public IndicatorPropertiesViewModel(
      IInteractionService interactionService,
      ILocalizationRegistry localizationRegistry,
      IEventAggregator eventAggregator)
      : base(interactionService, localizationRegistry, eventAggregator)
    {
    }

    #endregion //Constructors

    #region Methods

    public void Initialize(
      IIndicatorAdapter adapter,
      Action<IDictionary<string, object>, NamedLineTemplate[], ValuedLineTemplate[], IIndicatorAdapter> onSubmit,
      NamedLineTemplate[] namedLines, 
      ValuedLineTemplate[] valuedLines)
    {
      _onSubmit = onSubmit;
      _indicatorAdapter = adapter;
      
      Initialize(adapter, namedLines, valuedLines);
    }

    protected override void OnSubmit(
      IDictionary<string, object> parameters,
      NamedLineTemplate[] outputs,
      ValuedLineTemplate[] levelLines)
    {
      // With no callback set, a submission still sets DialogResult but passes nothing on.
      _onSubmit?.Invoke(parameters, outputs, levelLines, _indicatorAdapter);
    }

    protected override IAlgorithmAdapter GetAdapter()
    {
      // Lets the base ToString append the indicator's name.
      return _indicatorAdapter;
    }

    #endregion //Methods
  }
}
