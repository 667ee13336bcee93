/*
 * Carries one credential pool's name, identifier, accessor, description, available quantity and
 * communication handler ID as plain get/set properties. The only logic is in the constructor,
 * which falls back to the pool ID for the accessor.
 */
using System;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class CloudCredentialPoolDetails
    {
        private string name;
        private string poolId;
        private string poolAccessor;
        private string description;
        private int availableQuantity;
        private Guid communicationHandlerId;

        public CloudCredentialPoolDetails(string name, string poolId, string description, int availableQuantity, Guid communicationHandlerId, string poolAccessor = null)
        {
            this.Name = name;
            this.PoolId = poolId;
            this.AvailableQuantity = availableQuantity;
            this.Description = description;
            this.CommunicationHandlerId = communicationHandlerId;
            // Example: constructing with poolId "p1" and no accessor gives PoolAccessor "p1",
            // while passing "acc" keeps "acc". Only null triggers the fallback, so PoolAccessor is
            // null after construction only when poolId is also null.
            this.PoolAccessor = poolAccessor ?? poolId;
        }

        /// <summary>
        /// The pool name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string PoolId
        {
            get { return poolId; }
            set { poolId = value; }
        }

        public string PoolAccessor
        {
            get { return poolAccessor; }
            set { poolAccessor = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int AvailableQuantity
        {
            get { return availableQuantity; }
            set { availableQuantity = value; }
        }

        public Guid CommunicationHandlerId
        {
            get { return communicationHandlerId; }
            set { communicationHandlerId = value; }
        }
    }
}
