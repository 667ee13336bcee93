/*
 * Holds one custom enhancement ready for use: its identity, row version, name, rank and target
 * type copied from the database object, the compiled entry-point method, and its settings object.
 * The constructor compiles through CustomCodeService.BuildEntryPoint, and only when that reports
 * OK does it compile a second, settings entry point to rebuild Settings from the stored XML.
 */
namespace App.Mqtt
{
    using System;
    using System.Xml.Serialization;

    using IXLAVO.CompilerServices;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Logging;
    using System.Reflection;

    public class CustomCodeEntry
    {
        /// <summary>
        /// Outcome of compiling the entry point; when it is not OK, Settings is left null.
        /// </summary>
        public CustomCodeManager.GetEntryPointResult.Results entryPointResult;

        public Guid Id;
        public Int64 RowVersion;
        public String Name;

        public MethodInfo Method;
        public Type TargetType;

        public Int32 Rank;

        public SettingsBase Settings;

        public CustomCodeEntry()
        {
        }

        public CustomCodeEntry(CustomEnhancement enhancement, String entryMethod)
        {
            this.Id = enhancement.ID;
            this.RowVersion = enhancement.RowVersion;
            this.Name = enhancement.Name;
            this.Rank = enhancement.Rank;
            this.TargetType = enhancement.TargetType;

            var entryPoint = CustomCodeService.BuildEntryPoint(enhancement, entryMethod);
            this.Method = entryPoint.Method;
            this.entryPointResult = entryPoint.Result;

            if (this.entryPointResult == CustomCodeManager.GetEntryPointResult.Results.OK)
            {
                var settings = CustomCodeService.DeserializeFromXml(
                    enhancement, 
                    enhancement.CustomSettingsXML, 
                    ResourceStrings.GetString(994)
                );
                // The as-cast leaves Settings null if the result does not derive from
                // SettingsBase, which includes the plain object that DeserializeFromXml returns on
                // failure.
                this.Settings = settings as SettingsBase;
            }
        }
    }
}
