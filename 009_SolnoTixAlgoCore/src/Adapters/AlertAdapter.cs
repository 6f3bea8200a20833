/*
 * Wraps a trigger-series property that carries an alert attribute and copies the attribute's text
 * and sound into settable properties, with the alert enabled by default. Both constructors run the
 * same initialization, which reads Attribute from the base class.
 */
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using System.IO;

namespace SolnoTix.Algo.Core.Adapters
{
    public class AlertAdapter : TriggerSeriesPropertyAdapter<AlertAttribute>, IAlert
    {
        public string Text { get; set; }
        public string Sound { get; set; }
        public bool Enabled { get; set; }

        public AlertAdapter(object obj, PropertyInfo property) : base(obj, property)
        {
            Initialize();
        }

        public AlertAdapter(PropertyInfo property) : base(property)
        {
            Initialize();
        }

        private void Initialize()
        {
            Text = Attribute.Text;
            // A sound name without an extension, such as "Beep", becomes "Sounds\Beep.wav". A name
            // that has one, such as "alarm.mp3", is kept as it is.
            Sound = string.IsNullOrEmpty(Path.GetExtension(Attribute.Sound)) ? string.Format("Sounds\\{0}.wav",Attribute.Sound) : Attribute.Sound;
            Enabled = true;
        }
    }
}
