/*
 * Close-position dialog contract that gathers dialog and view model members into one interface:
 * the position being closed, question and title, amount editing, price, error text and busy flag,
 * submit and cancel commands, window size, position and state, dirty tracking and a tree of child
 * view models. SubmitCommand is an AsyncCommand, while the cancel and close commands are
 * IDelegateCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Queues.Requests;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading.Interfaces
{
    public interface IClosePositionViewModel
    {
        PositionInfo PositionInfo { get; set; }
        string Question { get; }
        string Title { get; }
        /// <summary>
        /// AmountIncrement, AmountFormatInfo and MaxAmount are exposed with the nullable Amount as
        /// its step, format and upper limit, and IsAmountEnabled reports whether the amount can be
        /// changed.
        /// </summary>
        decimal AmountIncrement { get; }
        NumberFormatInfo AmountFormatInfo { get; }
        decimal MaxAmount { get; set; }
        decimal? Amount { get; set; }
        bool IsAmountEnabled { get; }
        PriceViewModel PriceModel { get; }
        ViewType ViewType { get; }
		bool IsBusy { get; set; }
		string ErrorTitleText { get; }

		string ErrorText { get; set; }
        string SubmitText { get; }
        string CancelText { get; }
        IDelegateCommand CancelCommand { get; }
        string AutomationId { get; }
        double DialogMinWidth { get; }
        double DialogMaxWidth { get; set; }
        bool IsModal { get; set; }
        bool IsSingleInstance { get; set; }
        bool? DialogResult { get; set; }
        bool SizeToContent { get; set; }
        double DialogWidth { get; set; }
        double DialogHeight { get; set; }
        double DialogMinHeight { get; set; }
        double DialogTop { get; set; }
        double DialogLeft { get; set; }
        bool IsTopmost { get; set; }
        WindowState WindowState { get; set; }
        bool IsVisible { get; set; }
        IDelegateCommand CloseCommand { get; }
        AsyncCommand SubmitCommand { get; }
        IEnumerable<IViewModelBase> ChildModels { get; }
        /// <summary>
        /// Dirty tracking is spread over TrackIsDirty, IsDirty, SetDirty, ResetDirty and the
        /// DirtyChanged event.
        /// </summary>
        bool TrackIsDirty { get; set; }
        bool IsDirty { get; }

        void OnClose();
        void ShowError(Message message);
        event EventHandler InvalidateMeasure;
        void Initialize();
        void With(DialogViewModelAsspect aspect);
        void ActivateView();
        void OnLoad();
        bool OnClosing();
        void SetViewInfo(ViewType viewType, Guid id);
        event PropertyChangedEventHandler PropertyChanged;
        event EventHandler DirtyChanged;
        void SetDirty();
        void ResetDirty();
        /// <summary>
        /// GetChildRecursive differs from GetChild by its name and by requiring T to be a reference
        /// type.
        /// </summary>
        IEnumerable<T> GetChild<T>();
        IEnumerable<T> GetChildRecursive<T>() where T : class;
        T AddChild<T>(T child);
        void AddChild(object children);
        void RemoveChild(object children);
    }
}
