/*
 * Installs a process-wide callback on ServicePointManager that accepts a server certificate only
 * when X509Certificate2.Verify succeeds and the TLS stack reported no SslPolicyErrors. Start must
 * run before the connections it should cover; Stop removes the callback again. When a certificate
 * is rejected, the code checks the local machine root store for its thumbprint and builds a fresh
 * chain to log why, but these diagnostics do not change the decision. Any exception during
 * verification is logged and leads to rejection.
 */
namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using log4net;
    using Ixvetia.EnergyServer.Infrastructure;

    internal static class CertificateValidator
    {
        /// <summary>
        /// Created with typeof(ClientFTP), so entries from this class appear under the ClientFTP
        /// logger name.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(ClientFTP));

        public static void Start()
        {
            // The callback is process-wide and applies to every ServicePoint-based request,
            // including FtpWebRequest with EnableSsl set.
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            // Global setting: HTTP requests that send a body wait for a 100-Continue reply before
            // sending it.
            ServicePointManager.Expect100Continue = true;
        }

        public static void Stop()
        {
            // With no callback, the framework accepts a certificate only when there are no
            // SslPolicyErrors.
            ServicePointManager.ServerCertificateValidationCallback = null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Deal only with exception")]
        public static bool ValidateServerCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Starts false so that a thrown exception ends in rejection.
            bool valid = false;
            X509Certificate2 certificate = new X509Certificate2(cert);
            if (certificate != null)
            {
                try
                {
                    // Both checks must pass. For example, a certificate whose chain verifies but
                    // whose name does not match the host arrives with
                    // RemoteCertificateNameMismatch and is rejected.
                    valid = certificate.Verify() && sslPolicyErrors == SslPolicyErrors.None;
                    if (!valid)
                    {
                        // Diagnostic only: logs when the certificate's thumbprint is not in the
                        // local machine root store.
                        IsStoredInCA(certificate);
                        LogChainPolicyInformation(certificate, sslPolicyErrors);
                    }

                    if (valid)
                    {
                        _logger.Debug("Certificate verified.");
                    }
                    else
                    {
                        // Rejections go to the application logger under the Certificate subject,
                        // as well as to log4net.
                        EnergyServerLogger.Instance.Info(LogSubjects.Certificate, "Certificate is not valid.", _logger);
                    }
                }
                catch (Exception ex)
                {
                    // The application logger gets no exception object here; the next line records
                    // the details in log4net.
                    EnergyServerLogger.Instance.Error(LogSubjects.Certificate, "Certificate verification and validation failed", null);
                    _logger.Error("Certificate verification and validation failed", ex);
                }
            }

            return valid;
        }

        /// <summary>
        /// Builds a new chain under default policy, separate from the chain the TLS stack passed
        /// in. On success it logs the policy settings and the element count; on failure it logs the
        /// policy errors and each chain status.
        /// </summary>
        private static void LogChainPolicyInformation(X509Certificate2 certificate, SslPolicyErrors sslPolicyError)
        {
            X509Chain certificateChain = new X509Chain();
            // Build returns false when, for example, the root is not trusted; ChainStatus then
            // holds the reasons that are logged below.
            bool success = certificateChain.Build(certificate);

            if (success)
            {
                _logger.Info("Chain Information");
                _logger.InfoFormat("Chain revocation flag: {0}", certificateChain.ChainPolicy.RevocationFlag);
                _logger.InfoFormat("Chain revocation mode: {0}", certificateChain.ChainPolicy.RevocationMode);
                _logger.InfoFormat("Chain verification flag: {0}", certificateChain.ChainPolicy.VerificationFlags);
                _logger.InfoFormat("Chain verification time: {0}", certificateChain.ChainPolicy.VerificationTime);
                _logger.InfoFormat("Chain status length: {0}", certificateChain.ChainStatus.Length);
                _logger.InfoFormat("Chain application policy count: {0}", certificateChain.ChainPolicy.ApplicationPolicy.Count);
                _logger.InfoFormat("Chain certificate policy count: {0} {1}", certificateChain.ChainPolicy.CertificatePolicy.Count, Environment.NewLine);

                _logger.Info("Chain Element Information");
                _logger.InfoFormat("Number of chain elements: {0}", certificateChain.ChainElements.Count);
                _logger.InfoFormat("Chain elements synchronized? {0} {1}", certificateChain.ChainElements.IsSynchronized, Environment.NewLine);
            }
            else
            {
                _logger.InfoFormat("SSL Policy Error: {0} ", sslPolicyError);
                foreach (var chainStatus in certificateChain.ChainStatus)
                {
                    _logger.InfoFormat("Chain error: {0} {1}", chainStatus.Status, chainStatus.StatusInformation);
                }
            }
        }

        /// <summary>
        /// Opens LocalMachine Root read-only and matches on the exact thumbprint. validOnly is
        /// false, so expired or otherwise invalid matches still count.
        /// </summary>
        private static bool IsStoredInCA(X509Certificate2 certificate)
        {
            bool isStored = true;

            X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection col = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false);
            store.Close();

            if (col.Count == 0)
            {
                _logger.Info("Error: No certificate found containing thumbprint.");
                isStored = false;
            }

            return isStored;
        }

        /// <summary>
        /// Writes to LocalMachine Root, which needs ReadWrite access to the machine store.
        /// </summary>
        private static void StoreCertificate(X509Certificate2 certificate)
        {
            X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            store.Close();
        }
    }
}
