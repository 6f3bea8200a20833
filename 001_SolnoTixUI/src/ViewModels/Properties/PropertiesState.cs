/*
 * Holds a flat XML document under a "Properties" root, where each saved setting is a child element
 * named by its key. The Add methods append children. Reads find the first child with the key, and
 * the typed readers pass its text through a converter into a setter callback, using a default when
 * the element is missing or empty. ToString produces the XML text, which the string constructor
 * parses back into the same structure.
 */
namespace SolnoTix.UI.ViewModels.Properties
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Xml.Linq;

    using IxneDor.Helpers;
    using SolnoTix.Controls.Helpers;
    using SolnoTix.Controls.ViewModels.Properties;
    using SolnoTix.UI.ViewModels.Properties.Helpers;

    public class PropertiesState
    {
        private const string RootKey = "Properties";
        private const string MarginSeparator = ",";

        private readonly XDocument _document;
        private readonly XElement _root;

        public PropertiesState()
        {
            this._document = new XDocument();
            this._root = new XElement(RootKey);
            this._document.Add(this._root);
        }

        public PropertiesState(string xml)
        {
            // XDocument.Parse throws on malformed text. All later reads and writes go through
            // _root.
            this._document = XDocument.Parse(xml);
            this._root = this._document.Element(RootKey);
            if (this._root == null)
            {
                this._root = new XElement(RootKey);
                this._document.Add(this._root);
            }
        }

        public override string ToString()
        {
            return this._document.ToString();
        }

        public void AddElement(string name, object value)
        {
            // XElement turns the value into text by the XML conversion rules, so a bool is stored
            // as "true" or "false", and an XElement value is nested as a child.
            this.AddElement(new XElement(name, value));
        }

        public void AddElement(XElement xml)
        {
            // Existing children with the same name are not replaced. Because GetValue reads the
            // first match, an earlier value wins over a later duplicate.
            this._root.Add(xml);
        }

        public void AddElement(string name, FontModel value)
        {
            if (value != null)
            {
                // The Font element is nested inside an element named by the key, which is the
                // shape GetFont expects to pass on to FontModelSerializer.ToObject.
                this.AddElement(name, FontModelSerializer.ToXml(value));
            }
        }

        public void AddElement(string name, ColorModel value)
        {
            if (value != null)
            {
                this.AddElement(name, value.Color);
            }
        }

        public void AddElement(string name, Margins value)
        {
            if (value != null)
            {
                // Stored as Left,Right,Top,Bottom, for example "10,20,30,40", which GetMargins
                // reads back in the same order into the Margins constructor.
                this.AddElement(name, string.Join(MarginSeparator, new object[] { value.Left, value.Right, value.Top, value.Bottom }));
            }
        }

        public Margins GetMargins(string key, Func<Margins> defaultSource)
        {
            var value = this.GetValue(key);
            if (string.IsNullOrEmpty(value))
            {
                return defaultSource.Invoke();
            }
            // Expects the four-part form written above; fewer parts, or text that is not an
            // integer, throws.
            var splitedArray = value.Split(char.Parse(MarginSeparator));
            return new Margins(int.Parse(splitedArray[0]), int.Parse(splitedArray[1]),
                int.Parse(splitedArray[2]), int.Parse(splitedArray[3]));
        }

        public ColorModel GetColor(string key)
        {
            var value = this.GetValue(key);
            if (!string.IsNullOrEmpty(value))
            {
                return new ColorModel { Color = ColorHelper.ToColor(value) };
            }
            return null;
        }

        public void GetString(Action<string> setter, string key, string defaultValue = null)
        {
            var value = this.GetValue(key);
            // Only a missing element falls back to the default here. An empty element passes "" to
            // the setter.
            setter.Invoke(value ?? defaultValue);
        }

        public void GetBool(Action<bool> setter, string key, bool defaultValue = false)
        {
            this.SafeExtract(setter, key, Convert.ToBoolean, defaultValue);
        }

        public void GetInt(Action<int> setter, string key, int defaultValue = 0)
        {
            this.SafeExtract(setter, key, Convert.ToInt32, defaultValue);
        }

        public void GetArray<T>(Action<T[]> setter, string key, Func<string, T> convertor, T[] defaultValue = null)
        {
            // Splits on commas and converts each part. For example, "1,2,3" with int.Parse gives
            // [1, 2, 3].
            this.SafeExtract(setter, key, o => o.Split(',').Select(convertor).ToArray(), defaultValue);
        }

        public FontModel GetFont(string key)
        {
            return FontModelSerializer.ToObject(this._root.Element(key));
        }

        public void GetObj<T>(Action<T> setter, string key, T defaultValue = null) where T : class
        {
            this.SafeExtract(setter, key, o => XmlSerialaizerHelper.ToObject<T>(o), defaultValue);
        }

        public void GetEnum<T>(Action<T> setter, string key)
        {
            // The element must hold the enum's integer value. A missing value gives default(T),
            // the enum member with value 0.
            this.SafeExtract(setter, key, o => (T)Enum.ToObject(typeof(T), Convert.ToInt32(o)));
        }

        public void SafeExtract<T>(Action<T> setter, string key, Func<string, T> convertor, T defaultValue = default(T))
        {
            var value = this.GetValue(key);
            // Only a missing or empty element is guarded against. Exceptions thrown by the
            // converter propagate to the caller.
            var result = string.IsNullOrEmpty(value) ? defaultValue : convertor.Invoke(value);
            setter.Invoke(result);
        }

        private string GetValue(string key)
        {
            var element = this._root.Element(key);
            return element != null ? element.Value : null;
        }
    }
}
