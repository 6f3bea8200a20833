/*
 * A text block that re-reads its bound Text whenever TriggerValue changes, so any bound value can
 * act as a refresh signal for the Text binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SolnoTix.Controls
{
    public class TriggeredTextBlock : TextBlock
    {
        /// <summary>
        /// The default is an empty string, so the callback fires once a different value is set.
        /// </summary>
        public static readonly DependencyProperty TriggerValueProperty = DependencyProperty.Register(
            "TriggerValue", typeof (object),
            typeof (TriggeredTextBlock), new PropertyMetadata(string.Empty, OnTriggerValueChanged));

        private BindingExpression _expression;

        private static void OnTriggerValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TriggeredTextBlock)?.UpdateText();
        }

        private void UpdateText()
        {
            if (_expression == null)
            {
                // The binding expression is looked up lazily and cached. If Text has no binding
                // yet, it stays null and the lookup is tried again on the next change.
                _expression = BindingOperations.GetBindingExpression(this, TextProperty);
            }

            _expression?.UpdateTarget();
        }

        public object TriggerValue
        {
            get { return GetValue(TriggerValueProperty); }
            set { SetValue(TriggerValueProperty, value); }
        }
    }
}
