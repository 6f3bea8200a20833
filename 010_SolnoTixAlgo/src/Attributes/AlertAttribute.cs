/*
 * Property attribute that carries an alert text and a sound name; when only the text is given, the
 * sound is "others".
 */
using System;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AlertAttribute : Attribute
    {
        public string Text
        {
            get;
        }

        public string Sound
        {
            get;
        }

        public AlertAttribute(string text, string sound = "others")
        {
            Text = text;
            Sound = sound;
        }
    }
}
