using System;
using System.Linq.Expressions;
using LightInject.Annotation;
using IxneDor.Helpers;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
	/// <summary>
	/// Base view model for all orders list view
	/// </summary>
	/// <typeparam name="TView">Type of view for which provide view model logic</typeparam>
	/// <typeparam name="TState">State type for this view model</typeparam>
	public abstract class OrderListViewModel<TView, TState> :
		ListViewModel<TView, TState>
		where TView : class, IViewModelBase
		where TState : class, new()
	{
		/// <summary>
		/// Static lambdas for initialize property name strings.
		/// </summary>
		private static readonly string IsEnabledPropertyName;
		private static readonly string IsBusyPropertyName;

		/// <summary>
		/// Backing field for <see cref="IsEnabled" /> property
		/// </summary>
		private bool _isEnabled = true;

		/// <summary>
		/// Backing field for <see cref="IsBusy" /> property
		/// </summary>
		private bool _isBusy;

		/// <summary>
		/// Static initializer
		/// </summary>
		static OrderListViewModel()
		{
			// Property names are resolved once per closed generic type, so each Set call reuses a
			// cached string instead of building an expression tree.
			IsEnabledPropertyName = PropertyName.For<OrderListViewModel<TView, TState>>(p => p.IsEnabled);
			IsBusyPropertyName = PropertyName.For<OrderListViewModel<TView, TState>>(p => p.IsBusy);
		}

		protected OrderListViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) :
			base(localizationRegistry, eventAggregator)
		{
		}

		/// <summary>
		/// Get and set "Is order view enabled" state.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				Set(ref _isEnabled, value, IsEnabledPropertyName);
			}
		}

		/// <summary>
		/// Get and set "Is order view busy" state.
		/// </summary>
		public bool IsBusy
		{
			get
			{
				return _isBusy;
			}
			set
			{
				// Setting IsBusy also forces IsEnabled to its opposite, so a busy list is always
				// disabled and a list that stops being busy is always enabled again, even if
				// IsEnabled was false before.
				Set(ref _isBusy, value, IsBusyPropertyName);
				// The backing field is written directly so the IsEnabled change notification is
				// raised under the IsEnabled name.
				Set(ref _isEnabled, !value, IsEnabledPropertyName);
			}
		}
	}
}
