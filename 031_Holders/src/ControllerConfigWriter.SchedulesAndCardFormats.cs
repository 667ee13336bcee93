/*
 * Converts between stored entities (schedules, card formats, card templates and holidays) and the
 * fixed-layout structs that controllers exchange as bytes. Each Push method reads one entity
 * through EntityReader, builds a fresh struct from defaults, serializes it with
 * CommonCodebase.ToBytes and queues a separate write job for every controller in
 * converter.ControllersToWriteTo. Each Read method works in the other direction: it decodes the
 * request's bytes from offset 0, resolves the entity, copies the fields back, adds the entity to
 * the results list and returns Success. Names use a limit of 32 in both directions, and
 * card-format references are carried as global entity numbers.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        // Build the schedule record for each controller and queue it.
        private void PushSchedules()
        {
            // The entity is read once, before the loop, so every controller receives a record
            // built from the same entity.
            var dbObject = (Schedule)EntityReader.Invoke(converter);
            foreach (Controller controller in converter.ControllersToWriteTo)
            {
                // Each controller gets its own job, because each job is queued separately.
                ControllerWriteRequest job = CreateJob(controller);

                // Starting from CreateDefault with no bytes means any field not assigned below
                // keeps its default value.
                SCHEDULEP_T driverBase = CreateDefault<SCHEDULEP_T>((byte[])null);
                TundraAnchor.Apply(ref driverBase, GetTruncatedName(dbObject, 32u));
                // The entity's value goes through converter.GetEnumValue to become the driver's
                // repeat-frequency enum.
                driverBase.m_repeat_freq = converter.GetEnumValue<DIARY_REPEAT_FREQ_T>(StaticHolder1322.Invoke(dbObject));
                driverBase.m_start = ToScheduleTime(InstanceHolder0885.Invoke(dbObject));
                driverBase.m_stop = ToScheduleTime(StaticSelfHolder025.Invoke(dbObject));

                // The flags are built in a local that starts at its default, so only what the
                // setter writes differs from zero; the whole value is then stored in the struct.
                var scheduleFlags = default(SCHED_FLAGS_T);
                ScheduleFlagsSetter.Apply(ref scheduleFlags, ProtectedSingleton134.Invoke(dbObject));
                driverBase.m_flags = scheduleFlags;

                // Each of the following calls pairs one entity reader with one day-flag setter on
                // the same local. Adding or removing a day means changing both halves of a pair.
                var dayFlags = default(DAY_FLAGS_T);
                StaticSelfHolder098.Apply(ref dayFlags, InstanceHolder029.Invoke(dbObject));
                StaticSelfHolder144.Apply(ref dayFlags, Holder075.Invoke(dbObject));
                InstanceHolder94.Apply(ref dayFlags, StaticHolder0983.Invoke(dbObject));
                Sentinel0253.Apply(ref dayFlags, ValueHolder105.Invoke(dbObject));
                DayFlagSetter5.Apply(ref dayFlags, SingletonHolder1195.Invoke(dbObject));
                StaticHolder015.Apply(ref dayFlags, Marker039.Invoke(dbObject));
                StaticHolder030.Apply(ref dayFlags, SingletonHolder1276.Invoke(dbObject));
                DayFlagSetter8.Apply(ref dayFlags, DayFlagReader8.Invoke(dbObject));
                driverBase.m_dow = dayFlags;

                // Serialization happens only after every field is set. Because the struct is a
                // value type, any change made to driverBase after this line would not reach the
                // queued bytes.
                InstanceHolder1355.Invoke(job, CommonCodebase.ToBytes<SCHEDULEP_T>(driverBase));
                converter.AddPendingItem(job);
            }
        }

        // Read a card format record from controller data.
        private SyncResult ReadCardFormat(ControllerWriteBase request, List<DBObject> results)
        {
            // Decoding starts at offset 0, so the request payload must hold a whole CARD_FORMATP_T
            // from its first byte.
            CARD_FORMATP_T driverBase = CommonCodebase.FromBytes<CARD_FORMATP_T>(Sentinel0362.Invoke(request), 0);
            // The entity is resolved from the request itself, and the name is then written with
            // the same 32 limit the push side uses.
            CardFormat dbObject = FindOrCreate<CardFormat>(request);
            SetTruncatedName(dbObject, InstanceHolder1215.Apply(ref driverBase), 32u);

            InstanceHolder0663.Invoke(dbObject, StaticSelfHolder038.Apply(ref driverBase.m_flags));
            // Each of these enum fields is converted back to the model's enum type through the
            // converter. This mirrors the conversions in PushCardFormats.
            InstanceHolder0676.Invoke(dbObject, converter.GetEnumValue<WiegandType>(driverBase.m_wieg_format));
            SingletonHolder1144.Invoke(dbObject, converter.GetEnumValue<CardTypes>(driverBase.m_card_type));
            SingletonHolder532.Invoke(dbObject, converter.GetEnumValue<CardFormatAlgorithms>(driverBase.m_site_param.m_algorithm));
            // The site-parameter fields are copied one to one as plain numbers, with no
            // conversion. They are the total bit count plus an offset and bit count for each of
            // the site, user and issue parts.
            Sentinel1242.Invoke(dbObject, driverBase.m_site_param.m_total_bits);
            SiteOffsetSetter.Invoke(dbObject, driverBase.m_site_param.m_site_offset);
            InstanceHolder0023.Invoke(dbObject, driverBase.m_site_param.m_num_site_bits);
            SingletonHolder233.Invoke(dbObject, driverBase.m_site_param.m_user_offset);
            StaticHolder1402.Invoke(dbObject, driverBase.m_site_param.m_num_user_bits);
            KernelSlot.Invoke(dbObject, driverBase.m_site_param.m_issue_offset);
            Sentinel39.Invoke(dbObject, driverBase.m_site_param.m_num_issue_bits);

            // Each line reads one part of m_enabled_formats through its own accessor and stores
            // the result in one entity property.
            SingletonHolder0953.Invoke(dbObject, SingletonHolder0683.Apply(ref driverBase.m_enabled_formats));
            AlderToken.Invoke(dbObject, InstanceHolder0119.Apply(ref driverBase.m_enabled_formats));
            InstanceHolder124.Invoke(dbObject, Singleton002.Apply(ref driverBase.m_enabled_formats));
            EnabledFormatSetter4.Invoke(dbObject, InstanceHolder057.Apply(ref driverBase.m_enabled_formats));
            InstanceHolder139.Invoke(dbObject, Sentinel62.Apply(ref driverBase.m_enabled_formats));
            SingletonHolder1223.Invoke(dbObject, EnabledFormatReader6.Apply(ref driverBase.m_enabled_formats));
            ProtectedSingleton029.Invoke(dbObject, SingletonHolder0553.Apply(ref driverBase.m_enabled_formats));
            InstanceHolder052.Invoke(dbObject, Sentinel0813.Apply(ref driverBase.m_enabled_formats));
            Holder133.Invoke(dbObject, Sentinel64.Apply(ref driverBase.m_enabled_formats));
            Marker123.Invoke(dbObject, StaticHolder072.Apply(ref driverBase.m_enabled_formats));
            SelfHolder038.Invoke(dbObject, SingletonHolder0232.Apply(ref driverBase.m_enabled_formats));
            SingletonHolder125.Invoke(dbObject, InstanceHolder10210.Apply(ref driverBase.m_enabled_formats));
            FjordAnchor.Invoke(dbObject, Holder099.Apply(ref driverBase.m_enabled_formats));
            InstanceHolder0716.Invoke(dbObject, SelfHolder056.Apply(ref driverBase.m_enabled_formats));

            // The stored next-format number is turned back into a CardFormat reference by
            // CreateGlobalEntity.
            NextFormatSetter.Invoke(dbObject, converter.CreateGlobalEntity<CardFormat>((uint)driverBase.m_next_format_item));
            // The extracted bytes are rendered as hex text using the default HexFormat. The 11
            // matches the length that PushCardFormats resizes its format bytes to.
            SelfHolder0042.Invoke(dbObject, InstanceHolder0654.Apply(SingletonHolder722.Apply(ref driverBase, 0, 11), default(HexConverter.HexFormat)));

            // The entity is only added to the caller's list here, after all of its fields have
            // been filled.
            SingletonHolder993.Invoke(results, dbObject);
            return SyncResult.Success;
        }

        // Build the card format record for each controller and queue it.
        private void PushCardFormats()
        {
            // As with schedules, one entity read feeds every controller's record.
            var dbObject = (CardFormat)EntityReader.Invoke(converter);
            foreach (Controller controller in converter.ControllersToWriteTo)
            {
                ControllerWriteRequest job = CreateJob(controller);

                // A fresh default struct is created on each iteration, so no values carry over
                // from one controller's record to the next.
                CARD_FORMATP_T driverBase = CreateDefault<CARD_FORMATP_T>((byte[])null);
                InstanceHolder0194.Apply(ref driverBase, GetTruncatedName(dbObject, 32u));

                // The entity's flag value is written straight into the struct's m_flags by
                // reference.
                SelfHolder0852.Apply(ref driverBase.m_flags, StaticSelfHolder052.Invoke(dbObject));
                driverBase.m_wieg_format = converter.GetEnumValue<WIEG_TYPE_T>(InstanceHolder0662.Invoke(dbObject));
                driverBase.m_card_type = converter.GetEnumValue<CTYPE_TABLE_T>(Sentinel1034.Invoke(dbObject));
                driverBase.m_site_param.m_algorithm = converter.GetEnumValue<ALGORITHM_TABLE_T>(SingletonHolder0142.Invoke(dbObject));
                // These site-parameter assignments are the inverse of the copies in
                // ReadCardFormat.
                driverBase.m_site_param.m_total_bits = Marker054.Invoke(dbObject);
                driverBase.m_site_param.m_site_offset = Sentinel0902.Invoke(dbObject);
                driverBase.m_site_param.m_num_site_bits = Marker088.Invoke(dbObject);
                driverBase.m_site_param.m_user_offset = SingletonHolder643.Invoke(dbObject);
                driverBase.m_site_param.m_num_user_bits = UmberGate.Invoke(dbObject);
                driverBase.m_site_param.m_issue_offset = SelfHolder101.Invoke(dbObject);
                driverBase.m_site_param.m_num_issue_bits = SelfHolder1202.Invoke(dbObject);

                // Each line writes one entity value into m_enabled_formats by reference, and each
                // write lands in the same field.
                Holder019.Apply(ref driverBase.m_enabled_formats, InstanceHolder1148.Invoke(dbObject));
                InstanceHolder9.Apply(ref driverBase.m_enabled_formats, InstanceHolder0679.Invoke(dbObject));
                EnabledFormatWriter3.Apply(ref driverBase.m_enabled_formats, StaticHolder0312.Invoke(dbObject));
                InstanceHolder054.Apply(ref driverBase.m_enabled_formats, InstanceHolder0033.Invoke(dbObject));
                SelfHolder017.Apply(ref driverBase.m_enabled_formats, InstanceHolder0644.Invoke(dbObject));
                SingletonHolder0863.Apply(ref driverBase.m_enabled_formats, Marker024.Invoke(dbObject));
                InstanceHolder0212.Apply(ref driverBase.m_enabled_formats, Sentinel026.Invoke(dbObject));
                InstanceHolder0692.Apply(ref driverBase.m_enabled_formats, StaticHolder004.Invoke(dbObject));
                InstanceHolder0272.Apply(ref driverBase.m_enabled_formats, SelfHolder0462.Invoke(dbObject));
                Holder103.Apply(ref driverBase.m_enabled_formats, StaticSelfHolder089.Invoke(dbObject));
                StaticHolder0243.Apply(ref driverBase.m_enabled_formats, InstanceHolder95.Invoke(dbObject));
                Sentinel0392.Apply(ref driverBase.m_enabled_formats, InstanceHolder0048.Invoke(dbObject));
                SingletonHolder823.Apply(ref driverBase.m_enabled_formats, SingletonHolder1364.Invoke(dbObject));
                SelfHolder107.Apply(ref driverBase.m_enabled_formats, DuneLantern.Invoke(dbObject));
                SingletonHolder1125.Apply(ref driverBase.m_enabled_formats, SingletonHolder0462.Invoke(dbObject));

                // The global entity number is cast through byte, so only its low 8 bits survive.
                // For example, 260 would be stored as 4.
                driverBase.m_next_format_item = (CARDFORMAT_ITEM_NO_T)(byte)converter.GetGlobalEntityNumber(NextFormatGetter.Invoke(dbObject));

                // A null text becomes an empty string, so the conversion below always receives a
                // string.
                string formatText = SelfHolder20.Invoke(dbObject) ?? "";
                byte[] formatBytes = AccountKeyWriter.Apply(EmberKernel.Apply(formatText));
                // Array.Resize makes the buffer exactly 11 bytes. For example, 4 bytes become
                // those 4 followed by 7 zeros, while 15 bytes lose their last 4.
                Array.Resize<byte>(ref formatBytes, 11);
                InstanceHolder0099.Apply(ref driverBase, formatBytes);

                // The job carries the serialized struct and is then queued on the converter.
                // Nothing is written to the controller within this method.
                InstanceHolder1355.Invoke(job, CommonCodebase.ToBytes<CARD_FORMATP_T>(driverBase));
                converter.AddPendingItem(job);
            }
        }

        // Read a card template record from controller data.
        private SyncResult ReadCardTemplate(ControllerWriteBase request, List<DBObject> results)
        {
            // As with card formats, decoding starts at offset 0 of the request payload.
            CARD_TEMPLATEP_T driverBase = CommonCodebase.FromBytes<CARD_TEMPLATEP_T>(Sentinel0362.Invoke(request), 0);
            CardTemplate dbObject = FindOrCreate<CardTemplate>(request);
            SetTruncatedName(dbObject, SingletonHolder112.Apply(ref driverBase), 32u);
            // The stored format number is rebuilt into a CardFormat reference, the inverse of the
            // byte cast in PushCardTemplates.
            FormatSetter.Invoke(dbObject, converter.CreateGlobalEntity<CardFormat>((uint)driverBase.m_card_format));
            CedarDepot.Invoke(dbObject, driverBase.m_site_num);

            // The entity is added to the results only after its name, format and site number are
            // set.
            SingletonHolder993.Invoke(results, dbObject);
            return SyncResult.Success;
        }

        // Build the card template record for each controller and queue it.
        private void PushCardTemplates()
        {
            var dbObject = (CardTemplate)EntityReader.Invoke(converter);
            foreach (Controller controller in converter.ControllersToWriteTo)
            {
                ControllerWriteRequest job = CreateJob(controller);

                CARD_TEMPLATEP_T driverBase = CreateDefault<CARD_TEMPLATEP_T>((byte[])null);
                InstanceHolder0398.Apply(ref driverBase, GetTruncatedName(dbObject, 32u));
                // The struct's current default m_site_num is passed to ClampToUInt along with the
                // entity's site number.
                driverBase.m_site_num = converter.ClampToUInt(InstanceHolder0596.Invoke(dbObject), driverBase.m_site_num);
                // As in PushCardFormats, only the low 8 bits of the format's global number are
                // kept.
                driverBase.m_card_format = (CARDFORMAT_ITEM_NO_T)(byte)converter.GetGlobalEntityNumber(FormatAccessor.Invoke(dbObject));

                InstanceHolder1355.Invoke(job, CommonCodebase.ToBytes<CARD_TEMPLATEP_T>(driverBase));
                converter.AddPendingItem(job);
            }
        }

        // Read a holiday record from controller data.
        private SyncResult ReadHoliday(ControllerWriteBase request, List<DBObject> results)
        {
            // The payload is decoded from offset 0 into a HOLIDAYP_T.
            HOLIDAYP_T driverBase = CommonCodebase.FromBytes<HOLIDAYP_T>(Sentinel0362.Invoke(request), 0);
            Holiday dbObject = FindOrCreate<Holiday>(request);
            SetTruncatedName(dbObject, InstanceHolder0207.Apply(ref driverBase), 32u);
            // The start and stop values are converted with ToDateTime before being stored on the
            // entity.
            SelfHolder1243.Invoke(dbObject, ToDateTime(driverBase.m_start));
            InstanceHolder1147.Invoke(dbObject, ToDateTime(driverBase.m_stop));
            // Two separate values are read from the same m_flags field, each through its own
            // accessor.
            Sentinel1462.Invoke(dbObject, TokenStamp.Apply(ref driverBase.m_flags));
            SingletonHolder1110.Invoke(dbObject, InstanceHolder0643.Apply(ref driverBase.m_flags));

            SingletonHolder993.Invoke(results, dbObject);
            return SyncResult.Success;
        }
    }
}
