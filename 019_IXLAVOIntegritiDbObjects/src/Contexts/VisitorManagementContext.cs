/*
 * Describes a visitor management event through its visit and operator, set by the caller since the
 * class has no constructor. The descriptor list reaches into the visit by dotted paths for the
 * visitor, host and configuration, and also lists the visit, operator and two time fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Visitor Management Context")]
    public class VisitorManagementContext : ContextBase
    {
        public VisitorManagerVisit Visit { get; set; }
        public Operator Operator { get; set; }

        public static new List<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Visitor and host come first, ahead of the operator and the visit itself.
            var ps = new List<PropertyDescriptor>();
            // Names such as "Visit.Visitor" are paths through the Visit property, built with
            // nameof so a renamed member breaks the build.
            ps.Add(new DynamicPropertyDescriptor(nameof(Visit) + "." + nameof(VisitorManagerVisit.Visitor), typeof(User), new Attribute[] { new IRDisplayNameAttribute("Visitor") }, false));
            ps.Add(new DynamicPropertyDescriptor(nameof(Visit) + "." + nameof(VisitorManagerVisit.HostUser), typeof(User), new Attribute[] { new IRDisplayNameAttribute("Host") }, false));
            ps.Add(new DynamicPropertyDescriptor(nameof(Operator), typeof(Operator), new Attribute[] { new IRDisplayNameAttribute("Operator") }, false));
            ps.Add(new DynamicPropertyDescriptor(nameof(Visit), typeof(VisitorManagerVisit), new Attribute[] { new IRDisplayNameAttribute("Visit") }, false));
            ps.Add(new DynamicPropertyDescriptor(nameof(Visit) + "." + nameof(VisitorManagerVisit.AssociatedVisitConfiguration), typeof(VisitorManagementConfiguration), new Attribute[] { new IRDisplayNameAttribute("Configuration") }, false));
            // The two time entries are named by string because this class does not declare them.
            ps.Add(new DynamicPropertyDescriptor("LocalDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }, false));
            ps.Add(new DynamicPropertyDescriptor("UtcDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") }, false));
            return ps;
        }
    }
}
