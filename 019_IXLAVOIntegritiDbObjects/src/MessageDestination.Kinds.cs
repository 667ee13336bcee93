/*
 * Defines three kinds of message destination that each resolve, given a session, to a list of
 * MessageDestinationDetails: a single user stored by ID, every user matched by a stored filter,
 * and a fixed destination string. For the user-based kinds, a caller-supplied fieldRetriever turns
 * each loaded User into a detail or null, and null results are dropped. The Who setters and the
 * SetUser/SetFilter methods keep the in-memory object and its persisted ID in step, and the
 * returned functions reload data by that ID.
 */
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Criteria;
using System.Xml.Serialization;


namespace IXLAVO.Integriti.DbObjects
{
    public class MessageDestinationDetails
    {
        public MessageDestinationDetails(string destination , User associatedUser, MessageDestination configuration)
        {
            Destination = destination;
            AssociatedUser = associatedUser;
            Configuration = configuration;
        }

        public String Destination { get; set; }
        public User AssociatedUser { get; set; }

        /// <summary>
        /// The MessageDestination that provided this destination.
        /// </summary>
        public MessageDestination Configuration { get; set; }
    }


    public class UserMessageDestination : MessageDestination
    {
        /// <summary>
        /// Reads user.ID, so a non-null user is required here, as in SetUser.
        /// </summary>
        public UserMessageDestination(User user)
        {
            this.user = user;
            UserID = user.ID;
        }
        public UserMessageDestination()
        {
        }

        [XmlIgnore]
        public override object Who
        {
            get
            {
                return user;
            }
            set
            {
                this.user = value as User;
                // A null or non-User value clears the user and stores ID 0.
                UserID = user == null ? 0 : user.ID;
            }
        }

        private User user;
        public long UserID { get; set; }

        public void SetUser(User user)
        {
            this.user = user;
            UserID = user.ID;
        }


        public override Func<ISession, List<MessageDestinationDetails>> GetDestinationDetails(Func<User, MessageDestinationDetails> fieldRetriever)
        {
            return x =>
            {
                // The user is fetched through the session by UserID instead of using the private
                // cached field, which is excluded from XML, so this also works on a deserialized
                // instance.
                var userActual = x.GetObject<User>(UserID);
                var detail = fieldRetriever(userActual);
                // A null detail from the retriever gives an empty list rather than a list holding
                // null.
                if (detail == null) return new List<MessageDestinationDetails>();
                return new List<MessageDestinationDetails>() { detail };
            };
        }
    }
    /// <summary>
    /// Stores a field for multiple users.
    /// </summary>
    public class FilterMessageDestination : MessageDestination
    {
        public FilterMessageDestination(DBObjectFilter filter)
        {
            SetFilter(filter);
        }
        public FilterMessageDestination()
        {
        }

        [XmlIgnore]
        public override object Who
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value as DBObjectFilter;
                // A null or non-filter value clears the filter and stores ID 0.
                FilterID = filter == null ? 0 : filter.ID;
            }
        }

        DBObjectFilter filter;
        public long FilterID { get; set; }

        public void SetFilter(DBObjectFilter filter)
        {
            this.filter = filter;
            FilterID = this.filter.ID;
        }


        public override Func<ISession, List<MessageDestinationDetails>> GetDestinationDetails(Func<User, MessageDestinationDetails> fieldRetriever)
        {
            return x =>
            {
                var filterActual = x.GetObject<DBObjectFilter>(FilterID);

                // A missing filter, or one whose target type is not User, yields no destinations.
                if (filterActual == null || filterActual.TargetTypeName != typeof(User).FullName)
                {
                    return new List<MessageDestinationDetails>();
                }

                // The stored filter is combined with a not-null check on the field named by
                // CustomFieldID, then each matching user goes through fieldRetriever and null
                // results are removed; for example, 3 matching users with one null result give 2
                // details.
                return x.CreateQuery<User>().Where(Filter.And(filterActual.FilterExpression, Filter.IsNotNull(CustomFieldID.ToString()))).List().Select(fieldRetriever).Where(op => op != null).ToList();
            };
        }
    }

    public class ConstantMessageDestination : MessageDestination
    {
        public ConstantMessageDestination(String destination)
        {
            Destination = destination;
        }
        public ConstantMessageDestination()
        {
        }

        public String Destination { get; set; }

        [XmlIgnore]
        public override object Who
        {
            get
            {
                return Destination;
            }
            set
            {
                // A value that is not a string sets Destination to null.
                Destination = value as string;
            }
        }


        public override Func<ISession, List<MessageDestinationDetails>> GetDestinationDetails(Func<User, MessageDestinationDetails> fieldRetriever)
        {
            return x =>
            {
                // The session and fieldRetriever are unused; the result is one detail with no
                // associated user and this instance as its Configuration.
                return new List<MessageDestinationDetails>() { new MessageDestinationDetails(Destination, null, this) };
            };
        }
    }


}
