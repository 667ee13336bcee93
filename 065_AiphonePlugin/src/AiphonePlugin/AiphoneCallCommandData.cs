/*
 * Declares the settings for two commands, both built on BaseCommand: one calls from an intercom to
 * one or more stations, and the other calls by a workstation's host name. The attributes group and
 * label each property for display under "Command Settings".
 */
using App.Holders;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace AiphonePlugin
{
    /// <summary>
    /// Settings for calling destination stations; CallPriority starts at Priority unless it is
    /// changed.
    /// </summary>
    public class AiphoneCallUpCommandData : BaseCommand
    {
        [IRCategory("Command Settings")]
        [DisplayName("Call Priority")]
        [IRDescription("The Priority of Call to create - Select from Normal, Priority or Urgent.")]
        public AiphoneCallPriority CallPriority { get; set; } = AiphoneCallPriority.Priority;

        /// <summary>
        /// Kept as one raw string; this class does no splitting or checking of the '.'-separated
        /// station numbers.
        /// </summary>
        [IRCategory("Command Settings")]
        [DisplayName("Destination Station Number")]
        [IRDescription("The Station (Phone) Number of the intercom station to call from the intercom at 'Intercom Address'.\r\n" +
                     "If left empty, the command will trigger a call to the Source Intercom's associated Master Station. To dial multiple Intercom Stations separate the Station Numbers with a '.'")]
        public string DestinationIntercomId { get; set; }
    }

    /// <summary>
    /// Settings for calling through a workstation; as in the call-up command, CallPriority defaults
    /// to Priority.
    /// </summary>
    public class AiphoneCallWorkstationCommandData : BaseCommand
    {
        [IRCategory("Command Settings")]
        [DisplayName("Call Priority")]
        [IRDescription("The Priority of Call to create - Select from Normal, Priority or Urgent.")]
        public AiphoneCallPriority CallPriority { get; set; } = AiphoneCallPriority.Priority;


        /// <summary>
        /// This class stores only the host name, never a station number.
        /// </summary>
        [IRCategory("Command Settings")]
        [DisplayName("Workstation Host Name")]
        [IRDescription("The Host Name of the workstation to use when dialling the selected Intercom Point.\r\n" +
                     "The mapping configured in the 'Workstation to Station Number Map' property of the Aiphone Intercom System Configuration will be used to determine the Station Number that is associated with the selected Workstation, and hence the Station Number that will be used for the call.\r\n" +
                     "If no Station Number is found in the 'Workstation to Station Number Map', no call will be made.")]
        public string Workstation { get; set; }
    }
}
