/*
 * Wires the chart services into the LightInject container when the Prism module initializes.
 * Initialize registers compilation and reflection, the algorithm repository and factory, the
 * localization registry, the utilities, chart window history, and the adapters and runners that
 * depend on them.
 */
using IxneDor.Interfaces;
using GALVENO.Services;
using LightInject;
using SolnoTix.Algo;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Services.ChartHistory;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Services.Localization;
using Prism.Modularity;
using System;

namespace SolnoTix.Charts.Services
{
    public class Module : IModule
    {
        private readonly IContainer _container;

        public Module(IContainer container)
        {
            // Rejects a null container at construction, so the failure surfaces here rather than
            // later in Initialize.
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            _container = container;
        }

        public void Initialize()
        {
            // PerContainerLifetime keeps one shared instance per container; registrations below
            // without a lifetime are transient in LightInject, so each resolution builds a new
            // object.
            _container.Register<ICompiler, Compiler>(new PerContainerLifetime());
            // The algorithm repository (and the studio's compiler service) load assemblies through it.
            _container.Register<IReflectionService, ReflectionService>(new PerContainerLifetime());
            ContainerHelper.RegisterRunnableService<AlgorithmRepository, IAlgorithmRepository>(_container);
            _container.Register<IAlgorithmFactory, AlgorithmFactory>();

            // One registry per container, so both adapter factories below give every adapter the
            // same localization registry.
            _container.Register<IChartLocalizationRegistry, ChartLocalizationRegistry>(new PerContainerLifetime());

            _container.Register<IAllUtility, AllUtility>();
            _container.Register<IAnalysisToolsUtility, AnalysisToolsUtility>();
            _container.Register<IDataArrayUtility, DataArrayUtility>();
            _container.Register<IIndicatorUtility, IndicatorUtility>();
            _container.Register<IMathUtility, MathUtility>();
            _container.Register<ILogicalUtility, LogicalUtility>();

            _container.Register<IChartWindowHistoryService, ChartWindowHistoryService>(new PerContainerLifetime());


            // A factory with runtime arguments: resolving with an id and an algorithm builds a new
            // adapter from them plus the container's localization registry.
            _container.Register<Guid, IAlgorithm, ITradingSystemAdapter>((f, id, algo) => new TradingSystemAdapter(id, algo, f.GetInstance<IChartLocalizationRegistry>()));
            _container.Register<Guid, IAlgorithm, IIndicatorAdapter>((f, id, algo) => new IndicatorAdapter(id, algo, f.GetInstance<IChartLocalizationRegistry>()));

            _container.Register<ITradingSystemRunner, TradingSystemRunner>();
            _container.Register<IIndicatorRunner, IndicatorRunner>();
        }
    }
}
