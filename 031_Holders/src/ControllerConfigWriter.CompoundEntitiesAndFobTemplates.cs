/*
 * Converts between in-memory compound entity and fob template objects and the fixed-layout
 * controller records CENTITYP_T and FPLATEP_T. WriteCompoundEntity and WriteFobTemplate each read
 * the converter's current entity, fill a default record field by field, serialize it into a job
 * and queue it with converter.AddPendingItem. BuildFobTemplateRecords goes the other way: it
 * decodes an FPLATEP_T from a request and copies its fields onto a FobTemplate, which it then
 * passes on with the relations list. The fob template's four action slots use the same getters on
 * both sides, so slot order must stay in step between the two fob methods.
 */
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiEntity = IXLAVO.Integriti.DbObjects.Entity;
using IntegritiEntityType = IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Casts the converter's current entity to CompoundEntity, so any other entity type there
        /// throws InvalidCastException before a job is created or queued.
        /// </summary>
        private void WriteCompoundEntity()
        {
            var entity = (CompoundEntity)EntityReader.Invoke(converter);
            var job = CreateDefaultJob();

            // The record starts from the entity's defaults, and the name is cut to at most 32
            // units before it is stored.
            var statusData = CreateDefault<CENTITYP_T>((ControllerEntity)entity);
            Sentinel0643.Apply(ref statusData, GetTruncatedName(entity, 32u));

            // The eight referenced entities are each saved as a foreign entity under its own label
            // before any address is built. Each call's position matches the m_entity slot that its
            // address fills below.
            SaveForeignEntity(Sentinel0763.Invoke(entity), entity, ResourceStrings.GetString(7518));
            SaveForeignEntity(InstanceHolder0569.Invoke(entity), entity, ResourceStrings.GetString(7533));
            SaveForeignEntity(SelfHolder0772.Invoke(entity), entity, ResourceStrings.GetString(7548));
            SaveForeignEntity(InstanceHolder1365.Invoke(entity), entity, ResourceStrings.GetString(7563));
            SaveForeignEntity(Sentinel146.Invoke(entity), entity, ResourceStrings.GetString(7578));
            SaveForeignEntity(InstanceHolder1096.Invoke(entity), entity, ResourceStrings.GetString(7593));
            SaveForeignEntity(SingletonHolder933.Invoke(entity), entity, ResourceStrings.GetString(7608));
            SaveForeignEntity(SingletonHolder1015.Invoke(entity), entity, ResourceStrings.GetString(7623));

            // The same eight getters as the saves above are read again here, so entity n's address
            // type comes from the entity saved in the nth call. Changing the order in one block
            // but not the other would put addresses in the wrong slots.
            IntegritiEntityType entity1Type = EntityAddressing.CreateAddress(Sentinel0763.Invoke(entity)).EntityData;
            IntegritiEntityType entity2Type = EntityAddressing.CreateAddress(InstanceHolder0569.Invoke(entity)).EntityData;
            IntegritiEntityType entity3Type = EntityAddressing.CreateAddress(SelfHolder0772.Invoke(entity)).EntityData;
            IntegritiEntityType entity4Type = EntityAddressing.CreateAddress(InstanceHolder1365.Invoke(entity)).EntityData;
            IntegritiEntityType entity5Type = EntityAddressing.CreateAddress(Sentinel146.Invoke(entity)).EntityData;
            IntegritiEntityType entity6Type = EntityAddressing.CreateAddress(InstanceHolder1096.Invoke(entity)).EntityData;
            IntegritiEntityType entity7Type = EntityAddressing.CreateAddress(SingletonHolder933.Invoke(entity)).EntityData;
            IntegritiEntityType entity8Type = EntityAddressing.CreateAddress(SingletonHolder1015.Invoke(entity)).EntityData;

            // Each address type is updated in place by ref with a second value read from the
            // entity. This must happen before the values are copied into the record, or the copies
            // would miss the change.
            InstanceHolder142.Apply(ref entity1Type, InstanceHolder0213.Invoke(entity));
            InstanceHolder142.Apply(ref entity2Type, CompoundEntity2Reader.Invoke(entity));
            InstanceHolder142.Apply(ref entity3Type, DuneDepot.Invoke(entity));
            InstanceHolder142.Apply(ref entity4Type, StaticHolder0212.Invoke(entity));
            InstanceHolder142.Apply(ref entity5Type, Sentinel63.Invoke(entity));
            InstanceHolder142.Apply(ref entity6Type, PebbleRelay.Invoke(entity));
            InstanceHolder142.Apply(ref entity7Type, BirchRelay.Invoke(entity));
            InstanceHolder142.Apply(ref entity8Type, StaticSelfHolder003.Invoke(entity));

            // Slots 0 to 7 are fixed, so the record's m_entity field must take at least eight
            // entries.
            EntityTypeArrayWriter.Apply(ref statusData.m_entity, 0, entity1Type);
            EntityTypeArrayWriter.Apply(ref statusData.m_entity, 1, entity2Type);
            EntityTypeArrayWriter.Apply(ref statusData.m_entity, 2, entity3Type);
            EntityTypeArrayWriter.Apply(ref statusData.m_entity, 3, entity4Type);
            EntityTypeArrayWriter.Apply(ref statusData.m_entity, 4, entity5Type);
            EntityTypeArrayWriter.Apply(ref statusData.m_entity, 5, entity6Type);
            EntityTypeArrayWriter.Apply(ref statusData.m_entity, 6, entity7Type);
            EntityTypeArrayWriter.Apply(ref statusData.m_entity, 7, entity8Type);

            // Eight operator values are converted with EnumMapper.ConvertEnumStrict and placed in
            // m_operate at indexes 0 to 7, mirroring the eight entity slots.
            SharedSingletonHolder57.Apply(ref statusData.m_operate, 0, EnumMapper.ConvertEnumStrict<CENTITY_OPERATOR_T>(SingletonHolder108.Invoke(entity)));
            SharedSingletonHolder57.Apply(ref statusData.m_operate, 1, EnumMapper.ConvertEnumStrict<CENTITY_OPERATOR_T>(CompoundOperator2Reader.Invoke(entity)));
            SharedSingletonHolder57.Apply(ref statusData.m_operate, 2, EnumMapper.ConvertEnumStrict<CENTITY_OPERATOR_T>(CompoundOperator3Reader.Invoke(entity)));
            SharedSingletonHolder57.Apply(ref statusData.m_operate, 3, EnumMapper.ConvertEnumStrict<CENTITY_OPERATOR_T>(CompoundOperator4Reader.Invoke(entity)));
            SharedSingletonHolder57.Apply(ref statusData.m_operate, 4, EnumMapper.ConvertEnumStrict<CENTITY_OPERATOR_T>(StaticHolder022.Invoke(entity)));
            SharedSingletonHolder57.Apply(ref statusData.m_operate, 5, EnumMapper.ConvertEnumStrict<CENTITY_OPERATOR_T>(InstanceHolder0787.Invoke(entity)));
            SharedSingletonHolder57.Apply(ref statusData.m_operate, 6, EnumMapper.ConvertEnumStrict<CENTITY_OPERATOR_T>(SelfHolder14.Invoke(entity)));
            SharedSingletonHolder57.Apply(ref statusData.m_operate, 7, EnumMapper.ConvertEnumStrict<CENTITY_OPERATOR_T>(InstanceHolder09.Invoke(entity)));

            // The record is serialized only once every field is set. Any field written after this
            // line would not reach the job.
            InstanceHolder1355.Invoke(job, CommonCodebase.ToBytes<CENTITYP_T>(statusData));

            converter.AddPendingItem(job);
        }

        /// <summary>
        /// Reads the record from the request's bytes starting at offset 0, fills a FobTemplate from
        /// it and always returns Success. A failure in any step surfaces as an exception rather
        /// than as a different result.
        /// </summary>
        private SyncResult BuildFobTemplateRecords(ControllerWriteBase request, List<DBObject> relations)
        {
            var templateData = CommonCodebase.FromBytes<FPLATEP_T>(Sentinel0362.Invoke(request), 0);

            var outtemplate = FindOrCreate<FobTemplate>(request);

            // Action slots 0 to 3 are each read by ref from m_action and converted by ToAction.
            // ToAction also gets a value from the request, a label and the template's current
            // value for that slot. WriteFobTemplate uses the same four getters for the same slots.
            StaticHolder1272.Invoke(outtemplate, ToAction(Holder141.Apply(ref templateData.m_action, 0), InstanceHolder0772.Invoke(request), EmberJunction.Apply(ResourceStrings.GetString(7382)), SelfHolder0382.Invoke(outtemplate)));
            StaticSelfHolder106.Invoke(outtemplate, ToAction(Holder141.Apply(ref templateData.m_action, 1), InstanceHolder0772.Invoke(request), EmberJunction.Apply(ResourceStrings.GetString(7399)), StaticHolder082.Invoke(outtemplate)));
            StaticHolder0272.Invoke(outtemplate, ToAction(Holder141.Apply(ref templateData.m_action, 2), InstanceHolder0772.Invoke(request), EmberJunction.Apply(ResourceStrings.GetString(7416)), InstanceHolder0375.Invoke(outtemplate)));
            InstanceHolder06810.Invoke(outtemplate, ToAction(Holder141.Apply(ref templateData.m_action, 3), InstanceHolder0772.Invoke(request), EmberJunction.Apply(ResourceStrings.GetString(7433)), Marker095.Invoke(outtemplate)));

            // Both entity fields and both input fields are turned into objects through the
            // converter, each with the same request-derived value. Inputs go through the INPUT_T
            // to Input overload.
            InstanceHolder40.Invoke(outtemplate, converter.CreateEntity(InstanceHolder0772.Invoke(request), templateData.m_entity1));
            Sentinel70.Invoke(outtemplate, converter.CreateEntity(InstanceHolder0772.Invoke(request), templateData.m_entity2));
            SelfHolder1122.Invoke(outtemplate, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), templateData.m_input1));
            Sentinel29.Invoke(outtemplate, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), templateData.m_input2));

            // Three separate values are taken from the single m_flags field. WriteFobTemplate
            // packs three values back into that same field.
            StaticHolder084.Invoke(outtemplate, InstanceHolder512.Apply(ref templateData.m_flags));
            SingletonHolder0562.Invoke(outtemplate, InstanceHolder0609.Apply(ref templateData.m_flags));
            SingletonHolder733.Invoke(outtemplate, InstanceHolder1072.Apply(ref templateData.m_flags));

            // The name is taken from the whole record by ref and stored cut to at most 32 units.
            SetTruncatedName(outtemplate, InstanceHolder362.Apply(ref templateData), 32u);

            // Hands the filled template on together with the relations list that the caller passed
            // in.
            SingletonHolder993.Invoke(relations, outtemplate);
            return SyncResult.Success;
        }

        private void WriteFobTemplate()
        {
            // The cast throws if the converter's current entity is not a FobTemplate.
            var intTemplate = (FobTemplate)EntityReader.Invoke(converter);
            var job = CreateDefaultJob();

            var templateData = CreateDefault<FPLATEP_T>((ControllerEntity)intTemplate);

            // Each action slot is built from the template's Sentinel76 value together with that
            // slot's value. Slots 0 to 3 use the getters that BuildFobTemplateRecords reads back
            // into the same slots.
            ActionArrayWriter.Apply(ref templateData.m_action, 0, ToActionType(Sentinel76.Invoke(intTemplate), SelfHolder0382.Invoke(intTemplate)));
            ActionArrayWriter.Apply(ref templateData.m_action, 1, ToActionType(Sentinel76.Invoke(intTemplate), StaticHolder082.Invoke(intTemplate)));
            ActionArrayWriter.Apply(ref templateData.m_action, 2, ToActionType(Sentinel76.Invoke(intTemplate), InstanceHolder0375.Invoke(intTemplate)));
            ActionArrayWriter.Apply(ref templateData.m_action, 3, ToActionType(Sentinel76.Invoke(intTemplate), Marker095.Invoke(intTemplate)));

            // Entity fields are resolved to entity types through the converter, while input fields
            // go through the generic ConvertEntity to INPUT_T.
            templateData.m_entity1 = converter.GetEntityType(Marker066.Invoke(intTemplate));
            templateData.m_entity2 = converter.GetEntityType(FobEntity2Reader.Invoke(intTemplate));

            templateData.m_input1 = converter.ConvertEntity<INPUT_T, IntegritiEntity>(InstanceHolder1212.Invoke(intTemplate));
            templateData.m_input2 = converter.ConvertEntity<INPUT_T, IntegritiEntity>(Sentinel0152.Invoke(intTemplate));

            // All three flag writes update the same m_flags field by ref in turn, so each call
            // must keep the bits set by the earlier ones.
            BasaltPylon.Apply(ref templateData.m_flags, AmberEmblem.Invoke(intTemplate));
            SharedSingletonHolder25.Apply(ref templateData.m_flags, Sentinel0693.Invoke(intTemplate));
            SingletonHolder1262.Apply(ref templateData.m_flags, SelfHolder1342.Invoke(intTemplate));

            // The name is written last into the whole record, cut to at most 32 units, just before
            // serialization.
            Sentinel041.Apply(ref templateData, GetTruncatedName(intTemplate, 32u));

            InstanceHolder1355.Invoke(job, CommonCodebase.ToBytes<FPLATEP_T>(templateData));

            converter.AddPendingItem(job);
        }
    }
}
