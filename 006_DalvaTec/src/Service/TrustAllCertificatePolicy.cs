/*
 * Implements ICertificatePolicy by accepting a server certificate only when the reported
 * certificateProblem code is 0; any non-zero code rejects it.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace DalvaTec.Service
{
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {
        public   TrustAllCertificatePolicy():base(){}

        #region ICertificatePolicy 成員

        public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
        {
            return certificateProblem == 0;
        }

        #endregion
    }
}
