/*
 * Decodes a controller's general programming record from raw bytes and copies its fields onto that
 * controller's ControlModule entity. MapPlatformSettings reads the struct from the write record's
 * data, then fills the daylight savings, battery test, time report, radio, clock, PIN,
 * peer-to-peer, sky tunnel and clock authority settings. It then appends the module to the
 * caller's list. References to other entities are built through the shared converter field, so the
 * mapping depends on that helper.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using System.Collections.Generic;
using IXLAVO.Integriti.Common;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Every path through this method's own code returns Success. The list f is only appended
        /// to, so entries the caller already placed there are kept.
        /// </summary>
        private SyncResult MapPlatformSettings(ControllerWriteBase e, List<DBObject> f)
        {
              // The struct is read from offset 0 of e.Data, so the payload is expected to begin
              // with one settings record.
              GPRGP_T g = CommonCodebase.FromBytes<GPRGP_T>(e.Data, 0);
              // Properties not assigned below keep whatever value the found or created module
              // already held.
              ControlModule h = this.FindOrCreate<ControlModule>(e);

              h.DaylightSavingsDelta = g.m_daylight_savings.m_delta.Value;
              h.DaylightSavingsOffset = g.m_daylight_savings.m_offset.Value;
              // Months and Sundays go through the converter's enum mapping rather than being cast
              // directly.
              h.StartMonth = this.converter.GetEnumValue<MonthOfYear>(g.m_daylight_savings.m_start_month);
              h.EndMonth = this.converter.GetEnumValue<MonthOfYear>(g.m_daylight_savings.m_end_month);
              h.StartSunday = this.converter.GetEnumValue<SundayOfMonth>(g.m_daylight_savings.m_start_sunday);
              h.EndSunday = this.converter.GetEnumValue<SundayOfMonth>(g.m_daylight_savings.m_end_sunday);
              h.BatteryTestDayOfWeek = this.converter.GetEnumValue<BatTestDayOfWeek>(g.m_btest_dow);
              h.BatteryTestFrequency = g.m_btest_freq;
              h.BatteryTestFailureLimit = g.m_btest_failure_limit;
              h.BatteryTestHour = g.m_btest_hour;
              h.BatteryTestMinute = g.m_btest_minute;
              h.TimeAdjustment = g.m_time_adj;
              h.TimeReportHour = g.m_treport_report_hour;
              // Flag0 to Flag6 map Sunday to Saturday in order, and Flag7 marks holidays, giving
              // eight report-day switches from one flag set.
              h.Sunday = g.m_treport_dow.Flag0;
              h.Monday = g.m_treport_dow.Flag1;
              h.Tuesday = g.m_treport_dow.Flag2;
              h.Wednesday = g.m_treport_dow.Flag3;
              h.Thursday = g.m_treport_dow.Flag4;
              h.Friday = g.m_treport_dow.Flag5;
              h.Saturday = g.m_treport_dow.Flag6;
              h.Holiday = g.m_treport_dow.Flag7;

              //Radio Programming
              h.DefaultReaderModule = this.converter.CreateEntity<MODULE_T, LANModuleBase>(e.Controller, g.m_rdr_prog);
              // This uses the same MODULE_T source type as the reader module above, but the
              // reference is created as a RadioExpanderModule instead of a LANModuleBase.
              h.DefaultRFModule = this.converter.CreateEntity<MODULE_T, RadioExpanderModule>(e.Controller, g.m_rf_prog);
              // Eleven radio option flags, Flag0 to Flag10, are copied one to one onto
              // RadioOption0 to RadioOption10.
              h.RadioOption0 = g.m_grf.Flag0;
              h.RadioOption1 = g.m_grf.Flag1;
              h.RadioOption2 = g.m_grf.Flag2;
              h.RadioOption3 = g.m_grf.Flag3;
              h.RadioOption4 = g.m_grf.Flag4;
              h.RadioOption5 = g.m_grf.Flag5;
              h.RadioOption6 = g.m_grf.Flag6;
              h.RadioOption7 = g.m_grf.Flag7;
              h.RadioOption8 = g.m_grf.Flag8;
              h.RadioOption9 = g.m_grf.Flag9;
              h.RadioOption10 = g.m_grf.Flag10;
              h.RingCadence = g.m_ring_cadence;
              h.AcHoldOffSeconds = g.m_ac_holdoff_sec.Value;
              h.DefaultBatteryTestMinutes = g.m_default_btest_time_min.Value;
              h.WarnTime100ms = g.m_warn_time_100ms.Value;
              h.DualWaitSeconds = g.m_dual_wait_sec.Value;
              h.ThreeBadgeWaitSeconds = g.m_three_badge_wait_sec.Value;
              h.CardWaitSeconds = g.m_card_wait_sec.Value;
              // This reads the same m_time_adj field as TimeAdjustment, so both properties hold
              // the same value after mapping.
              h.ClockTimeAdjust = g.m_time_adj;
              // The review level is mapped by EnumMapper rather than by the converter used for the
              // other enumerations.
              h.ReviewLevel = EnumMapper.ConvertEnumStrict<ReviewBase.Levels>(g.m_current_rlevel);
              h.LanFailDelaySeconds = g.m_lan_fail_delay;

              // Only the first three clock option flags are copied.
              h.MainsPower60Hz = g.m_clk_optns.Flag0;
              h.NoMainsSync = g.m_clk_optns.Flag1;
              h.ClockIsFast = g.m_clk_optns.Flag2;

              // Global entities, such as this end-of-line setting and the DNS names below, are
              // created without e.Controller, unlike the module and input references.
              h.EOLConfiguration = this.converter.CreateGlobalEntity<EndOfLine>(g.m_default_eol);

              // The minimum PIN field is stored as FixedPinLength.
              h.FixedPinLength = g.m_min_pin;
              h.MaximumPinLength = g.m_max_pin;
              h.MaxWELLEVIOConnections = g.m_num_insight;

              // m_p2p_prog
              h.IPAddress = CommonCodebase.ToIPAddress(g.m_p2p_prog.m_ip_address).ToString();
              h.Port = g.m_p2p_prog.m_port_num;

              h.P2PEnabled = g.m_p2p_prog.m_flags.EnableP2P;
              h.P2PUseDhcp = g.m_p2p_prog.m_flags.UseDhcp;
              h.P2PRestart = g.m_p2p_prog.m_flags.P2PRestart;
              h.P2PSecureDhcp = g.m_p2p_prog.m_flags.SecureDhcp;

              // Sixteen bytes from offset 0 form one IPv6 address, which is the standard IPv6
              // length. The IPv4 address above is converted separately.
              h.P2PIpv6Address = CommonCodebase.ToIPv6String(g.m_p2p_prog.GetIpv6Address(0, 16));
              h.PeerToPeerTimeWindowSeconds = g.m_p2p_prog.m_time_delta;

              // m_sky_prog
              h.SkyIPAddress1 = CommonCodebase.ToIPAddress(g.m_sky_prog.m_tcp1.m_address).ToString();
              // Each of the four sky endpoints follows the same pattern. The address becomes text,
              // the port is copied, and the DNS record bytes are turned into a string and then
              // into a DNSName entity.
              h.SkyPort1 = g.m_sky_prog.m_tcp1.m_port;
              h.SkyDnsName1 = this.converter.CreateGlobalEntity<DNSName>(PlatformCommon.GetStringFromBytes(g.m_sky_prog.m_tcp1.m_dns_record));

              h.SkyIPAddress2 = CommonCodebase.ToIPAddress(g.m_sky_prog.m_tcp2.m_address).ToString();
              h.SkyPort2 = g.m_sky_prog.m_tcp2.m_port;
              h.SkyDnsName2 = this.converter.CreateGlobalEntity<DNSName>(PlatformCommon.GetStringFromBytes(g.m_sky_prog.m_tcp2.m_dns_record));

              h.SkyIPAddress3 = CommonCodebase.ToIPAddress(g.m_sky_prog.m_tcp3.m_address).ToString();
              h.SkyPort3 = g.m_sky_prog.m_tcp3.m_port;
              h.SkyDnsName3 = this.converter.CreateGlobalEntity<DNSName>(PlatformCommon.GetStringFromBytes(g.m_sky_prog.m_tcp3.m_dns_record));

              h.SkyIPAddress4 = CommonCodebase.ToIPAddress(g.m_sky_prog.m_tcp4.m_address).ToString();
              h.SkyPort4 = g.m_sky_prog.m_tcp4.m_port;
              h.SkyDnsName4 = this.converter.CreateGlobalEntity<DNSName>(PlatformCommon.GetStringFromBytes(g.m_sky_prog.m_tcp4.m_dns_record));

              h.SkyName = g.m_sky_prog.Name;

              // Flags 0 to 2 of the sky options are stored as disable switches.
              h.DisableSkyTunnel = g.m_sky_prog.m_flags.Flag0;
              h.DisableWebViaSky = g.m_sky_prog.m_flags.Flag1;
              h.DisableWELLEVIOViaSky = g.m_sky_prog.m_flags.Flag2;
              h.SkyTunnelOnlineInput = this.converter.CreateEntity<INPUT_T, Input>(e.Controller, g.m_sky_prog.m_sky_online_input);

              //clk_auth_ip_addr1
              h.ClockAuthIpAddress1 = CommonCodebase.ToIPv6String(g.GetClkAuthIpAddr1(0, 16));

              // Both clock authority addresses are read the same way as the peer-to-peer IPv6
              // address, taking sixteen bytes from offset 0.
              h.ClockAuthIpAddress2 = CommonCodebase.ToIPv6String(g.GetClkAuthIpAddr2(0, 16));

              // This is set only after every field is copied. It marks the module as holding
              // received general programming before the module is added to the list.
              h.GeneralProgrammingReceived = true;
              f.Add(h);

              return SyncResult.Success;
        }
    }
}
