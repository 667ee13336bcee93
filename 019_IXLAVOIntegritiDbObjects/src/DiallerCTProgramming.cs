/*
 * Holds the programming of a dialler comms task and decides which of its properties an editor
 * should show. A static constructor sorts the class's properties by their category into a
 * name-to-format table. IsPropertyVisible uses that table so that format-specific properties
 * appear only when Format matches. It also shows the report-buffer settings only when buffering is
 * enabled and the mode needs them. The buffer timeout is stored as a tick count but edited as a
 * TimeSpan, and the two phone-number properties read and write through qualified pairs created in
 * Preconstructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class DiallerCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Maps a property name to the dialler format it belongs to; it is filled once, in the
        /// static constructor, and only read after that.
        /// </summary>
        static Dictionary<string, CommsTask.DiallerFormat> formatsByPropertyName;

        static DiallerCTProgramming()
        {
            formatsByPropertyName = new Dictionary<string, CommsTask.DiallerFormat>();
            // Only properties whose descriptor category is "IRFast", "SIA" or "Contact ID" enter
            // the table. Properties in any other category stay out, so IsPropertyVisible handles
            // them with its own switch or its default.
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(typeof(DiallerCTProgramming)))
            {
                switch (descriptor.Category)
                {
                    case "IRFast":
                        formatsByPropertyName.Add(descriptor.Name, CommsTask.DiallerFormat.IRFast);
                        break;
                    case "SIA":
                        formatsByPropertyName.Add(descriptor.Name, CommsTask.DiallerFormat.SIA);
                        break;
                    case "Contact ID":
                        formatsByPropertyName.Add(descriptor.Name, CommsTask.DiallerFormat.ContactID);
                        break;
                }
            }
        }

        /// <summary>
        /// Example: if Format is SIA, IRFastText returns false. ReportBufferTimeout returns true
        /// only when EnableReportBuffering is set and ReportBufferMode is SpecificTimeout. Any name
        /// not in the table and not listed in the switch returns true.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            CommsTask.DiallerFormat format;
            // The format check comes first and returns at once, so a property in a format category
            // never reaches the buffering switch below.
            if (formatsByPropertyName.TryGetValue(propertyName, out format))
                return format == this.Format;

            switch (propertyName)
            {
                case "ReportBufferMode":
                    return this.EnableReportBuffering;
                case "ReportBufferTimeout":
                    return this.EnableReportBuffering && this.ReportBufferMode == ReportBufferOption.SpecificTimeout;
            }
            return true;
        }

        /// <summary>
        /// The type is fixed at Dialler for every instance and has no setter.
        /// </summary>
        public override CommsTask.CommsTaskType Type
        {
            get { return CommsTask.CommsTaskType.Dialler; }
        }

        /// <summary>
        /// PhoneNumber1, PhoneNumber2 and the review filter rely on these objects. Both phone
        /// properties read and write through the pairs, so the pairs must exist before either
        /// property is used.
        /// </summary>
        protected override void Preconstructor()
        {
            // Base setup runs first, then this class's own objects are created.
            base.Preconstructor();
            this.QualifiedPhoneNumber1 = new TelephoneQPair();
            this.QualifiedPhoneNumber2 = new TelephoneQPair();
            this.ReviewFilter = new CTReviewFilter();
        }

        #region Reporting Settings

        // Reporting Format
        [ColumnAttribute]
        [IRDisplayNameAttribute("Format")]
        [IRCategoryAttribute("Reporting")]
        [IRDescriptionAttribute("Select Reporting Format for this Comms Task.")]
        public CommsTask.DiallerFormat Format { get; set; }
        // Account Code
        [ColumnAttribute]
        [IRDisplayNameAttribute("Client Code")]
        [IRCategoryAttribute("Reporting")]
        [IRDescriptionAttribute("Determines the account code sent when reporting events to the Central Station. " +
                                "\r\n" +
                                "This is the default Client Code for this Comms Task which will be used if there is no Client Code " +
                                "programmed in the Area in which the event to report has occurred.")]
        public string Client_Code { get; set; }
        /// <summary>
        /// Persisted as an unsigned integer in the "ClientCode" column, separate from the string
        /// Client_Code property.
        /// </summary>
        [ColumnAttribute(ColumnName = "ClientCode")]
        public uint ObsoleteClientCode { get; set; }
        // Telephone Number 1
        [IRDisplayNameAttribute("Telephone number 1")]
        [IRCategoryAttribute("Reporting")]
        [IRDescriptionAttribute("Use this Telephone Number setting for the primary number if the Telephone number does not need to be qualified in any way.")]
        [TypeFilter(typeof(TelephoneNumber),  typeof(TelephoneNumberList))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity PhoneNumber1 { get { return this.QualifiedPhoneNumber1.What; } set { this.QualifiedPhoneNumber1.What = value; } }
        // Telephone Number 2
        [IRDisplayNameAttribute("Telephone number 2")]
        [IRCategoryAttribute("Reporting")]
        [IRDescriptionAttribute("Use this Telephone Number setting for the secondary number if the Telephone number does not need to be qualified in any way.")]
        [TypeFilter(typeof(TelephoneNumber), typeof(TelephoneNumberList))]
        public Entity PhoneNumber2 { get { return this.QualifiedPhoneNumber2.What; } set { this.QualifiedPhoneNumber2.What = value; } }

        #endregion

        #region Report Buffer

        /// <summary>
        /// Controls whether ReportBufferMode and ReportBufferTimeout are visible in
        /// IsPropertyVisible.
        /// </summary>
        [ColumnAttribute]
        [IRDisplayNameAttribute("Enable Report Buffering")]
        [IRCategoryAttribute("Report Buffering")]
        [IRDescriptionAttribute("If enabled, alarms reported by this Comms Task will keep alarms that failed to be reported " +
                                "in a buffer and will re-attempt reporting when available. Once the controller's buffer of " +
                                "alarms has been filled, all alarms will be removed from the buffer.")]
        public bool EnableReportBuffering { get; set; }
        /// <summary>
        /// Only the SpecificTimeout value makes ReportBufferTimeout visible.
        /// </summary>
        [ColumnAttribute]
        [IRDisplayNameAttribute("Report Buffer Mode")]
        [IRCategoryAttribute("Report Buffering")]
        [IRDescriptionAttribute("Selects the report buffering mode.\r\n" +
                                "\r\n" +
                                "Maximum Timeout - Alarms will be removed from the buffer only after the Controller's buffer is full.\r\n" +
                                "Specific Timeout - Alarms will be removed after either a) the configured timeout has elapsed or b) the Controller's buffer is full, whichever happens first.")]
        public ReportBufferOption ReportBufferMode { get; set; }

        /// <summary>
        /// This is the stored form of ReportBufferTimeout. TimeSpan ticks are 100 ns each, so a
        /// 30-second timeout is stored as 300,000,000.
        /// </summary>
        [ColumnAttribute]
        public long ReportBufferTimeoutTicks { get; set; }

        /// <summary>
        /// The editor limits the value to 0–65,535,000 ms, which is 65,535 seconds, or about 18.2
        /// hours. This property has no column attribute because its value persists through
        /// ReportBufferTimeoutTicks.
        /// </summary>
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRCategoryAttribute("Report Buffering")]
        [IRDisplayNameAttribute("Report Buffer Timeout")]
        [IRDescriptionAttribute(
            "The length of time before alarms are removed from the Controller's buffer." +
            "\r\n" +
            "Alarms will still be removed from the buffer " +
            "")]
        public TimeSpan ReportBufferTimeout
        {
            get
            {
                // Converting from ticks and back through Ticks loses nothing, so the getter and
                // setter round-trip exactly.
                return TimeSpan.FromTicks(this.ReportBufferTimeoutTicks);
            }
            set
            {
                this.ReportBufferTimeoutTicks = value.Ticks;
            }
        }

        #endregion

        #region IRFast

        /// <summary>
        /// Its "IRFast" category places it in the format table, so it is shown only when Format is
        /// IRFast.
        /// </summary>
        [ColumnAttribute]
        [IRDisplayNameAttribute("Send Text")]
        [IRDescriptionAttribute("Send Review text for each event reported.")]
        [IRCategoryAttribute("IRFast")]
        public bool IRFastText { get; set; }

        /// <summary>
        /// Also in the "IRFast" category, so it is hidden unless Format is IRFast.
        /// </summary>
        [ColumnAttribute]
        [IRDisplayNameAttribute("Send Contact ID")]
        [IRDescriptionAttribute("Send an equivalent Contact ID string for each event reported, using the mapping option selected. This is useful when the automation system cannot understand native IRfast information.")]
        [IRCategoryAttribute("IRFast")]
        public bool IRFastCID { get; set; }



        #endregion
    }
}
