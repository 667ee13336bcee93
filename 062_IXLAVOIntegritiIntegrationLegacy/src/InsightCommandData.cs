/*
 * Builds, once per process, a fixed table from GUID keys to lists of CommandData and exposes it
 * through CommandMap. The static constructor fills the table by calling private factory methods.
 * Each factory returns a fresh list, so keys that share a factory still get separate list and
 * CommandData instances. Every factory includes exactly one entry from CreateGoToPresetCommand
 * under a chosen id, and some add entries for other command types. Several keys map to an empty
 * list.
 */
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public static class InsightCommandData
    {
        /// <summary>
        /// Guid compares by value, so the letter case and braces in the key strings below do not
        /// affect lookups.
        /// </summary>
        private static Dictionary<Guid, List<CommandData>> commandMap = new Dictionary<Guid, List<CommandData>>();

        /// <summary>
        /// Runs once before the class is first used. Dictionary.Add throws on a key already
        /// present, so a repeated GUID here would make type initialization fail with
        /// TypeInitializationException and leave the class unusable.
        /// </summary>
        static InsightCommandData()
        {
            // A key with an empty list is still present, so a lookup finds it and yields no
            // commands, while an absent key makes the indexer throw KeyNotFoundException.
            commandMap.Add(new Guid("{9B5A8465-254A-430C-8BB1-C33CD999CF8C}"), new List<CommandData>());
            commandMap.Add(new Guid("{7AF05659-CAFB-4E0C-B44F-55AF5CD09119}"), LegacyGoToPresetCommands());
            commandMap.Add(new Guid("{389A3D8C-27EC-49C8-B865-336482A61B86}"), new List<CommandData>());
            commandMap.Add(new Guid("{962693E6-DEBC-4B93-9B67-551B81564958}"), MobotixCommands());
            commandMap.Add(new Guid("{34A04E4A-10E9-4599-BB2F-D30178AB3292}"), GoToPresetCommands());
            commandMap.Add(new Guid("{8E92535A-BCB7-40B5-8924-9E504D3F07B0}"), MilestoneCameraOutputCommands());
            commandMap.Add(new Guid("{D08D24AF-D0A6-47A0-9CA0-F30619D65AB2}"), GoToPresetCommands());
            commandMap.Add(new Guid("{4B9BE834-AD2D-443D-9A58-82F946C8F4FD}"), new List<CommandData>());
            commandMap.Add(new Guid("{5C85C589-7164-49D9-8402-2DF07FB6D366}"), new List<CommandData>());
            commandMap.Add(new Guid("{A5674F55-BFD9-43A7-BC0D-8493F465E0E0}"), GoToPresetCommands());
            commandMap.Add(new Guid("{D61E692A-82FD-4512-9D89-F1F6B4EE03A0}"), GoToPresetSecondaryCommands());
            commandMap.Add(new Guid("{F9463D2C-1F84-4CBC-88AD-785BBB1F7606}"), GoToPresetCommands());
            commandMap.Add(new Guid("{B4619ACD-8AD3-4FC2-869F-8CA8717AC903}"), GoToPresetCommands());
            commandMap.Add(new Guid("{4DEC198F-28BE-46BF-A40B-3B1EA47CFF23}"), DmNativeAlarmCommands());
            commandMap.Add(new Guid("{C37E19C6-4B6E-4FA2-A088-9AB793727CE8}"), VerintCustomEventCommands());
            commandMap.Add(new Guid("{F045B169-70B6-491C-A32B-3E2C1727C94C}"), MilestoneCommands());
            commandMap.Add(new Guid("{C1502A58-9DEA-4260-B666-4A8995CA1E9E}"), GenetecCommands());
            commandMap.Add(new Guid("{8133F7CE-1801-49D0-8EDB-302F4C692AD3}"), MarchVmsAlarmCommands());
            commandMap.Add(new Guid("{92AC1856-FAFB-409F-8E25-38257274A47D}"), GoToPresetAlternateCommands());
            commandMap.Add(new Guid("{934A9553-2AFD-448A-B24D-24CF8AC095D7}"), GoToPresetCommands());
            commandMap.Add(new Guid("{8985C141-3E25-4F1B-85FF-E4659C6971F5}"), GoToPresetCommands());
            commandMap.Add(new Guid("{007DE35F-1344-42BA-8579-773F99095EC7}"), GoToPresetCommands());
            commandMap.Add(new Guid("{067871B6-AFBE-4BBF-AA47-7A8CE58872DE}"), GoToPresetCommands());
            commandMap.Add(new Guid("{08950F28-E718-40B1-9646-9FF011B56D79}"), ExacqTriggerCommands());
            commandMap.Add(new Guid("{02E23D70-24C6-4612-9CE5-558C58007B0F}"), GoToPresetAlternateCommands());
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so any change a caller makes to it or to
        /// its lists is seen by every later caller.
        /// </summary>
        public static Dictionary<Guid, List<CommandData>> CommandMap
        {
            get
            {
                return InsightCommandData.commandMap;
            }
        }

        /// <summary>
        /// Entry 1002 is offered only when DeviceType is Server, while the shared 1001 entry
        /// applies to cameras. Several other two-entry factories follow the same split.
        /// </summary>
        private static List<CommandData> MarchVmsAlarmCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1001),
        new CommandData(1002L, "VEIT Zebra/ICRT (Generate GPIO Alarm)", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Server), typeof (MarchVMSAlarmCommand))
      };
        }

        private static List<CommandData> DmNativeAlarmCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1001),
        new CommandData(1002L, "Driver Message (Generate Native Driver Alarm)", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Server), typeof (DMNativeAlarmCommand))
      };
        }

        /// <summary>
        /// The camera entry takes id 1002 here, and no entry uses 1001. GoToPresetSecondaryCommands
        /// builds the same content.
        /// </summary>
        private static List<CommandData> GoToPresetAlternateCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1002)
      };
        }

        private static List<CommandData> ExacqTriggerCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1001),
        new CommandData(1002L, "Send Exacq Event Trigger", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Server), typeof (ExacqTriggerEventCommand))
      };
        }

        /// <summary>
        /// This is the only factory that adds two Server-only entries next to the camera one.
        /// </summary>
        private static List<CommandData> GenetecCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1001),
        new CommandData(1002L, "Genetec PTZ Command (Generate Alarm)", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Server), typeof (GenetecGenerateAlarmCommand)),
        new CommandData(1003L, "Genetec Custom Event (Generate Genetec Event Trigger)", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Server), typeof (GenetecCustomEventCommand))
      };
        }

        /// <summary>
        /// The list order is 1001, 1003, 1002, so code that walks the list sees ids out of order.
        /// Entry 1003 is camera-only and entry 1002 is server-only.
        /// </summary>
        private static List<CommandData> MilestoneCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1001),
        new CommandData(1003L, "Milestone Integration Plugin - Send Milestone Camera Output Command", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Camera), typeof (MilestoneCameraOutputCommand)),
        new CommandData(1002L, "Fire Custom Event", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Server), typeof (MilestoneCustomEventCommand))
      };
        }

        /// <summary>
        /// Entries 1001 and 1002 share the GoToPresetCommand type, but 1001 applies to Server
        /// devices and 1002 to Camera devices. The 1003 predicate ignores its argument and returns
        /// true for every device, even a null one.
        /// </summary>
        private static List<CommandData> MobotixCommands()
        {
            return new List<CommandData>()
      {
        new CommandData(1001L, "VideoInsight Mobotix Command", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Server), typeof (GoToPresetCommand)),
        CreateGoToPresetCommand(1002),
        new CommandData(1003L, "Mobotix IPRecv Command", new Predicate<DeviceInfo>(deviceInfo => true), typeof (MobotixIPRecvCommand))
      };
        }

        /// <summary>
        /// Both added entries share one command type and the camera-only predicate, so every entry
        /// in this list applies only when DeviceType is Camera.
        /// </summary>
        private static List<CommandData> MilestoneCameraOutputCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1001),
        new CommandData(1002L, "Genetec VMS Custom Event", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Camera), typeof (MilestoneCameraOutputCommand)),
        new CommandData(1003L, "Test GoToPreset", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Camera), typeof (MilestoneCameraOutputCommand))
      };
        }

        /// <summary>
        /// Nine keys use this list, and each gets it from its own call.
        /// </summary>
        private static List<CommandData> GoToPresetCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1001)
      };
        }

        private static List<CommandData> GoToPresetSecondaryCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1002)
      };
        }

        private static List<CommandData> VerintCustomEventCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1001),
        new CommandData(1002L, "Genetec Custom Event (Generate Genetec Event Trigger)", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Server), typeof (VerintCustomEventCommand))
      };
        }

        /// <summary>
        /// This is the only factory that gives the camera entry id 1 instead of 1001 or 1002.
        /// </summary>
        private static List<CommandData> LegacyGoToPresetCommands()
        {
            return new List<CommandData>()
      {
        CreateGoToPresetCommand(1)
      };
        }

        /// <summary>
        /// The int id widens implicitly to the long the constructor takes. Each call creates a new
        /// CommandData and a new lambda. The predicate returns true for Camera and false for
        /// Server, and a null DeviceInfo makes it throw NullReferenceException.
        /// </summary>
        private static CommandData CreateGoToPresetCommand(int id)
        {
            return new CommandData(id, "VideoInsight Verint Command", new Predicate<DeviceInfo>(deviceInfo => deviceInfo.DeviceType == DeviceType.Camera), typeof (GoToPresetCommand));
        }
    }
}
