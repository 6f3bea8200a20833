/*
 * Shows compiler output as a single newline-joined text block. The text is replaced when the
 * active code package changes or when a publish event arrives. Both paths go through SetText, so
 * whichever happens last determines what is shown.
 */
using PublishEventArgs = IxneDor.Business.Events.PublishEventArgs;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using CydaFen.DeveloperModule.Business.Events;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// Compiler output view model.
    /// </summary>
    public class OutputViewModel : ActiveCodePackageViewModel
    {
	    private const string KeyTitle = "Resources.OutputView_Titlte";
	    private string _text;

		/// <inheritdoc />
	    protected override string TitleResourceKey => KeyTitle;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="eventAggregator">event aggregator</param>
		public OutputViewModel(IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry) : base(eventAggregator, localizationRegistry)
        {
            eventAggregator.GetEvent<PublishEvent>().Subscribe(OnPublishEvent);
        }

	    /// <inheritdoc />
	    protected override void OnActiveModelChanged()
	    {
		    base.OnActiveModelChanged();
			// Null-conditional access yields empty text when no model is active or the model has
			// no compiler results.
			SetText(ActiveModel?.CompilerResults?.Output);
	    }

	    private void OnPublishEvent(PublishEventArgs args)
        {
            // Publish results overwrite the text whether or not they belong to the active package.
            SetText(args.Results.Output);
        }

	    private void SetText(System.Collections.Specialized.StringCollection output)
	    {
		    // Null output becomes an empty string. Otherwise the lines are joined with the
		    // platform newline; for example, lines "a" and "b" give "a\r\nb" on Windows.
		    Text = output == null ? string.Empty : StringUtility.Join(output, System.Environment.NewLine);
	    }

	    /// <summary>
	    /// Text
	    /// </summary>
	    public string Text { get { return _text; }
		    set { Set(ref _text, value); }
	    }
    }
}
