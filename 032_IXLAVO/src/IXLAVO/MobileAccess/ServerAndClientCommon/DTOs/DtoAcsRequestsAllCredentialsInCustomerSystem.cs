/*
 * Parameters an ACS sends to fetch every credential in a customer system. Only the system ID is
 * required; the other three values get defaults from their field initializers at construction.
 */
using System;

namespace IXLAVO.MobileAccess.ServerAndClientCommon.DTOs
{
    /// <summary>
    /// Parameters of the request to Mobile-Access to request all credentials in a CS
    /// </summary>
    public class DtoAcsRequestsAllCredentialsInCustomerSystem
    {
        public DtoAcsRequestsAllCredentialsInCustomerSystem()
        {
        }

        private Guid m_customerSystemId;

        /// <summary>
        /// This is a required parameter
        /// </summary>
        public Guid CustomerSystemId 
        {
            get
            {
                return m_customerSystemId;
            }
            set
            {
                m_customerSystemId = value;
            }
        }

        /// <summary>
        /// Built with the three-argument DateTime constructor, so its Kind is Unspecified; a new
        /// request covers every change since then unless the caller narrows it.
        /// </summary>
        private DateTime m_earliestCredentialChangeDatetime = new DateTime(2000, 1, 1);

        /// <summary>
        /// Default value is 1/1/2000
        /// </summary>
        public DateTime EarliestCredentialChangeDatetime
        {
            get
            {
                return m_earliestCredentialChangeDatetime;
            }
            set
            {
                m_earliestCredentialChangeDatetime = value;
            }
        }

        /// <summary>
        /// The setter accepts any int without a range check, so zero or negative values pass
        /// through unchanged to whoever reads the request.
        /// </summary>
        private int m_maxCredentialsBatchSize = 1000;

        /// <summary>
        /// Default value is 1000
        /// </summary>
        public int MaxCredentialsBatchSize
        {
            get
            {
                return m_maxCredentialsBatchSize;
            }
            set
            {
                m_maxCredentialsBatchSize = value;
            }
        }

        /// <summary>
        /// Default value is -1 which means no maximum
        /// </summary>
        private int m_maxCredentialNumberInACS = -1;

        /// <summary>
        /// A negative value other than -1 is stored as given, because this class does not check it.
        /// </summary>
        public int MaxCredentialNumberInACS
        {
            get
            {
                return m_maxCredentialNumberInACS;
            }
            set
            {
                m_maxCredentialNumberInACS = value;
            }
        }
    }
}
