/*
 * Serializable proxy configuration that builds an IWebProxy from a host, an optional port and
 * optional credentials. GetProxy combines GetAddressUri and GetCredentials, either of which may
 * yield null. The proxy is created with bypass-on-local off and no bypass list.
 */
using System;
using System.Net;
using IxneDor.Core;

namespace SolnoTix.UI.ViewModels
{
    [Serializable]
    public class ProxySettings : ObjectBase
    {
        #region Private Fields
        private string _userName;
        private string _password;
        private string _domain;
        private string _address;
        private int? _port;
        #endregion

        #region Properties
        public string UserName { get { return _userName; } set { Set(ref _userName, value); } }
        public string Password { get { return _password; } set { Set(ref _password, value); } }
        public string Domain { get { return _domain; } set { Set(ref _domain, value); } }
        public string Address { get { return _address; } set { Set(ref _address, value); } }
        public int? Port { get { return _port; } set { Set(ref _port, value); } }

        #endregion

        #region Public Methods
        public ICredentials GetCredentials()
        {
            // Credentials need both a non-blank name and a non-blank password; otherwise the proxy
            // gets none.
            if (string.IsNullOrWhiteSpace(UserName) ||
                string.IsNullOrWhiteSpace(Password))
            {
                return null;
            }

            // A non-blank domain selects the domain form of NetworkCredential.
            if (!string.IsNullOrWhiteSpace(Domain))
            {
                return new NetworkCredential(UserName, Password, Domain);
            }

            return new NetworkCredential(UserName, Password);
        }

        public IWebProxy GetProxy()
        {
            return new WebProxy(GetAddressUri(), false, null, GetCredentials());
        }

        public Uri GetAddressUri()
        {
            if (string.IsNullOrEmpty(Address))
            {
                return null;
            }
            var url = Port == null ? 
                $"http://{Address}" : 
                $"http://{Address}:{Port.Value}";
            Uri result;
            // TryCreate leaves result null on an unparsable string, so a bad address yields null
            // rather than an exception.
            Uri.TryCreate(url, UriKind.Absolute, out result);
            return result;
        }
        #endregion
    }
}
