using System.Linq;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using Prism.Events;

namespace SolnoTix.UI.ViewModels
{
    /// <summary>
    /// Picks the algorithms (indicators or trading systems) of the quick list: the quick list on
    /// one side, the other algorithms on the other; submitting stores the new quick list.
    /// </summary>
    public abstract class AlgoQuickListViewModel<T> : SelectedItemsViewModel<T>
        where T : class, IAlgorithmAdapter
    {
        private readonly IAlgorithmCategorizer<T> _repository;

        protected AlgoQuickListViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator,
            IAlgorithmCategorizer<T> repository)
            : base(localizationRegistry, eventAggregator)
        {
            _repository = repository;

            var quickList = repository.GetObjects(ItemCategory.QuickList);
            Init(quickList, repository.GetObjects(ItemCategory.All).Except(quickList), e => new CheckableItemModel<T>(e.Name, e));
        }

        /// <summary>
        /// Stores the chosen algorithms as the quick list, in the order shown.
        /// </summary>
        protected override void OnSubmit()
        {
            _repository.SetQuickList(ButtonsController.Selected.Select(e => e.Value).ToArray());
            base.OnSubmit();
        }
    }
}
