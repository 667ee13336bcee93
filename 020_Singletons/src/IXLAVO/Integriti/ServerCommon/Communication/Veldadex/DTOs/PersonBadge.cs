/*
 * Data holders for person-related records. PersonTenantFreeFields carries a person id plus generic
 * numeric, text, boolean and date slots. VeldadexDTOExtensions reads Number1 and Number2 from it
 * to build a user key. PersonCategory and PersonCategories each pair an integer id with a display
 * name, and PersonCategories adds a TenantId. All setters store values unchecked, and every
 * free-field slot can be null.
 */
using System;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    public partial class PersonTenantFreeFields
    {
        private System.Nullable<int> _PersonIdInternal;
        /// <summary>
        /// Read by GetUserPartition as the partition part of the user key. A null here makes both
        /// GetUserPartition and GetUserEntityID return null.
        /// </summary>
        private System.Nullable<long> _Number1;
        /// <summary>
        /// Read by GetUserNumber as the number part of the user key. GetUserEntityID later narrows
        /// it to uint.
        /// </summary>
        private System.Nullable<long> _Number2;
        private string _Text1;
        private System.Nullable<bool> _Bool1;
        /// <summary>
        /// Nullable, so an unset date is null here, unlike the non-nullable LogDate on
        /// AccessLogEntry.
        /// </summary>
        private System.Nullable<System.DateTimeOffset> _Date1;

        public PersonTenantFreeFields()
        {
        }

        public System.Nullable<int> PersonIdInternal
        {
            get
            {
                return this._PersonIdInternal;
            }
            set
            {
                this._PersonIdInternal = value;
            }
        }

        public System.Nullable<long> Number1
        {
            get
            {
                return this._Number1;
            }
            set
            {
                this._Number1 = value;
            }
        }

        public System.Nullable<long> Number2
        {
            get
            {
                return this._Number2;
            }
            set
            {
                this._Number2 = value;
            }
        }

        public string Text1
        {
            get
            {
                return this._Text1;
            }
            set
            {
                this._Text1 = value;
            }
        }

        public System.Nullable<bool> Bool1
        {
            get
            {
                return this._Bool1;
            }
            set
            {
                this._Bool1 = value;
            }
        }

        public System.Nullable<System.DateTimeOffset> Date1
        {
            get
            {
                return this._Date1;
            }
            set
            {
                this._Date1 = value;
            }
        }
    }
    
    /// <summary>
    /// Holds only an id and a display name. Unlike PersonCategories, it carries no tenant id.
    /// </summary>
    public class PersonCategory
    {

        private int _CategoryId;
        private string _DisplayName;

        public PersonCategory()
        {
        }

        
        public int CategoryId
        {
            get
            {
                return this._CategoryId;
            }
            set
            {
                this._CategoryId = value;
            }
        }

        
        public string DisplayName
        {
            get
            {
                return this._DisplayName;
            }
            set
            {
                this._DisplayName = value;
            }
        }
    }

    public class PersonCategories
    {

        /// <summary>
        /// Non-nullable, so a category that was never set reads as id 0.
        /// </summary>
        private int
               _CategoryIdInternal;

        private string _DisplayName;

        /// <summary>
        /// Plain int defaulting to 0; this class does not check it against any tenant.
        /// </summary>
        private int _TenantId;

        public PersonCategories()
        {
        }

        public int CategoryIdInternal
        {
            get
            {
                return this._CategoryIdInternal;
            }
            set
            {
                this._CategoryIdInternal = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return this._DisplayName;
            }
            set
            {
                this._DisplayName = value;
            }
        }

        public int TenantId
        {
            get
            {
                return this._TenantId;
            }
            set
            {
                this._TenantId = value;
            }
        }
    }
}
