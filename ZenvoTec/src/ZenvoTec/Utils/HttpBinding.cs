using System;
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
        /// service. Off Windows (Mono) there is no Windows logon to send and Mono's client refuses
        /// NTLM without a user name: the binding is then the plain one, as the suite's web host
        /// serves the authentication service (the user name and password are checked by the service).
        /// </summary>
        public static BasicHttpBinding CreateNtlmHttpBinding()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return CreateBasicHttpBinding();
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
            return binding;
        }
    }
}
