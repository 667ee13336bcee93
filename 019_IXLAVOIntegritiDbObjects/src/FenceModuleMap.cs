/*
 * Stores one fence module's record: its module ID, its Intrepid module type and up to sixteen
 * virtual modules, each covering a block of 32 input numbers. AutoNameInputs collects the inputs
 * of every assigned virtual module into one dictionary. Each input is keyed by its block offset
 * plus its point number. It then builds a label from the type description and module ID, renames
 * each input from a per-type table in GetModuleInputDescription, and saves every collected input
 * through the session. ToString shows the type and ID in a similar form for display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using IXLAVO.Util.Translation;

using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// This object holds data regarding an input connected to an Intrepid module connected to the fence.
    /// </summary>
    [Table(Name = "FenceModuleMap")]
    [TypeConverter(typeof (DisplayNameExpandableObjectConverter))]
    public class FenceModuleMap : DBObject
    {

        /// <summary>
        /// An enumeration of the current Intrepid module types supported
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum IntrepidModType
        {
            /// <summary>
            /// Should be left blank;
            /// </summary>
            [IRDescription("(None)")]
            None = 0,
            /// <summary>
            /// RPM II supported
            /// </summary>
            [IRDescription("RPM II")]
            RPMII = 1,
            /// <summary>
            /// MTP II supported
            /// </summary>
            [IRDescription("MTP II")]
            MTPII = 2,
            /// <summary>
            /// AIM II supported
            /// </summary>
            [IRDescription("AIM II")]
            AIMII = 3,
            /// <summary>
            /// ROM II-16 supported
            /// </summary>
            [IRDescription("ROM II-16")]
            ROMII16 = 4,
            /// <summary>
            /// ROM II-8 supported
            /// </summary>
            [IRDescription("ROM II-8")]
            ROMII8 = 5,
            /// <summary>
            /// PM II supported
            /// </summary>
            [IRDescription("PM II")]
            PMII = 6,
            /// <summary>
            /// Model 330 supported
            /// </summary>
            [IRDescription("Model 330")]
            MOD330 = 7
        }

        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        /// <summary>
        /// Module ID
        /// </summary>
        [Column]
        [IRDisplayName("Fence Module ID")]
        public ushort FenceModuleID { get; set; }

        /// <summary>
        /// The virtual module's type
        /// </summary>
        [Column]
        [IRDisplayName("Type")]
        public IntrepidModType FenceModType { get; set; }

        /// <summary>
        /// Allows you to set the name of the inputs automatically using the fenceinstallation value
        /// </summary>
        /// <param name="s">Session</param>
        public void AutoNameInputs(ISession s)
        {
            // Both flags are true, so both nested conditions below always hold and every collected
            // input is renamed; AlwaysNew only affects the result if one of these flags is set to
            // false.
            bool runOnlyOnWhitelistedEntries = true;
            bool specificNewNames = true;

            // Keys are combined input numbers across all sixteen blocks; because Dictionary.Add
            // throws on a repeated key, two inputs that map to the same combined number make the
            // whole call fail before anything is saved.
            Dictionary<int, Input> inputs = new Dictionary<int, Input>();
            int amount = 0;
            // amount starts at 0 and each "amount += 32" passes the updated value, so
            // VirtualModule2 gets offset 32 and VirtualModule16 gets 480; point 5 on
            // VirtualModule3 becomes key 69, matching the "Inputs 65-96" display range when point
            // numbers run 1 to 32.
            RetrieveWhitelistedInputs(s, inputs, VirtualModule1, amount);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule2, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule3, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule4, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule5, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule6, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule7, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule8, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule9, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule10, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule11, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule12, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule13, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule14, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule15, amount += 32);
            RetrieveWhitelistedInputs(s, inputs, VirtualModule16, amount += 32);

            // Label prefix such as "PM II (3)" for a PMII module with ID 3; note that it uses
            // parentheses while ToString uses angle brackets.
            string typeName = $"{EnumDescriptionTypeConverter.GetEnumDescription(FenceModType)} ({FenceModuleID})";
            // Only the Name property of the stored Input objects changes here, not the dictionary
            // itself, so enumerating Keys while assigning is allowed.
            foreach (var key in inputs.Keys)
            {
                // The first test passes when specificNewNames is set or the number is not a cable
                // segment; the second passes when runOnlyOnWhitelistedEntries is set or it is a
                // segment.
                if (specificNewNames || !AlwaysNew(FenceModType, key))
                    if (runOnlyOnWhitelistedEntries || AlwaysNew(FenceModType, key))
                    {
                        // The name depends only on the combined key and the module type, so
                        // running this again gives the same names.
                        inputs[key].Name = GetModuleInputDescription(typeName, key, FenceModType);
                    }
                   
            }

            // Saving happens only after every name is assigned, one Save per input, in dictionary
            // enumeration order.
            foreach(Input input in inputs.Values)
            {
                s.Save(input);
            }

        }
       

        /// <summary>
        /// Returns true for the cable segment range of the two cable-based types: PMII numbers
        /// below 433 (cables A and B, 216 segments each) and MTPII numbers below 289 (144 each); it
        /// also returns true for zero or negative numbers of those types, and false for all other
        /// types.
        /// </summary>
        private static bool AlwaysNew(IntrepidModType type, int modNumber)
        {
            if ((type == IntrepidModType.PMII) && (modNumber < 433))
                return true;
            else if ((type == IntrepidModType.MTPII) && (modNumber < 289))
                return true;
            // Every other module type, and segment-type numbers at or above the limits, count as
            // not always new.
            return false;
        }

        //THIS METHOD CHANGES THE INPUT NAME FORMATTING!
        private static string GetModuleInputDescription(string typeName, int modNumber, IntrepidModType type)
        {
            // Each case checks the combined number against fixed ranges and returns on the first
            // match; a case that matches nothing breaks out to the UNUSED fallback, and types
            // without a case (None) always reach it.
            switch (type)
            {
                case IntrepidModType.RPMII:
                    // RPMII numbers 1 to 3 are single status points; 4 to 8, 25 and 27 to 32 have
                    // no entry and fall to UNUSED.
                    if (modNumber == 1) return $"{typeName} - Tamper Alarm";
                    if (modNumber == 2) return $"{typeName} - Low Input Voltage Alarm";
                    if (modNumber == 3) return $"{typeName} - Line Break Alarm";
                    // Numbers 9 to 24 map to devices 1 to 16, so 10 gives "Compromised Alarm:
                    // Device 2".
                    if (modNumber > 8 && modNumber < 25) return $"{typeName} - Compromised Alarm: Device {modNumber - 8}";
                    if (modNumber == 26) return $"{typeName} - RPM II";
                    // Numbers 33 to 48 map to devices 1 to 16 again, so 34 gives "Communication
                    // Failure Alarm: Device 2".
                    if (modNumber > 32 && modNumber < 49) return $"{typeName} - Communication Failure Alarm: Device {modNumber - 32}";
                    break;
                case IntrepidModType.PMII:
                    if (modNumber >= 1 && modNumber < 217) return $"{typeName} - Cable A: Segment {modNumber}";
                    // Cable B numbering restarts at 1: combined number 300 gives "Cable B: Segment
                    // 84".
                    if (modNumber >= 217 && modNumber < 433) return $"{typeName} - Cable B: Segment {modNumber - 216}";
                    if (modNumber == 433) return $"{typeName} - Auxiliary Input 1";
                    if (modNumber == 434) return $"{typeName} - Auxiliary Input 2";
                    if (modNumber == 435) return $"{typeName} - Auxiliary Input 3";
                    if (modNumber == 436) return $"{typeName} - Auxiliary Input 4";
                    // Numbers 437 to 440 and 444 to 448 are not listed and get the UNUSED name.
                    if (modNumber == 441) return $"{typeName} - Cable A Fault";
                    if (modNumber == 442) return $"{typeName} - Cable B Fault";
                    if (modNumber == 443) return $"{typeName} - Enclosure Tamper";
                    if (modNumber == 449) return $"{typeName} - Universal Installation Service Tool II Active";
                    break;
                case IntrepidModType.ROMII16:
                    // The two halves are swapped: numbers 1 to 8 are named Relay Status 9 to 16
                    // and numbers 9 to 16 are named Relay Status 1 to 8.
                    if (modNumber >= 1 && modNumber < 9) return $"{typeName} - Relay Status {modNumber + 8}";
                    if (modNumber >= 9 && modNumber < 17) return $"{typeName} - Relay Status {modNumber - 8}";
                    if (modNumber == 17) return $"{typeName} - Tamper Status";
                    break;
                case IntrepidModType.ROMII8:
                    if (modNumber >= 1 && modNumber < 9) return $"{typeName} - Relay Status {modNumber}";
                    if (modNumber == 9) return $"{typeName} - Tamper Status";
                    break;
                case IntrepidModType.AIMII:
                    if (modNumber >= 1 && modNumber < 9) return $"{typeName} - Alarm Input {modNumber}";
                    // Numbers 9 to 16 reuse input indexes 1 to 8 for the supervised alarm of the
                    // same input, so 12 gives "Supervised Alarm on Input 4".
                    if (modNumber >= 9 && modNumber < 17) return $"{typeName} - Supervised Alarm on Input {modNumber - 8}";
                    if (modNumber == 17) return $"{typeName} - Tamper Switch";
                    break;
                case IntrepidModType.MTPII:
                    if (modNumber >= 1 && modNumber < 145) return $"{typeName} - Cable A: Segment {modNumber}";
                    // Cable B restarts at 1 here too: 200 gives "Cable B: Segment 56".
                    if (modNumber >= 145 && modNumber < 289) return $"{typeName} - Cable B: Segment {modNumber - 144}";
                    if (modNumber == 289) return $"{typeName} - Cable A Fault";
                    if (modNumber == 290) return $"{typeName} - Cable B Fault";
                    if (modNumber == 291) return $"{typeName} - Enclosure Tamper";
                    if (modNumber == 297) return $"{typeName} - Universal Installation Service Tool II Active";
                    break;
                case IntrepidModType.MOD330:
                    if (modNumber == 1) return $"{typeName} - Microwave Alarm";
                    if (modNumber == 2) return $"{typeName} - Tamper Alarm";
                    if (modNumber == 3) return $"{typeName} - Align/Path Alarm";
                    if (modNumber == 4) return $"{typeName} - Auxiliary Alarm";
                    if (modNumber == 5) return $"{typeName} - Service Alarm";
                    if (modNumber == 6) return $"{typeName} - Low Voltage Alarm";
                    break;
            }
        
            // Fallback for any unmatched number, for example "PM II (3) - 437: UNUSED", so every
            // collected input still gets a name.
            return $"{typeName} - {modNumber}: UNUSED";
        }

        /// <summary>
        /// Adds every input whose LANModule is the given module, keyed by offset plus the input's
        /// PointNumber. A null module is skipped, which leaves its 32-number block empty. The
        /// offsets of later blocks are unchanged because the caller computes them.
        /// </summary>
        private void RetrieveWhitelistedInputs(ISession s, Dictionary<int, Input> inputs, LANModuleBase vmod, int offset)
        {
            if (vmod == null)
                return;
            foreach (Input i in s.CreateQuery<Input>().Where(Filter.Equal("LANModule", vmod)).List())
            {
                // Add throws on a key already present, for example a point number above 32 that
                // runs into the next block's range.
                inputs.Add(offset + i.PointNumber, i);
            }
        }

        /// <summary>
        /// Virtual module 1
        /// </summary>
        [ManyToOne(ColumnName = "vMod1"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 1-32")]
        public VirtualModule VirtualModule1 { get; set; }

        /// <summary>
        /// Virtual module 2
        /// </summary>
        [ManyToOne(ColumnName = "vMod2"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 33-64")]
        public VirtualModule VirtualModule2 { get; set; }

        /// <summary>
        /// Virtual module 3
        /// </summary>
        [ManyToOne(ColumnName = "vMod3"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 65-96")]
        public VirtualModule VirtualModule3 { get; set; }

        /// <summary>
        /// Virtual module 4
        /// </summary>
        [ManyToOne(ColumnName = "vMod4"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 97-128")]
        public VirtualModule VirtualModule4 { get; set; }

        /// <summary>
        /// Virtual module 5
        /// </summary>
        [ManyToOne(ColumnName = "vMod5"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 129-160")]
        public VirtualModule VirtualModule5 { get; set; }

        /// <summary>
        /// Virtual module 6
        /// </summary>
        [ManyToOne(ColumnName = "vMod6"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 161-192")]
        public VirtualModule VirtualModule6 { get; set; }

        /// <summary>
        /// Virtual module 7
        /// </summary>
        [ManyToOne(ColumnName = "vMod7"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 193-224")]
        public VirtualModule VirtualModule7 { get; set; }

        /// <summary>
        /// Virtual module 8
        /// </summary>
        [ManyToOne(ColumnName = "vMod8"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 225-256")]
        public VirtualModule VirtualModule8 { get; set; }

        /// <summary>
        /// Virtual module 9
        /// </summary>
        [ManyToOne(ColumnName = "vMod9"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 257-288")]
        public VirtualModule VirtualModule9 { get; set; }

        /// <summary>
        /// Virtual module 10
        /// </summary>
        [ManyToOne(ColumnName = "vMod10"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 289-320")]
        public VirtualModule VirtualModule10 { get; set; }

        /// <summary>
        /// Virtual module 11
        /// </summary>
        [ManyToOne(ColumnName = "vMod11"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 321-352")]
        public VirtualModule VirtualModule11 { get; set; }

        /// <summary>
        /// Virtual module 12
        /// </summary>
        [ManyToOne(ColumnName = "vMod12"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 353-384")]
        public VirtualModule VirtualModule12 { get; set; }

        /// <summary>
        /// Virtual module 13
        /// </summary>
        [ManyToOne(ColumnName = "vMod13"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 385-416")]
        public VirtualModule VirtualModule13 { get; set; }

        /// <summary>
        /// Virtual module 14
        /// </summary>
        [ManyToOne(ColumnName = "vMod14"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 417-448")]
        public VirtualModule VirtualModule14 { get; set; }

        /// <summary>
        /// Virtual module 15
        /// </summary>
        [ManyToOne(ColumnName = "vMod15"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 449-480")]
        public VirtualModule VirtualModule15 { get; set; }

        /// <summary>
        /// Virtual module 16
        /// </summary>
        [ManyToOne(ColumnName = "vMod16"), TypeFilter(new[] { typeof(VirtualModule) })]
        [IRDisplayName("Inputs 481-512")]
        public VirtualModule VirtualModule16 { get; set; }
        

        /// <summary>
        ///    converts to string
        /// </summary>
        /// <returns>a string</returns>
        public override string ToString()
        {
            // Returns an empty string only when the type is None and the ID is 0; otherwise, for
            // example, "MTP II <5>", and a None type with a non-zero ID shows as "(None) <ID>".
            return (FenceModType == IntrepidModType.None && FenceModuleID ==0) ? "" : $"{EnumDescriptionTypeConverter.GetEnumDescription(FenceModType)} <{FenceModuleID}>";
        }

    }
}
