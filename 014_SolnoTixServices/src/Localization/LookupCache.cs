/*
 * Holds translated lookup texts keyed by culture id, then lookup type, then item id, along with
 * the time of the last refresh. CreateDefault builds an instance from a gzipped XML resource
 * embedded in the assembly. UpdateCache and AddLookup replace one culture and type table at a
 * time. Custom XML serialization writes the refresh time as a Unix timestamp attribute and the
 * nested dictionary as the element body, and ReadXml reads them back in that same order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.IO;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Localization
{
	public sealed class LookupCache : IXmlSerializable
	{
		/// <summary>
		/// Shared serializer for the nested dictionary, used by both ReadXml and WriteXml.
		/// </summary>
		private static readonly XmlSerializer Serializer = XmlSerialaizerHelper.GetSerializer(typeof(SerializableDictionary<int, LookupMap>));

		private SerializableDictionary<int, LookupMap> _storage = new SerializableDictionary<int, LookupMap>();

		[XmlElement]
		public DateTime? LastOrderStatusReasonUpdate { get; set; }

		public static LookupCache CreateDefault()
		{
			var type = typeof(LookupCache);
			using (var stream = GZip.Decompress(type.Assembly.GetManifestResourceStream(type.Namespace + ".LookupCache.gz")))
			{
				return XmlSerialaizerHelper.ToObject<LookupCache>(stream);
			}
		}

		/// <summary>
		/// Returns null rather than an empty map when either the culture or the lookup type has
		/// never been loaded.
		/// </summary>
		public IDictionary<int, string> GetLookups(int cultureId, SystemLookupType lookupType)
		{
			LookupMap lookupMap;
			if (!_storage.TryGetValue(cultureId, out lookupMap))
			{
				return null;
			}
			SerializableDictionary<int, string> result;
			if (!lookupMap.TryGetValue(lookupType, out result))
			{
				return null;
			}
			return result;
		}

		public void UpdateCache(ApiLookupResponseDTO lookupResponse)
		{
			// A null response or a null list leaves the cache unchanged, so any table loaded
			// earlier is kept.
			if (lookupResponse?.ApiLookupDTOList == null)
			{
				return;
			}
			AddLookup(lookupResponse.CultureId, lookupResponse.LookupType, lookupResponse.ApiLookupDTOList);
		}

		internal bool IsEmpty()
		{
			return _storage.Count == 0;
		}

		internal bool HasLookups(int culture, SystemLookupType type)
		{
			LookupMap lookupMap;
			return _storage.TryGetValue(culture, out lookupMap) && lookupMap.ContainsKey(type);
		}

		internal void AddLookup(int cultureId, SystemLookupType lookupType, IEnumerable<ApiLookupDTO> lookups)
		{
			LookupMap lookupMap;
			if (!_storage.TryGetValue(cultureId, out lookupMap))
			{
				lookupMap = new LookupMap();
				_storage.Add(cultureId, lookupMap);
			}
			// Assigning through the indexer replaces the whole table for this type, so items
			// absent from the new list disappear.
			lookupMap[lookupType] = lookups.ToSerializableDictionary(e => e.Id, GetTranslation);
		}

		/// <summary>
		/// Uses the translated text when it is non-empty, and otherwise falls back to the plain
		/// description.
		/// </summary>
		private static string GetTranslation(ApiLookupDTO apiLookupDTO)
		{
			if (!string.IsNullOrEmpty(apiLookupDTO.TranslationText))
			{
				return apiLookupDTO.TranslationText;
			}
			return apiLookupDTO.Description;
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			var attribute = reader.GetAttribute("LastOrderStatusReasonUpdate");
			if (!string.IsNullOrEmpty(attribute))
			{
				LastOrderStatusReasonUpdate = DateTimeHelper.FromUnixTimestamp(long.Parse(attribute));
			}
			// Steps past the wrapper's start element onto the dictionary element; ReadEndElement
			// afterwards consumes the wrapper's closing tag.
			reader.Read();
			_storage = (SerializableDictionary<int, LookupMap>) Serializer.Deserialize(reader);
			reader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			if (LastOrderStatusReasonUpdate != null)
			{
				// The attribute is written only when a time exists, so ReadXml leaves the property
				// null when the attribute is absent.
				writer.WriteAttributeString("LastOrderStatusReasonUpdate", LastOrderStatusReasonUpdate == null ? null : DateTimeHelper.ToUnixTimestamp(LastOrderStatusReasonUpdate.GetValueOrDefault()).ToString());
			}
			Serializer.Serialize(writer, _storage);
		}
	}
}
