/*
 * Copies a SystemChangeDetails record into plain string and time properties. The change type enum
 * is turned into its Description() text, and ToString gives a one-line summary of the change.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    public class SupportDataSystemChangeDetails
    {
        public SupportDataSystemChangeDetails()
        {
        }

        public SupportDataSystemChangeDetails(SystemChangeDetails changeDetails)
        {
            ChangedObjectName = changeDetails.ChangedObjectName;
            ChangedObjectID = changeDetails.ChangedObjectID;
            ChangeTime = changeDetails.ChangeTime;
            // Stores the enum's Description() text, not the enum value, so later code compares or
            // shows text only.
            ChangeType = changeDetails.ChangeType.Description();
            OldVersion = changeDetails.OldVersion;
            NewVersion = changeDetails.NewVersion;
        }

        public string ChangedObjectName { get; set; }
        public string ChangedObjectID { get; set; }
        public DateTimeOffset ChangeTime { get; set; }
        public string ChangeType { get; set; }
        public string OldVersion { get; set; }
        public string NewVersion { get; set; }

        public override string ToString()
        {
            // Produces "Name : <type description> To V<NewVersion>"; the old version is not part
            // of the summary.
            return ChangedObjectName + " : " + ChangeType + " To V" + NewVersion;
        }
    }
}
