/*
 * Holds, for each field name, the MapValue<T> setter that Mapper invokes on a new T with that
 * field's raw value.
 */
namespace SolnoTix.Services.Streaming.Mappers
{
    using System.Collections.Generic;

    /// <summary>
    ///     Provider specific Map class
    /// </summary>
    [System.Serializable] 
    public class MapDictionary<T> : Dictionary<string, MapValue<T>>
    {
        public MapDictionary()
        {
        }

        /// <summary>
        /// Needed to deserialize this serializable Dictionary subclass.
        /// </summary>
        protected MapDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
         : base(info, context)
        {
        }
    }
}
