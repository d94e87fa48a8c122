/*
 * Decides whether a server's TLS certificate is accepted; the signature matches .NET's
 * RemoteCertificateValidationCallback.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace evvoLin.Platform.Mobile.BL
{
    public interface IServerCertificateValidator
    {
       bool Validate(object sender, X509Certificate certificate, X509Chain chain,
       SslPolicyErrors sslPolicyErrors);
    }
}
