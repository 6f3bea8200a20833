/*
 * The base for XAML markup extensions that turn a resource key in Path into a one-way binding to
 * "Resources.<Path>" on a source supplied by a subclass. In the designer it returns Path as plain
 * text. At runtime it also gives the target an automation id made of a prefix for the target's
 * type plus Path, and uses that id as the automation name when none is set. The optional Converter
 * names a resource looked up from the target element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Data;
using System.Windows.Markup;

namespace SolnoTix.Controls
{
    public abstract class LocalizationExtensionBase : MarkupExtension
    {
        /// <summary>
        /// Keys are exact runtime type names, so subclasses are not matched, and any other type
        /// gets "cnt". For example, a Button with Path "Save" gets the id "btnSave".
        /// </summary>
        private static readonly Dictionary<string, string> PrefixMap = new Dictionary<string, string>()
        {
            { "Button", "btn" },
            { "RadRibbonSplitButton", "btn" },
            { "RadioButton", "radio" },
            { "RadComboBox", "combo" },
            { "ComboBox", "combo" },
            { "RadMenuItem", "mi" },
            { "MenuItem", "mi" },
            { "Label", "lbl" },
            { "TextBlock", "lbl" }
        };

        /// <summary>
        /// Read once, when the type is first used, with a new DependencyObject as the probe.
        /// </summary>
        private static readonly bool IsDesignMode = DesignerProperties.GetIsInDesignMode(new DependencyObject());

        protected abstract object Source { get; }

        [ConstructorArgument("Path")]
        public string Path { get; set; }
        [ConstructorArgument("IgnoreAutomationId")]
        public bool IgnoreAutomationId { get; set; }
        [ConstructorArgument("converter")]
        public string Converter { get; set; }

        protected LocalizationExtensionBase()
        {
        }

        protected LocalizationExtensionBase(string path) : this(path, false, null)
        {
        }

        protected LocalizationExtensionBase(string path, bool ignoreAutomationId, string converter)
        {
            Path = path;
            IgnoreAutomationId = ignoreAutomationId;
            Converter = converter;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (IsDesignMode)
            {
                return Path;
            }

            var targetObject = ((IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget))).TargetObject as DependencyObject;
            if (targetObject == null)
            {
                // A target that is not a DependencyObject, such as a setter in a style or
                // template, gets the extension itself back, so WPF can evaluate it again once it
                // is applied to a real element.
                return this;
            }

            if (!IgnoreAutomationId)
            {
                var automationId = GetId(targetObject);
                AutomationProperties.SetAutomationId(targetObject, automationId);
                // An automation name that is already set is kept; only a blank one is replaced by
                // the id.
                if (string.IsNullOrWhiteSpace(AutomationProperties.GetName(targetObject)))
                {
                    AutomationProperties.SetName(targetObject, automationId);
                }
            }

            var binding = new Binding
            {
                Mode = BindingMode.OneWay,
                Source = Source,
                Path = new PropertyPath("Resources." + Path)
            };

            var fe = targetObject as FrameworkElement;
            if (!string.IsNullOrWhiteSpace(Converter) && fe != null)
            {
                // If the key is not found or is not an IValueConverter, Converter stays null and
                // values pass through unchanged.
                binding.Converter = fe.TryFindResource(Converter) as IValueConverter;
            }

            // Returns the binding's value for this target, so the result acts like a Binding
            // written directly in XAML.
            return binding.ProvideValue(serviceProvider);
        }

        private string GetId(object targetObject)
        {
            return string.Format("{0}{1}", GetPrefix(targetObject), Path);
        }

        private static string GetPrefix(object targetObject)
        {
            string result;
            return !PrefixMap.TryGetValue(targetObject.GetType().Name, out result) ? "cnt" : result;
        }
    }
}
