/*
 * Packs four identifying bytes into one 32-bit Subkey, most significant first, and reads them back
 * through the byte properties; CombineKey pairs that Subkey with a controller ID to form a natural
 * key.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(EntityType.UnknownEntity)]
    [EntityDisplayName("Unknown Entity", "Unknown Entites")]
    [Table()]
    public class UnknownEntity : Entity
    {
        private Controller _controller;

        public UnknownEntity() { }

        /// <summary>
        /// Name embeds controller.ID, so controller must not be null.
        /// </summary>
        public UnknownEntity(Controller controller, byte structType, byte moduleType, byte moduleIndex, byte structIndex)
        {
            Subkey = CombineSubkey(structType, moduleType, moduleIndex, structIndex);
            Name = string.Format("Controller={0}, StructType={1}, ModuleType={2}, ModuleIndex={3}, StructIndex={4}", controller.ID, structType, moduleType, moduleIndex, structIndex);
        }

        protected override EntityType EntityType => EntityType.UnknownEntity;

        /// <summary>
        /// Site always reads as null and assignments are discarded.
        /// </summary>
        public override SiteKeyword Site { get => null; set { } }

        [IRDisplayName("Controller")]
        [ManyToOne(ColumnName = "Controller_ID")]
        public Controller Controller
        {
            get => _controller;
            set
            {
                _controller = value;
                // A null controller leaves Partition at its previous value.
                if (value != null)
                    Partition = value.ID;
            }
        }

        /// <summary>
        /// Each property shifts its byte to the bottom and masks it, so Subkey 0x01020304 gives 1,
        /// 2, 3 and 4.
        /// </summary>
        public byte StructType => (byte)((Subkey >> 24) & 0xFF);
        public byte ModuleType => (byte)((Subkey >> 16) & 0xFF);
        public byte ModuleIndex => (byte)((Subkey >> 8) & 0xFF);
        public byte StructIndex => (byte)(Subkey & 0xFF);

        public static long CombineKey(int ControllerID, byte structType, byte moduleType, byte moduleIndex, byte structIndex)
        {
            // ControllerID is cast to ushort, so only its low 16 bits reach the key.
            return NaturalKey.Create((ushort)ControllerID, (EntityType)((ushort)EntityType.UnknownEntity), (uint)CombineSubkey(structType, moduleType, moduleIndex, structIndex));
        }

        private static int CombineSubkey(byte structType, byte moduleType, byte moduleIndex, byte structIndex)
        {
            // A structType of 0x80 or more makes the result negative; the getters' masks and
            // CombineKey's uint cast still keep each byte.
            return ((structType << 24) | (moduleType << 16) | (moduleIndex << 8) | structIndex);
        }
    }
}
