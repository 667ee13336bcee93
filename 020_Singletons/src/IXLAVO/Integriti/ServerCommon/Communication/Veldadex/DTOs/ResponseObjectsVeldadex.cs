/*
 * Defines the JSON data shapes for an access-control service. Each request class names its HTTP
 * verb and path through an HttpRoute attribute. The RequestBase<TResponse> generic argument binds
 * each request to the ResponseBase subclass that its reply is read into. Response classes carry
 * their payload in one property backed by a private field and hold no logic of their own. Person
 * is the root of a nested graph of plain property holders that cover identity, access control
 * data, assigned access rights and elevator settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Singletons;

#pragma warning disable CA1056, CA1707, SYSLIB1087, CA1040, CS8632, CS1591, CA1805, CA2211, CA1720

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    /// <summary>
    /// Holds the call type list. The lowercase property name value is written as-is when this
    /// object is serialized, and the list stays null until something assigns it.
    /// </summary>
    public class GetCallTypesResponse : ResponseBase
    {
        private List<CallType> _value;
        public GetCallTypesResponse() : base() { }

        public List<CallType> value
        {
            get => _value;

            set
            {
                _value = value;
            }
        }
    }
    
    /// <summary>
    /// Has no parameters of its own, so the route attribute alone supplies the verb and path. The
    /// generic argument ties the request to GetAccessLogEventTypesResponse.
    /// </summary>
    [HttpRoute("GET", "Koneapi/log_api/v1.0/accessLogEntries/accessLogEventTypes")]
    public class GetAccessLogEventTypesRequest : RequestBase<GetAccessLogEventTypesResponse>
    {
        public GetAccessLogEventTypesRequest()
        {
          
        }
    }
    
    /// <summary>
    /// The payload is an AccessLogEvents wrapper rather than a bare list, so the event list sits
    /// one level deeper than in the other responses here.
    /// </summary>
    public class GetAccessLogEventTypesResponse: ResponseBase
    {
        private AccessLogEvents _value;
        public GetAccessLogEventTypesResponse() :base()
        {

        }

        public AccessLogEvents Value
        {
            get => _value;

            set
            {
                _value = value;
            }
        }
    }
    
    /// <summary>
    /// Wraps the AccessEvent list, which stays null until assigned.
    /// </summary>
    public class AccessLogEvents
    {
        private List<AccessEvent> _accessEvents;

        public AccessLogEvents()
        {

        }

        public List<AccessEvent> AccessEvents
        {
            get { return _accessEvents; }
            set { _accessEvents = value; }
        }

    }
    
    // APIDOC: GET /Koneapi/log_api/v1.0/accessLogEntries
    [HttpRoute("GET", "Koneapi/log_api/v1.0/accessLogEntries")]
    public class GetAccessLogEntriesRequest : RequestBase<GetAccessLogEntriesResponse>
    {
        public GetAccessLogEntriesRequest()
        {
          
        }
    }

    // APIDOC: GET /Koneapi/log_api/v1.0/accessLogEntries
    public class GetAccessLogEntriesResponse: ResponseBase
    {
        private List<AccessLogEntry> _value;
        public GetAccessLogEntriesResponse() :base()
        {

        }

        /// <summary>
        /// This property is named value in lowercase, like GetCallTypesResponse, unlike the Value
        /// property of GetAccessLogEventTypesResponse. Serialized output keeps each property's own
        /// casing.
        /// </summary>
        public List<AccessLogEntry> value
        {
            get => _value;

            set
            {
                _value = value;
            }
        }
    }
    
    /// <summary>
    /// logout request object 
    /// </summary>
    [HttpRoute("POST", "Koneapi/api/v1.0/logins/logoutMyself")]
    public class LogoutRequest : RequestBase<LogoutResponse>
    { }


    /// <summary>
    /// logout response object 
    /// </summary>
    public class LogoutResponse : ResponseBase
    {
    }
    
    /// <summary>
    /// Describes one access right assigned to a person, referenced by string ids. ValidFrom,
    /// ValidTo and SecurityLevel are nullable, so an unset bound or level stays null rather than
    /// taking a default.
    /// </summary>
    public class PersonAccessRight
    {
        public string AssignmentId { get; set; }
        public string AccessRightId { get; set; }
        public string TimeZoneId { get; set; }
        public DateTimeOffset? ValidFrom { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
        public bool IsActive { get; set; }
        public string Comment { get; set; }
        public short? SecurityLevel { get; set; }
        public bool IsOfficeModeEnabled { get; set; }
        public string VisitId { get; set; }

       
    }
    
    /// <summary>
    /// The public TimeZoneId is a string, while TimeZoneIdInternal, TenantId and AccessDomainFk are
    /// integers.
    /// </summary>
    public class TimeZoneDomainService
    {
        public string TimeZoneId { get; set; }
        public string DisplayName { get; set; }
        public string Comment { get; set; }
        public int TenantId { get; set; }
        public int TimeZoneIdInternal { get; set; }
        public int AccessDomainFk { get; set; }
    }
    
    /// <summary>
    /// AccessDomainFk is nullable here but a plain int in TimeZoneDomainService. The three
    /// IsAssignableTo flags are separate booleans, so a right can allow any mix of employee,
    /// visitor and contractor.
    /// </summary>
    public class AccesRightDomainService
    {
        public string AccessRightId { get; set; }
        public int TenantID { get; set; }
        public string DisplayName { get; set; }
        public string Comment { get; set; }
        public int CategoryId { get; set; }
        public DateTimeOffset? ValidFrom { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
        public int? AccessDomainFk { get; set; }
        public int RequiredSecurityLevel { get; set; }
        public bool IsAssignableToEmployee { get; set; }
        public bool IsAssignableToVisitor { get; set; }
        public bool IsAssignableToContractor { get; set; }
        public AccessRightTypeEnum AccessRightType { get; set; }
    }
    public class HomeFloor
    {
        public int HomeFloorId { get; set; }
        public string DisplayName { get; set; }
        public int FloorId { get; set; }
        public int Side { get; set; }
    }
    
    public class CallType
    {
        /// <summary>
        /// Gets or sets the id of the call
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public int CallTypeId { get; set; }
        /// <summary>
        /// Gets or sets the description of the call
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
    }
    
    public partial class Person
    {
        /// <summary>
        /// PersonIdInternal and TenantId are nullable and stay null when absent. Badge is a list
        /// despite its singular name.
        /// </summary>
        public int? PersonIdInternal { get; set; }
        public int? TenantId { get; set; }
        public PersonBaseData PersonBaseData { get; set; }
        public PersonAccessControlData PersonAccessControlData { get; set; }
        public PersonTenantFreeFields PersonTenantFreeFields { get; set; }
        public PersonCategory Category { get; set; }
        public List<Badge> Badge { get; set; }
    }

    public partial class PersonBaseData
    {
        public Guid? PersonId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string EMail { get; set; }
    }
    public partial class PersonAccessControlData
    {
        public DateTimeOffset? AccessExitDate { get; set; }
        public string CurrentCardNumber { get; set; }
        public string CurrentValidity { get; set; }
        public bool? IsBlocked { get; set; }
        /// <summary>
        /// Holds the PersonAccessRight entries for this person, and stays null until assigned.
        /// </summary>
        public List<PersonAccessRight> AccessRights { get; set; }
        public PersonElevatorData PersonElevatorData { get; set; }
    }
    
    public partial class PersonElevatorData
    {
        public int? CallTypeId { get; set; }
        /// <summary>
        /// NullValueHandling.Include makes Newtonsoft.Json write HomeFloorId as an explicit null
        /// even when the serializer settings would drop nulls, so the key is always present in the
        /// output. CallTypeId has no such attribute and follows the serializer settings.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Include)]
        public int? HomeFloorId { get; set; }
    }
}
