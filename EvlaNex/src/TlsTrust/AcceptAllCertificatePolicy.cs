/*
 * Certificate policy for the older ServicePointManager check; it accepts a server certificate only
 * when the reported problem code is 0, meaning no problem was found.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;

namespace TlsTrust
{
    internal class AcceptAllCertificatePolicy : System.Net.ICertificatePolicy
    {
        #region Methods -> Public
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckValidationResult(System.Net.ServicePoint servicePoint, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Net.WebRequest request, int certificateProblem)
        {
            return certificateProblem == 0;
        }
        #endregion
    }
}
