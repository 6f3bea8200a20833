/*
 * Lifecycle contract for view models: load and close hooks, view type and id assignment, and child
 * models, which ViewModelObservableCollection passes these calls on to.
 */
using GALVENO.UI.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prism;
using System.Diagnostics.CodeAnalysis;

namespace GALVENO.UI.Interfaces
{
	public interface IViewModelBase : INotifyPropertyChanged
	{
		void OnLoaded(object sender, System.Windows.RoutedEventArgs e);
		void OnLoad();
		void OnClose();
		IEnumerable<IViewModelBase> ChildModels { get; }
		void SetViewInfo(ViewType viewType, Guid id);
	}
}
