/*
 * Holds the paging, sorting, long-poll and filtering parameters of a REST query, starting at page
 * 1 with 25 rows and a RowVersion of -1. The constants name each parameter with nameof, so
 * renaming a property also changes its query name. Each property carries IRDescription text, and
 * LongPollTime is the only one whose setter changes the value it is given, clamping it to 0
 * through 45 seconds.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    public class PagedQueryParams
    {
        // The query-string names of the parameters (PagedQueryResult's next page link): each is its property's name.
        public const string queryPagePropertyName = nameof(Page);
        public const string queryPageSizePropertyName = nameof(PageSize);
        public const string querySortPropertyName = nameof(SortProperty);
        public const string querySortOrderPropertyName = nameof(SortOrder);
        /// <summary>
        /// Resolves to "SortProperty", the same query name as querySortPropertyName.
        /// </summary>
        public const string queryCustomSortPropertyName = nameof(SortProperty);
        public const string queryFullObjectPropertyName = nameof(FullObject);
        public const string queryLongPollPropertyName = nameof(LongPoll);
        /// <summary>
        /// Named from RowVersion, the same property that paging uses, since there is no separate
        /// long-poll row-version property.
        /// </summary>
        public const string queryLongPollRowVersionPropertyName = nameof(RowVersion);
        public const string queryPgIncDeleted = nameof(IncludeDeletion);

        [IRDescription("The requested page. Default value 1")]
        public int Page { get; set; } = 1;
    
        [IRDescription("The number of requested rows for each page. Default is 25.")]
        public int PageSize { get; set; } = 25;
        
        [IRDescription("The RowVersion - only available for supported DB types. Overrides order and returns items with a RowVersion greater than the specified number.")]
		[global::Singletons.DescriptionAttribute("0")]
        public long RowVersion { get; set; } = -1;
    
        /// <summary>
        /// The TypeConverter attribute makes EnumDescriptionTypeConverter the converter used for
        /// SortOrders values.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SortOrders
        {
            Ascending,
            Descending
        }
    
        [IRDescription("Sort order")]
        public SortOrders SortOrder { get; set; }
    
        [IRDescription("The property to sort")]
        public string SortProperty { get; set; }
    
        [IRDescription("Returns entire object if true. Default value is false where only summary rows are returned.")]
        public bool FullObject { get; set; }
    
        [IRDescription("Set to true to enable Long Polling. Default value is false. Valid only if RowVersion is specified. If long polling Review, RowVersion is not required instead provide a valid UTCTimeGenerated query param.")]
        public bool LongPoll { get; set; }

		[IRDescription("Include deleted records in the result set. Default value is false. Valid only when long poll is enabled and for types that are assignable from Entity, such as User, PermissionGroup, Door, DoorList, Area, AreaList, LiftCar, LiftCarList, LiftFloor, LiftFloorList, TimePeriod, etc.")]
		public bool IncludeDeletion { get; set; }
        
        /// <summary>
        /// The backing field starts at 0 without passing through the setter.
        /// </summary>
        private int m_longPollTime;
    
        [IRDescription("Set Long Poll Time in seconds. Max Long Poll Time is 45 seconds.")]
        public int LongPollTime
        {
            get { return m_longPollTime; }
            // Clamps rather than rejects, so 60 is stored as 45 and -5 as 0, and the stored time
            // always lies within 0 to 45.
            set
            {
                if (value > 45)
                {
                    value = 45;
                }
                else if (value < 0)
                {
                    value = 0;
                }
            
                m_longPollTime = value;
            }
        }
    
        [IRDescription("For Review DB type. The UTC time the 'Review' record was generated at. Overrides order and returns items with a UTCTimeGenerated greater than the specified UTC Time. Format: YYYY-MM-DDTHH:MM:SS")]
        public string UTCTimeGenerated { get; set; }
    
        [IRDescription("Additional properties to include in the return items. Specify a comma separated list of properties to include in the result set, e.g, AdditionalProperties=Name,Cards,Permissions")]
        public string AdditionalProperties { get; set; }
    }
}
