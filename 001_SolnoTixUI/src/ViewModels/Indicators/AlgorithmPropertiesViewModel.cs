/*
 * Backs a dialog for editing an algorithm's parameters, output lines and level lines, all taken
 * from the adapter passed to Initialize. Initialize builds the three collections and selects the
 * first output and the first level line. The level-line commands then add, remove and reorder
 * entries in place. On submit, every adapter validator checks the parameter dictionary. Only when
 * none reports an error is the dialog result set and the virtual OnSubmit hook given the
 * parameters plus templates rebuilt from the edited lines.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Controls.Commands;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.UI.ViewModels.Indicators
{
    public class AlgorithmPropertiesViewModel : DialogViewModel
    {
        private readonly IInteractionService _interactionService;

        private IAlgorithmAdapter _indicatorAdapter;

        private static readonly string SelectedLevelLinePropertyName = PropertyName.For((IndicatorPropertiesViewModel p) => p.SelectedLevelLine);
        private static readonly string SelectedLinePropertyName = PropertyName.For((IndicatorPropertiesViewModel p) => p.SelectedLine);
        private static readonly string SelectedLevelLineColorPropertyName = PropertyName.For((IndicatorPropertiesViewModel p) => p.SelectedLevelLineColor);

        private NamedLineModel _selectedLine;
        public NamedLineModel SelectedLine
        {
            get { return _selectedLine; }
            set
            {
                Set(ref _selectedLine, value, SelectedLinePropertyName);
            }
        }

        private ValuedLineModel _selectedLevelLine;
        public ValuedLineModel SelectedLevelLine
        {
            get { return _selectedLevelLine; }
            set
            {
                // Also raises a change for SelectedLevelLineColor, because that value is derived
                // from this selection. The command refreshes below keep the delete and move
                // buttons in step with the selection.
                Set(ref _selectedLevelLine, value, SelectedLevelLinePropertyName, SelectedLevelLineColorPropertyName);
                DeleteLevelLineCommand.RaiseCanExecuteChanged();
                RaiseMoveCanExecute();
            }
        }

        public ColorPropertyItem SelectedLevelLineColor
        {
            get
            {
                if (SelectedLevelLine != null)
                    return SelectedLevelLine.ColorItem;

                // With no level line selected, this returns a detached item whose getter yields
                // null and whose setter discards input, so the binding still has an object to work
                // with.
                return new ColorPropertyItem(null, () => null, value => { }, string.Empty);
            }
        }

        public ObservableCollection<ParameterModel> Parameters { get; private set; }

        public int SelectedTabIndex
        {
            // Selects tab 0 when there is at least one parameter and tab 1 otherwise. It reads
            // Parameters, so it is usable only after Initialize has built the collections.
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

        public override string Title
        {
            get
            {
                return _indicatorAdapter != null
                    ? _indicatorAdapter.Name
                    : string.Empty;
            }
        }

        public IDelegateCommand AddLevelLineCommand { get; private set; }
        public IDelegateCommand DeleteLevelLineCommand { get; private set; }
        public IDelegateCommand MoveUpLevelLineCommand { get; private set; }
        public IDelegateCommand MoveDownLevelLineCommand { get; private set; }

        public AlgorithmPropertiesViewModel(IInteractionService interactionService, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            if (interactionService == null)
                throw new System.ArgumentNullException("interactionService");

            _interactionService = interactionService;

            AddLevelLineCommand = new DelegateCommandEx(OnAddLevelLine);
            // Delete needs a selection. Move up is enabled unless the selection is at index 0, and
            // move down unless it is last. For example, with three lines and the third selected,
            // only delete and move up are enabled.
            DeleteLevelLineCommand = new DelegateCommandEx(OnDeleteLevelLine, () => SelectedLevelLine != null);
            MoveUpLevelLineCommand = new DelegateCommandEx(OnMoveUpLevelLine, () => LevelLines.IndexOf(SelectedLevelLine) != 0 && SelectedLevelLine != null);
            MoveDownLevelLineCommand = new DelegateCommandEx(OnMoveDownLevelLine, () => LevelLines.IndexOf(SelectedLevelLine) != LevelLines.Count - 1 && SelectedLevelLine != null);
        }

        /// <summary>
        /// Requires a non-null adapter. The selections become null when a collection is empty. The
        /// title is announced again because it now comes from the adapter.
        /// </summary>
        protected void Initialize(IAlgorithmAdapter indicatorAdapter, NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines)
        {
            if (indicatorAdapter == null)
                throw new System.ArgumentNullException("indicatorAdapter");

            _indicatorAdapter = indicatorAdapter;

            InitializeCollections(namedLines, valuedLines);

            SelectedLine = Outputs.FirstOrDefault();
            SelectedLevelLine = LevelLines.FirstOrDefault();

            OnPropertyChanged(TitlePropertyName);
        }

        protected virtual IAlgorithmAdapter GetAdapter()
        {
            return null;
        }

        public override string ToString()
        {
            // Appends the result of Return on GetAdapter: ':' plus the adapter name, with
            // string.Empty passed as the fallback. The base GetAdapter returns null.
            return base.ToString() + GetAdapter().Return(e => ":" + e.Name, string.Empty);
        }

        protected override void OnSubmit()
        {
            var parameters = GetParameters();
            // Each validator sees the same dictionary, and all Errors are flattened into one
            // array. Two validators reporting one error each therefore give two lines in a single
            // error box.
            var errors = _indicatorAdapter.Validators
                .Select(validator => new { validator, result = validator.Validate(parameters) })
                .SelectMany(a => a.result.Errors, (a, error) => error)
                .ToArray();

            // On any error the dialog stays open: DialogResult is not set and the subclass hook is
            // not called.
            if (errors.Length > 0)
            {
                _interactionService.ShowErrorBox(errors.Join("\n"));
                return;
            }

            DialogResult = true;

            // Templates are rebuilt in the current collection order, so the hook receives the
            // order produced by the move commands.
            var namedlines = Outputs.Select(l => l.ToTemplate()).ToArray();
            var valuedLines = LevelLines.Select(l => l.ToTemplate()).ToArray();

            OnSubmit(parameters, namedlines, valuedLines);
        }

        protected virtual void OnSubmit(IDictionary<string, object> parameters,
            NamedLineTemplate[] outputs, ValuedLineTemplate[] leveLines)
        {

        }

        private void OnAddLevelLine()
        {
            var value = new ValuedLineModel();
            // New lines go to the top and become selected, and the setter then refreshes the
            // delete and move states.
            LevelLines.Insert(0, value);
            SelectedLevelLine = value;
        }

        private void OnDeleteLevelLine()
        {
            LevelLines.Remove(SelectedLevelLine);
        }

        private void OnMoveDownLevelLine()
        {
            int oldIndex = LevelLines.IndexOf(SelectedLevelLine);
            if (oldIndex == LevelLines.Count - 1)
                return;

            LevelLines.Move(oldIndex, oldIndex + 1);

            // The selection object is unchanged, so its setter does not run; the move states are
            // refreshed here because the index changed.
            RaiseMoveCanExecute();
        }

        private void OnMoveUpLevelLine()
        {
            int oldIndex = LevelLines.IndexOf(SelectedLevelLine);
            if (oldIndex == 0)
                return;

            LevelLines.Move(oldIndex, oldIndex - 1);

            RaiseMoveCanExecute();
        }

        private void RaiseMoveCanExecute()
        {
            MoveDownLevelLineCommand.RaiseCanExecuteChanged();
            MoveUpLevelLineCommand.RaiseCanExecuteChanged();
        }

        private void InitializeCollections(NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines)
        {
            var parameters = _indicatorAdapter.Parameters
                .Select(CreateParameterModel)
                .ToArray();

            // Parameters are sorted by Order only if some Order is above zero; otherwise the
            // adapter's sequence stands. OrderBy is stable: Orders 0, 2, 1 become 0, 1, 2, and
            // equal Orders keep the adapter's order.
            if (parameters.Any(e => e.Order > 0))
            {
                parameters = parameters.OrderBy(e => e.Order).ToArray();
            }

            Parameters = new ObservableCollection<ParameterModel>(parameters);

            // Left outer join of adapter outputs to saved templates, matching output PropertyName
            // to template Name. An output with no template gets a model built with null, and an
            // output matching two templates yields two models. A null template array counts as
            // empty.
            Outputs = new ObservableCollection<NamedLineModel>(_indicatorAdapter.Outputs
                .GroupJoin(namedLines ?? new NamedLineTemplate[] { },
                output => output.PropertyName,
                template => template.Name,
                (output, gj) => new { output, gj })
                .SelectMany(a => a.gj.DefaultIfEmpty(), (a, tmp) => new NamedLineModel(a.output, tmp)));

            // Saved level lines replace the adapter's defaults whenever the array is non-null,
            // even if it is empty. Either way the lines are ordered by Value descending, so 30,
            // 70, 50 becomes 70, 50, 30.
            LevelLines = new ObservableCollection<ValuedLineModel>((valuedLines == null
                ? _indicatorAdapter.LevelLines.Select(l => new ValuedLineModel(l))
                : valuedLines.Select(l => new ValuedLineModel(l))).OrderByDescending(p => p.Value));
        }

        private IDictionary<string, object> GetParameters()
        {
            var parameters = new Dictionary<string, object>();
            // Keys are PropertyName values, and Dictionary.Add throws if two parameters share one.
            Parameters.ForEach(p => parameters.Add(p.PropertyName, p.Value));
            return parameters;
        }

        private static ParameterModel CreateParameterModel(IParameter parameter)
        {
            // Enum, Integer, Double and BarsForward types get dedicated models; any other type
            // falls through to the plain ParameterModel.
            switch (parameter.Type)
            {
                case SolnoTix.Algo.Enums.ParameterType.Enum:
                    return new EnumerationParameterModel(parameter);
                case SolnoTix.Algo.Enums.ParameterType.Integer:
                    return new IntegerParameterModel(parameter);
                case SolnoTix.Algo.Enums.ParameterType.Double:
                    return new DoubleParameterModel(parameter);
                case SolnoTix.Algo.Enums.ParameterType.BarsForward:
                    return new BarsForwardParameterModel(parameter);
            }

            return new ParameterModel(parameter);
        }
    }
}
