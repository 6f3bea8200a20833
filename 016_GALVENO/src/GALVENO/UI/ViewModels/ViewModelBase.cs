using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Localization;
using GALVENO.Services.Logging;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using Prism.Events;

namespace GALVENO.UI.ViewModels
{
	/// <summary>
	/// Base of every view model: property change notification, localized strings, dirty tracking
	/// and child objects that share the load, close and view info of their parent.
	/// </summary>
	public abstract class ViewModelBase : IViewModelBase, IxneDor.Collections.ICompositeObject
	{
		#region Fields

		private readonly List<object> _children = new List<object>();
		private bool _isDirty;
		private bool _isClosed;

		#endregion

		#region Ctor

		/// <summary>
		/// A view model without localization and events.
		/// </summary>
		protected ViewModelBase()
			: this(null, null)
		{
		}

		/// <summary>
		/// A view model that reads its strings from <paramref name="localizationRegistry"/>.
		/// </summary>
		protected ViewModelBase(ILocalizationRegistry localizationRegistry)
			: this(localizationRegistry, null)
		{
		}

		/// <summary>
		/// A view model that reads its strings from <paramref name="localizationRegistry"/> and,
		/// given an event aggregator, hears of language changes until it is closed.
		/// </summary>
		protected ViewModelBase(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
		{
			this.LocalizationRegistry = localizationRegistry;
			this.EventAggregator = eventAggregator;
			this.Logger = AppLogger.Default;

			this.EventAggregator?.GetEvent<LocalizationChangedEvent>().Subscribe(this.OnLocalizationChangedEvent);
		}

		#endregion

		#region Events

		/// <inheritdoc />
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised when <see cref="IsDirty"/> changes while <see cref="TrackIsDirty"/> is on.
		/// </summary>
		public event EventHandler DirtyChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the localization registry the strings come from (may be null).
		/// </summary>
		protected ILocalizationRegistry LocalizationRegistry { get; }

		/// <summary>
		/// Gets the event aggregator (may be null).
		/// </summary>
		protected IEventAggregator EventAggregator { get; }

		/// <summary>
		/// Gets the application logger.
		/// </summary>
		protected ILogger Logger { get; set; }

		/// <summary>
		/// Gets or sets whether property changes make this object dirty.
		/// </summary>
		public bool TrackIsDirty { get; set; }

		/// <summary>
		/// Gets whether a property changed since tracking began or the last <see cref="ResetDirty"/>.
		/// </summary>
		public virtual bool IsDirty => this._isDirty;

		/// <inheritdoc />
		public IEnumerable<IViewModelBase> ChildModels => this._children.OfType<IViewModelBase>().ToList();

		#endregion

		#region Lifetime

		/// <summary>
		/// Handler of the view's Loaded event.
		/// </summary>
		public void OnLoaded(object sender, RoutedEventArgs e)
		{
			this.OnLoad();
		}

		/// <summary>
		/// Called when the view is loaded; loads the child models.
		/// </summary>
		public virtual void OnLoad()
		{
			foreach (var model in this.ChildModels)
			{
				model.OnLoad();
			}
		}

		/// <summary>
		/// Called when the view closes; stops hearing language changes and closes the child models.
		/// </summary>
		public virtual void OnClose()
		{
			if (!this._isClosed)
			{
				this._isClosed = true;
				this.EventAggregator?.GetEvent<LocalizationChangedEvent>().Unsubscribe(this.OnLocalizationChangedEvent);
			}

			foreach (var model in this.ChildModels)
			{
				model.OnClose();
			}
		}

		/// <summary>
		/// Passes the hosting view's type and id on to the child models.
		/// </summary>
		public virtual void SetViewInfo(ViewType viewType, Guid id)
		{
			foreach (var model in this.ChildModels)
			{
				model.SetViewInfo(viewType, id);
			}
		}

		#endregion

		#region Localization

		/// <summary>
		/// Called when the language changes; derived models re-raise their localized properties.
		/// </summary>
		protected virtual void OnLocalizationChangedEvent(EventArgs obj)
		{
		}

		/// <summary>
		/// Gets the localized string of <paramref name="key"/>; the key itself when there is no registry.
		/// </summary>
		protected string GetString(string key)
		{
			return this.LocalizationRegistry == null ? key : this.LocalizationRegistry.CurrentProvider.GetString(key);
		}

		/// <summary>
		/// Gets the localized string of <paramref name="key"/>; with <paramref name="nullIfMissing"/> a missing key gives null.
		/// </summary>
		protected string GetString(string key, bool nullIfMissing)
		{
			return this.LocalizationRegistry == null ? key : this.LocalizationRegistry.CurrentProvider.GetString(key, nullIfMissing);
		}

		/// <summary>
		/// Gets the localized format string of <paramref name="key"/> filled with <paramref name="args"/>.
		/// </summary>
		protected string GetString(string key, params object[] args)
		{
			var format = this.GetString(key);
			return args == null || args.Length == 0 ? format : string.Format(format, args);
		}

		/// <summary>
		/// Gets the localized text of the enum value (key "TypeName_Value").
		/// </summary>
		protected string GetString(Enum value)
		{
			return this.LocalizationRegistry.CurrentProvider.GetString(value);
		}

		/// <summary>
		/// Every value of the enumeration <typeparamref name="T"/> with its localized text.
		/// </summary>
		protected IxneDor.Core.NameValuePair<T>[] GetTranslation<T>()
		{
			return this.LocalizationRegistry.CurrentProvider.GetTranslation<T>();
		}

		/// <summary>
		/// Gets every value of the enumeration <typeparamref name="T"/> with its localized text, as items of <see cref="Enum"/>.
		/// </summary>
		protected ItemModel<Enum>[] GetModels<T>()
			where T : struct
		{
			return this.GetTypedModels<T>().Select(e => new ItemModel<Enum>(e.Name, (Enum)(object)e.Value)).ToArray();
		}

		/// <summary>
		/// Gets every value of the enumeration <typeparamref name="T"/> with its localized text (key "TypeName_Value").
		/// </summary>
		protected ItemModel<T>[] GetTypedModels<T>()
			where T : struct
		{
			return Enum.GetValues(typeof(T)).Cast<T>().Select(e => new ItemModel<T>(this.GetString(typeof(T).Name + "_" + e), e)).ToArray();
		}

		#endregion

		#region Property change

		/// <summary>
		/// Stores <paramref name="value"/> and raises PropertyChanged for the calling property if it changed.
		/// </summary>
		protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			return this.Set(ref field, value, null, new[] { propertyName });
		}

		/// <summary>
		/// Stores <paramref name="value"/> and raises PropertyChanged for every named property if it changed.
		/// </summary>
		protected bool Set<T>(ref T field, T value, params string[] propertyNames)
		{
			return this.Set(ref field, value, null, propertyNames);
		}

		/// <summary>
		/// Stores <paramref name="value"/>, calls <paramref name="onChanged"/> and raises PropertyChanged
		/// for the calling property if it changed.
		/// </summary>
		protected bool Set<T>(ref T field, T value, Action onChanged, [CallerMemberName] string propertyName = null)
		{
			return this.Set(ref field, value, onChanged, new[] { propertyName });
		}

		/// <summary>
		/// Stores <paramref name="value"/>, calls <paramref name="onChanged"/> and raises PropertyChanged
		/// for every named property if it changed. A change marks the object dirty when tracked.
		/// </summary>
		protected bool Set<T>(ref T field, T value, Action onChanged, params string[] propertyNames)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
			{
				return false;
			}

			field = value;
			onChanged?.Invoke();
			this.OnPropertyChanged(propertyNames);
			this.SetDirty();
			return true;
		}

		/// <summary>
		/// Stores <paramref name="value"/> and raises PropertyChanged for the property the expression names.
		/// </summary>
		protected bool Set<T>(ref T field, T value, Expression<Func<T>> property)
		{
			return this.Set(ref field, value, null, new[] { GetPropertyName(property.Body) });
		}

		/// <summary>
		/// Same as <see cref="Set{T}(ref T, T, string)"/>.
		/// </summary>
		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			return this.Set(ref field, value, null, new[] { propertyName });
		}

		/// <summary>
		/// Same as <see cref="Set{T}(ref T, T, Action, string)"/>.
		/// </summary>
		protected bool SetProperty<T>(ref T field, T value, Action onChanged, [CallerMemberName] string propertyName = null)
		{
			return this.Set(ref field, value, onChanged, new[] { propertyName });
		}

		/// <summary>
		/// Sets a child object: the old one stops being a child, the new one becomes one.
		/// </summary>
		protected bool SetChild<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			var old = field;
			if (!this.Set(ref field, value, propertyName))
			{
				return false;
			}

			this.RemoveChild(old);
			this.AddChild((object)value);
			return true;
		}

		/// <summary>
		/// Sets a child view model: the old one stops being a child, the new one becomes one.
		/// </summary>
		protected bool SetModel<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
			where T : IViewModelBase
		{
			return this.SetChild(ref field, value, propertyName);
		}

		/// <summary>
		/// Raises PropertyChanged for the calling property.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raises PropertyChanged for every named property.
		/// </summary>
		protected void OnPropertyChanged(params string[] propertyNames)
		{
			foreach (var name in propertyNames)
			{
				this.OnPropertyChanged(new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Raises PropertyChanged for every property the expressions name.
		/// </summary>
		protected void OnPropertyChanged(params Expression<Func<object>>[] properties)
		{
			foreach (var property in properties)
			{
				this.OnPropertyChanged(new PropertyChangedEventArgs(GetPropertyName(property.Body)));
			}
		}

		private static string GetPropertyName(System.Linq.Expressions.Expression body)
		{
			var member = (body as UnaryExpression)?.Operand ?? body;
			return ((MemberExpression)member).Member.Name;
		}

		/// <summary>
		/// Raises PropertyChanged.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			this.PropertyChanged?.Invoke(this, args);
		}

		/// <summary>
		/// Raises <paramref name="handler"/> with this object as sender.
		/// </summary>
		protected void Raise(EventHandler handler)
		{
			handler?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Dirty tracking

		/// <summary>
		/// Marks the object dirty when <see cref="TrackIsDirty"/> is on.
		/// </summary>
		public void SetDirty()
		{
			if (!this.TrackIsDirty || this._isDirty)
			{
				return;
			}

			this._isDirty = true;
			this.OnDirtyChanged();
		}

		/// <summary>
		/// Marks the object and its children clean.
		/// </summary>
		public void ResetDirty()
		{
			foreach (var child in this._children.OfType<ViewModelBase>())
			{
				child.ResetDirty();
			}

			if (!this._isDirty)
			{
				return;
			}

			this._isDirty = false;
			this.OnDirtyChanged();
		}

		private void OnDirtyChanged()
		{
			this.OnPropertyChanged(nameof(this.IsDirty));
			this.Raise(this.DirtyChanged);
		}

		private void OnChildDirtyChanged(object sender, EventArgs e)
		{
			if (((ViewModelBase)sender).IsDirty)
			{
				this.SetDirty();
			}
		}

		#endregion

		#region Children

		/// <summary>
		/// Adds a child object; a child view model shares load, close and view info, and makes this
		/// object dirty when it becomes dirty.
		/// </summary>
		public T AddChild<T>(T child)
		{
			this.AddChild((object)child);
			return child;
		}

		/// <summary>
		/// Adds a child object (null is ignored).
		/// </summary>
		public void AddChild(object child)
		{
			if (child == null || this._children.Contains(child))
			{
				return;
			}

			this._children.Add(child);
			if (child is ViewModelBase model)
			{
				model.DirtyChanged += this.OnChildDirtyChanged;
			}

			if (child is IViewModelBase viewModel)
			{
				this.OnModelAdded(viewModel);
			}
		}

		/// <summary>
		/// Removes a child object.
		/// </summary>
		public void RemoveChild(object child)
		{
			if (child == null || !this._children.Remove(child))
			{
				return;
			}

			if (child is ViewModelBase model)
			{
				model.DirtyChanged -= this.OnChildDirtyChanged;
			}

			if (child is IViewModelBase viewModel)
			{
				this.OnModelRemoved(viewModel);
			}
		}

		/// <summary>
		/// Called after a child view model was added.
		/// </summary>
		protected virtual void OnModelAdded(IViewModelBase model)
		{
		}

		/// <summary>
		/// Called after a child view model was removed.
		/// </summary>
		protected virtual void OnModelRemoved(IViewModelBase model)
		{
		}

		/// <summary>
		/// Adds a child view model.
		/// </summary>
		protected T AddModel<T>(T model)
			where T : IViewModelBase
		{
			return this.AddChild(model);
		}

		/// <summary>
		/// Removes a child view model.
		/// </summary>
		protected void RemoveModel(IViewModelBase model)
		{
			this.RemoveChild(model);
		}

		/// <summary>
		/// Gets the direct children of type <typeparamref name="T"/>.
		/// </summary>
		public IEnumerable<T> GetChild<T>()
		{
			return this._children.OfType<T>().ToList();
		}

		/// <summary>
		/// Gets the children of type <typeparamref name="T"/> of the whole child tree.
		/// </summary>
		public IEnumerable<T> GetChildRecursive<T>()
			where T : class
		{
			foreach (var child in this._children.ToList())
			{
				if (child is T match)
				{
					yield return match;
				}

				if (child is ViewModelBase model)
				{
					foreach (var inner in model.GetChildRecursive<T>())
					{
						yield return inner;
					}
				}
			}
		}

		#endregion
	}
}
