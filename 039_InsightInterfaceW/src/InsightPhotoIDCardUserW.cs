/*
 * Plain data holder for one card-user link, carrying ID, CardID, a user column name and value and
 * a ZOrder, with no logic of its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    [Guid("195C2552-AD34-487F-8C52-4E65D828C1F6"), ClassInterface(ClassInterfaceType.None)]
    public class InsightPhotoIDCardUserW : IInsightPhotoIDCardUserW
    {
        public InsightPhotoIDCardUserW()
        {
        }
        public int ID { get; set; }

        public int CardID { get; set; }

        public string UserColumnName { get; set; }

        public string UserColumnValue { get; set; }

        public int ZOrder { get; set; }

        [ComVisible(false)]
        public InsightW parent { get; set; }
    }
}
