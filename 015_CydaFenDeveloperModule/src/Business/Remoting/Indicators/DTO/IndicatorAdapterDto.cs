/*
 * Serializable description of an indicator adapter that crosses the remoting boundary by value in
 * place of the adapter itself. The internal constructor copies the source adapter's scalar values
 * and builds new level line, output and parameter objects from it, so the copy shares none of
 * those objects with the source. SetState later fills each named output's Series from a calculated
 * state, either as a constant or as values at given bar indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix.Algo;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
    [Serializable]
    public class IndicatorAdapterDto : IIndicatorAdapter
    {

        /// <summary>
        /// Only the copying constructor sets this.
        /// </summary>
        public Guid PackageId { get; private set; }
        public Guid Id { get; set; }
        public IEnumerable<IValidator> Validators
        {
            get { return _validators; }
            set { _validators = value; }
        }
        /// <summary>
        /// Starts empty, so Validators is never null unless it is set to null; the copying
        /// constructor does not copy validators.
        /// </summary>
        private IEnumerable<IValidator> _validators = Enumerable.Empty<IValidator>();
        public Guid TypeId { get; set; }
        public string Name { get; set; }
        public string Format { get; set; }
        public string Description { get; set; }
        public string TypeName { get; set; }
        public bool IsOverlay { get; set; }
        public IParameter[] Parameters { get; set; }
        /// <summary>
        /// The concrete outputs are internal so the runner can assign their series. The interface
        /// view below builds a new array on each read, and it throws if Outputs is null, as it is
        /// after the parameterless constructor.
        /// </summary>
        internal Output[] Outputs { get; set; }

        IOutput[] IAlgorithmAdapter.Outputs
        {
            get { return Outputs.Cast<IOutput>().ToArray(); }
        }

        public ILevelLine[] LevelLines { get; set; }

        public int BarsForward { get; set; }

        public string NameKey { get; set; }

        public bool IsSystem { get; set; }

        /// <summary>
        /// The algorithm object itself stays in the domain that runs it; the copy carries only its
        /// description.
        /// </summary>
        IAlgorithm IAlgorithmAdapter.Algorithm
        {
            get { return null; }
        }

        public IndicatorAdapterDto()
        {
        }

        internal IndicatorAdapterDto(IAlgorithmAdapter adapter)
        {
            Id = adapter.Id;
            IsOverlay = adapter.IsOverlay;
            Name = adapter.Name;
            Format = adapter.Format;
            TypeName = adapter.TypeName;
            TypeId = adapter.TypeId;
            Description = adapter.Description;
            BarsForward = adapter.BarsForward;
            PackageId = adapter.PackageId;
            NameKey = adapter.NameKey;
            IsSystem = adapter.IsSystem;

            LevelLines = adapter.LevelLines.Select(e => new LevelLine
            {
                Color = e.Color,
                Index = e.Index,
                Style = e.Style,
                Thickness = e.Thickness,
                Value = e.Value
            }).ToArray();

            Outputs = adapter.Outputs.Select(e => new Output()
            {
                Color = e.Color,
                Style = e.Style,
                Name = e.Name,
                HideInInspect = e.HideInInspect,
                PropertyName = e.PropertyName,
                Thickness = e.Thickness,
                NoGapsOnNaNValues = e.NoGapsOnNaNValues,
                GroupName = e.GroupName
            }).ToArray();

            Parameters = adapter.Parameters.Select(e => new Parameter
            {
                DefaultValue = e.DefaultValue,
                Value = e.Value,
                MaxValue = e.MaxValue,
                Type = e.Type,
                Name = e.Name,
                MinValue = e.MinValue,
                PropertyName = e.PropertyName,
                IsReadOnly = e.IsReadOnly,
                NumberDecimalDigits = e.NumberDecimalDigits,
                Order = e.Order
            }).ToArray();
        }

        public void SetState(IndicatorOuputsState state)
        {
            foreach (var outputState in state.Outputs)
            {
                // First throws InvalidOperationException when a state names an output this adapter
                // lacks; outputs the state does not name keep their series.
                Outputs.First(e => e.PropertyName == outputState.PropertyName).Series = CreateSeries(outputState);
            }
        }

        private static IDataSeries CreateSeries(OutputState outputState)
        {
            // A null series means one value for every bar, wrapped as a ConstantDataSeries.
            if (outputState.Series == null)
            {
                return new ConstantDataSeries(outputState.Value);
            }
            IndicatorDataSeries series = new IndicatorDataSeries();
            // Items are sparse: items (3, 1.5) and (7, 2.0) set only series[3] and series[7].
            foreach (var item in outputState.Series)
            {
                series[item.Index] = item.Data;
            }
            return series;
        }
    }
}
