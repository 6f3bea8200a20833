/*
 * Uses reflection to build a tree of checkable options that mirrors a diagnostics settings object.
 * Bool properties become leaves, and other properties recurse into their type's properties. Each
 * node records which modes (Standard, UI, ServerSide) its attribute marks, plus a user-editable
 * Custom flag seeded from existing settings values. Save walks the same tree back and writes a
 * bool into each leaf of a settings instance for the chosen mode.
 */
using System;
using System.Linq;
using System.Reflection;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class OptionViewModel:ViewModelBase
    {
        #region Fields
        private readonly PropertyInfo _info;
        private readonly string _key;
        /// <summary>
        /// The user's choice for the Custom mode; setting it runs OnCustomChanged, which passes the
        /// value down to the children.
        /// </summary>
        private bool _custom;
        #endregion

        #region Properties

        /// <summary>
        /// The localization key is built from the property name, so a property "Logging" looks up
        /// "DiagnosticsSettings_Logging" and renaming a property changes its key.
        /// </summary>
        public string Name => GetString(_key);
        public bool Standard { get; }
        public bool UI { get; }
        public bool ServerSide { get; }
        public bool Custom
        {
            get { return _custom; }
            set { Set(ref _custom, value, OnCustomChanged); }
        }
        /// <summary>
        /// Child nodes of a non-bool property. A bool node built from settings values leaves this
        /// null.
        /// </summary>
        public OptionViewModel[] Items { get; private set; }
        #endregion

        public OptionViewModel(
            PropertyInfo info,
            ILocalizationRegistry localizationRegistry,
            object value)
            : base(localizationRegistry)
        {
            _info = info;
            _key = "DiagnosticsSettings_" + info.Name;

            var attribute = info.GetAttribute<DiagnosticModeAttribute>();
            // Without the attribute all three mode flags stay false, so Save writes false for
            // those modes unless forced.
            if (attribute != null)
            {
                var modes = attribute.Mode;
                Standard = modes.IsSet(DiagnosticMode.Standard);
                UI = modes.IsSet(DiagnosticMode.UI);
                ServerSide = modes.IsSet(DiagnosticMode.ServerSide);
            }

            // When built from settings, Custom is read from them and children receive the nested
            // value. Otherwise children are built with null and every Custom starts false.
            if (value != null)
            {
                SetValueFromSettings(value);
            }
            else
            {
                Items = info.PropertyType.GetProperties()
                    .Select(e => new OptionViewModel(e, localizationRegistry, null)).ToArray();
            }
        }

        public void Save(
            object settings,
            DiagnosticMode mode,
            bool setTrue=false)
        {

            // setTrue forces true. Otherwise the flag for the requested mode is used, and
            // ServerSide is the fallback for any mode other than Custom, UI and Standard.
            var value = setTrue || (mode == DiagnosticMode.Custom ? Custom :
                mode == DiagnosticMode.UI ?
                    UI :
                    mode == DiagnosticMode.Standard ?
                        Standard :
                        ServerSide);
            if (_info.PropertyType == typeof(bool))
            {
                _info.SetValue(settings, value);
            }
            else
            {
                // A parent's result becomes its children's setTrue. A parent selected for the mode
                // forces every descendant leaf to true, while an unselected parent lets each child
                // use its own flag.
                setTrue = value;
                // Children write into the nested object read from settings, not into settings
                // itself.
                var propertyObject = _info.GetValue(settings);
                foreach (var optionViewModel in Items)
                {
                    optionViewModel.Save(propertyObject, mode, setTrue);
                }
            }
        }
        #region Protected methods
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            OnPropertyChanged(nameof(Name));
        }
 
        #endregion
        #region Private methods

        private void OnCustomChanged()
        {
            // Each child's setter runs its own OnCustomChanged, so the value spreads through the
            // whole subtree below.
            Items.Foreach(e => e.Custom = Custom);
        }
        private void SetValueFromSettings(object value)
        {
            var propertyObject = _info.GetValue(value, new object[0]);
            if (_info.PropertyType == typeof (bool))
            {
                // A bool leaf takes its state straight from the settings value and gets no
                // children.
                Custom = (bool) (_info.GetValue(value, new object[0]) ?? false);
                return;
            }
            // A group starts checked when any descendant bool is true; leaves false and true give
            // Custom true.
            Custom = HasSelectedChildren(_info, propertyObject);

            Items =
                _info.PropertyType.GetProperties()
                    .Select(e => new OptionViewModel(e, LocalizationRegistry, propertyObject))
                    .ToArray();
        }

        /// <summary>
        /// Recursive depth-first search that stops at the first true bool. Nested non-bool values
        /// are passed down as the object to read from.
        /// </summary>
        private static bool HasSelectedChildren(PropertyInfo propertyInfo, object propertyObject)
        {
            return
                propertyInfo.PropertyType.GetProperties()
                    .Any(e =>
                    {
                        bool b;
                        if (e.PropertyType == typeof (bool))
                        {
                            b = (bool) (e.GetValue(propertyObject, new object[0]) ?? false);
                        }
                        else
                        {
                            var e1 = e.GetValue(propertyObject, new object[0]);
                            b = HasSelectedChildren(e, e1);
                        }
                        return b;
                    });
        }
        #endregion
    }
}
