/*
 * Text block used for getting-started item descriptions. It applies fixed font, size, background
 * and wrapping, and gets its foreground color from a style built in code. A data trigger on the
 * DataContext's IsSelected property switches the foreground between two brushes taken from
 * application resources.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows;

    namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
    {
        public class SelectableTextBlock : TextBlock
        {
            /// <summary>
            /// Both brushes are resolved once, when the type is first used. Application.Current
            /// must exist then and hold both resource keys, or FindResource throws.
            /// </summary>
            public static Brush NotSelectedColor = (Brush)Application.Current.FindResource("GettingStartedInactiveTextColor");
            public static Brush SelectedColor = (Brush)Application.Current.FindResource("GettingStartedActiveTextColor");
            
            public SelectableTextBlock()
            {
                this.FontFamily = new FontFamily("Gotham Narrow Book");
                this.FontSize = 14;
                this.Background = new SolidColorBrush(Colors.White);
                this.TextWrapping = TextWrapping.Wrap;

                var style = new Style();
                style.TargetType = typeof(TextBlock);

                // The foreground is set through a style setter, not as a local value. A local
                // Foreground would outrank the style and the trigger could never recolor the text.
                var setter = new Setter();
                setter.Property = TextBlock.ForegroundProperty;
                setter.Value = NotSelectedColor;

                style.Setters.Add(setter);

                var trigger = new DataTrigger();
                trigger.Value = true;
                // The binding names no source, so it reads IsSelected from the DataContext, which
                // is expected to be a DetailedInformationViewModel.
                trigger.Binding = new Binding() { Path = new PropertyPath("IsSelected") };

                var setterInTrigger = new Setter();
                setterInTrigger.Property = TextBlock.ForegroundProperty;
                setterInTrigger.Value = SelectedColor;

                trigger.Setters.Add(setterInTrigger);

                style.Triggers.Clear();
                style.Triggers.Add(trigger);

                this.Style = style;
            }
        }
    }
