/*
 * Response message carrying every credential of one customer system together with that system's
 * description. The Exception constructor lets a failure travel in the same DTO through the
 * DtoMessage base.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.MobileAccess.ServerAndClientCommon.DTOs
{
    /// <summary>
    /// A message from MA object that encapsulates all credentials in a CS
    /// </summary>
    public class DtoAllCredentialsInCustomerSystem : DtoMessage
    {
        public DtoAllCredentialsInCustomerSystem()
        {
        }
        public DtoAllCredentialsInCustomerSystem(Exception ex) : base (ex)
        {
        }

        /// <summary>
        /// Starts null, not empty, so readers must handle a missing list when the DTO was built
        /// from an exception or never filled.
        /// </summary>
        private List<DtoCredential> m_credentials;

        public List<DtoCredential> Credentials
        { 
            get
            {
                return m_credentials;
            }
            set
            {
                m_credentials = value;
            }
        }

        private DtoCustomerSystem m_customerSystem;

        public DtoCustomerSystem CustomerSystem 
        { 
            get
            {
                return m_customerSystem;
            }
            set
            {
                m_customerSystem = value;
            }

        }
    }
}
