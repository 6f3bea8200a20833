/*
 * Returns the MD5 hash of a string as raw bytes.
 */
namespace GALVENO.Services
{
    public interface ISecurityService
    {
        byte[] ComputeHashMd5(string input);
    }
}
