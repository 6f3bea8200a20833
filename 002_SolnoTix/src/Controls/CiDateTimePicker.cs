/*
 * A Telerik date-time picker that redraws itself when the language changes. Outside the designer,
 * the constructor subscribes to LocalizationChangedEvent through the Prism event aggregator.
 * Loaded subscribes again and Unloaded unsubscribes. Each event rebuilds the template, which makes
 * OnApplyTemplate localize the close button again, and then refreshes the text.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services.Localization;
using GALVENO.UI.Extensions;
using Microsoft.Practices.ServiceLocation;
using Prism.Events;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls
{
    public class CiDateTimePicker : RadDateTimePicker
    {
        private readonly LocalizationChangedEvent _localizationChangedEvent;
        public CiDateTimePicker()
        {
            if (DependencyObjectExtensions.IsDesignMode(this))
                return;

            _localizationChangedEvent = ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<LocalizationChangedEvent>();
            _localizationChangedEvent.Subscribe(OnLocalizationChangedEvent);

            Loaded += CiDateTimePicker_Loaded;
            Unloaded += CiDateTimePicker_Unloaded;
        }

        private void CiDateTimePicker_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler first stops a repeated Loaded from adding it twice.
            _localizationChangedEvent.Unsubscribe(OnLocalizationChangedEvent);
            _localizationChangedEvent.Subscribe(OnLocalizationChangedEvent);
        }

        private void CiDateTimePicker_Unloaded(object sender, RoutedEventArgs e)
        {
            _localizationChangedEvent.Unsubscribe(OnLocalizationChangedEvent);
        }

        private void OnLocalizationChangedEvent(System.EventArgs e)
        {
            var template = Template;
            // Clearing the template and then restoring it makes WPF rebuild the visual tree. That
            // calls OnApplyTemplate again, so the template parts pick up the new language.
            Template = null;
            Template = template;
            UpdateText();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (GetTemplateChild("PART_Close") is RadToggleButton closeButton)
                closeButton.SetLocalization(ContentControl.ContentProperty, "Button_Ok");
        }
    }
}
