/*
 * Defines the BMS kind of comms task programming as an ORM-mapped entity holding a protocol
 * choice, an RS-232 serial interface, TCP options and an online input. Preconstructor runs the
 * base setup first and then gives the two composed settings objects fresh instances.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [IXLAVO.ORM.Mapping.Table]
    [IXLAVO.ORM.Mapping.TypeId(CommsTask.CommsTaskType.Bms)]
    public partial class BmsCTProgramming : CommsTaskProgramming
    {
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum BmsProtocol
        {
            [IRDescription("(None)")]
            None = 0,
            [IRDescription("C-BUS")]
            Cbus = 1,
        }

        public BmsCTProgramming()
        {
        }

        public override CommsTask.CommsTaskType Type
        {
            get
            {
                // Always Bms, matching the TypeId attribute on the class.
                return CommsTask.CommsTaskType.Bms;
            }
        }

        protected override void Preconstructor()
        {
            // The base setup runs before the two settings objects are created.
            base.Preconstructor();
            // Both composed settings start as new objects rather than null.
            this.Rs232 = new Rs232();
            TcpOptions = new TCPOptions();
        }

        /// <summary>
        /// Not set in Preconstructor, so it starts at None, the enum's zero value.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column, BrowserDisplay, IRCategory("Settings"), Visibility(VisLevel.Default_WithAutoExpand), IRDisplayName("BMS Protocol")]
        public BmsProtocol Protocol { get; set; }

        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName = "SerialInterface_ID"), BrowserDisplay, IRCategory("Connectivity"), IRDisplayName("RS-232 Serial Interface"), IRDescription("Select the Port that the Modem is connected to.")]
        [Composition]
        public Rs232 Rs232 { get; set; }

        [IRDescription("Set up the TCP options for the Comms Task."), IXLAVO.ORM.Mapping.ManyToOne(ColumnName = "TCP_Options_ID"), BrowserDisplay, IRDisplayName("Tcp Options"), IRCategory("Settings")]
        [Composition]
        public TCPOptions TcpOptions { get; set; }

        /// <summary>
        /// Not composed and not created in Preconstructor, so it stays null until an existing Input
        /// is assigned.
        /// </summary>
        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName = "OnlineInput_ID"), BrowserDisplay, IRCategory("Settings"), IRDisplayName("Online Input")]
        public Input OnlineInput { get; set; }
    }
}
