using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The end-visit sessions and the visitor look-up that the application server's visitor proxy
    /// (037 VisitorManagementProxy EndVisit, CloseEndVisit, GetVisitorByCustomField) asks for.
    /// </summary>
    public partial class VisitorService
    {
        /// <summary>
        /// Opens an end-visit session at a door under the caller's unique id; HandleRequest with
        /// the same id closes it.
        /// </summary>
        public VisitorManagementReply EndVisit(VisitorManagementEndVisit endVisit)
        {
            lock (syncLock)
            {
                CurrentEndVisitSessions[endVisit.UniqueId] = new DoorEntry
                {
                    ConfigurationId = endVisit.ConfigurationId,
                    DoorId = endVisit.DoorId,
                    Direction = endVisit.Direction
                };
            }
            return new VisitorManagementReply { Success = true };
        }

        /// <summary>Closes the end-visit session opened under the unique id.</summary>
        private void ProcessInternal(string uniqueId)
        {
            lock (syncLock)
            {
                CurrentEndVisitSessions.Remove(uniqueId);
            }
        }

        /// <summary>
        /// The visitor whose custom field (customField: its key or id) holds keyIdentifier; the
        /// reply's Visitor is null when no visitor has it.
        /// </summary>
        public VisitorManagementVisitorReply GetVisitorByCustomField(string keyIdentifier, string customField)
        {
            CustomFieldDefinition definition = DBObjectTypeInfo.GetCachedCustomFieldDefinition(customField);
            using (ISession session = Connection.GetSession())
            {
                User visitor = definition == null ? null : session.CreateLinqQuery<VisitorManagerVisit>().ToList()
                    .Select(v => v.Visitor)
                    .FirstOrDefault(u => u?.CustomFieldValues?.Any(v => v.FieldDefinitionID == definition.ID && Convert.ToString(v.Value) == keyIdentifier) == true);
                return new VisitorManagementVisitorReply { Success = visitor != null, Visitor = visitor };
            }
        }
    }
}
