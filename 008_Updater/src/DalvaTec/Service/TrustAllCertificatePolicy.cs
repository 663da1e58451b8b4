/*
 * Accepts a server certificate only when the reported problem code is zero, and rejects it for any
 * other code.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace DalvaTec.Service
{
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {
        public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
        {
            return certificateProblem == 0;
        }
    }

}
