/*
 * Defines two entity-state records mapped through the ORM as union members, one holding a general
 * variable's integer value and one holding a macro's execution and error status. Each class's
 * TypeId attribute and its StateType override give the same EntityStateType member. Each class
 * overrides FormatStatus to build its status text. The macro version joins enum descriptions, the
 * error line and a translated restart notice.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

using System.Xml.Serialization;

using IXLAVO;
using IXLAVO.ORM;
using IXLAVO.Util;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [ORM.Mapping.TypeId(EntityStateType.GeneralVariable)]
    [ORM.Mapping.Union()]
    public class GeneralVariableState : EntityState
    {
        public GeneralVariableState() : base() { }
        public GeneralVariableState(Int64 id) : base(id) { }


        /// <summary>
        /// Gives the same EntityStateType member as the TypeId attribute on this class.
        /// </summary>
        protected override EntityStateType StateType { get { return EntityStateType.GeneralVariable; } }

        [Translation.IRDisplayName("Value"), ORM.Mapping.Column()]
        public int Value { get; set; }


        /// <summary>
        /// Writes the integer as it stands, so a Value of 42 shows as "42".
        /// </summary>
        protected override string FormatStatus()
        {
            return $"{Value}";
        }
    }

    [ORM.Mapping.Union()]
    [ORM.Mapping.TypeId(EntityStateType.Macro)]
    public partial class MacroState : EntityState
    {
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ExecutionState : byte
        {
            [Translation.IRDescription("Stopped")]
            Stopped,
            [Translation.IRDescription("Requested")]
            Requested,
            [Translation.IRDescription("Running")]
            Running,
            [Translation.IRDescription("Paused")]
            Paused,
            [Translation.IRDescription("Waiting")]
            Waiting,
            [Translation.IRDescription("Step")]
            Step,
            [Translation.IRDescription("Error")]
            Error,
            [Translation.IRDescription("Absent")]
            Absent
        }
        
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum Errors : byte
        {
            [Translation.IRDescription("(None)")]
            None,
            [Translation.IRDescription("Divide By Zero")]
            DivideByZero,
            [Translation.IRDescription("Internal Error")]
            Internal,
            [Translation.IRDescription("Invalid Data")]
            Data,
            [Translation.IRDescription("Parse Mapping")]
            ParseMapping,
            [Translation.IRDescription("Parse Invalid Statement")]
            ParseInvalidStatement,
            [Translation.IRDescription("Parse Statement")]
            ParseStatement,
            [Translation.IRDescription("Parse No Label")]
            ParseNoLabel,
            [Translation.IRDescription("Parse No End Header")]
            ParseNoEndHeader,
            [Translation.IRDescription("Parse Duplicate ID")]
            ParseDuplicateID,
            [Translation.IRDescription("Parse Start Header")]
            ParseSHeader,
            [Translation.IRDescription("Parse End Header")]
            ParseEHeader,
            [Translation.IRDescription("Parse Invalid R Type")]
            ParseInvalidRType,

        }

        public MacroState() : base() { }
        public MacroState(Int64 id) : base(id) { }


        protected override EntityStateType StateType { get { return EntityStateType.Macro; } }

        [Translation.IRDisplayName("Macro Execution State"), ORM.Mapping.Column()]
        public ExecutionState MacroExecutionState { get; set; }

        [ORM.Mapping.Column(), Translation.IRDisplayName("Macro Error State")]
        public Errors MacroErrorState { get; set; }
        
        [Translation.IRDisplayName("Restart Required"), ORM.Mapping.Column()]
        public bool RestartRequired { get; set; }

        [Translation.IRDisplayName("Error Line Number"), ORM.Mapping.Column()]
        public int ErrorLineNumber { get; set; }


        protected override string FormatStatus()
        {
            string r = EnumDescriptionTypeConverter.GetEnumDescription(MacroExecutionState);

            // ErrorLineNumber is not shown when there is no error, whatever value it holds.
            r += (MacroErrorState == Errors.None ? "" : " (" + EnumDescriptionTypeConverter.GetEnumDescription(MacroErrorState) + " Line: " + ErrorLineNumber.ToString() + ")");

            // The restart notice wraps the whole text built so far, passed as the {0} argument of
            // the translated format string.
            if (RestartRequired)
                return TS.TranslateFS("Changed - Restart Required ({0})", new object[] { r });
            return r;
        }
    }

}
