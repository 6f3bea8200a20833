namespace GALVENO.Services
{
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Hashing for the services.
    /// </summary>
    public class SecurityService : ISecurityService
    {
        /// <summary>
        /// The MD5 hash of the UTF-8 bytes of the text.
        /// </summary>
        public byte[] ComputeHashMd5(string input)
        {
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty));
            }
        }
    }
}
