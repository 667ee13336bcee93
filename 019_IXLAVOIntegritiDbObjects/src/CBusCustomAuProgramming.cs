/*
 * Holds the settings for a custom C-Bus automation as a mapped table row: a one-byte application
 * code and the assert and deassert message strings. The code is stored as a byte but edited as hex
 * text through a wrapper property that converts both ways. Type reports the same CBusCustom kind
 * named in the TypeId attribute.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Quavotra.DbObjects;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [TypeId(AutomationPrimitive.AutomationType.CBusCustom)]
    public class CBusCustomAuProgramming : CBusAuProgramming
    {
        public CBusCustomAuProgramming() { }

        public override AutomationPrimitive.AutomationType Type { get { return AutomationPrimitive.AutomationType.CBusCustom; } }

        [Column]
        public byte CustomAppCode { get; set; }

        [IRCategory("CBus Custom Options")]
        [IRDisplayName("Custom App Code")]
        [IRDescription("Messages will be sent with this CBUS application code. (NOTE: Value is in Hex)")]
        public string CustomAppCodeHex
        {
            // Wraps the single stored byte in an array so HexConverter can render it as text.
            get { return HexConverter.ToHex(new byte[] { CustomAppCode }); }
            set
            {
                // Null is turned into an empty string before parsing. Only the first parsed byte
                // is kept, and input that yields no bytes resets the code to 0.
                var arr = HexConverter.FromHex(value ?? "");
                if (arr.Length > 0)
                    CustomAppCode = arr[0];
                else
                    CustomAppCode = 0;
            }
        }

        [IRCategory("CBus Custom Options")]
        [IRDisplayName("Assert string")]
        [IRDescription("Send this cbus message when mapped entity is asserted. (Note: application code and route will be prepended to this message)")]
        [Column]
        public string AssertString { get; set; }

        [IRCategory("CBus Custom Options")]
        [IRDisplayName("Deassert String")]
        [IRDescription("Send this cbus message when mapped entity is deasserted. (Note: application code and route will be prepended to this message)")]
        [Column]
        public string DeassertString { get; set; }

        protected override void Preconstructor()
        {
            // Only defers to the base setup; this type adds no defaults of its own.
            base.Preconstructor();
        }
    }
}
