/*
 * Lets order-form view models pass "amount changed" notifications up a tree of nested view models,
 * and rounds prices to the market's decimal places. When a child of this type is added, the parent
 * subscribes to the child's AmountChanged event. When the child is removed, or the parent closes,
 * the parent unsubscribes. Each child notification makes the parent raise its own AmountChanged,
 * so a change deep in the tree reaches every ancestor of this type. Subclasses must set Market
 * before calling RoundPrice.
 */
using System;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using JetBrains.Annotations;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class AmountAwareViewModel : ValidatableViewModel
    {
        /// <summary>
        /// Set only by subclasses; RoundPrice reads PriceDecimalPlaces from it, so it must not be
        /// null by then.
        /// </summary>
        public ApiMarketInformationDTO Market { get; protected set; }

        public event EventHandler AmountChanged;

        [UsedImplicitly]
        protected AmountAwareViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
        }

        /// <summary>
        /// A null value passes through as null; otherwise decimal.Round applies banker's rounding,
        /// so with two decimal places 1.23456 becomes 1.23 and 1.225 becomes 1.22.
        /// </summary>
        protected decimal? RoundPrice(decimal? value)
        {
            if (!value.HasValue)
            {
                return null;
            }

            return decimal.Round(value.Value, Market.PriceDecimalPlaces);
        }

        protected override void OnModelAdded(IViewModelBase model)
        {
            base.OnModelAdded(model);

            var child = model as AmountAwareViewModel;
            if (child != null)
            {
                child.AmountChanged += OnChildModelAmountAmountChanged;
            }
        }

        protected override void OnModelRemoved(IViewModelBase model)
        {
            base.OnModelRemoved(model);

            var child = model as AmountAwareViewModel;
            if (child != null)
            {
                child.AmountChanged -= OnChildModelAmountAmountChanged;
            }
        }

        public override void OnClose()
        {
            // Detaches from every current child so that a closed parent no longer forwards their
            // notifications.
            GetChild<AmountAwareViewModel>().ForEach(e => e.AmountChanged -= OnChildModelAmountAmountChanged);

            base.OnClose();
        }

        [UsedImplicitly]
        protected virtual void OnChildModelAmountAmountChanged(object sender, EventArgs e)
        {
            RaiseAmountChanged();
        }

        protected void RaiseAmountChanged()
        {
            AmountChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
