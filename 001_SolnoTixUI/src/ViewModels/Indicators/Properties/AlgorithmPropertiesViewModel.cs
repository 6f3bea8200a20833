/*
 * Backs a properties dialog for an algorithm, covering its editable parameters, the styles of its
 * output lines and an ordered list of level lines. A subclass calls Initialize with an adapter and
 * saved line templates, and InitializeCollections merges the two into observable collections. On
 * submit the adapter's validators check the parameter values. Only when none of them reports an
 * error is the dialog result set and the edited values handed, as templates, to the subclass's
 * OnSubmit override.
 */
using IxneDor.Helpers;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.Indicators.Lines;
using IxneDor.Interfaces.Localization;
using Prism.Events;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Algo.Enums;
using IxneDor.Monads;

namespace SolnoTix.UI.ViewModels.Indicators.Properties
{
  public abstract class AlgorithmPropertiesViewModel : DialogViewModel
  {
    #region Fields

    private readonly IInteractionService _interactionService;
    private IAlgorithmAdapter _algorithmAdapter;
    private NamedLineModel _selectedLine;
    private ValuedLineModel _selectedLevelLine;

    #endregion //Fields

    #region Properties

    public NamedLineModel SelectedLine
    {
      get { return _selectedLine; }
      set { Set(ref _selectedLine, value); }
    }

    public ValuedLineModel SelectedLevelLine
    {
      get { return _selectedLevelLine; }
      set
      {
        // Command states are refreshed on every assignment, even an unchanged one, while the color
        // is announced only when the selection actually changes.
        if(Set(ref _selectedLevelLine, value))
          OnPropertyChanged(() => SelectedLevelLineColor);

        DeleteLevelLineCommand.RaiseCanExecuteChanged();
        RaiseMoveCanExecute();
      }
    }

    public ColorPropertyItem SelectedLevelLineColor
    {
      get
      {
        // With no selection, a placeholder color item with no-op accessors gives bindings a
        // target.
        return SelectedLevelLine?.ColorItem ??
          new ColorPropertyItem(null, () => null, value => { }, string.Empty);
      }
    }

    public ObservableCollection<ParameterModel> Parameters { get; private set; }

    public int SelectedTabIndex
    {
      // Opens the parameters tab when there are any parameters and the second tab otherwise.
      // Parameters exists only after Initialize.
      get { return HasParameters ? 0 : 1; }
    }

    public bool HasParameters
    {
      get { return Parameters.Count > 0; }
    }

    public bool HasOutputs
    {
      get { return Outputs.Count > 0; }
    }

    public ObservableCollection<NamedLineModel> Outputs { get; private set; }

    public ObservableCollection<ValuedLineModel> LevelLines { get; private set; }

    #endregion //Properties

    #region DialogViewModel

    public override string Title
    {
      get { return _algorithmAdapter != null ? _algorithmAdapter.Name : string.Empty; }
    }

    #endregion //DialogViewModel

    #region Command Properties

    public IDelegateCommand AddLevelLineCommand { get; private set; }
    public IDelegateCommand DeleteLevelLineCommand { get; }
    public IDelegateCommand MoveUpLevelLineCommand { get; }
    public IDelegateCommand MoveDownLevelLineCommand { get; }

    #endregion //Command Properties

    #region Constructors

    protected AlgorithmPropertiesViewModel(
      IInteractionService interactionService,
      ILocalizationRegistry localizationRegistry,
      IEventAggregator eventAggregator)
      : base(localizationRegistry, eventAggregator)
    {
      _interactionService = interactionService;

      AddLevelLineCommand = new DelegateCommandEx(OnAddLevelLine);
      DeleteLevelLineCommand = new DelegateCommandEx(
        OnDeleteLevelLine, () => SelectedLevelLine != null);
      // Move up is disabled for the first line and move down for the last, so with three lines
      // index 0 can only go down and index 2 only up.
      MoveUpLevelLineCommand = new DelegateCommandEx(
        OnMoveUpLevelLine, () =>
          SelectedLevelLine != null && LevelLines.IndexOf(SelectedLevelLine) != 0);
      MoveDownLevelLineCommand = new DelegateCommandEx(
        OnMoveDownLevelLine, () =>
          SelectedLevelLine != null && LevelLines.IndexOf(SelectedLevelLine) != LevelLines.Count - 1);
    }

    #endregion //Constructors

    #region Methods

    protected void Initialize(
      IAlgorithmAdapter algorithmAdapter, NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines)
    {
      // The adapter must be stored first because InitializeCollections reads it. Title also
      // depends on it, hence the notification at the end.
      _algorithmAdapter = algorithmAdapter;

      InitializeCollections(namedLines, valuedLines);

      SelectedLine = Outputs.FirstOrDefault();
      SelectedLevelLine = LevelLines.FirstOrDefault();

      OnPropertyChanged(() => Title);
    }

    protected override void OnSubmit()
    {
      var parameters = GetParameters();
      var validators = _algorithmAdapter.Validators;
      // Runs every validator over the same parameter dictionary and flattens all their errors into
      // one array.
      var errors = validators.Select(
        validator => new { validator, result = validator.Validate(parameters) })
        .SelectMany(a => a.result.Errors, (a, error) => error).ToArray();

      if(errors.Length != 0)
      {
        // On any error the messages are shown one per line and DialogResult is left unset.
        _interactionService.ShowErrorBox(StringUtility.Join(errors, "\n"));
        return;
      }

      DialogResult = true;

      var outputs = Outputs.Select(l => l.ToTemplate()).ToArray();
      var levelLines = LevelLines.Select(l => l.ToTemplate()).ToArray();

      OnSubmit(parameters, outputs, levelLines);
    }

    protected virtual void OnSubmit(
      IDictionary<string, object> parameters,
      NamedLineTemplate[] outputs,
      ValuedLineTemplate[] levelLines)
    {
    }

    private void OnAddLevelLine()
    {
      var line = new ValuedLineModel();

      // New lines go to the top of the list and become selected, which also refreshes the command
      // states.
      LevelLines.Insert(0, line);
      SelectedLevelLine = line;
    }

    private void OnDeleteLevelLine()
    {
      LevelLines.Remove(SelectedLevelLine);
    }

    private void OnMoveDownLevelLine()
    {
      int i = LevelLines.IndexOf(SelectedLevelLine);

      // Repeats the command guard. After the move the index has changed, so both commands are
      // refreshed: moving index 1 of 3 down reaches the last slot and disables move down.
      if(i == LevelLines.Count - 1)
        return;

      LevelLines.Move(i, i + 1);
      RaiseMoveCanExecute();
    }

    private void OnMoveUpLevelLine()
    {
      int i = LevelLines.IndexOf(SelectedLevelLine);

      if(i == 0)
        return;

      LevelLines.Move(i, i - 1);
      RaiseMoveCanExecute();
    }

    /// <summary>
    /// Subclasses return their adapter here so ToString can append its name.
    /// </summary>
    protected virtual IAlgorithmAdapter GetAdapter()
    {
      return null;
    }

    public override string ToString()
    {
      var adapter = GetAdapter();
      var adapterName = adapter?.Name;

      // Appends a colon and the adapter name only when GetAdapter yields one.
      return base.ToString() + (adapterName != null ? ":" + adapterName : string.Empty);
    }

    #endregion //Methods

    #region Helpers

    private void RaiseMoveCanExecute()
    {
      MoveDownLevelLineCommand.RaiseCanExecuteChanged();
      MoveUpLevelLineCommand.RaiseCanExecuteChanged();
    }

    private void InitializeCollections(
      NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines)
    {
      // Parameters are sorted by their Order value. A null adapter gives null here, which goes
      // through OrEmptyIfNull rather than being used directly.
      var parameters = _algorithmAdapter?.Parameters.Select(CreateParameterModel)
        .OrderBy(e => e.Order).ToArray();

      Parameters = new ObservableCollection<ParameterModel>(parameters.OrEmptyIfNull());
 
      // This is a left outer join. Each adapter output is paired with the saved template of the
      // same name, or with null when none matches. Templates with no matching output are dropped,
      // and an output matching two templates yields two models, in the adapter's output order.
      var outputs = (from output in _algorithmAdapter?.Outputs ?? new IOutput[0]
                     join tmp in namedLines ?? new NamedLineTemplate[0]
                     on output.PropertyName equals tmp.Name into gj
                     from tmp in gj.DefaultIfEmpty()
                     select new { output, tmp })
                     .Select(a => new NamedLineModel(a.output, a.tmp)).ToArray();

      Outputs = new ObservableCollection<NamedLineModel>(outputs);

      // Saved level templates win over the adapter's defaults whenever the array is non-null, even
      // if it is empty. Either source is sorted by value, highest first, so values 30 and 70
      // become 70, 30.
      var templateLevels = valuedLines?.Select(l => new ValuedLineModel(l));
      var adapterLevels = templateLevels ?? _algorithmAdapter?.LevelLines.Select(l => new ValuedLineModel(l));
      var levels = adapterLevels?.OrderByDescending(p => p.Value);

      LevelLines = new ObservableCollection<ValuedLineModel>(levels.OrEmptyIfNull());
    }

    private IDictionary<string, object> GetParameters()
    {
      var parameters = new Dictionary<string, object>();

      // Keys are parameter property names, and Dictionary.Add throws if two parameters share one.
      Parameters.ForEach(p =>
        parameters.Add(p.PropertyName, p.Value));

      return parameters;
    }

    private static ParameterModel CreateParameterModel(IParameter parameter)
    {
      // Four parameter types get specialized models, and any other type falls back to the plain
      // ParameterModel.
      switch(parameter.Type)
      {
        case ParameterType.Enumeration:
          return new EnumerationParameterModel(parameter);
        case ParameterType.Integer:
          return new IntegerParameterModel(parameter);
        case ParameterType.Double:
          return new DoubleParameterModel(parameter);
        case ParameterType.BarsForward:
          return new BarsForwardParameterModel(parameter);
        default:
          return new ParameterModel(parameter);
      }
    }

    #endregion //Helpers
  }
}
