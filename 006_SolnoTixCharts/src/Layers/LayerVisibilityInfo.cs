/*
 * Bindable visibility entry for one chart layer type, holding the layer, a display name and a
 * visibility flag. Every setter goes through ViewModelBase.Set. The name is looked up by passing
 * the layer's enum name to GetString, at construction and again whenever localization changes.
 */
using System;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Layers
{
    public class LayerVisibilityInfo : ViewModelBase, ILayerVisibility
    {
        #region Properties

        #region Name

        private string _name;
        public string Name
        {
            get { return _name; }
            private set { Set(ref _name, value); }
        }
        #endregion

        #region Layer

        private ChartLayerType _layer;
        public ChartLayerType Layer
        {
            get { return _layer; }
            set { Set(ref _layer, value); }
        }
        #endregion

        #region IsVisible

        private bool _isVisible;
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(ref _isVisible, value); }
        }
        #endregion

        #endregion

        #region Ctors

        /// <summary>
        /// Layer is assigned before UpdateName because the name is derived from it.
        /// </summary>
        public LayerVisibilityInfo(ChartLayerType type, ILocalizationRegistry localizationRegistry) : 
            base(localizationRegistry, null)
        {
            Layer = type;
            UpdateName();
        }

        #endregion

        #region Overrides of ViewModelBase

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            UpdateName();
        }

        /// <summary>
        /// Setting Layer later does not refresh Name. It is recomputed only here, from the
        /// constructor and from localization changes.
        /// </summary>
        private void UpdateName()
        {
            Name = GetString(Layer.ToString());
        }
        #endregion
    }
}
