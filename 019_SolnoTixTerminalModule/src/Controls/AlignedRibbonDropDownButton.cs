#region using

using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Ribbon;

#endregion

namespace SolnoTix.TerminalModule.Controls
{
    /// <summary>
    ///     Special implementation of the <see cref="RadRibbonDropDownButton" />, which vertically aligns itself and the
    ///     drop-down indicator, so the button can be positioned better when RibbonBar has different sizes.
    /// </summary>
    public class AlignedRibbonDropDownButton : RadRibbonDropDownButton
    {
        private const string ContentGridElementName = "ContentGrid";
        private const string SecondTextRowElementName = "TextRow2";
        private const string DropDownPanelElementName = "DropDownPanel";

        /// <summary>
        ///     Sets the <see cref="FrameworkElement.VerticalAlignment" /> property of the internal ContentGrid to center.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Centring the content grid keeps the button vertically centred when the ribbon height
            // varies.
            if (
                GetTemplateChild(ContentGridElementName) is Grid contentGrid)
            {
                contentGrid.VerticalAlignment = VerticalAlignment.Center;
            }

            this.AlignDropDownIndicator();
        }

        // adjust the DropDownIndicator when TextRow2 changes
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            
            // This matches on the property name, so it relies on the dependency property being
            // registered as "TextRow2".
            if (e.Property.Name == SecondTextRowElementName)
            {
                this.AlignDropDownIndicator();
            }
        }

        private void AlignDropDownIndicator()
        {
            // With no second text row the default horizontal layout is kept. Clearing TextRow2
            // later does not restore the horizontal layout.
            if (string.IsNullOrWhiteSpace(this.TextRow2))
            {
                return;
            }

            if (
                !(this.GetTemplateChild(DropDownPanelElementName) is StackPanel dropDownPanel))
            {
                return;
            }

            // stack the drop-down content vertically
            dropDownPanel.Orientation = Orientation.Vertical;

            // center the dropdown path
            var path = dropDownPanel.FindChildByType<Path>();
            // Assumes the drop-down panel always contains a Path; if it does not, path is null and
            // this throws.
            path.HorizontalAlignment = HorizontalAlignment.Center;
        }
    }
}
