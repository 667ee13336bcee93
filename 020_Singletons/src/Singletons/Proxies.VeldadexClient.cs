namespace Singletons
{
    using System;
    using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

    // Call proxies of the elevator client's unassign and update state machines
    // (VeldadexElevatorClient.StateMachines.cs): each reads or sets one DTO property.

    /// <summary>Call proxy: UnassignAccessRightRequest.PersonId setter.</summary>
    internal static class SingletonHolder973
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UnassignAccessRightRequest request, Guid value) => request.PersonId = value;
    }

    /// <summary>Call proxy: PersonAccessRight.AccessRightId.</summary>
    internal static class ServiceHolder076
    {
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(PersonAccessRight right) => right.AccessRightId;
    }

    /// <summary>Call proxy: UnassignAccessRightRequest.AccessRightId setter.</summary>
    internal static class Holder0563
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UnassignAccessRightRequest request, string value) => request.AccessRightId = value;
    }

    /// <summary>Call proxy: PersonAccessRight.ValidFrom.</summary>
    internal static class Holder0413
    {
        internal static DateTimeOffset? cb0e0a2ef5edde80d05008e5d2bce0aad(PersonAccessRight right) => right.ValidFrom;
    }

    /// <summary>Call proxy: UnassignAccessRightRequest.ValidFrom setter.</summary>
    internal static class InstanceHolder0185
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UnassignAccessRightRequest request, DateTimeOffset? value) => request.ValidFrom = value;
    }

    /// <summary>Call proxy: PersonAccessRight.ValidTo.</summary>
    internal static class InstanceHolder0645
    {
        internal static DateTimeOffset? cb0e0a2ef5edde80d05008e5d2bce0aad(PersonAccessRight right) => right.ValidTo;
    }

    /// <summary>Call proxy: UnassignAccessRightRequest.ValidTo setter.</summary>
    internal static class c01dde0b7d6e8c7e6f9600c340eaf055c
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UnassignAccessRightRequest request, DateTimeOffset? value) => request.ValidTo = value;
    }

    /// <summary>Call proxy: UnassignBadgeRequest.BadgeCode setter.</summary>
    internal static class InstanceHolder052
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UnassignBadgeRequest request, string value) => request.BadgeCode = value;
    }

    /// <summary>Call proxy: UnassignBadgeRequest.PersonId setter.</summary>
    internal static class SentinelHolder117
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UnassignBadgeRequest request, Guid value) => request.PersonId = value;
    }

    /// <summary>Call proxy: UpdatePersonRequest.PersonId setter.</summary>
    internal static class SelfHolder057
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UpdatePersonRequest request, Guid value) => request.PersonId = value;
    }

    /// <summary>Call proxy: Person.Category.</summary>
    internal static class SingletonHolder98
    {
        internal static PersonCategory cb0e0a2ef5edde80d05008e5d2bce0aad(Person person) => person.Category;
    }

    /// <summary>Call proxy: PersonCategory.CategoryId.</summary>
    internal static class SingletonHolder075
    {
        internal static int c6d42727a81d8ac7743b18d76d716f596(PersonCategory category) => category.CategoryId;
    }

    /// <summary>Call proxy: UpdatePersonRequest.Personnel_Category setter.</summary>
    internal static class SharedInstanceHolderF
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UpdatePersonRequest request, int? value) => request.Personnel_Category = value;
    }

    /// <summary>Call proxy: Person.PersonBaseData (sent as the update's Reference).</summary>
    internal static class ce01b91a4ec923df6600e9d14884182c7
    {
        internal static PersonBaseData cb0e0a2ef5edde80d05008e5d2bce0aad(Person person) => person.PersonBaseData;
    }

    /// <summary>Call proxy: UpdatePersonRequest.Reference setter.</summary>
    internal static class SingletonHolder1416
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UpdatePersonRequest request, PersonBaseData value) => request.Reference = value;
    }

    /// <summary>Call proxy: Person.FullName.</summary>
    internal static class SingletonHolder485
    {
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(Person person) => person.FullName;
    }

    /// <summary>Call proxy: UpdatePersonRequest.FullName setter.</summary>
    internal static class c026b0646a5f6416a79db97b4041149ec
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UpdatePersonRequest request, string value) => request.FullName = value;
    }

    /// <summary>Call proxy: Person.LicensePlate.</summary>
    internal static class SingletonHolder1216
    {
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(Person person) => person.LicensePlate;
    }

    /// <summary>Call proxy: UpdatePersonRequest.LicensePlate setter.</summary>
    internal static class StateHolder103
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(UpdatePersonRequest request, string value) => request.LicensePlate = value;
    }
}
