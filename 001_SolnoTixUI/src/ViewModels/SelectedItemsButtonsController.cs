/*
 * Keeps two lists of checkable wrappers and four move commands whose enabled states follow the
 * lists. Every wrapper passes through Watch at construction and in Fill, so any property change on
 * it re-queries all commands; each move re-queries them afterwards. Moving checked items copies
 * them into the target list first and then removes them from the source. Moving all items appends
 * the whole source and then clears it. Only the checked-items move to the left also consults
 * CanMoveLeft.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;

namespace SolnoTix.UI.ViewModels
{
    /// <summary>
    /// Two-list picker: checked items move between Selected and NonSelected, and every move, tick
    /// and refill re-evaluates all four commands.
    /// </summary>
    public class SelectedItemsButtonsController<T>
    {
        public ObservableCollectionEx<CheckableItemModel<T>> Selected { get; }
        public ObservableCollectionEx<CheckableItemModel<T>> NonSelected { get; }

        public IDelegateCommand MoveRightAllCommand { get; }
        public IDelegateCommand MoveLeftAllCommand { get; }

        public IDelegateCommand MoveRightSelectedCommand { get; }
        public IDelegateCommand MoveLeftSelectedCommand { get; }

        public bool IsAllMoveLeftVisible { get; set; }

        /// <summary>
        /// Extra condition for moving checked items left only; the move-all-left command ignores
        /// it. A null value disables the checked-items move.
        /// </summary>
        public Func<bool> CanMoveLeft { get; set; }

        /// <summary>
        /// buildItem wraps each T, and each input sequence is enumerated once here.
        /// </summary>
        public SelectedItemsButtonsController(IEnumerable<T> selected, IEnumerable<T> nonSelected, Func<T, CheckableItemModel<T>> buildItem)
        {
            Selected = new ObservableCollectionEx<CheckableItemModel<T>>(selected.Select(buildItem).Select(Watch));
            NonSelected = new ObservableCollectionEx<CheckableItemModel<T>>(nonSelected.Select(buildItem).Select(Watch));

            MoveRightAllCommand = new DelegateCommandEx(OnMoveRightAllCommand, CanMoveAllRightExecuted);
            MoveLeftAllCommand = new DelegateCommandEx(OnMoveLeftAllCommand, CanMoveAllLeftExecuted);

            MoveRightSelectedCommand = new DelegateCommandEx(OnMoveRightSelectedCommand, CanMoveRightExecuted);
            MoveLeftSelectedCommand = new DelegateCommandEx(OnMoveLeftSelectedCommand, CanMoveLeftExecuted);

            CanMoveLeft = () => true;
            IsAllMoveLeftVisible = true;
        }

        /// <summary>
        /// Replaces the contents of both lists.
        /// </summary>
        public void Fill(IEnumerable<T> selected, IEnumerable<T> nonSelected, Func<T, CheckableItemModel<T>> buildItem)
        {
            // Wrappers are rebuilt from the raw items, so earlier check marks are not carried
            // over.
            Selected.Fill(selected.Select(buildItem).Select(Watch));
            NonSelected.Fill(nonSelected.Select(buildItem).Select(Watch));
            // Fill changes the lists without touching any wrapper, so the commands must be
            // re-queried here.
            RaiseCanExecute();
        }

        #region Utilities

        /// <summary>
        /// The handler is never removed, so a moved wrapper keeps triggering re-queries from its
        /// new list.
        /// </summary>
        private CheckableItemModel<T> Watch(CheckableItemModel<T> item)
        {
            // Ticking an item changes what the move commands can do.
            item.PropertyChanged += (sender, e) => RaiseCanExecute();
            return item;
        }

        private void OnMoveLeftSelectedCommand()
        {
            // ToArray snapshots the checked items before the lists change, since removing from
            // Selected while enumerating its filter would fail.
            var toMove = GetSelected().ToArray();
            // Moved items stay checked, so they can be moved straight back.
            NonSelected.AddRange(toMove);
            foreach (var model in toMove)
            {
                Selected.Remove(model);
            }
            RaiseCanExecute();
        }

        private void OnMoveRightSelectedCommand()
        {
            var toMove = GetNonSelected().ToArray();
            Selected.AddRange(toMove);
            foreach (var model in toMove)
            {
                NonSelected.Remove(model);
            }
            RaiseCanExecute();
        }

        private void OnMoveLeftAllCommand()
        {
            // AddRange reads Selected before Clear empties it; in the reverse order nothing would
            // move.
            NonSelected.AddRange(Selected);
            Selected.Clear();

            RaiseCanExecute();
        }

        private void OnMoveRightAllCommand()
        {
            Selected.AddRange(NonSelected);
            NonSelected.Clear();

            RaiseCanExecute();
        }

        private IEnumerable<CheckableItemModel<T>> GetSelected()
        {
            // Filters on IsChecked: these are the checked items of the Selected list, not the
            // whole list.
            return Selected.Where(i => i.IsChecked);
        }

        private IEnumerable<CheckableItemModel<T>> GetNonSelected()
        {
            return NonSelected.Where(i => i.IsChecked);
        }

        private bool CanMoveLeftExecuted()
        {
            // True only when at least one item in Selected is checked and CanMoveLeft returns
            // true.
            return GetSelected()?.Any() == true && CanMoveLeft?.Invoke() == true;
        }

        private bool CanMoveRightExecuted()
        {
            return GetNonSelected()?.Any() == true;
        }

        private bool CanMoveAllLeftExecuted()
        {
            return Selected.Any();
        }

        private bool CanMoveAllRightExecuted()
        {
            return NonSelected.Any();
        }

        /// <summary>
        /// All four are re-queried whatever changed, since any change can affect both directions.
        /// </summary>
        private void RaiseCanExecute()
        {
            MoveRightAllCommand.RaiseCanExecuteChanged();
            MoveLeftAllCommand.RaiseCanExecuteChanged();
            MoveRightSelectedCommand.RaiseCanExecuteChanged();
            MoveLeftSelectedCommand.RaiseCanExecuteChanged();
        }
        #endregion
    }
}
