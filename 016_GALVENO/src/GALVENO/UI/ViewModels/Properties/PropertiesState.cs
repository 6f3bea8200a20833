using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using IxneDor.Helpers;
using GALVENO.UI.Helpers;
using SolnoTix.UI.ViewModels.Properties;

namespace GALVENO.UI.ViewModels.Properties
{
	/// <summary>
	/// Control panel state storage as an XML document.
	/// Nodes are key-value pairs.
	/// </summary>
	public class PropertiesState
	{
		/// <summary>
		/// Current xml document
		/// </summary>
		private readonly XDocument _document;

		/// <summary>
		/// Name of the single root element; every key is stored as a direct child of it.
		/// </summary>
		private const string RootKey = "Properties";

		private readonly XElement _root;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertiesState"/> class.
		/// </summary>
		public PropertiesState()
		{
			_document = new XDocument();

			_root = new XElement(RootKey);
			_document.Add(_root);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertiesState"/> class.
		/// </summary>
		/// <param name="xml">The XML.</param>
		public PropertiesState(string xml)
		{
			// Malformed XML makes Parse throw, and nothing here catches it, so the caller sees the
			// exception.
			_document = XDocument.Parse(xml);
			_root = _document.Element(RootKey);
			// A document whose root has another name is kept. The Properties root is added only
			// when the document has no root at all, because an XDocument can hold just one root
			// element.
			if (_root == null)
			{
				_root = new XElement(RootKey);
				_document.Add(_root);
			}
		}


		/// <summary>
		/// Receiving current xml document
		/// </summary>
		public override string ToString()
		{
			return _document.ToString();
		}

		/// <summary>
		/// Adds an element to xml document
		/// </summary>
		/// <param name="name">Name of a node (key)</param>
		/// <param name="value">Node value (will be converted to string)</param>
		public void AddElement(string name, object value)
		{
			// The value is written through its ToString, so the read side must parse that same
			// text form.
			AddElement(new XElement(name, value));
		}

		/// <summary>
		/// Duplicate names are not replaced. The new element is appended, and later reads through
		/// Element return the first match.
		/// </summary>
		public void AddElement(XElement xml)
		{
			_root.Add(xml);
		}

		/// <summary>
		/// Adds an element to xml document
		/// </summary>
		/// <param name="name">Name of a node (key)</param>
		/// <param name="value">The value.</param>
		public void AddElement(string name, FontModel value)
		{
			// A null font writes nothing, so on read the key is missing and the reader falls back
			// to its default.
			if (value != null)
			{
				AddElement(name, FontModelSerializer.ToXml(value));
			}
		}

		/// <summary>
		/// Adds an element to xml document
		/// </summary>
		/// <param name="name">Name of a node (key)</param>
		/// <param name="value">The value.</param>
		public void AddElement(string name, ColorModel value)
		{
			if (value != null)
			{
				// Only the media color is stored. On read, GetColor turns it back with
				// ColorHelper.ToColor.
				AddElement(name, value.Color);
			}
		}

		public ColorModel GetColor(string key)
		{
			var stringColor = GetValue(key);
			// A missing or empty node gives null, not a default color.
			if (!string.IsNullOrEmpty(stringColor))
			{
				return new ColorModel { Color = ColorHelper.ToColor(stringColor) };
			}

			return null;
		}


		/// <summary>
		/// Getting and set the node string value
		/// </summary>
		/// <param name="key">Name of a node (key)</param>
		/// <param name="setter">Setter function</param>
		/// <param name="defaultValue">Default value</param>
		public void GetString(System.Action<string> setter, string key, string defaultValue = null)
		{
			// A missing node gives the default, but an empty node gives an empty string, because
			// only null falls through.
			setter(GetValue(key) ?? defaultValue);
		}

		/// <summary>
		/// Getting and set the node bool value
		/// </summary>
		/// <param name="key">Name of a node (key)</param>
		/// <param name="setter">Setter function</param>
		/// <param name="defaultValue">Default value (false)</param>
		public void GetBool(System.Action<bool> setter, string key, bool defaultValue = false)
		{
			SafeExtract(setter, key, o => System.Convert.ToBoolean(o), defaultValue);
		}

		/// <summary>
		/// Getting and set the node int value
		/// </summary>
		/// <param name="key">Name of a node (key)</param>
		/// <param name="setter">Setter function</param>
		/// <param name="defaultValue">Default value (0)</param>
		public void GetInt(System.Action<int> setter, string key, int defaultValue = 0)
		{
			SafeExtract(setter, key, o => System.Convert.ToInt32(o), defaultValue);
		}

		/// <summary>
		/// Getting and set the node int array value
		/// </summary>
		/// <typeparam name="T">Type of target array</typeparam>
		/// <param name="setter">setter</param>
		/// <param name="key">Name of a node (key)</param>
		/// <param name="convertor">Function converting a string</param>
		/// <param name="defaultValue">Default value (null)</param>
		public void GetArray<T>(System.Action<T[]> setter, string key, System.Func<string, T> convertor, T[] defaultValue = null)
		{
			// The text is split on commas with no trimming. For example "1,2,3" with int.Parse
			// gives {1, 2, 3}. An empty node gives the default, not an empty array.
			SafeExtract(setter, key, o => o.Split(',').Select(convertor).ToArray(), defaultValue);
		}

		/// <summary>
		/// Getting font from xml document
		/// </summary>
		/// <param name="key">Name of a node (key)</param>
		/// <returns></returns>
		public FontModel GetFont(string key)
		{
			// The raw element is passed on and may be null when the key is missing; the serializer
			// decides what that means.
			return FontModelSerializer.ToObject(_root.Element(key));
		}

		/// <summary>
		/// Getting and set the node object value
		/// </summary>
		/// <typeparam name="T">Object type</typeparam>
		/// <param name="setter">Setter function</param>
		/// <param name="key">Name of a node (key)</param>
		/// <param name="defaultValue">Default value</param>
		public void GetObj<T>(System.Action<T> setter, string key, T defaultValue = null)
			where T : class
		{
			SafeExtract(setter, key, o => XmlSerialaizerHelper.ToObject<T>(o), defaultValue);
		}

		/// <summary>
		/// Getting and set the node enum value
		/// </summary>
		/// <typeparam name="T">Type enum</typeparam>
		/// <param name="setter">Setter function</param>
		/// <param name="key">Name of a node (key)</param>
		public void GetEnum<T>(System.Action<T> setter, string key)
		{
			// Enums are stored as their integer value, and a missing node yields default(T), the
			// zero member.
			SafeExtract(setter, key, o => (T)System.Enum.ToObject(typeof(T), System.Convert.ToInt32(o)), default);
		}

		/// <summary>
		/// Gets a value from the document. If something went wrong, the default value will be set to the target object.
		/// </summary>
		/// <typeparam name="T">Object type</typeparam>
		/// <param name="setter">Setter function</param>
		/// <param name="key">Key</param>
		/// <param name="convertor">Converting function</param>
		/// <param name="defaultValue">The default value.</param>
		public void SafeExtract<T>(System.Action<T> setter, string key, System.Func<string, T> convertor, T defaultValue = default)
		{
			var stringValue = GetValue(key);
			// Converter exceptions are not caught here, so bad text such as "abc" for an int
			// throws instead of falling back to the default.
			var value = string.IsNullOrEmpty(stringValue) ? defaultValue : convertor(stringValue);

			// A converter that returns null is replaced by the default. For value types this check
			// is always false.
			if (value == null)
			{
				value = defaultValue;
			}

			setter(value);
		}

		/// <summary>
		/// Getting nodes value by key
		/// </summary>
		/// <param name="key">Key the name of the node</param>
		/// <returns><paramref name="string"/>Value of the node, or null</returns>
		internal string GetValue(string key)
		{
			var element = _root.Element(key);
			// A missing key gives null, while an empty element gives an empty string; callers
			// treat the two differently.
			return element != null ? element.Value : null;
		}
	}
}
