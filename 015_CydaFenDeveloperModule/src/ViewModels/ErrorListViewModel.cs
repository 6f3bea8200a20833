/*
 * Keeps the error list for the active code package. Errors come from a published compile event, or
 * from the active model's stored compiler results whenever the active package changes. Each
 * CompilerError becomes one ErrorListRow, and the show-error command moves the active editor to
 * that row's position and focuses it.
 */
using System.CodeDom.Compiler;
using System.Linq;
using PublishEventArgs = IxneDor.Business.Events.PublishEventArgs;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using CydaFen.DeveloperModule.Business.Events;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
  public class ErrorListViewModel : ActiveCodePackageViewModel
  {
    private const string KeyTitle = "Resources.ErrorListView_Titlte";

    protected override string TitleResourceKey
    {
      get { return KeyTitle; }
    }

    public ErrorListRow[] Errors { get; private set; }
    public IDelegateCommand<ErrorListRow> ShowErrorCommand { get; private set; }

    public ErrorListViewModel(
      IEventAggregator eventAggregator,
      ILocalizationRegistry localizationRegistry)
     : base(eventAggregator,  localizationRegistry)
    {
      EventAggregator.GetEvent<PublishEvent>().Subscribe(OnPublishEvent);
      ShowErrorCommand = new DelegateCommandEx<ErrorListRow>(OnShowErrorCommand);
    }

    private void OnShowErrorCommand(ErrorListRow row)
    {
      // With no active model there is no editor to move, so the command does nothing.
      if (ActiveModel == null)
      {
        return;
      }

      ActiveModel.Editor.JumpTo(row.Line, row.Column);
      ActiveModel.Editor.Focus();
    }

    private void OnPublishEvent(PublishEventArgs args)
    {
      SetErrors(args.Results.Errors);
    }

    protected override void OnActiveModelChanged()
    {
      base.OnActiveModelChanged();
      SetErrors(ActiveModel?.CompilerResults?.Errors);
    }

    private void SetErrors(CompilerErrorCollection errorCollection)
    {
      // A null collection leaves Errors null rather than an empty array. OfType keeps only the
      // CompilerError entries. The notification is raised by hand because Errors has a plain
      // setter.
      Errors = errorCollection?.OfType<CompilerError>().Select(e => new ErrorListRow(e)).ToArray();
      OnPropertyChanged(nameof(Errors));
    }
  }
}
