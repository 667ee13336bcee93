/*
 * Converts an automation program between the controller definition type CT_AUTOP_T and the
 * database entity AutomationCTProgramming, in both directions. WriteAutomationProgram copies each
 * struct field into the entity through paired setter calls of the form X.Access(entity, value),
 * and ReadAutomationProgram rebuilds a CT_AUTOP_T from the entity's getters. Enum fields in both
 * directions go through converter.GetEnumValue, which maps one enum type onto the other. Both
 * methods rely on the class's converter field to turn entity references into numbered records and
 * back.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Util;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// The source struct e is taken by ref because several converters below take its fields, or
        /// the whole struct, by ref.
        /// </summary>
        private void WriteAutomationProgram(ref IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_AUTOP_T e, IXLAVO.Integriti.DbObjects.AutomationCTProgramming f, ControllerWriteBase g)
        {
            // RS232 settings are merged into the value the entity already holds, read through the
            // same accessor, rather than built from scratch.
            Sentinel1203.Access(f, ApplyRs232Settings(e.m_rs232, InstanceHolder1375.Access(f)));
            // The filter conversion gets both the current entity filter and the write context g.
            FilterWriter.Access(f, ConvertReviewFilter(e.m_filter, g, StaticHolder0583.Access(f)));
            // The online input is looked up in a collection taken from g by the record number
            // stored in e.
            ProtectedSingleton033.Access(f, converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(InstanceHolder0772.Access(g), e.m_online_input));
            // Header and body formats are boxed as System.Enum so that GetEnumValue can translate
            // them into the database enums.
            InstanceHolder067.Access(f, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.ReviewTextHeaderFormat>((System.Enum)e.m_header));
            Sentinel1314.Access(f, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.ReviewTextBodyFormat>((System.Enum)e.m_body));
            // Poll and repeat time share one converter, while pacing time uses a different one.
            InstanceHolder0527.Access(f, Sentinel0542.Convert(ref e.m_poll_time));
            StaticHolder0723.Access(f, SingletonHolder0253.Convert(ref e.m_pacing_time));
            Sentinel0943.Access(f, Sentinel0542.Convert(ref e.m_repeat_time));
            // The TCP address passes through three conversions in a row before it is stored.
            DuneRidge.Access(f, StringBuilderReader.Access(InstanceHolder13411.Convert(Singleton022.Convert(e.m_tcp.m_address))));
            TundraLedger.Access(f, e.m_tcp.m_port);
            // The DNS record is resolved as a global entity rather than one scoped to g.
            Sentinel19.Access(f, converter.CreateGlobalEntity<IXLAVO.Integriti.DbObjects.DNSName>(InstanceHolder0433.Convert(e.m_tcp.m_dns_record)));
            TcpModeWriter.Access(f, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.TcpMode>((System.Enum)e.m_tcp.m_mode));
            TcpRetriesWriter.Access(f, e.m_tcp.m_retries);
            InstanceHolder84.Access(f, Sentinel0542.Convert(ref e.m_tcp.m_connect_timeout));
            SingletonHolder1134.Access(f, Sentinel0542.Convert(ref e.m_tcp.m_timeout));
            // The single m_flags field is read seven times, and each converter feeds a separate
            // entity property.
            Sentinel87.Access(f, InstanceHolder0639.Convert(ref e.m_flags));
            InstanceHolder014.Access(f, InstanceHolder1214.Convert(ref e.m_flags));
            FjordLantern.Access(f, InstanceHolder0749.Convert(ref e.m_flags));
            FlagOptionWriter.Access(f, SingletonHolder1434.Convert(ref e.m_flags));
            AudioTicket.Access(f, InstanceHolder11411.Convert(ref e.m_flags));
            Holder039.Access(f, SingletonHolder22.Convert(ref e.m_flags));
            InstanceHolder1272.Access(f, SingletonHolder0612.Convert(ref e.m_flags));
            // m_rof is split the same way into three entity properties.
            SelfHolder018.Access(f, InstanceHolder1205.Convert(ref e.m_rof));
            SingletonHolder014.Access(f, FernToken.Convert(ref e.m_rof));
            Sentinel108.Access(f, StaticHolder1332.Convert(ref e.m_rof));
            // The last setter receives the whole struct rather than a single field.
            KeyProbe.Access(f, SingletonHolder1065.Convert(ref e));
        }

        /// <summary>
        /// Reverses WriteAutomationProgram, though several entity properties are read through
        /// accessors other than the ones the write path uses.
        /// </summary>
        private IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_AUTOP_T ReadAutomationProgram(IXLAVO.Integriti.DbObjects.AutomationCTProgramming e, ref IXLAVO.Integriti.IntegritiPlatformDefinitions.CTASKP_T f)
        {
            {
                // Starts from the automation program already held in f.m_prog, so any field not
                // set below keeps that value; the result is returned, not stored back into f here.
                IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_AUTOP_T g = f.m_prog.m_auto_prog;
                g.m_rs232 = ToRs232Parameters(InstanceHolder1375.Access(e));
                g.m_filter = ConvertReviewFilter(StaticHolder0583.Access(e));
                g.m_online_input = converter.ConvertEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(SelfHolder0882.Access(e));
                g.m_header = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.RV_OPTIONS_HEADER_FORMAT_T>((System.Enum)Marker007.Access(e));
                g.m_body = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.RV_OPTIONS_BODY_FORMAT_T>((System.Enum)SingletonHolder1206.Access(e));
                // Time fields are filled in place through ref, using the read-side counterparts of
                // the write converters.
                SingletonHolder1352.Convert(ref g.m_poll_time, FjordFlint.Access(e));
                Marker081.Convert(ref g.m_pacing_time, Holder058.Access(e));
                SingletonHolder1352.Convert(ref g.m_repeat_time, Marker141.Access(e));
                g.m_tcp.m_address = GetCrc(InstanceHolder1335.Access(e));
                // The DNS entity's global number is narrowed to a byte before it is converted to a
                // record.
                g.m_tcp.m_dns_record = StaticHolder130.Convert((byte)converter.GetGlobalEntityNumber(InstanceHolder1079.Access(e)));
                g.m_tcp.m_port = InstanceHolder0406.Access(e);
                g.m_tcp.m_mode = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.TCP_MODE_T>((System.Enum)SingletonHolder1373.Access(e));
                g.m_tcp.m_retries = Marker094.Access(e);
                SingletonHolder1352.Convert(ref g.m_tcp.m_connect_timeout, StaticHolder1063.Access(e));
                SingletonHolder1352.Convert(ref g.m_tcp.m_timeout, InstanceHolder0962.Access(e));
                // Each of the seven flag converters writes its own part into the shared g.m_flags.
                StaticSelfHolder041.Convert(ref g.m_flags, StaticHolder1172.Access(e));
                InstanceHolder0689.Convert(ref g.m_flags, InstanceHolder0582.Access(e));
                InstanceHolder0887.Convert(ref g.m_flags, SingletonHolder082.Access(e));
                FlagOptionReader.Convert(ref g.m_flags, Sentinel1444.Access(e));
                StaticHolder134.Convert(ref g.m_flags, InstanceHolder1119.Access(e));
                InstanceHolder0666.Convert(ref g.m_flags, StaticSelfHolder042.Access(e));
                InstanceHolder0848.Convert(ref g.m_flags, Marker140.Access(e));
                InstanceHolder076.Convert(ref g.m_rof, Sentinel133.Access(e));
                Sentinel1124.Convert(ref g.m_rof, ValueHolder080.Access(e));
                ValueHolder092.Convert(ref g.m_rof, InstanceHolder0275.Access(e));
                // Runs after all the field-level steps and can update any part of g before it is
                // returned.
                SingletonHolder1396.Convert(ref g, SingletonHolder1183.Access(e));
                return g;
            }
        }
    }
}
