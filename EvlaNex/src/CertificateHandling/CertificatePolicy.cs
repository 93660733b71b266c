using System.Net;


using System.Net.Sockets;

using System.Security.Cryptography.X509Certificates;

using System.Security.Cryptography;

namespace CertificateHandling
{
	/// <summary>
	/// Zertifikats-Klasse
	/// </summary>
	internal class CertificatePolicy: ICertificatePolicy
	{
		/// <summary>
		/// Zertifikat pr&uuml;fen
		/// </summary>
		/// <param name="servicePoint">ServicePoint</param>
		/// <param name="certificate">Zertifikat</param>
		/// <param name="request">WebRequest</param>
		/// <param name="certificateProblem">Problem</param>
		/// <returns>Pr&uuml;fung bestanden</returns>
#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public bool CheckValidationResult(ServicePoint servicePoint, X509Certificate certificate, WebRequest request, int certificateProblem)
    	{
    		return certificateProblem == 0;
    	}
	}
}
