/*
 * Empty base type for command settings that are stored as XML. The XmlInclude list lets
 * XmlSerializer write and read each listed subclass wherever a BaseCommand is declared.
 */
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    /// <summary>
    /// A subclass missing from this list fails to serialize through a member typed as BaseCommand.
    /// </summary>
    [XmlInclude(typeof(ExacqTriggerEventCommand))]
    [XmlInclude(typeof(GenetecCustomEventCommand))]
    [XmlInclude(typeof(DMNativeAlarmCommand))]
    [XmlInclude(typeof(MobotixIPRecvCommand))]
    [XmlInclude(typeof(MarchVMSAlarmCommand))]
    [XmlInclude(typeof(MilestoneCustomEventCommand))]
    [XmlInclude(typeof(MilestoneCameraOutputCommand))]
    [XmlInclude(typeof(GenetecGenerateAlarmCommand))]
    [XmlInclude(typeof(VerintCustomEventCommand))]
    [XmlInclude(typeof(GoToPresetCommand))]
    public class BaseCommand
    {
    }
}
