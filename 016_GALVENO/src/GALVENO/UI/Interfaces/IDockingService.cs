/*
 * Opens, lists, activates and closes docked views, and finds the models behind them by type,
 * either the active one or all matches.
 */
using System.Collections.Generic;
using GALVENO.UI.Core;

namespace GALVENO.UI.Interfaces
{
	public interface IDockingService
	{
		TModel GetActiveModel<TModel>() where TModel : class;
		void ActivateView(string id);
		void OpenView(ViewType info);
		void OpenView(PanelInfo info);

		IEnumerable<IViewInfo> ListAllViews();
		void CloseAllViews();
		void CloseView(object model);
		IViewInfo GetActiveView();
		T[] FindModels<T>() where T : class;
		void Clear();
		void ActivateModel(object model);
	}
}
