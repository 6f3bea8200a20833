/*
 * Paints a RadNumericUpDown or PasswordBox adorned element white on red as an error highlight
 * while this placeholder is alive, and removes that highlight when it unloads. On initialization
 * it subscribes to the element's change event and applies the current state; on unload it
 * unsubscribes and clears the local colours. For numeric boxes, a static list of hash codes shared
 * by every instance lets a box skip the highlight on its first initialization while its value is
 * still null. Password boxes are highlighted only while their password is non-empty.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls
{
    /// <summary>
    /// Workaround for validation on GridView
    /// AdornedElement of inplace edit cell returns AdornerLayer which already removed from visual tree
    /// </summary>
    public class CiAdornedElementPlaceholder : AdornedElementPlaceholder
    {
        /// <summary>
        /// Holds the hash codes of numeric boxes already initialized once. It is shared by all
        /// placeholders and entries are only ever added, so a box seen before is highlighted on
        /// every later initialization even when its value is null.
        /// </summary>
        static readonly List<int> AlredyShowed = new List<int>();

        /// <summary>
        /// Shared by all instances and applied as local values by HiglightError.
        /// </summary>
        static readonly SolidColorBrush RedBrush = new SolidColorBrush(Colors.Red);
        static readonly SolidColorBrush WhiteBrush = new SolidColorBrush(Colors.White);

        public CiAdornedElementPlaceholder()
        {
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Mirrors OnInitialized: it detaches the handler attached there so the element stops
        /// repainting after the placeholder is gone, then restores its normal colours.
        /// </summary>
        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var numericUpDown = AdornedElement as RadNumericUpDown;
            if (numericUpDown != null)
                OnUnloaded(numericUpDown);

            var passwordBox = AdornedElement as PasswordBox;
            if (passwordBox != null)
                OnUnloaded(passwordBox);
        }

        void OnUnloaded(PasswordBox box)
        {
            box.PasswordChanged -= OnPasswordChanged;
            ClearError(box);
        }

        void OnUnloaded(RadNumericUpDown box)
        {
            box.ValueChanged -= OnNumericUpDownValueChanged;
            ClearError(box);
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            var numericUpDown = AdornedElement as RadNumericUpDown;
            if (numericUpDown != null)
                OnInitialized(numericUpDown);

            var passwordBox = AdornedElement as PasswordBox;
            if (passwordBox != null)
                OnInitialized(passwordBox);
        }

        void OnInitialized(PasswordBox box)
        {
            box.PasswordChanged += OnPasswordChanged;
            PasswordChanged(box);
        }

        void OnInitialized(RadNumericUpDown numericUpDown)
        {
            numericUpDown.ValueChanged += OnNumericUpDownValueChanged;

            // Example: the first time a box with a null Value arrives, its hash is added and the
            // method returns without highlighting, though it stays subscribed. A later
            // initialization of the same box highlights whatever its Value is.
            var hash = numericUpDown.GetHashCode();
            if (!AlredyShowed.Contains(hash))
            {
                AlredyShowed.Add(hash);
                // Not bound yet
                if (!numericUpDown.Value.HasValue)
                    return;
            }
            HiglightError(numericUpDown);
        }

        static void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordChanged((PasswordBox)sender);
        }

        /// <summary>
        /// Any value change highlights, even a change to a valid value; only unloading clears the
        /// colours again.
        /// </summary>
        void OnNumericUpDownValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            HiglightError((Control)sender);
        }

        /// <summary>
        /// A null or empty password clears the highlight, and any text sets it.
        /// </summary>
        static void PasswordChanged(PasswordBox box)
        {
            if (string.IsNullOrEmpty(box.Password))
            {
                ClearError(box);
                return;
            }

            HiglightError(box);
        }

        static void HiglightError(Control c)
        {
            c.Foreground = WhiteBrush;
            c.Background = RedBrush;
        }

        /// <summary>
        /// Setting UnsetValue removes the local value, so Foreground and Background fall back to
        /// style or inherited values, which undoes HiglightError.
        /// </summary>
        static void ClearError(Control c)
        {
            c.SetValue(Control.ForegroundProperty, DependencyProperty.UnsetValue);
            c.SetValue(Control.BackgroundProperty, DependencyProperty.UnsetValue);
        }
    }
}
