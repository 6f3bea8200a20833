/*
 * Adds a next-bar-timer switch to the extended balloon, with the setter going through
 * ObjectBase.Set. The two-colour constructor turns the switch off explicitly, and the
 * parameterless one leaves the field at false.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class CurrentRateBalloonTemplate : BalloonTemplateEx, ICurrentRateBalloonTemplate
    {
        private bool _nextBarTimerVisiblity;

        public bool NextBarTimerVisiblity
        {
            get { return _nextBarTimerVisiblity; }
            set
            {
                Set(ref _nextBarTimerVisiblity, value);
            }
        }

        public CurrentRateBalloonTemplate(Color lineColor, Color fillColor):base(lineColor,fillColor)
        {
            NextBarTimerVisiblity = false;
        }

        public CurrentRateBalloonTemplate()
        {
            
        }
    }
}
