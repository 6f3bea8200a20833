using System.Drawing;

using IxneDor;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Services.Interfaces;

using GALVENO.Services;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class PositionTemplate : BalloonBaseTemplate, IPositionTemplate
    {
        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color ProfitLabelColor { get; set; }

        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color ProfitBorderColor { get; set; }

        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color LossLabelColor { get; set; }

        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color LossBorderColor { get; set; }

        /// <summary>
        /// XmlSerializer writes this string in place of the ignored colour, and setting it on load
        /// restores the colour.
        /// </summary>
        public string ProfitLabelColorValue
        {
            get { return SerializationHelper.ToSerializableString(ProfitLabelColor); }
            set { ProfitLabelColor = SerializationHelper.ToColor(value); }
        }

        public string ProfitBorderColorValue
        {
            get { return SerializationHelper.ToSerializableString(ProfitBorderColor); }
            set { ProfitBorderColor = SerializationHelper.ToColor(value); }
        }

        public string LossLabelColorValue
        {
            get { return SerializationHelper.ToSerializableString(LossLabelColor); }
            set { LossLabelColor = SerializationHelper.ToColor(value); }
        }

        public string LossBorderColorValue
        {
            get { return SerializationHelper.ToSerializableString(LossBorderColor); }
            set { LossBorderColor = SerializationHelper.ToColor(value); }
        }

        /// <summary>
        /// The default label colours follow the server's Forex JP setting when a session exists;
        /// with no session, or no server settings, the regular up and down price colours are used.
        /// </summary>
        public PositionTemplate()
        {
            // TryGetInstance lets a template be built before a session is registered, while the
            // colour provider is fetched with GetInstance and so must already be registered.
            var session = ServiceLocator.TryGetInstance<ISession>();
            var colorProvider = ServiceLocator.GetInstance<IColorProvider>();

            if (session?.ServerSettings?.IsForexJp == true)
            {
                LossLabelColor = SerializationHelper.ToColor( colorProvider.ForexJPDownColor);
                ProfitLabelColor = SerializationHelper.ToColor( colorProvider.ForexJPUpColor);
            }
            else
            {
                LossLabelColor = SerializationHelper.ToColor( colorProvider.PriceDownColor);
                ProfitLabelColor = SerializationHelper.ToColor( colorProvider.PriceUpColor);
            }

            // Line and Font come from the base template, so these lines override the balloon
            // defaults for position labels.
            Line.Color = Color.Black;
            Line.Width = 1;
            ProfitBorderColor = Color.Black;
            LossBorderColor = Color.Black;

            // White text is the default for position labels, drawn over the profit and loss label
            // colours.
            Font = new FontTemplate { Size = 8, Family = "Arial", Color = Color.White };
        }
    }
}
