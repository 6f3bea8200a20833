/*
 * Exposes an integer width and height as two separate getter methods.
 */
namespace SolnoTix.Charts.Interfaces
{
    public interface ISizeService
    {
        int GetWidth();

        int GetHeight();
    }
}
