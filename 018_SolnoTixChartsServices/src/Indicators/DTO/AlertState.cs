/*
 * Serializable record of one alert's text, sound and enabled flag, matched to a live alert by
 * PropertyName.
 */
using System;
using System.Xml.Serialization;


namespace SolnoTix.Charts.Services.Indicators.DTO
{
    [Serializable]
    public class AlertState
    {
        public String PropertyName { get; set; }
        public String Text { get; set; }
        public String Sound { get; set; }
        public Boolean Enabled { get; set; }
    }
}
