/*
 * Exposes one visibility entry per ChartLayerType value as a fixed, read-only list and keeps an
 * external list of visible layers in step with those entries. SetVisibleLayers stores the caller's
 * list and copies its membership into each entry's IsVisible. Afterwards every IsVisible change on
 * an entry adds or removes that layer in the stored list, so the caller's own list is edited.
 * Structural changes to the collection throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public class LayersCollection : ILayersCollection
    {
        private readonly List<LayerVisibilityInfo> _list;
        private IList<ChartLayerType> _visibleLayers;
        
        public LayersCollection(ILocalizationRegistry localizationRegistry)
        {
            // One entry is built for every enum value, so Count equals the number of
            // ChartLayerType members.
            _list = EnumHelper.GetValues<ChartLayerType>()
                .Select(e => new LayerVisibilityInfo(e, localizationRegistry)).ToList();

            _list.ForEach(e => e.PropertyChanged += OnPropertyChanged);
        }

        public void SetVisibleLayers(IList<ChartLayerType> visibleLayers)
        {
            _visibleLayers = visibleLayers;
            
            // A null list leaves each entry's IsVisible unchanged and turns syncing off; any
            // PropertyChanged raised by these assignments reaches OnPropertyChanged, which finds
            // the list already in agreement and changes nothing.
            if(_visibleLayers != null)
                _list.ForEach(e => e.IsVisible = _visibleLayers.Contains(e.Layer));
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName != nameof(LayerVisibilityInfo.IsVisible))
                return;

            var layer = sender as LayerVisibilityInfo;
            if (layer == null)
                return;

            // Until a non-null list is set, toggling an entry changes only the entry itself.
            if (_visibleLayers == null)
                return;

            // Checking membership first keeps the list free of duplicates; for example, switching
            // on a layer that is already listed adds nothing.
            var isCurrentlyVisible = _visibleLayers.Contains(layer.Layer);
            if (layer.IsVisible)
            {
                if (!isCurrentlyVisible)
                    _visibleLayers.Add(layer.Layer);
            }
            else
            {
                if(isCurrentlyVisible)
                    _visibleLayers.Remove(layer.Layer);
            }
        }

        #region IList<LayerVisibilityInfo> members

        public IEnumerator<LayerVisibilityInfo> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Every mutator throws because the entries are fixed by the enum; only reads pass through
        /// to the inner list.
        /// </summary>
        public void Add(LayerVisibilityInfo item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(LayerVisibilityInfo item)
        {
            return _list.Contains(item);
        }

        public void CopyTo(LayerVisibilityInfo[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public bool Remove(LayerVisibilityInfo item)
        {
            throw new NotSupportedException();
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public int IndexOf(LayerVisibilityInfo item)
        {
            return _list.IndexOf(item);
        }

        public void Insert(int index, LayerVisibilityInfo item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public LayerVisibilityInfo this[int index]
        {
            get { return _list[index]; }
            set { throw new NotSupportedException(); }
        }
        #endregion
    }
}
