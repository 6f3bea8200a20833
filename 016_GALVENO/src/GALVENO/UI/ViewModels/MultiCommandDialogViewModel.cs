/*
 * Dialog view model holding a message, an image source string and a list of ICommandEx commands
 * for the view to present.
 */
#region using

using System.Collections.Generic;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.ViewModels;
using Microsoft.Practices.Prism.Events;

#endregion

namespace GALVENO.UI.ViewModels
{
    public class MultiCommandDialogViewModel : DialogViewModel
    {
        public List<ICommandEx> Commands { get; set; }
        public string MessageText { get; set; }
        public string ImageSource { get; set; }

        public MultiCommandDialogViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            // The list starts empty, so callers can add commands without a null check.
            Commands = new List<ICommandEx>();
        }
    }
}
