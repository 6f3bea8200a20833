/*
 * Exposes an alert declared by an AlertAttribute on a trigger-series property, copying its text
 * and sound path once at construction and starting it enabled.
 */
using System.Reflection;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters {
    public class AlertAdapter : TriggerSeriesPropertyAdapter<AlertAttribute>, IAlert {
        public AlertAdapter(object obj, PropertyInfo property)
            : base(obj, property) {
            Initialize();
        }

        /// <summary>
        /// With no object, Series is not read; only the attribute's settings are exposed.
        /// </summary>
        public AlertAdapter(PropertyInfo property)
            : base(null, property) {
            Initialize();
        }

        private void Initialize() {
            Text = Attribute.Text;
            // A sound without an extension is taken as a file in the Sounds folder: "Beep" becomes
            // "Sounds\Beep.wav", while "alarm.mp3" is kept as given.
            Sound = string.IsNullOrEmpty(System.IO.Path.GetExtension(Attribute.Sound))
                                    ? string.Format("Sounds\\{0}.wav", Attribute.Sound)
                                    : Attribute.Sound;


            Enabled = true;
        }

        #region Implement IAlert

        public string Text { get; set; }
        public string Sound { get; set; }
        public bool Enabled { get; set; }

        #endregion
    }
}
