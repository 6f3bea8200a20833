using System;
using System.Collections.Generic;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Layers;
using SolnoTix.Tests.Shell;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using Xunit;

namespace SolnoTix.Tests.UI
{
    /// <summary>
    /// The chart's layer list (LayersCollection), kept in step with the template's visible layers as the chart view model sets it.
    /// </summary>
    public class LayersCollectionTests
    {
        [Fact]
        public void ChangingTheReadOnlyListIsRejectedAndKeepsTheVisibleLayers()
        {
            // The entries are view models, whose base names WPF types: they load in the start chain's launcher.
            var output = StartChainTests.Launch("LayersClear", "new SolnoTix.Tests.UI.LayersCollectionTests.Layers().Run()", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        /// <summary>
        /// Clear and an entry set through the list interface, in the launcher's process; it gives the failure, if any.
        /// </summary>
        public sealed class Layers
        {
            public string Run()
            {
                StartChainTests.LoadWpf();
                try
                {
                    // Only now may a method that names WPF types be compiled.
                    this.Clear();
                    return string.Empty;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void Clear()
            {
                var visibleLayers = new List<ChartLayerType> { ChartLayerType.Indicators, ChartLayerType.Positions };
                var layers = new LayersCollection(null);
                layers.SetVisibleLayers(visibleLayers);
                ICollection<LayerVisibilityInfo> list = layers;

                Assert.Throws<NotSupportedException>(() => list.Clear());
                Assert.Throws<NotSupportedException>(() => layers[0] = new LayerVisibilityInfo(ChartLayerType.Indicators, null));

                Assert.Equal(2, visibleLayers.Count);
                Assert.Equal(Enum.GetValues(typeof(ChartLayerType)).Length, list.Count);
            }
        }
    }
}
