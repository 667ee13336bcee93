/*
 * Holds the position, size, identifiers, ordering, type and data of one photo ID template field;
 * every member simply stores its value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    [Guid("DA054D80-5677-453E-88D4-0278317C92C6"), ClassInterface(ClassInterfaceType.None)]
    public class InsightPhotoIDFieldW : IInsightPhotoIDFieldW
    {
        public InsightPhotoIDFieldW()
        {
        }

        public int PosX { get; set; }

        public int PosY { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int FieldID { get; set; }

        public int TemplateID { get; set; }
        
        public int ZOrder { get; set; }

        public int FieldType { get; set; }

        public Array Data
        {
            // The getter's result is marshalled to COM as a SAFEARRAY of unsigned bytes.
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)]
            get;
            set;
        }

        /// <summary>
        /// Hidden from COM, so clients never see this back-reference.
        /// </summary>
        [ComVisible(false)]
        public InsightW parent { get; set; }
    }
}
