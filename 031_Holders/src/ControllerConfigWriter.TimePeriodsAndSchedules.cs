/*
 * Converts time periods and schedules between controller records and database entities. The two
 * Load methods deserialize a request's payload into a record, find or create the matching entity,
 * copy fields across, add the entity to the caller's results list and report Success.
 * PushTimePeriodsToControllers goes the other way: it serializes the current time period once per
 * target controller and queues each payload as a pending write job. Day-flag bits are read with
 * the same eight readers in both Load methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.ORM;
using IXLAVO.Util;
using static IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase;
namespace Holders {
public sealed partial class ControllerConfigWriter {

/// <summary>
/// Holidays are synchronised before the day loop, so they are updated even when every day slot is
/// empty.
/// </summary>
private ControllerConfigWriter.SyncResult LoadTimePeriod(ControllerWriteBase request,List<DBObject> results) {
TPERIODP_T record=FromBytes<TPERIODP_T>(Sentinel0362.Invoke(request),0);
TimePeriod period=this.FindOrCreate<TimePeriod>(request);
SetTruncatedName(period,SingletonHolder45.Call(ref record),32U);
StaticHolder0573.Invoke(period,SingletonHolder0312.Call(ref record.m_sfg));
StaticSelfHolder128.Invoke(period,Holder138.Call(ref record.m_sfg));
this.SyncEntityList<Holiday>(InstanceHolder0027.Invoke(period),ref record.m_holidays);
// i indexes the entity's element list and j indexes the record's day slots, so empty slots can be
// packed out. For example, with 2 existing elements and slots [set, empty, empty, set], slots 0
// and 1 overwrite elements 0 and 1, slot 2 is skipped, and slot 3 becomes a newly appended element
// 2.
Int32 i=0;
Int32 j=0;
while(j<InstanceHolder0674.Call(ref record.m_days)) {
DAY_FLAGS_T flags=Sentinel0663.Call(ref record.m_days,j);
// A slot counts as empty only when all eight flags are false and both its start and stop times are
// zero.
bool empty=!DayFlagReader.Call(ref flags)
&&!SchedulerTicket.Call(ref flags)
&&!Marker001.Call(ref flags)
&&!Sentinel0453.Call(ref flags)
&&!InstanceHolder0362.Call(ref flags)
&&!InstanceHolder1246.Call(ref flags)
&&!InstanceHolder1234.Call(ref flags)
&&!SelfHolder0582.Call(ref flags)
&&StaticHolder0752.Call(ref record.m_times,j).m_start==0
&&StaticHolder0752.Call(ref record.m_times,j).m_stop==0;
// Empty slots are still copied while i is below the current element count, which overwrites an
// existing element rather than skipping it.
if(!empty||i<CedarEmblem.Invoke(ValueHolder034.Invoke(period))) {
// The list grows by one element at most per copied slot, so index i is valid before the setters
// run.
if(CedarEmblem.Invoke(ValueHolder034.Invoke(period))<i+1) {
ElementListAppender.Invoke(ValueHolder034.Invoke(period),InstanceHolder1009.Call());
}
flags=Sentinel0663.Call(ref record.m_days,j);
TimePeriodElement element0=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
SingletonHolder0710.Invoke(element0,DayFlagReader.Call(ref flags));
TimePeriodElement element1=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
SelfHolder023.Invoke(element1,SchedulerTicket.Call(ref flags));
TimePeriodElement element2=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
SelfHolder0022.Invoke(element2,Marker001.Call(ref flags));
TimePeriodElement element3=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
InstanceHolder1109.Invoke(element3,Sentinel0453.Call(ref flags));
TimePeriodElement element4=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
InstanceHolder77.Invoke(element4,InstanceHolder0362.Call(ref flags));
TimePeriodElement element5=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
Marker104.Invoke(element5,InstanceHolder1246.Call(ref flags));
TimePeriodElement element6=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
ElementFlagWriter.Invoke(element6,InstanceHolder1234.Call(ref flags));
TimePeriodElement element7=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
JuniperRelay.Invoke(element7,SelfHolder0582.Call(ref flags));
TimePeriodElement element8=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
// Start and stop values are passed through SelfHolder121 before being stored on the element.
InstanceHolder262.Invoke(element8,SelfHolder121.Call(StaticHolder0752.Call(ref record.m_times,j).m_start));
TimePeriodElement element9=StaticSelfHolder054.Invoke(ValueHolder034.Invoke(period),i);
SingletonHolder1233.Invoke(element9,SelfHolder121.Call(StaticHolder0752.Call(ref record.m_times,j).m_stop));
i++;
}
j++;
}
SingletonHolder993.Invoke(results,period);
return ControllerConfigWriter.SyncResult.Success;
}

private void PushTimePeriodsToControllers() {
// The entity is read once, so every controller receives a payload built from the same time period.
TimePeriod e=(TimePeriod)(object)EntityReader.Invoke(converter);
IEnumerator<Controller> controllers=InstanceHolder0672.Invoke(converter.ControllersToWriteTo);
try {
while(InstanceHolder038.Invoke(controllers)) {
Controller f=Sentinel0523.Invoke(controllers);
// Each controller gets its own job and freshly defaulted record, so no state carries over between
// controllers.
ControllerWriteRequest job=CreateJob(f);
TPERIODP_T period=this.CreateDefault<TPERIODP_T>((byte[])null);
Sentinel80.Call(ref period,GetTruncatedName(e,32U));
DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 days = default(DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16);
TIMES_T_dbstruc__COMPLEXARRAY_16 times = default(TIMES_T_dbstruc__COMPLEXARRAY_16);
List<TimePeriodElement> elements=SingletonHolder12.Invoke(e);
// The loop bound comes from the element count and the record's day capacity, and slots past it
// keep their default values.
for(Int32 i=0;i<EmberRelay.Call(CedarEmblem.Invoke(elements),InstanceHolder0674.Call(ref period.m_days));i++) {
DAY_FLAGS_T flags=default(DAY_FLAGS_T);
StaticSelfHolder098.Call(ref flags,ValueHolder134.Invoke(StaticSelfHolder054.Invoke(elements,i)));
StaticSelfHolder144.Call(ref flags,InstanceHolder0452.Invoke(StaticSelfHolder054.Invoke(elements,i)));
InstanceHolder94.Call(ref flags,InstanceHolder012.Invoke(StaticSelfHolder054.Invoke(elements,i)));
Sentinel0253.Call(ref flags,InstanceHolder0624.Invoke(StaticSelfHolder054.Invoke(elements,i)));
DayFlagWriter.Call(ref flags,SingletonHolder0823.Invoke(StaticSelfHolder054.Invoke(elements,i)));
StaticHolder015.Call(ref flags,SelfHolder124.Invoke(StaticSelfHolder054.Invoke(elements,i)));
StaticHolder030.Call(ref flags,InstanceHolder0665.Invoke(StaticSelfHolder054.Invoke(elements,i)));
DayFlagWriter2.Call(ref flags,SingletonHolder079.Invoke(StaticSelfHolder054.Invoke(elements,i)));

Holder088.Call(ref days,i,flags);TIMES_T d=default(TIMES_T);
TimeSpan span=SelfHolder0262.Invoke(StaticSelfHolder054.Invoke(elements,i));
// Each TimeSpan is converted and then narrowed to the ushort time field through ClampToUShort,
// with the field's current default passed as the second argument.
d.m_start=converter.ClampToUShort((Int64)SingletonHolder122.Call(Holder126.Call(ref span)),d.m_start);
span=StaticHolder0643.Invoke(StaticSelfHolder054.Invoke(elements,i));
d.m_stop=converter.ClampToUShort((Int64)SingletonHolder122.Call(Holder126.Call(ref span)),d.m_stop);
TimesArrayWriter.Call(ref times,i,d);}
Sentinel051.Call(ref period.m_sfg,StaticHolder0042.Invoke(e));
SfgWriter.Call(ref period.m_sfg,InstanceHolder116.Invoke(e));
// The days and times arrays are built as locals and assigned to the record only once the loop has
// filled them.
period.m_days=days;
period.m_times=times;
// Holidays are written as a mask built from the entity list, the reverse of the list sync done by
// LoadTimePeriod.
period.m_holidays=BuildEntityMask(InstanceHolder0027.Invoke(e));
// The finally block disposes the controller enumerator even if building or queuing a job throws.
InstanceHolder1355.Invoke(job,ToBytes<TPERIODP_T>(period));converter.AddPendingItem(job);}}finally {if(controllers!=null) {GarnetPylon.Invoke(controllers);}}}

private ControllerConfigWriter.SyncResult LoadSchedule(ControllerWriteBase request,List<DBObject> results) {
SCHEDULEP_T record=FromBytes<SCHEDULEP_T>(Sentinel0362.Invoke(request),0);
Schedule schedule=this.FindOrCreate<Schedule>(request);
SetTruncatedName(schedule,InstanceHolder0963.Call(ref record),32U);
// The raw repeat frequency is mapped through the converter into Schedule.ScheduleRecurrence rather
// than cast directly.
StaticHolder0713.Invoke(schedule,converter.GetEnumValue<Schedule.ScheduleRecurrence>(record.m_repeat_freq));
InstanceHolder0225.Invoke(schedule,ToDateTime(record.m_start));
InstanceHolder0016.Invoke(schedule,ToDateTime(record.m_stop));
Marker106.Invoke(schedule,SingletonHolder0992.Call(ref record.m_flags));
// The eight day-of-week bits use the same reader order as the time-period day slots, each copied
// to a separate schedule setter.
StaticSelfHolder130.Invoke(schedule,DayFlagReader.Call(ref record.m_dow));
StaticHolder0892.Invoke(schedule,SchedulerTicket.Call(ref record.m_dow));
ScheduleDayWriter.Invoke(schedule,Marker001.Call(ref record.m_dow));
Marker125.Invoke(schedule,Sentinel0453.Call(ref record.m_dow));
StaticHolder135.Invoke(schedule,InstanceHolder0362.Call(ref record.m_dow));
Sentinel0823.Invoke(schedule,InstanceHolder1246.Call(ref record.m_dow));
SingletonHolder1446.Invoke(schedule,InstanceHolder1234.Call(ref record.m_dow));
InstanceHolder11210.Invoke(schedule,SelfHolder0582.Call(ref record.m_dow));
SingletonHolder993.Invoke(results,schedule);
return ControllerConfigWriter.SyncResult.Success;}
}}
