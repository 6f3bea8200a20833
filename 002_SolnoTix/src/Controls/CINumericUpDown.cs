using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls
{
    /// <summary>
    /// Represents a control that can be used to display and select a value by using increment and decrement buttons that work on a numeric range.
    /// </summary>
    public class CiNumericUpDown : System.Windows.Controls.Control
    {
        #region Fields
        /// <summary>
        /// Display default with up to 30 optional decimals, so a value shows only the digits it
        /// carries (for example 1234.5 shows as "1,234.5") while thousands are grouped.
        /// </summary>
        private const string DefaultFormatString = "#,0.##############################";
        /// <summary>
        /// Used by UpdateFormatString when the resolved decimal count is 0, so integers show with
        /// grouping and no decimal separator.
        /// </summary>
        private const string IntegerFormatString = "#,0";
        /// <summary>
        /// Holds the last non-null value so a null entry can be replaced by it, either at once in
        /// PropertyChanged mode or on focus loss in LostFocus mode.
        /// </summary>
        private double? _lastValue;
        private RadMaskedNumericInput _maskedEdit;
        private RepeatButton _increaseButton;
        private RepeatButton _decreaseButton;
        /// <summary>
        /// Set by arrow keys, the mouse wheel and the step buttons; while true a typed-sign rule
        /// does not apply, so stepping through zero can reach positive values even with
        /// IsNegativeByDefault.
        /// </summary>
        private bool _isIncrementallyChanged;
        /// <summary>
        /// True when the whole text was selected at the last key or right-click, meaning the next
        /// value replaces the old one outright and counts as fresh input for IsNegativeByDefault.
        /// </summary>
        private bool _isCompletelyReplaced;
        /// <summary>
        /// Never changed after construction, so ChangeVisualState always picks "ShowButtons" and
        /// "ShowTextBox".
        /// </summary>
        private bool ShowButtons = true;
        private bool ShowTextBox = true;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Gets or sets the value by which the Value property will be incremented when the up button is clicked.
        /// </summary>
        /// <value>The value by which the Value property will be incremented when the up button is clicked.</value>
        public double LargeChange
        {
            get { return (double)this.GetValue(LargeChangeProperty); }
            set { this.SetValue(LargeChangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum value that can be selected.
        /// </summary>
        /// <value>The maximum value that can be selected.</value>
        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum value that can be selected.
        /// </summary>
        /// <value>The minimum value that can be selected.</value>
        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the amount by which to increase the Value property when the drop-down knob or arrow key is clicked.
        /// </summary>
        /// <value>The amount by which to increase the Value property when the drop-down knob or arrow key is clicked.</value>
        public double SmallChange
        {
            get { return (double)this.GetValue(SmallChangeProperty); }
            set { this.SetValue(SmallChangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a RadNumericUpDown allows valid input. This is a dependency property.
        /// </summary>
        /// <value>
        /// <c>true</c> if a RadNumericUpDown allows valid input; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that specifies whether the value automatically changes from Maximum to Minimum, and vice versa, when it exceeds its limits. This is a dependency property.
        /// </summary>
        /// <value>
        /// <c>true</c> if the value automatically changes from Maximum to Minimum, and vice versa, when it exceeds its limits; otherwise, <c>false</c>.
        /// </value>
        public bool AutoReverse
        {
            get { return (bool)this.GetValue(AutoReverseProperty); }
            set { this.SetValue(AutoReverseProperty, value); }
        }

        /// <summary>
        /// Gets or sets the culture that specifies the format of displayed text. This is a dependency property.
        /// </summary>
        /// <value>The culture that specifies the format of displayed text.</value>
        public CultureInfo Culture
        {
            get { return (CultureInfo)this.GetValue(CultureProperty); }
            set { this.SetValue(CultureProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default NumericUpDown value.
        /// </summary>
        /// <value>
        /// The null value.
        /// </value>
        public string NullValue
        {
            get { return (string)this.GetValue(NullValueProperty); }
            set { this.SetValue(NullValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is integer value.
        /// </summary>
        /// <value><c>true</c> if this instance is integer; otherwise, <c>false</c>.</value>
        public bool IsInteger
        {
            get { return (bool)this.GetValue(IsIntegerProperty); }
            set { this.SetValue(IsIntegerProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number decimal digits.
        /// </summary>
        /// <value>The number decimal digits.</value>
        public int NumberDecimalDigits
        {
            get { return (int)this.GetValue(NumberDecimalDigitsProperty); }
            set { this.SetValue(NumberDecimalDigitsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number format info.
        /// </summary>
        /// <value>The number format info.</value>
        public NumberFormatInfo NumberFormatInfo
        {
            get { return (NumberFormatInfo)this.GetValue(NumberFormatInfoProperty); }
            set { this.SetValue(NumberFormatInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value format.
        /// </summary>
        /// <value>The value format.</value>
        public ValueFormat ValueFormat
        {
            get { return (ValueFormat)this.GetValue(ValueFormatProperty); }
            set { this.SetValue(ValueFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format string.
        /// </summary>
        /// <value>The format string.</value>
        public string FormatString
        {
            get { return (string)this.GetValue(FormatStringProperty); }
            set { this.SetValue(FormatStringProperty, value); }
        }

        /// <summary>
        /// Gets or sets the edit format string.
        /// </summary>
        /// <value>The format string which is applied in the edit mode.</value>
        public string EditFormatString
        {
            get { return (string)this.GetValue(EditFormatStringProperty); }
            set { this.SetValue(EditFormatStringProperty, value); }
        }

        /// <summary>
        /// Gets or sets the display format string.
        /// </summary>
        /// <value>The format string which is applied in the view mode.</value>
        public string DisplayFormatString
        {
            get { return (string)this.GetValue(DisplayFormatStringProperty); }
            set { this.SetValue(DisplayFormatStringProperty, value); }
        }

        /// <summary>
        /// Gets or sets the update value event.
        /// </summary>
        /// <value>The update value event.</value>
        public UpdateValueEvent UpdateValueEvent
        {
            get { return (UpdateValueEvent)this.GetValue(UpdateValueEventProperty); }
            set { this.SetValue(UpdateValueEventProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double? Value
        {
            get { return (double?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value by default is negative.
        /// </summary>
        /// <value>
        /// A value indicating whether the value by default is negative.
        /// </value>
        public bool IsNegativeByDefault
        {
            get { return (bool)this.GetValue(IsNegativeByDefaultProperty); }
            set { this.SetValue(IsNegativeByDefaultProperty, value); }
        }

        /// <summary>
        /// Identifies the LargeChange dependency property.
        /// </summary>
        public static readonly DependencyProperty LargeChangeProperty = Register("LargeChange", typeof(double), typeof(CiNumericUpDown), new FrameworkPropertyMetadata(10.0), IsValidChange);

        /// <summary>
        /// Identifies the SmallChange dependency property.
        /// </summary>
        public static readonly DependencyProperty SmallChangeProperty = Register("SmallChange", typeof(double), typeof(CiNumericUpDown), new FrameworkPropertyMetadata(1.0), IsValidChange);

        /// <summary>
        /// Identifies the Maximum dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = Register("Maximum", typeof(double), typeof(CiNumericUpDown), new FrameworkPropertyMetadata(Double.MaxValue, OnMaximumChanged, CoerceMaximum), IsValidDoubleValue);

        /// <summary>
        /// Identifies the Minimum dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = Register("Minimum", typeof(double), typeof(CiNumericUpDown), new FrameworkPropertyMetadata(Double.MinValue, OnMinimumChanged), IsValidDoubleValue);

        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = Register("Value", typeof(double?), typeof(CiNumericUpDown), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, OnCoerceValue), IsValidDoubleValue);

        /// <summary>
        /// Identifies the UpdateValueEvent dependency property.
        /// </summary>
        public static readonly DependencyProperty UpdateValueEventProperty = DependencyProperty.Register("UpdateValueEvent", typeof(UpdateValueEvent), typeof(CiNumericUpDown), new PropertyMetadata(UpdateValueEvent.LostFocus));

        /// <summary>
        /// Identifies the <see cref="IsReadOnly"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = Register("IsReadOnly", typeof(bool), typeof(CiNumericUpDown), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the IsHighlighted dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty = Register("IsHighlighted", typeof(bool), typeof(CiNumericUpDown), new PropertyMetadata(ForceVisualState));

        /// <summary>
        /// Identifies the <see cref="AutoReverse"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoReverseProperty = Register("AutoReverse", typeof(bool), typeof(CiNumericUpDown), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="Culture"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CultureProperty = Register("Culture", typeof(CultureInfo), typeof(CiNumericUpDown), new PropertyMetadata(CultureInfo.CurrentCulture));

        /// <summary>
        /// Identifies the <see cref="NullValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NullValueProperty = Register("NullValue", typeof(string), typeof(CiNumericUpDown), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="IsInteger"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsIntegerProperty = Register("IsInteger", typeof(bool), typeof(CiNumericUpDown), new PropertyMetadata(false, OnFormatStringDependentPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="NumberDecimalDigits"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NumberDecimalDigitsProperty = Register("NumberDecimalDigits", typeof(int), typeof(CiNumericUpDown), new PropertyMetadata(-1, OnFormatStringDependentPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="NumberFormatInfo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NumberFormatInfoProperty = Register("NumberFormatInfo", typeof(NumberFormatInfo), typeof(CiNumericUpDown), new PropertyMetadata(null, OnFormatStringDependentPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ValueFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueFormatProperty = Register("ValueFormat", typeof(ValueFormat), typeof(CiNumericUpDown), new PropertyMetadata(ValueFormat.Numeric, OnFormatStringDependentPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="FormatString"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FormatStringProperty = Register("FormatString", typeof(string), typeof(CiNumericUpDown), new PropertyMetadata(DefaultFormatString, OnFormatStringChanged));

        /// <summary>
        /// Identifies the <see cref="EditFormatStringProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EditFormatStringProperty = Register("EditFormatString", typeof(string), typeof(CiNumericUpDown), new PropertyMetadata(DefaultFormatString));

        /// <summary>
        /// Identifies the <see cref="DisplayFormatString"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayFormatStringProperty = Register("DisplayFormatString", typeof(string), typeof(CiNumericUpDown), new PropertyMetadata(DefaultFormatString));

        /// <summary>
        /// Identifies the <see cref="IsNegativeByDefaultProperty"/> dependency property. A value indicating
        /// whether the value by default is negative.
        /// </summary>
        public static readonly DependencyProperty IsNegativeByDefaultProperty = Register("IsNegativeByDefault", typeof(bool), typeof(CiNumericUpDown), new PropertyMetadata(false));
        #endregion

        #region Property Changed Callbacks

        /// <summary>
        /// Called when the Value property is changed.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CiNumericUpDown)?.OnValueChanged(new RadRangeBaseValueChangedEventArgs((double?)e.OldValue, (double?)d.GetValue(e.Property)));
        }

        /// <summary>
        /// Called when the Maximum property is changed.
        /// </summary>
        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Maximum may have dropped below the current Value, so Value is coerced back into
            // range before subclasses hear of the change.
            var numericUpDown = (CiNumericUpDown)d;
            numericUpDown.CoerceValue(ValueProperty);
            numericUpDown.OnMaximumChanged((double)e.OldValue, (double)d.GetValue(e.Property));
        }

        /// <summary>
        /// Called when the Minimum property is changed.
        /// </summary>
        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Minimum is coerced into Maximum first because CoerceMaximum lifts Maximum to at
            // least Minimum; Value is coerced after that so it is clamped against the final pair
            // of limits.
            var numericUpDown = (CiNumericUpDown)d;
            numericUpDown.CoerceValue(MaximumProperty);
            numericUpDown.CoerceValue(ValueProperty);
            numericUpDown.OnMinimumChanged((double)e.OldValue, (double)d.GetValue(e.Property));
        }

        /// <summary>
        /// Called when a property that the format string depends on is changed.
        /// </summary>
        private static void OnFormatStringDependentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CiNumericUpDown)?.UpdateFormatString();
        }

        /// <summary>
        /// Called when the FormatString property is changed; applies it to the edit and display formats that were not set.
        /// </summary>
        private static void OnFormatStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Copies an explicit FormatString into the edit and display formats only while those
            // still hold the default, so values set for them on purpose are kept.
            var numericUpDown = (CiNumericUpDown)d;
            var formatString = (string)d.GetValue(e.Property);
            // Resetting to the default leaves the edit and display formats as they are, so changes
            // there are never undone by this handler.
            if (formatString == DefaultFormatString)
            {
                return;
            }
            if (numericUpDown.EditFormatString == DefaultFormatString)
            {
                numericUpDown.EditFormatString = formatString;
            }
            if (numericUpDown.DisplayFormatString == DefaultFormatString)
            {
                numericUpDown.DisplayFormatString = formatString;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CiNumericUpDown"/> class.
        /// </summary>
        public CiNumericUpDown()
        {
            this.IsEnabledChanged += this.OnIsEnabledChanged;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Raises the Initialized event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(CiNumericUpDown));
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this._increaseButton != null)
            {
                this._increaseButton.Click -= this.OnIncreaseButtonClick;
                this._increaseButton.LostMouseCapture -= this.OnIncreaseDecreaseLostMouseCapture;
            }
            // Handlers on any previous template part are detached first, so applying a new
            // template never leaves two subscriptions on the same button or one on an element that
            // is gone.
            this._increaseButton = this.GetTemplateChild("IncreaseButton") as RepeatButton;
            if (this._increaseButton != null)
            {
                this._increaseButton.Click += this.OnIncreaseButtonClick;
                this._increaseButton.LostMouseCapture += this.OnIncreaseDecreaseLostMouseCapture;
            }
            if (this._decreaseButton != null)
            {
                this._decreaseButton.Click -= this.OnDecreaseButtonClick;
                this._decreaseButton.LostMouseCapture -= this.OnIncreaseDecreaseLostMouseCapture;
            }
            this._decreaseButton = this.GetTemplateChild("DecreaseButton") as RepeatButton;
            if (this._decreaseButton != null)
            {
                this._decreaseButton.Click += this.OnDecreaseButtonClick;
                this._decreaseButton.LostMouseCapture += this.OnIncreaseDecreaseLostMouseCapture;
            }
            if (this._maskedEdit != null)
            {
                this._maskedEdit.IsKeyboardFocusWithinChanged -= this.OnMaskedEditIsKeyboardFocusWithinChanged;
                this._maskedEdit.PreviewKeyDown -= this.OnMaskedEditPreviewKeyDown;
                this._maskedEdit.PreviewMouseWheel -= this.OnMaskedEditPreviewMouseWheel;
                this._maskedEdit.PreviewMouseRightButtonDown -= this.OnMaskedEditPreviewMouseRightButtonDown;
            }
            this._maskedEdit = this.GetTemplateChild("MaskedEdit") as RadMaskedNumericInput;
            if (this._maskedEdit != null)
            {
                this._maskedEdit.IsKeyboardFocusWithinChanged += this.OnMaskedEditIsKeyboardFocusWithinChanged;
                this._maskedEdit.PreviewKeyDown += this.OnMaskedEditPreviewKeyDown;
                this._maskedEdit.PreviewMouseWheel += this.OnMaskedEditPreviewMouseWheel;
                this._maskedEdit.PreviewMouseRightButtonDown += this.OnMaskedEditPreviewMouseRightButtonDown;
            }
            // Without transitions skipped, the new template picks up the current visual states
            // right away.
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Checks entire value has been selected by the mouse right button.
        /// </summary>
        private void OnMaskedEditPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            // A right-click can open a menu whose paste replaces the whole text; recording this
            // lets a pasted amount count as fresh input for IsNegativeByDefault.
            this._isCompletelyReplaced = IsEntireSelectionChanging(sender);
        }

        /// <summary>
        /// Handles when up/down key is down or dot key is down.
        /// </summary>
        /// <param name="sender">The object that raised event.</param>
        /// <param name="e">Data that describes the key that was pressed.</param>
        private void OnMaskedEditPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Both flags are taken before the key is handled, so OnValueChanged sees how the value
            // about to change was entered.
            this._isCompletelyReplaced = IsEntireSelectionChanging(sender);
            this._isIncrementallyChanged = e.Key == Key.Up || e.Key == Key.Down;
            // Typing a decimal separator switches to the edit format, so the decimal digits can be
            // entered even when the display format hides them.
            if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
            {
                this.FormatString = this.EditFormatString;
            }
        }

        /// <summary>
        /// Checks entire value has been selected.
        /// </summary>
        private static bool IsEntireSelectionChanging(object sender)
        {
            RadMaskedNumericInput maskedEdit = sender as RadMaskedNumericInput;
            RadMaskedNumericInput currentMaskedEditbox = sender as RadMaskedNumericInput;
            // An empty text and an empty selection both give 0, so a blank box counts as fully
            // replaced; a missing input gives null on both sides and also returns true.
            int? selectedValue = currentMaskedEditbox == null ? (int?)null : currentMaskedEditbox.SelectionLength;
            int? fullValue = maskedEdit == null ? (int?)null : maskedEdit.Text?.Length;
            return selectedValue == fullValue;
        }

        /// <summary>
        /// Handles when focus is lost.
        /// </summary>
        private void OnMaskedEditIsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                return;
            }
            RadMaskedNumericInput masked = sender as RadMaskedNumericInput;
            if (masked == null)
            {
                return;
            }
            // Forces the inner input's "NotFocused" state on focus loss without a transition, so
            // the input does not keep showing its focused look.
            VisualStateManager.GoToState(masked, "NotFocused", false);
        }

        /// <summary>
        /// Handles when the mouse wheel is rotate to add more incremental changes.
        /// </summary>
        /// <param name="sender">The object that raised event.</param>
        /// <param name="e">Information about the mouse rotation.</param>
        private void OnMaskedEditPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marks wheel changes as stepping, so IsNegativeByDefault does not flip the sign of a
            // value scrolled past zero.
            this._isIncrementallyChanged = true;
        }

        /// <summary>
        /// Method for the OnValueChanged event.
        /// </summary>
        /// <param name="e">Data for the OnValueChanged event.</param>
        protected virtual void OnValueChanged(RadRangeBaseValueChangedEventArgs e)
        {
            // In PropertyChanged mode every non-null value is remembered right away, so clearing
            // the box can fall back to it.
            if (this.NeedSaveValueOnValueChanged(e.NewValue))
            {
                this._lastValue = e.NewValue;
            }
            // In LostFocus mode a null only changes the arguments here; the property itself is
            // restored on focus loss.
            if (this.NeedRestoreValueOnValueChanged(e.NewValue))
            {
                e.NewValue = this._lastValue;
            }
            if (e.NewValue.HasValue)
            {
                // The sign is forced only for typed input that starts from zero or replaces the
                // whole text, so 5 typed into an empty box becomes -5, while editing an existing
                // -3 into -35 keeps the sign it had.
                if (this.NeedMakeValueNegative(e.OldValue))
                {
                    e.NewValue = Math.Abs(e.NewValue.Value) * -1;
                }
                // Rounding and writing back happen only when the current Value is above the
                // adjusted one; for example Value 5 made -5 gives a difference of 10, so -5
                // rounded to the decimal count is stored, and this second set calls this method
                // again with the flags already cleared.
                double? difference = Value - e.NewValue;
                if (difference > double.Epsilon)
                {
                    var decimals = this.GetNumberDecimalDigits();
                    e.NewValue = Math.Round(e.NewValue.Value, decimals);
                    this.Value = e.NewValue;
                }
            }
            // Both flags apply to one change only, so the next change starts from plain typing
            // unless a key, wheel or button sets them again.
            this._isIncrementallyChanged = false;
            this._isCompletelyReplaced = false;
        }

        /// <summary>
        /// Checks whether need point out control's value is negative by default.
        /// </summary>
        private bool NeedMakeValueNegative(double? oldValue)
        {
            // Any old value within 1e-10 of zero, including null, counts as zero here.
            return this.IsNegativeByDefault && !this._isIncrementallyChanged && (Math.Abs(oldValue.GetValueOrDefault()) < 0.0000000001 || this._isCompletelyReplaced);
        }

        /// <summary>
        /// Determines whether need to save value when value has been changed.
        /// </summary>
        private bool NeedSaveValueOnValueChanged(double? newValue)
        {
            return this.UpdateValueEvent == UpdateValueEvent.PropertyChanged && newValue.HasValue;
        }

        /// <summary>
        /// Determines whether need to restore value when value has been changed
        /// </summary>
        private bool NeedRestoreValueOnValueChanged(double? newValue)
        {
            return this.UpdateValueEvent == UpdateValueEvent.LostFocus && !newValue.HasValue;
        }

        /// <summary>
        /// Method for the OnMaximumChanged event.
        /// </summary>
        /// <param name="oldMaximum">The old maximum.</param>
        /// <param name="newMaximum">The new maximum.</param>
        protected virtual void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
        }

        /// <summary>
        /// Method for the OnMinimumChanged event.
        /// </summary>
        /// <param name="oldMinimum">The old minimum.</param>
        /// <param name="newMinimum">The new minimum.</param>
        protected virtual void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
        }

        /// <summary>
        /// Handles when the IsEnabled property is changed.
        /// </summary>
        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// The method that is called when is key board focus changed.
        /// </summary>
        /// <param name="e">The event information.</param>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            this.ChangeVisualState(true);
            if ((bool)e.NewValue)
            {
                if (!this.IsInteger)
                {
                    // The edit format is used on focus only when it renders the value the same as
                    // the current format, so entering the box never changes how the shown number
                    // reads.
                    if (this.Value.HasValue && this.FormatString != this.EditFormatString)
                    {
                        var originalValue = this.Value.Value.ToString(this.FormatString);
                        var editedValue = this.Value.Value.ToString(this.EditFormatString);
                        if (originalValue == editedValue)
                        {
                            this.FormatString = this.EditFormatString;
                        }
                    }
                }
            }
            else
            {
                // In LostFocus mode the value is remembered on leaving, and in PropertyChanged
                // mode a value cleared while editing is put back from the last remembered one.
                if (this.NeedSaveValueOnLostFocus(this.Value))
                {
                    this._lastValue = this.Value;
                }
                if (this.NeedRestoreValueOnLostFocus(this.Value))
                {
                    this.Value = this._lastValue;
                }
                // Integer controls keep the format set by UpdateFormatString; others return to the
                // display format after editing.
                if (!this.IsInteger)
                {
                    this.FormatString = this.DisplayFormatString;
                }
            }
            base.OnIsKeyboardFocusWithinChanged(e);
        }

        /// <summary>
        /// Determines whether need to save value when control lost focus.
        /// </summary>
        private bool NeedSaveValueOnLostFocus(double? currentValue)
        {
            return this.UpdateValueEvent == UpdateValueEvent.LostFocus && currentValue.HasValue;
        }

        /// <summary>
        /// Determines whether need to restore save value when control lost focus.
        /// </summary>
        private bool NeedRestoreValueOnLostFocus(double? currentValue)
        {
            return this.UpdateValueEvent == UpdateValueEvent.PropertyChanged && !currentValue.HasValue;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Goes to the first of the given visual states that can be applied.
        /// </summary>
        /// <param name="useTransitions">
        /// Should use transitions?
        /// </param>
        /// <param name="stateNames">List of all possible states.</param>
        private void GoToState(bool useTransitions, params string[] stateNames)
        {
            // Tries the given states in order and stops at the first one the template defines, so
            // fallback names can follow a more specific one.
            if (stateNames == null)
            {
                return;
            }
            foreach (string name in stateNames)
            {
                if (VisualStateManager.GoToState(this, name, useTransitions))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Moves the focus back to the text box when a button loses the mouse capture.
        /// </summary>
        private void OnIncreaseDecreaseLostMouseCapture(object sender, MouseEventArgs e)
        {
            // Focus goes back to the input after the button releases the mouse, so keyboard entry
            // and the focus states go on without an extra click.
            this._maskedEdit?.Focus();
        }

        /// <summary>
        /// Handles when decrease button is clicked.
        /// </summary>
        private void OnDecreaseButtonClick(object sender, RoutedEventArgs e)
        {
            this.ProcessIncrementallyChange(-this.SmallChange);
        }

        /// <summary>
        /// Handles when increase button is clicked.
        /// </summary>
        private void OnIncreaseButtonClick(object sender, RoutedEventArgs e)
        {
            this.ProcessIncrementallyChange(this.SmallChange);
        }

        /// <summary>
        /// Handles when increase or decrease button is clicked.
        /// </summary>
        private void ProcessIncrementallyChange(double delta)
        {
            if (this.IsReadOnly)
            {
                return;
            }
            // The value is first clamped into the limits, so a step always starts from a value
            // inside the range.
            this.UpdateValue();
            // Set before the change, so OnValueChanged treats the step as stepping and leaves its
            // sign as computed.
            this._isIncrementallyChanged = true;
            this.ChangeValue(delta);
        }

        /// <summary>
        /// The method that is called when mouse leaves the control.
        /// </summary>
        /// <param name="e">The type that describes the mouse leave event.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// The method that is called when mouse enters the control.
        /// </summary>
        /// <param name="e">The type that describes the mouse enter event.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// The method that is called when the control is not focused.
        /// </summary>
        /// <param name="e">The information about the loss of focus of focus.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// The method that is called when the control is focused.
        /// </summary>
        /// <param name="e">The type that describes the event.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Registers a DependencyProperty.
        /// </summary>
        /// <param name="name">The name of the DependencyProperty.</param>
        /// <param name="propertyType">The type of the DependencyProperty.</param>
        /// <param name="ownerType">The owner type of the DependencyProperty.</param>
        /// <param name="typeMetadata">Property metadata used when creating the DependencyProperty.</param>
        /// <param name="validateValueCallback">The callback used to validate the value.</param>
        /// <returns>Returns a new DependencyProperty.</returns>
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata, ValidateValueCallback validateValueCallback)
        {
            return System.Windows.DependencyProperty.Register(name, propertyType, ownerType, typeMetadata, validateValueCallback);
        }

        /// <summary>
        /// Registers a DependencyProperty.
        /// </summary>
        /// <param name="name">The name of the DependencyProperty.</param>
        /// <param name="propertyType">The type of the DependencyProperty.</param>
        /// <param name="ownerType">The owner type of the DependencyProperty.</param>
        /// <param name="typeMetadata">Property metadata used when creating the DependencyProperty.</param>
        /// <returns>Returns a new DependencyProperty.</returns>
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return System.Windows.DependencyProperty.Register(name, propertyType, ownerType, typeMetadata);
        }

        /// <summary>
        /// Forces the visual state.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void ForceVisualState(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as CiNumericUpDown)?.ChangeVisualState(true);
        }

        /// <summary>
        /// Updates the format String.
        /// </summary>
        private void UpdateFormatString()
        {
            var numberDecimalDigits = this.GetNumberDecimalDigits();
            // For example 2 decimal digits give "#,0.00", so 1234.5 shows as "1,234.50".
            this.FormatString = numberDecimalDigits == 0 ? IntegerFormatString : "#,0." + new string('0', numberDecimalDigits);
        }

        /// <summary>
        /// Checks whether the object contains valid value.
        /// </summary>
        private static bool IsValidChange(object change)
        {
            var value = (double)change;
            // Step sizes must be finite and not negative; a negative step would turn the increase
            // button into a decrease.
            return IsValidDoubleValue(change) && value >= 0;
        }

        /// <summary>
        /// Checks whether the object contains valid value.
        /// </summary>
        private static bool IsValidDoubleValue(object value)
        {
            // Null passes so Value can be empty; the non-null check rejects NaN and infinity,
            // which could not be compared with the limits.
            if (value == null)
            {
                return true;
            }
            var doubleValue = (double)value;
            return !double.IsNaN(doubleValue) && !double.IsInfinity(doubleValue);
        }

        /// <summary>
        /// Called when the value is coerced.
        /// </summary>
        private static object OnCoerceValue(DependencyObject d, object value)
        {
            var numericUpDown = (CiNumericUpDown)d;
            if (value == null)
            {
                return null;
            }
            // Values outside the limits are clamped at the property level, so bindings and code
            // can never store a value beyond Minimum or Maximum.
            return GetValueInRange(numericUpDown.Minimum, numericUpDown.Maximum, (double)value);
        }

        /// <summary>
        /// Called when the maximum is coerced.
        /// </summary>
        /// <param name="d">The <see cref="System.Windows.DependencyObject"/> whose property we are coercing.</param>
        /// <param name="maximum">The maximum property value that we are coercing.</param>
        /// <returns>The coerced maximum value.</returns>
        private static object CoerceMaximum(DependencyObject d, object maximum)
        {
            var minimum = ((CiNumericUpDown)d).Minimum;
            // Keeps Maximum at least Minimum; for example Minimum 10 with Maximum set to 5 gives
            // an effective Maximum of 10.
            return (double)maximum < minimum ? (object)minimum : maximum;
        }

        /// <summary>
        /// Get value in arithmetic row.
        /// </summary>
        /// <param name="minimum">The minimum of row.</param>
        /// <param name="maximum">The maximum of the row.</param>
        /// <param name="value">The value to check.</param>
        /// <returns>Value that in row.</returns>
        private static double GetValueInRange(double minimum, double maximum, double value)
        {
            var currentValue = value;
            // If the limits are crossed, Minimum wins, the same bound CoerceMaximum enforces.
            if (currentValue < minimum || minimum > maximum)
            {
                return minimum;
            }
            if (currentValue > maximum)
            {
                return maximum;
            }
            return value;
        }

        #endregion

        #region Visual States

        /// <summary>
        /// Changes the control into the correct visual state.
        /// </summary>
        /// <param name="useTransitions">A value indicating whether to automatically generate transitions to the new state, or instantly transition to the new state.</param>
        private void ChangeVisualState(bool useTransitions)
        {
            if (this.ShowButtons)
            {
                this.GoToState(useTransitions, "ShowButtons");
            }
            else
            {
                this.GoToState(useTransitions, "HideButtons");
            }
            if (this.IsMouseOver)
            {
                if (this.ShowTextBox)
                {
                    this.GoToState(useTransitions, "MouseOver");
                }
                else
                {
                    this.GoToState(useTransitions, "MouseOverTextHidden");
                }
            }
            else if (this.IsEnabled)
            {
                this.GoToState(useTransitions, "Normal");
            }
            else
            {
                this.GoToState(useTransitions, "Disabled");
            }

            if (this.ShowTextBox)
            {
                this.GoToState(useTransitions, "ShowTextBox");
            }
            else
            {
                this.GoToState(useTransitions, "HideTextBox");
            }
            if (this.IsKeyboardFocusWithin)
            {
                if (this.ShowTextBox)
                {
                    this.GoToState(useTransitions, "Focused");
                }
                else
                {
                    this.GoToState(useTransitions, "FocusedTextHidden", "Focused");
                }
            }
            else
            {
                this.GoToState(useTransitions, "Unfocused");
            }
        }
        #endregion

        #region ChangeValue

        private void UpdateValue()
        {
            // Clamps into the range; a null value stays null.
            var coercedValue = this.Value.HasValue ? Math.Min(this.Maximum, Math.Max(this.Minimum, this.Value.Value)) : (double?)null;
            if (this.Value == coercedValue)
            {
                return;
            }
            // A read-only control is not clamped here, and its value is not stepped either.
            if (!this.IsReadOnly)
            {
                this.SetCurrentValue(ValueProperty, coercedValue);
            }
        }

        private void ChangeValue(double delta)
        {
            double? updatedValue = this.Value;
            if (!this.Value.HasValue)
            {
                // Stepping from an empty value starts at the step itself, clamped; for example
                // SmallChange 1 with range 5 to 10 gives 5.
                updatedValue = Math.Min(this.Maximum, Math.Max(this.Minimum, delta));
            }
            else if (this.Value == this.Maximum && delta > 0)
            {
                // At a limit, stepping past it wraps to the other limit only with AutoReverse;
                // otherwise the value stays unchanged.
                if (this.AutoReverse)
                {
                    updatedValue = this.Minimum;
                }
            }
            else if (this.Value == this.Minimum && delta < 0)
            {
                if (this.AutoReverse)
                {
                    updatedValue = this.Maximum;
                }
            }
            else if (this.Value + delta >= this.Maximum && delta > 0)
            {
                updatedValue = this.Maximum;
            }
            else if (this.Value + delta <= this.Minimum && delta < 0)
            {
                updatedValue = this.Minimum;
            }
            else
            {
                updatedValue += delta;
            }
            this.SetCurrentValue(ValueProperty, updatedValue);
        }
        #endregion

        private int GetNumberDecimalDigits()
        {
            var decimalDigits = 0;
            if (this.IsInteger)
            {
                decimalDigits = 0;
            }
            else if (this.NumberDecimalDigits > -1)
            {
                decimalDigits = this.NumberDecimalDigits;
            }
            else
            {
                // A negative NumberDecimalDigits, the default -1, means the count comes from the
                // format info for the chosen value kind, using the current culture when none is
                // set.
                var numberFormatInfo = this.NumberFormatInfo ?? CultureInfo.CurrentCulture.NumberFormat;
                switch (this.ValueFormat)
                {
                    case ValueFormat.Numeric:
                        decimalDigits = numberFormatInfo.NumberDecimalDigits;
                        break;
                    case ValueFormat.Currency:
                        decimalDigits = numberFormatInfo.CurrencyDecimalDigits;
                        break;
                    case ValueFormat.Percentage:
                        decimalDigits = numberFormatInfo.PercentDecimalDigits;
                        break;
                }
            }
            return decimalDigits;
        }
    }
}
