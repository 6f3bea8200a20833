/*
 * Balloon template for the current rate that adds a switch for the next-bar timer. The property
 * name used for change notification is computed once in the static constructor from a lambda, and
 * the setter passes it to SetProperty. The color constructor turns the timer on, while the
 * parameterless constructor leaves it false.
 */
using System;
using System.Drawing;
using IxneDor.Helpers;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class CurrentRateBalonTemplate : BaloonTemplateEx, ICurrentRateBalonTemplate
    {
        private static readonly String NextBarTimerVisiblityPropertyName;
        private Boolean _nextBarTimerVisiblity;
        public Boolean NextBarTimerVisiblity
        {
            get
            {
                return _nextBarTimerVisiblity;
            }
            set
            {
                SetProperty(ref _nextBarTimerVisiblity, value, NextBarTimerVisiblityPropertyName);
            }
        }

        public CurrentRateBalonTemplate(Color lineColor, Color fillColor)
            : base(lineColor, fillColor)
        {
            NextBarTimerVisiblity = true;
        }

        public CurrentRateBalonTemplate()
        {}

        static CurrentRateBalonTemplate()
        {
            NextBarTimerVisiblityPropertyName = PropertyName.For<CurrentRateBalonTemplate>(p => p.NextBarTimerVisiblity);
        }
    }
}
