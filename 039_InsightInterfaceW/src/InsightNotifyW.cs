/*
 * Supplies a notification object whose members all return fixed values: NotificationType
 * eInsightNotifyUpdate, CmdType eDataCmd, a Count of zero, no panel, virtual panel or panel item,
 * StructType 0, IsVirtual false and an empty Message. item ignores nIndex and sets both output IDs
 * to zero, so a caller looping from 0 up to Count never calls it.
 */
using System;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    [Guid("4B3DD6C4-C491-45F1-BA4A-66B40A553A27"), ClassInterface(ClassInterfaceType.None)]
    public class InsightNotifyW : IInsightNotifyW
    {
        public InsightNotifyW()
        {
        }
        public InsightNotifyTypesW NotificationType
        {
            get { return InsightNotifyTypesW.eInsightNotifyUpdate; }
        }

        public InsightNotifyCategoryW CmdType
        {
            get { return InsightNotifyCategoryW.eDataCmd; }
        }

        public int Count
        {
            get { return 0; }
        }

        public void item(int nIndex, out int objectID, out int nParentID)
        {
            objectID = 0;
            nParentID = 0;
        }

        #pragma warning disable 108
        public IInsightPanel1W panel()
        {
            return null;
        }

        #pragma warning disable 108
        public IInsightVPanel1W virtualPanel()
        {
            return null;
        }

        public byte StructType
        {
            get { return 0; }
        }

        public bool IsVirtual
        {
            get { return false; }
        }

        #pragma warning disable 108
        public IInsightItemW PanelItem(int nIndex)
        {
            return null;
        }

        public string Message
        {
            get { return ""; }
        }
    }
}
