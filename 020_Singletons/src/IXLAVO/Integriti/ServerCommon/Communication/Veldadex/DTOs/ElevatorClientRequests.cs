using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    // Requests and replies of the elevator client (VeldadexElevatorClient), written from what its
    // pieces set and read. The service's routes for them are not known here, so they carry no
    // HttpRoute yet: SendRoutedAsync needs one before a request of these kinds can be sent.

    public class AssignAccessRightRequest : RequestBase<AssignAccessRightResponse>
    {
        public Guid PersonId { get; set; }
        public string AccessRightId { get; set; }
        public DateTimeOffset? ValidFrom { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
    }

    public class AssignAccessRightResponse : ResponseBase { }

    /// <summary>Takes one access right from a person; the same fields as the assignment.</summary>
    public class UnassignAccessRightRequest : RequestBase<UnassignAccessRightResponse>
    {
        public Guid PersonId { get; set; }
        public string AccessRightId { get; set; }
        public DateTimeOffset? ValidFrom { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
    }

    public class UnassignAccessRightResponse : ResponseBase { }

    public class AssignBadgeRequest : RequestBase<AssignBadgeResponse>
    {
        public string BadgeCode { get; set; }
        public Guid PersonId { get; set; }
    }

    public class AssignBadgeResponse : ResponseBase { }

    public class UnassignBadgeRequest : RequestBase<UnassignBadgeResponse>
    {
        public string BadgeCode { get; set; }
        public Guid PersonId { get; set; }
    }

    public class UnassignBadgeResponse : ResponseBase { }

    public class CreateBadgeRequest : RequestBase<CreateBadgeResponse>
    {
        public string CardNumber { get; set; }
        public string BadgeType { get; set; }
        public int CardFormatNumber { get; set; }
        public List<RefApplicationDefinition> RefApplicationDefinition { get; set; }
    }

    public class CreateBadgeResponse : ResponseBase { }

    public class DeleteBadgeRequest : RequestBase<DeleteBadgeResponse>
    {
        public string BadgeId { get; set; }
    }

    public class DeleteBadgeResponse : ResponseBase { }

    public class GetBadgeRequest : RequestBase<GetBadgeResponse> { }

    public class GetBadgeResponse : ResponseBase
    {
        public List<Badge> Badges { get; set; }
    }

    public class CreatePersonRequest : RequestBase<CreatePersonResponse>
    {
        public int? Personnel_Category { get; set; }
        public PersonBaseData Reference { get; set; }
        public string FullName { get; set; }
        public string LicensePlate { get; set; }
    }

    /// <summary>The created person's base data, whose PersonId is the new person's id.</summary>
    public class CreatePersonResponse : ResponseBase
    {
        public PersonBaseData Reference { get; set; }
    }

    public class UpdatePersonRequest : RequestBase<UpdatePersonResponse>
    {
        public Guid PersonId { get; set; }
        public int? Personnel_Category { get; set; }
        public PersonBaseData Reference { get; set; }
        public string FullName { get; set; }
        public string LicensePlate { get; set; }
    }

    public class UpdatePersonResponse : ResponseBase { }

    public class DeletePersonRequest : RequestBase<DeletePersonResponse>
    {
        public Guid PersonId { get; set; }
    }

    public class DeletePersonResponse : ResponseBase { }

    public class GetAccessRightsRequest : RequestBase<GetAccessRightsResponse> { }

    public class GetAccessRightsResponse : ResponseBase
    {
        public List<AccesRightDomainService> AccesRightDomainServices { get; set; }
    }

    public class GetCallTypesRequest : RequestBase<GetCallTypesResponse> { }

    public partial class Person
    {
        public string FullName { get; set; }
        public string LicensePlate { get; set; }
    }

    public partial class PersonBaseData
    {
        public long id { get; set; }
        public DateTime lastModifiedDate { get; set; }
    }

    public partial class PersonTenantFreeFields
    {
        public long? freeField1 { get; set; }
        public long? freeField2 { get; set; }
        public int tenantId { get; set; }
    }

    public partial class PersonElevatorData
    {
        public int? callPrecheck { get; set; }
        public int? homeFloor { get; set; }
    }

    public partial class RefApplicationDefinition
    {
        public int AccessMode { get; set; }
        public int CardCode { get; set; }
        public int FacilityCode { get; set; }
    }
}
