/*
 * Holds one persisted custom enhancement record: its kind (TriggerType), source code, usings,
 * referenced assemblies, status, rank, flags and the type it targets. TriggerType drives the
 * derived values: ClassName and CodeNameSpace are computed from it on each read, and s_MethodNames
 * gives the method names listed for each kind. Most stored properties read and write through
 * GetPropertyValue and SetPropertyValue, which share one private dictionary keyed by property
 * name. TargetType sits over the stored TargetTypeName string and caches the resolved Type in
 * _targetType. ID, Settings and the cached Type are kept outside that dictionary.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Custom Enhancement", "Custom Enhancements"), Table]
    public partial class CustomEnhancement : IntegritiObject, ICustomEnhancementCodeProvider 
    {
        /// <summary>
        /// TriggerType holds one of these, and the value selects ClassName, CodeNameSpace and the
        /// s_MethodNames entry; TaskAction is member zero, so it is what an unset TriggerType reads
        /// as.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum EnhancementType
        {
            [IRDescription("Task Action")]
            TaskAction,
            [IRDescription("Card Codec")]
            CardCodec,
            [IRDescription("Validate Before Save")]
            ValidateBeforeSave,
            [IRDescription("Before Save Changes")]
            BeforeSaveChanges,
            [IRDescription("Before Delete")]
            BeforeDelete,
            [IRDescription("After Change Applied")]
            AfterChangeApplied,
            [IRDescription("On Access Evaluation")]
            OnAccessEvaluation,
            [IRDescription("Context Menu Action")]
            ContextMenuAction,
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AccessResult
        {
            [IRDescription("DontCare")]
            DontCare,
            [IRDescription("Grant")]
            Grant,
            [IRDescription("Deny")]
            Deny,
        }

        /// <summary>
        /// Status holds one of these; Error is member zero, so a record whose Status was never set
        /// reads as Error rather than OK.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum EnhancementStatus
        {
            [IRDescription("Error")]
            Error,
            [IRDescription("OK")]
            OK,
            [IRDescription("Compile Error")]
            CompileError,
        }

        /// <summary>
        /// The constants used here are declared further down, which works because const values are
        /// fixed at compile time rather than at static initialisation. Checked kind by kind, every
        /// EnhancementType member has an entry and each list starts with c_GetDescription. The four
        /// save, delete and change kinds share the pair GetDescription and OnTrigger, while
        /// ContextMenuAction lists five names. For example,
        /// s_MethodNames[EnhancementType.CardCodec] yields GetDescription, ToCardData and
        /// FromCardData.
        /// </summary>
        public static Dictionary<EnhancementType, List<string>> s_MethodNames = (new Dictionary<EnhancementType, List<string>>() {
            { EnhancementType.TaskAction, new List<string>(new string[] { c_GetDescription, c_GetCustomSettingsType, c_RunTaskEx})},
            { EnhancementType.CardCodec, new List<string>(new string[] { c_GetDescription, c_ToCardData, c_FromCardData})},
            { EnhancementType.AfterChangeApplied, new List<string>(new string[] { c_GetDescription, c_OnTrigger}) },
            { EnhancementType.BeforeDelete, new List<string>(new string[] { c_GetDescription, c_OnTrigger}) },
            { EnhancementType.BeforeSaveChanges, new List<string>(new string[] { c_GetDescription, c_OnTrigger}) },
            { EnhancementType.ValidateBeforeSave, new List<string>(new string[] { c_GetDescription, c_OnTrigger}) },
            { EnhancementType.OnAccessEvaluation, new List<string>(new string[] { c_GetDescription, c_OnAccessRequested}) },
            { EnhancementType.ContextMenuAction, new List<string>(new string[] { c_GetDescription,c_GetExtraOptionsType, c_ShouldShow, c_ExecuteClientSide, c_ExecuteServerSide}) },
        });

        public const string c_ShouldShow = "ShouldShow";
        public const string c_GetDescription = "GetDescription";
        public const string c_GetCustomSettingsType = "GetCustomSettingsType";
        public const string c_GetPerinstanceCustomSettingsType = "GetPerInstanceCustomSettingsType";
        public const string c_RunTaskEx = "RunTaskEx";
        public const string c_RunPerInstanceTask = "RunPerInstanceTask";
        public const string c_ToCardData = "ToCardData";
        public const string c_FromCardData = "FromCardData";
        public const string c_OnTrigger = "OnTrigger";
        public const string c_OnAccessRequested = "OnAccessRequested";
        public const string c_GetExtraOptionsType = "GetExtraOptionsType";
        public const string c_ExecuteClientSide = "ExecuteClientSide";
        public const string c_ExecuteServerSide = "ExecuteServerSide";
        public const string c_SetSettingsXML = "SetSettingsXML";

        /// <summary>
        /// This is a plain auto-property and not part of _propertyValues, so it is set directly
        /// rather than through SetPropertyValue.
        /// </summary>
        [PrimaryKey]
        public Guid ID
        {
            get;
            set;
        }

        public CustomEnhancement()
        {
            // Each new instance gets a freshly generated Guid as its key, so separate unsaved
            // objects carry distinct IDs.
            ID = Guid.NewGuid();
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
        }

        [IRDisplayName("Description")]
        [ReadOnly(true), Column]
        public string Description
        {
            get
            {
                return GetPropertyValue<string>("Description");
            }
            set
            {
                SetPropertyValue("Description", value);
            }
        }

        /// <summary>
        /// Unlike the stored properties, this is an auto-property with no Column attribute, held
        /// outside _propertyValues.
        /// </summary>
        [IRDisplayName("Settings")]
        public SettingsBase Settings
        {
            get;
            set;
        }

        /// <summary>
        /// An unset value reads as default(EnhancementType), which is TaskAction, so a new record
        /// reports ClassName "MyTask" until this is assigned.
        /// </summary>
        [IRDisplayName("Trigger Type")]
        [IRCategory("Advanced")]
        [Column]
        public EnhancementType TriggerType
        {
            get
            {
                return GetPropertyValue<EnhancementType>("TriggerType");
            }
            set
            {
                SetPropertyValue("TriggerType", value);
            }
        }

        /// <summary>
        /// Like the other bool columns, an unset value reads as false through GetPropertyValue's
        /// default.
        /// </summary>
        [Column]
        [IRDisplayName("Disabled")]
        [IRCategory("Advanced")]
        public bool Disabled
        {
            get
            {
                return GetPropertyValue<bool>("Disabled");
            }
            set
            {
                SetPropertyValue("Disabled", value);
            }
        }

        [Column]
        [IRDisplayName("Don't Run In Server")]
        [IRCategory("Advanced")]
        public bool DontRunInServer
        {
            get
            {
                return GetPropertyValue<bool>("DontRunInServer");
            }
            set
            {
                SetPropertyValue("DontRunInServer", value);
            }
        }

        /// <summary>
        /// Writing this directly does not clear _targetType, so once TargetType has been resolved
        /// it keeps returning the earlier Type; assigning TargetType updates both together.
        /// </summary>
        [Column]
        public string TargetTypeName
        {
            get
            {
                return GetPropertyValue<string>("TargetTypeName");
            }
            set
            {
                SetPropertyValue<string>("TargetTypeName", value);
            }
        }

        /// <summary>
        /// The Type itself is not a column: the PersistedProperty attribute names TargetTypeName as
        /// the stored value, and XmlIgnore keeps the Type out of XML serialization.
        /// </summary>
        [PersistedProperty("TargetTypeName")]
        [XmlIgnore]
        [IRDisplayName("Target Type"), IRDescription("Indicates the type this Custom Enhancement is targeting."), EntityType]
        public Type TargetType
        {
            get
            {
                if (null == _targetType)
                {
                    if (!string.IsNullOrEmpty(TargetTypeName))
                    {
                        // The FullName is looked up in the loaded assemblies too, so a type
                        // outside the calling assembly or mscorlib is found. A null result is not
                        // cached, so every read retries the lookup.
                        _targetType = ReflectionHelper.GetType(TargetTypeName);
                    }
                }
                return _targetType;
            }
            set
            {
                _targetType = value;
                if (value != null)
                {
                    // Only FullName is stored, such as "Ns.Door" and not "Ns.Door, Asm"; the
                    // getter finds the type by that name in the loaded assemblies.
                    TargetTypeName = value.FullName;
                }
                else
                {
                    // Clearing the name as well as the cache means a later read cannot re-resolve
                    // an old name after null was assigned.
                    TargetTypeName = null;
                }
            }
        }

        /// <summary>
        /// NonSerialized excludes the cache from runtime serialization, so after deserialization it
        /// is null and the getter resolves it again from TargetTypeName.
        /// </summary>
        [NonSerialized]
        private Type _targetType;

        [IRDisplayName("Status"), ReadOnly(true), IRCategory("Advanced"), Column]
        public EnhancementStatus Status
        {
            get
            {
                return GetPropertyValue<EnhancementStatus>("Status");
            }
            set
            {
                SetPropertyValue("Status", value);
            }
        }

        [Column, IRDisplayName("Rank"), IRCategory("Advanced")]
        public int Rank
        {
            get
            {
                return GetPropertyValue<int>("Rank");
            }
            set
            {
                SetPropertyValue<int>("Rank", value);
            }
        }

        /// <summary>
        /// Returns Code unchanged; it has no setter and no Column attribute, so it stores nothing
        /// of its own.
        /// </summary>
        public string SrcCode
        {
            get
            {
                return Code;
            }
        }

        /// <summary>
        /// FieldLength is set to int.MaxValue for this column, the largest length an int can
        /// express, because it holds whole source text rather than a short value.
        /// </summary>
        [Column(FieldLength = int.MaxValue)]
        public string Code
        {
            get
            {
                return GetPropertyValue<string>("Code");
            }
            set
            {
                SetPropertyValue("Code", value);
            }
        }

        /// <summary>
        /// Computed on every read and never stored, so changing TriggerType changes it at once; for
        /// example, CardCodec gives "IXLAVO.Integriti.CustomCardCodec".
        /// </summary>
        public string CodeNameSpace
        {
            get
            {
                return CodeNameSpaceForType(this.TriggerType);
            }
        }

        [Column]
        public string Usings
        {
            get
            {
                return GetPropertyValue<string>("Usings");
            }
            set
            {
                SetPropertyValue("Usings", value);
            }
        }

        [Column]
        public string ReferencedAssemblies
        {
            get
            {
                return GetPropertyValue<string>("ReferencedAssemblies");
            }
            set
            {
                SetPropertyValue("ReferencedAssemblies", value);
            }
        }

        [Column]
        public CustomEnhancementLicenseType EncryptionMode
        {
            get
            {
                return GetPropertyValue<CustomEnhancementLicenseType>("EncryptionMode");
            }
            set
            {
                SetPropertyValue<CustomEnhancementLicenseType>("EncryptionMode", value);
            }
        }

        [Column]
        public string CustomSettingsXML
        {
            get
            {
                return GetPropertyValue<string>("CustomSettingsXML");
            }
            set
            {
                SetPropertyValue("CustomSettingsXML", value);
            }
        }

        public string ClassName
        {
            get
            {
                // Only TaskAction and CardCodec get their own class names; the other six kinds,
                // such as OnAccessEvaluation, all fall to "CustomEnhancementImpl".
                switch (this.TriggerType)
                {
                    case EnhancementType.TaskAction:
                        return "MyTask";
                    case EnhancementType.CardCodec:
                        return "SoftwareCodec";
                    default:
                        return "CustomEnhancementImpl";
                }
            }
        }

        /// <summary>
        /// Static so a namespace can be found from a kind without an instance. TaskAction and
        /// CardCodec map to their own namespaces; every other kind shares
        /// "IXLAVO.Integriti.CustomEnhancements".
        /// </summary>
        public static string CodeNameSpaceForType(EnhancementType et)
        {
            switch (et)
            {
                case EnhancementType.TaskAction:
                    return "IXLAVO.Integriti.Scheduler.Actions";
                case EnhancementType.CardCodec:
                    return "IXLAVO.Integriti.CustomCardCodec";
                default:
                    return "IXLAVO.Integriti.CustomEnhancements";
            }     
        }

        // Values of the stored properties, by property name; an unset property reads as its type's default.
        private readonly Dictionary<string, object> _propertyValues = new Dictionary<string, object>();

        /// <summary>
        /// A missing key or a stored null both give default(T): null for strings, false for bools,
        /// 0 for Rank and member zero for enums. The cast needs the same T that was stored, so for
        /// example a boxed int read back as long would throw InvalidCastException.
        /// </summary>
        private T GetPropertyValue<T>(string propertyName)
        {
            return _propertyValues.TryGetValue(propertyName, out object value) && value != null ? (T)value : default(T);
        }

        private void SetPropertyValue<T>(string propertyName, T value)
        {
            // The indexer adds or overwrites, so setting the same property twice replaces the
            // value rather than failing on a duplicate key, and storing null makes the getter
            // return default(T).
            _propertyValues[propertyName] = value;
        }
    }
}
