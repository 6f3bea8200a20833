/*
 * Holds one client preference as a key string and a value string, which are its only serialized
 * members, and turns them into typed values on demand. The typed constructor fills both strings
 * from a ClientPreferenceType and a value: switch preferences as a Switch description, PII message
 * maps as a JSON array of PiiMessageDTO, market quantity and tolerance maps as JSON arrays of [id,
 * value] pairs, and anything else as plain JSON. Key and Value read them back lazily, matching
 * names case-insensitively and caching results in private fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using IxneDor.Core;
using IxneDor.Helpers;
using SolnoTix.Services.Enums;
using Newtonsoft.Json;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ClientPreferenceDTO
    {
        [DataMember(Name = "key")]
        private readonly string _key;

        [DataMember(Name = "value")]
        private readonly string _value;

        /// <summary>
        /// Cache for Key; when no enum name matches it stays null, so the lookup runs again on
        /// every read.
        /// </summary>
        private ClientPreferenceType? _realkey;


        private static readonly NameValuePair<ClientPreferenceType>[] Keys = EnumHelper.GetData<ClientPreferenceType>();

        public ClientPreferenceType? Key
        {
            get
            {
                if (_realkey.HasValue)
                {
                    return _realkey;
                }

                // Case-insensitive match of the stored key against each enum entry's Name.
                var real = Keys.FirstOrDefault(e => string.Equals(e.Name, _key, StringComparison.InvariantCultureIgnoreCase));
                _realkey = real?.Value;
                return _realkey;
            }
        }

        /// <summary>
        /// Cache for Value; a null result, such as for an unknown key, makes every read call
        /// SetReal again.
        /// </summary>
        private object _realvalue;

        private static readonly NameValuePair<Switch>[] Switches = EnumHelper.GetData<Switch>();

        public object Value
        {
            get
            {
                if (_realvalue == null)
                {
                    SetReal();
                }

                return _realvalue;
            }
        }

        /// <summary>
        /// With no key or value set, Key finds no match and SetReal takes its default branch, so
        /// Key and Value both return null.
        /// </summary>
        public ClientPreferenceDTO()
        {
            
        }

        public ClientPreferenceDTO(ClientPreferenceType type, object value)
        {
            _key = EnumHelper.GetDescription(type, false);
            // The value must have the runtime type its case expects, a bool for the switch
            // preferences and a Dictionary<int, DateTime?> for PiiMessages, or the cast throws.
            switch (type)
            {
                case ClientPreferenceType.HedgePreference:
                case ClientPreferenceType.AlertsEmail:
                case ClientPreferenceType.AlertsPushNotification:
                    _value = EnumHelper.GetDescription((bool) value ? Switch.On : Switch.Off, false);
                    break;
                case ClientPreferenceType.PiiMessages:
                    var piiMessages = ((Dictionary<int, DateTime?>) value).Select(e => new PiiMessageDTO
                    {
                        EpochTime = e.Value,
                        ClientAccountId = e.Key
                    });
                    _value = JsonConvert.SerializeObject(piiMessages);
                    break;
                // The when guards send a map of any other type to the default branch as plain
                // JSON; a matching quantities map {5: 1.5} is written as [[5,1.5]].
                case ClientPreferenceType.MarketQuantities when value is Dictionary<int, decimal?> quantities:
                    _value = JsonConvert.SerializeObject(quantities.Select(e => new object[] { e.Key, e.Value }));
                    break;
                case ClientPreferenceType.MarketPriceTolerances when value is Dictionary<int, int?> tolerances:
                    _value = JsonConvert.SerializeObject(tolerances.Select(e => new object[] { e.Key, e.Value }));
                    break;
               default:
                    _value = JsonConvert.SerializeObject(value);
                    break;
            }
        }

        private void SetReal()
        {
            
            switch (Key)
            {
                // bool.TryParse gives false for text it cannot read; the default branch of the
                // constructor writes true as the text true, which parses back to true.
                case ClientPreferenceType.RecogniaSendEmail:
                case ClientPreferenceType.ExpandAmalgamatedPositions:
                    bool.TryParse(_value, out var boolValue);
                    _realvalue = boolValue;
                    break;
                case ClientPreferenceType.HedgePreference:
                case ClientPreferenceType.AlertsEmail:
                case ClientPreferenceType.AlertsPushNotification:
                    // Any stored text other than a case-insensitive match on On, including no
                    // match at all, reads as false.
                    var switchValue = Switches.FirstOrDefault(e => string.Equals(e.Name, _value, StringComparison.InvariantCultureIgnoreCase));
                    _realvalue = switchValue != null && switchValue.Value == Switch.On;
                    break;
                case ClientPreferenceType.MarketQuantities:
                    var quantities = new Dictionary<int, decimal?>();
                    try
                    {
                        // Each item is read as [id, value]; items with a null id are skipped, a
                        // repeated id overwrites the earlier one, the id is cast to int, and any
                        // exception keeps what was read so far, so [[5,1.5],[7,null]] gives {5:
                        // 1.5, 7: null}.
                        foreach (var item in JsonConvert.DeserializeObject<decimal?[][]>(_value))
                        {
                            if (item[0].HasValue)
                            {
                                quantities[(int) item[0].Value] = item[1];
                            }
                        }
                    }
                    catch
                    {
                        // ignore
                    }

                    _realvalue = quantities;
                    break;
                case ClientPreferenceType.MarketPriceTolerances:
                    var tolerances = new Dictionary<int, int?>();
                    try
                    {
                        // Same pair handling as quantities, with integer ids and tolerances.
                        foreach (var item in JsonConvert.DeserializeObject<int?[][]>(_value))
                        {
                            if (item[0].HasValue)
                            {
                                tolerances[item[0].Value] = item[1];
                            }
                        }
                    }
                    catch
                    {
                        // ignore
                    }

                    _realvalue = tolerances;
                    break;
                case ClientPreferenceType.PiiMessages:
                    try
                    {
                        // A repeated ClientAccountId makes ToDictionary throw, as does a null
                        // array from the JSON text null; both end in an empty map.
                        var piiMessages = JsonConvert.DeserializeObject<PiiMessageDTO[]>(_value);
                        _realvalue = piiMessages.ToDictionary(e => e.ClientAccountId, e => e.EpochTime);
                    }
                    catch (Exception)
                    {
                        _realvalue = new Dictionary<int, DateTime?>();
                    }
                    break;
                // Keys without a typed form give null here.
                default:
                    _realvalue = null;
                    break;
            }
        }
    }
}
