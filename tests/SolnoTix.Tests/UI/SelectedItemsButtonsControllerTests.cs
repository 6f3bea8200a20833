using IxneDor.Interfaces.Localization;
using SolnoTix.UI.ViewModels;
using Xunit;

namespace SolnoTix.Tests.UI
{
    /// <summary>
    /// The move buttons of the quick-list and profile dialogs, on the controller as SelectedItemsViewModel builds it.
    /// </summary>
    public class SelectedItemsButtonsControllerTests
    {
        [Fact]
        public void TickingAnItemWakesTheMoveButton()
        {
            var controller = new SelectedItemsButtonsController<string>(new string[0], new[] { "RSI" }, e => new CheckableItemModel<string>(e, e));
            var raised = false;
            controller.MoveRightSelectedCommand.CanExecuteChanged += (sender, e) => raised = controller.MoveRightSelectedCommand.CanExecute();

            controller.NonSelected[0].IsChecked = true;

            Assert.True(raised);
        }
    }
}
