/*
 * Holds a list of entity keys carried in a list message and converts between that list and a flat
 * payload in which each entry takes a 4-byte slot. The frame constructor fills the list by walking
 * the received payload, and ToPayload writes the list back out in the same slot order. Description
 * prints each entry with its zero-based index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class ChannelEntityList : ProtocolMessage
    {
        private List<EntityKey> m_entities;

        public ChannelEntityList(WELLEVIO_CHANNEL_TYPES_T c)
        {
            this.Channel = c;
            this.Entities = new List<EntityKey>();
        }

        internal ChannelEntityList(Frame c)
        {
            // The list must exist before FromMessage runs, because parsing appends to it rather
            // than replacing it.
            this.Entities = new List<EntityKey>();
            this.FromMessage(c);
        }

        public List<EntityKey> Entities
        {
            get
            {
                return this.m_entities;
            }
            set
            {
                this.m_entities = value;
            }
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.WELLEVIO_CMD_RCLOUD_LIST; }
        }

        private bool FromMessage(Frame c)
        {
            int num = 0;
            // Reads one key per 4-byte step while at least 4 bytes remain from the offset. A
            // 10-byte payload yields keys at offsets 0 and 4 and skips its last 2 bytes, and an
            // empty payload yields no keys.
            while (num < c.Payload.Length - 3)
            {
                EntityKey entityKey = new EntityKey();
                entityKey.Deserialize(c.Payload, num);
                this.Entities.Add(entityKey);
                num = num + 1 * 4;
            }
            return this.Validate();
        }

        public override bool Validate()
        {
            return base.Validate();
        }

        public override byte[] ToPayload()
        {
            // Sized at 4 bytes per entry, so the payload length is always a multiple of 4 and an
            // empty list gives an empty array.
            byte[] array = new byte[4 * this.Entities.Count];
            int num = 0;
            using (List<EntityKey>.Enumerator enumerator = this.Entities.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Serialize(array, num);
                    num = num + 1 * 4;
                }
            }
            return array;
        }

        public override string ToString()
        {
            return string.Concat(base.ToString(), string.Format(Resources.WELLEVIO_RCloudList_ToString, this.Entities.Count));
        }

        public override string Description
        {
            get {
                string text2 = base.Description;
                int item = 0;
                using (List<EntityKey>.Enumerator enumerator = this.Entities.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        EntityKey current = enumerator.Current;
                        text2 = text2 + string.Format(Resources.WELLEVIO_RCloudList_Entity, item, current.TrackingString);
                        item++;
                    }
                    return text2;
                }
            }
        }
    }
}
