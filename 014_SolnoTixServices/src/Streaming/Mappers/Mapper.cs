/*
 * Creates a new T for each update and runs each stored setter on it in table order.
 */
namespace SolnoTix.Services.Streaming.Mappers
{
    using System.Linq;
    using Lightstreamer.DotNet.Client;

    public class Mapper<T> : MapperBase<T>
        where T : new()
    {
        readonly MapValue<T>[] _mappings;

        public override T Map(IUpdateInfo info)
        {
            var item = new T();

            for (var i = 0; i < _mappings.Length; i++)
            {
                var value = GetEffectiveValue(i + 1, info);

                _mappings[i](item, value);
            }
            return item;
        }

        public Mapper(MapDictionary<T> mappings) : base(mappings.Keys)
        {
            // Values enumerate in the same order as the Keys given to the base, so setter i
            // matches key i and reads update position i + 1.
            _mappings = mappings.Values.ToArray();
        }
    }
}
