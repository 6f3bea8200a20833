/*
 * Loads an image from a file path and saves it to a path.
 */
namespace SolnoTix.TerminalModule.Interfaces
{
    public interface IImageEditor
    {
        void SetImage(string path);
        void SaveImage(string path);
    }
}
