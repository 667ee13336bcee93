/*
 * Builds and reads a delete-entities protocol message whose payload is a packed run of fixed-size
 * WELLEVIO_DELETE_FDATA_WRITE_T structs, one per entity key. The frame constructor decodes the
 * payload into Entities through a list-extraction helper, and ToPayload reverses this by
 * marshalling each key into the same struct and concatenating the results. Description and
 * ToString add per-entity text or a count to the base description.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class DeleteEntitiesCommand : ProtocolMessage
    {
        private List<EntityKey> m_entities;

        public DeleteEntitiesCommand(WELLEVIO_CHANNEL_TYPES_T c)
        {
            Channel = c;
            Entities = new List<EntityKey>();
        }

        internal DeleteEntitiesCommand(Frame r)
        {
            Entities = new List<EntityKey>();
            var valid = Parse(r);
        }

        public List<EntityKey> Entities
        {
            get { return m_entities; }
            set { m_entities = value; }
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.CO_FFIRMWARE_ENTITIES_DELETE_WRITE; }
        }

        private bool Parse(Frame r)
        {
            // Clearing first keeps a repeated parse from piling new keys onto old ones.
            Entities.Clear();

            CommonCodebase.ExtractVariableSizedList<WELLEVIO_DELETE_FDATA_WRITE_T>(r.Payload, 0,
             delegate(WELLEVIO_DELETE_FDATA_WRITE_T w)
    {
        // Each decoded struct contributes one EntityKey, so the list keeps the payload's order.
        Entities.Add(new EntityKey(w.m_entity));
    });

            var res = base.Validate();
            return res;
        }

        public override bool Validate()
        {
            return base.Validate();
        }

        public override byte[] ToPayload()
        {
            // Every entity takes exactly s bytes, so with three entities the payload is 3*s bytes
            // long and they sit at offsets 0, s and 2*s.
            int s = Marshal.SizeOf(typeof(WELLEVIO_DELETE_FDATA_WRITE_T));
            var all = new byte[s * Entities.Count];
            int offset = 0;
            foreach (var e in Entities)
            {
                var bytes = CommonCodebase.ToBytes(new WELLEVIO_DELETE_FDATA_WRITE_T() {m_entity = e.EntityData});
                Array.Copy(bytes, 0, all, offset, s);
                offset += s;
            }

            return all;
        }

        public override string Description
        {
            get
            {
                string str = base.Description;
                var itemNo = 0;
                foreach (var item in Entities)
                {
                    itemNo++;
                    // Entity lines are joined with no separator, numbered from 1.
                    str = str + string.Format("Entity {0} written: {1}", itemNo, item.ToString());
                }
                return str;
            }
        }

        public override string ToString()
        {
            return base.Description + string.Format("Found {0} written entities.", Entities.Count);
        }
    }
}
