/*
 * Delegate that writes one streamed value into a destination object.
 */
namespace SolnoTix.Services.Streaming.Mappers
{
    public delegate void MapValue<in T>(T destination, object value);
}
