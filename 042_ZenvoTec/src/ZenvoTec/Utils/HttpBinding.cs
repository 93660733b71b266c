using System.ServiceModel;

namespace ZenvoTec.Utils
{
    /// <summary>
    /// Bindings of the desktop web service clients.
    /// </summary>
    public static class HttpBinding
    {
        public static BasicHttpBinding CreateBasicHttpBinding()
        {
            return new BasicHttpBinding(BasicHttpSecurityMode.None);
        }

        /// <summary>
        /// HTTP with the Windows (NTLM) credentials of the current user, for the authentication
        /// service.
        /// </summary>
        public static BasicHttpBinding CreateNtlmHttpBinding()
        {
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
            return binding;
        }
    }
}
