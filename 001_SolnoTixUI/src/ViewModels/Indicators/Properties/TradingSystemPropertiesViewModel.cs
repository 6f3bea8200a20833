/*
 * Specializes the algorithm properties dialog for trading systems, adding a trade amount, alerts
 * and a localized title. Initialize lets the base class build parameters and lines, then keeps the
 * adapter and callback and wraps each adapter alert in a view model. On an accepted submission all
 * the values, alerts included, are packed into one TradingSystemParts object for the callback.
 */
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using IxneDor.Interfaces.Localization;
using IxneDor.Collections;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.UI.ViewModels.Indicators.Properties
{
  public class TradingSystemPropertiesViewModel : AlgorithmPropertiesViewModel
  {
    #region Fields

    private SubmitTradingSystemDelegate _onSubmit;
    private ITradingSystemAdapter _adapter;
    private AlertViewModel _selectedAlert;

    #endregion //Fields

    #region Properties

    public decimal Amount
    {
      // Reads and writes the adapter directly, so a changed amount reaches the adapter at once
      // rather than on submit.
      get { return _adapter.Amount; }
      set { _adapter.Amount = value; }
    }

    public bool HasTradingParams { get; set; }

    public decimal MinAmount { get; set; }

    public AlertViewModel[] Alerts { get; private set; }

    public AlertViewModel SelectedAlert
    {
      get { return _selectedAlert; }
      set { Set(ref _selectedAlert, value); }
    }

    #endregion //Properties

    #region AlgorithmPropertiesViewModel

    internal const string PropertiesTitleKey = "TradingSystem_Properties_Title";
    
    public override string Title
    {
      // The adapter's name is formatted into the localized string stored under PropertiesTitleKey.
      get { return GetString(PropertiesTitleKey, _adapter.Name); }
    }

    #endregion //AlgorithmPropertiesViewModel

    #region Constructors

    public TradingSystemPropertiesViewModel(
      IInteractionService interactionService, 
      ILocalizationRegistry localizationRegistry, 
      IEventAggregator eventAggregator)
      : base(interactionService, localizationRegistry, eventAggregator)
    {
    }

    #endregion //Constructors

    #region Methods

    public void Initialize(
      ITradingSystemAdapter adapter,
      SubmitTradingSystemDelegate onSubmit, 
      NamedLineTemplate[] namedLines, 
      ValuedLineTemplate[] valuedLines)
    {
      Initialize(adapter, namedLines, valuedLines);

      _onSubmit = onSubmit;
      // The adapter is set only after the base Initialize, so Title is announced again once it can
      // resolve the name.
      _adapter = adapter;

      Alerts = adapter.Alerts.Select(e => new AlertViewModel(e)).ToArray();

      // The first alert, if there is one, starts out selected.
      if(Alerts.IsNotEmpty())
        SelectedAlert = Alerts[0];

      OnPropertyChanged(() => Title);
    }

    protected override void OnSubmit(
      IDictionary<string, object> parameters,
      NamedLineTemplate[] outputs,
      ValuedLineTemplate[] levelLines)
    {
      _onSubmit?.Invoke(new TradingSystemParts(
        _adapter, parameters, outputs, levelLines, Alerts.Cast<IAlert>().ToArray()));
    }

    protected override IAlgorithmAdapter GetAdapter()
    {
      return _adapter;
    }

    #endregion //Methods
  }
}
