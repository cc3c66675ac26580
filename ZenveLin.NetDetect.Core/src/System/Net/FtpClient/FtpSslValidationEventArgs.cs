using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
namespace System.Net.FtpClient
{
    #region SslValidation Event Args

    /// <summary>
    /// Event arguments
    /// </summary>
    public class FtpSslValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Private storage
        /// </summary>
        private X509Certificate m_certificate;
        /// <summary>
        /// The chain the remote certificate was built against, which handlers can inspect before
        /// deciding.
        /// </summary>
        private X509Chain m_chain;
        /// <summary>
        /// SslPolicyErrors.None means no validation errors were reported for the certificate.
        /// </summary>
        private SslPolicyErrors m_policyErrors;
        /// <summary>
        /// Starts false and changes only when a handler sets Accept; nothing in this class sets it.
        /// </summary>
        private bool m_accept;

        /// <summary>
        /// Gets or sets the certificate used to authenticate the remote party.
        /// </summary>
        public X509Certificate Certificate
        {
            get
            {
                return (m_certificate);
            }
            set
            {
                m_certificate = value;
            }
        }

        /// <summary>
        /// Gets or sets the X.509 certificate chain for the remote party.
        /// </summary>
        public X509Chain Chain
        {
            get
            {
                return (m_chain);
            }
            set
            {
                m_chain = value;
            }
        }

        /// <summary>
        /// Gets or sets one or more errors associated with the remote certificate.
        /// </summary>
        public SslPolicyErrors PolicyErrors
        {
            get
            {
                return (m_policyErrors);
            }
            set
            {
                m_policyErrors = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the certificate is accepted or not
        /// </summary>
        public bool Accept
        {
            get
            {
                return (m_accept);
            }
            set
            {
                m_accept = value;
            }
        }
    }

    #endregion
}
