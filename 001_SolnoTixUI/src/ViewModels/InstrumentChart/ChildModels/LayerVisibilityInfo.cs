/*
 * A view model pairing one chart layer with a visibility flag and a display name that is looked up
 * from the layer value. It exposes them through ILayerVisibility. Each property setter passes its
 * cached property name to the base Set helper. The name is read again whenever the localization
 * changes, so it follows the current language.
 */
using System;
using GALVENO.Services.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Properties;
using IxneDor.Helpers;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public class LayerVisibilityInfo : ViewModelBase, ILayerVisibility
    {
        #region Constants

        /// <summary>
        /// Property names are taken once from lambda expressions, so renaming a property keeps
        /// these strings in step without editing literals.
        /// </summary>
        private static readonly string NamePropertyName = PropertyName.For<LayerVisibilityInfo>(p => p.Name);
        private static readonly string LayerPropertyName = PropertyName.For<LayerVisibilityInfo>(p => p.Layer);
        private static readonly string IsVisiblePropertyName = PropertyName.For<LayerVisibilityInfo>(p => p.IsVisible);
        
        #endregion

        #region Fields

        private string _name;
        private ChartLayerType _layer;
        private bool _isVisible;
        
        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                Set(ref _name, value, NamePropertyName);
            }
        }

        public ChartLayerType Layer
        {
            get
            {
                return _layer;
            }

            set
            {
                Set(ref _layer, value, LayerPropertyName);
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                Set(ref _isVisible, value, IsVisiblePropertyName);
            }
        }
        
        #endregion

        #region Ctor

        /// <summary>
        /// Layer must be assigned before UpdateName, because the name lookup reads Layer.
        /// </summary>
        public LayerVisibilityInfo(ChartLayerType type, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            Layer = type;
            UpdateName();
        }

        #endregion

        /// <summary>
        /// Runs the base handling first, then replaces Name with the string for the current
        /// language.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            UpdateName();
        }
        
        /// <summary>
        /// Only the layer drives the name, so a layer set later through the Layer setter leaves
        /// Name unchanged until the next localization change.
        /// </summary>
        private void UpdateName()
        {
            Name = GetString(Layer);
        }
    }
}
