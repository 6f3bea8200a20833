using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using IxneDor.Interfaces;
using GALVENO.UI.Interfaces;
using Prism.Logging;
using Prism.Modularity;
using Prism.Regions;
using Prism.Regions.Behaviors;
using LightInject;

namespace GALVENO.UI.Core
{
	/// <summary>
	/// Base of the application bootstrappers: holds the application, logger, module catalog,
	/// container and shell, and the steps a <see cref="Run(bool)"/> sequence calls.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public abstract class Bootstrapper
	{
		/// <summary>
		/// Creates the bootstrapper of <paramref name="application"/>.
		/// </summary>
		protected Bootstrapper(IApplication application)
		{
			this.Application = application;
		}

		#region Properties

		/// <summary>
		/// Gets the application being started.
		/// </summary>
		protected IApplication Application { get; }

		/// <summary>
		/// Gets or sets the logger of the bootstrapping sequence.
		/// </summary>
		protected ILoggerFacade Logger { get; set; }

		/// <summary>
		/// Gets or sets the catalog of the modules to load.
		/// </summary>
		protected IModuleCatalog ModuleCatalog { get; set; }

		/// <summary>
		/// Gets or sets the dependency injection container.
		/// </summary>
		protected IContainer Container { get; set; }

		/// <summary>
		/// Gets or sets the shell (main window) of the application.
		/// </summary>
		protected DependencyObject Shell { get; set; }

		#endregion

		#region Run and exit

		/// <summary>
		/// Runs the bootstrapping sequence with the default configuration.
		/// </summary>
		public void Run()
		{
			this.Run(true);
		}

		/// <summary>
		/// Runs the bootstrapping sequence.
		/// </summary>
		/// <param name="runWithDefaultConfiguration">Whether the default services, adapters and behaviors are registered.</param>
		public abstract void Run(bool runWithDefaultConfiguration);

		/// <summary>
		/// Called when the application exits: releases the container.
		/// </summary>
		public virtual void Exit()
		{
			(this.Container as IDisposable)?.Dispose();
		}

		#endregion

		#region Sequence steps

		/// <summary>
		/// Creates the logger; Run fails without one.
		/// </summary>
		protected abstract ILoggerFacade CreateLogger();

		/// <summary>
		/// Creates the module catalog; Run fails without one.
		/// </summary>
		protected virtual IModuleCatalog CreateModuleCatalog()
		{
			return new ModuleCatalog();
		}

		/// <summary>
		/// Adds modules to <see cref="ModuleCatalog"/>; by default the catalog comes filled.
		/// </summary>
		protected virtual void ConfigureModuleCatalog()
		{
		}

		/// <summary>
		/// Points the service locator at <see cref="Container"/>.
		/// </summary>
		protected abstract void ConfigureServiceLocator();

		/// <summary>
		/// Maps the region host controls (selectors, items controls, content controls) to their
		/// region adapters from the container.
		/// </summary>
		protected virtual RegionAdapterMappings ConfigureRegionAdapterMappings()
		{
			var mappings = this.Container.TryGetInstance<RegionAdapterMappings>();
			if (mappings != null)
			{
				mappings.RegisterMapping(typeof(Selector), this.Container.GetInstance<SelectorRegionAdapter>());
				mappings.RegisterMapping(typeof(ItemsControl), this.Container.GetInstance<ItemsControlRegionAdapter>());
				mappings.RegisterMapping(typeof(ContentControl), this.Container.GetInstance<ContentControlRegionAdapter>());
			}

			return mappings;
		}

		/// <summary>
		/// Adds the behaviors every region gets to the region behavior factory.
		/// </summary>
		protected virtual IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
		{
			var factory = this.Container.TryGetInstance<IRegionBehaviorFactory>();
			if (factory != null)
			{
				factory.AddIfMissing(BindRegionContextToDependencyObjectBehavior.BehaviorKey, typeof(BindRegionContextToDependencyObjectBehavior));
				factory.AddIfMissing(RegionActiveAwareBehavior.BehaviorKey, typeof(RegionActiveAwareBehavior));
				factory.AddIfMissing(SyncRegionContextWithHostBehavior.BehaviorKey, typeof(SyncRegionContextWithHostBehavior));
				factory.AddIfMissing(RegionManagerRegistrationBehavior.BehaviorKey, typeof(RegionManagerRegistrationBehavior));
				factory.AddIfMissing(RegionMemberLifetimeBehavior.BehaviorKey, typeof(RegionMemberLifetimeBehavior));
				factory.AddIfMissing(ClearChildViewsRegionBehavior.BehaviorKey, typeof(ClearChildViewsRegionBehavior));
				factory.AddIfMissing(AutoPopulateRegionBehavior.BehaviorKey, typeof(AutoPopulateRegionBehavior));
			}

			return factory;
		}

		/// <summary>
		/// Registers the exception types of the framework that wrap the real cause; the container
		/// used here wraps none.
		/// </summary>
		protected virtual void RegisterFrameworkExceptionTypes()
		{
		}

		/// <summary>
		/// Initializes the modules of the catalog.
		/// </summary>
		protected abstract void InitializeModules();

		/// <summary>
		/// Creates the shell; null when the shell is built later.
		/// </summary>
		protected abstract DependencyObject CreateShell();

		/// <summary>
		/// Shows the shell once it exists.
		/// </summary>
		protected virtual void InitializeShell()
		{
		}

		#endregion
	}
}
