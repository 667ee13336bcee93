/*
 * Holds one photo ID card's identifiers, name and data for COM clients; no member does more than
 * store its value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    [Guid("994DB90F-E40B-4D40-880F-669D999D2628"), ClassInterface(ClassInterfaceType.None)]
    public class InsightPhotoIDCardW : IInsightPhotoIDCardW
    {
        public InsightPhotoIDCardW()
        {
        }

        public int CardID { get; set; }

        public int FrontTemplateID { get; set; }

        public int BackTemplateID { get; set; }

        public string Name { get; set; }

        public Array Data
        {
            // COM clients receive the getter's result as a SAFEARRAY of unsigned bytes.
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)]
            get;
            set;
        }

        [ComVisible(false)]
        public InsightW parent { get; set; }
    }
}
