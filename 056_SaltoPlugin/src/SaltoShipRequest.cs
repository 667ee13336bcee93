/*
 * Bundles an outgoing XML request with its Salto ID, Salto entity type and request type, plus
 * identifying data of the Integriti entity it concerns. The constructor reads the entity's ID,
 * runtime type and name. For users, it also records the distinct card type IDs of their cards.
 * Every value can be replaced afterwards through the properties.
 */
namespace SaltoPlugin
{
    using System.Xml.Linq;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SaltoSHIPRequest
    {
        #region Fields

        private XElement xmlRequest;

        private string saltoID;

        private SaltoEntityType saltoEntityType;

        private SaltoSHIPRequestType requestType;

        private long integritiEntityID;

        private Type integritiEntityType;

        private string integritiEntityName;

        private  HashSet<long> cardTemplateIDs;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// The entity must not be null, since its ID, type and name are read unconditionally.
        /// </summary>
        public SaltoSHIPRequest(XElement request, string saltoID, Entity entity, SaltoEntityType saltoEntityType, SaltoSHIPRequestType requestType)
        {
            this.XmlRequest = request;
            this.SaltoID = saltoID;
            this.SaltoEntityType = saltoEntityType;
            this.RequestType = requestType;
            this.IntegritiEntityID = entity.ID;
            // GetType returns the runtime type, so a User passed as an Entity is recorded as User.
            this.IntegritiEntityType = entity.GetType();
            this.IntegritiEntityName = entity.Name;
            // For any entity other than a User, CardTemplateIDs stays null.
            if (entity is User)
            {
                User user = entity as User;
                // Example: cards whose CardType IDs are 5, 5 and 8 give the set {5, 8}, and a user
                // with no cards gets an empty set. Each card needs a non-null CardType.
                this.cardTemplateIDs = user.Cards.Select(x => x.CardType.ID).Distinct().ToHashSet<long>();
            }
        }


        #endregion Constructors

        #region Properties

        public XElement XmlRequest
        {
            get
            {
                return this.xmlRequest;
            }

            set
            {
                this.xmlRequest = value;
            }
        }

        public string SaltoID
        {
            get
            {
                return this.saltoID;
            }

            set
            {
                this.saltoID = value;
            }
        }

        public SaltoEntityType SaltoEntityType
        {
            get
            {
                return this.saltoEntityType;
            }

            set
            {
                this.saltoEntityType = value;
            }
        }

        public SaltoSHIPRequestType RequestType
        {
            get
            {
                return this.requestType;
            }

            set
            {
                this.requestType = value;
            }
        }

        public long IntegritiEntityID
        {
            get
            {
                return this.integritiEntityID;
            }

            set
            {
                this.integritiEntityID = value;
            }
        }

        public Type IntegritiEntityType
        {
            get
            {
                return this.integritiEntityType;
            }

            set
            {
                this.integritiEntityType = value;
            }
        }

        public string IntegritiEntityName
        {
            get
            {
                return this.integritiEntityName;
            }

            set
            {
                this.integritiEntityName = value;
            }
        }

        /// <summary>
        /// This is null unless the request was built for a User or a set was assigned later.
        /// </summary>
        public HashSet<long> CardTemplateIDs
        {
            get
            {
                return this.cardTemplateIDs;
            }

            set
            {
                this.cardTemplateIDs = value;
            }
        }

        #endregion Properties
    }

}
