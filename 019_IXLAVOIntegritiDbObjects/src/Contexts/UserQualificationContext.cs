/*
 * Holds a user and one of their qualifications, with two subclasses: one that also carries a
 * review and one that adds nothing. Each subclass builds its own descriptor list. The base list
 * merges both, credit entries first, so it offers every property either subclass exposes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Util;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("User Qualification Context")]
    public class UserQualificationContext : ContextBase
    {
        /// <summary>
        /// The user goes to the base; only the qualification is kept here.
        /// </summary>
        public UserQualificationContext(User user, UserQualification qualification) : base(user)
        {
            Qualification = qualification;
        }
        
        public UserQualification Qualification { get; set; }

        /// <summary>
        /// Declared without new, yet it builds its result entirely from the two subclass lists
        /// rather than from any inherited one.
        /// </summary>
        public static List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var descriptors = new List<PropertyDescriptor>();

            // The credit list is added first, so its entries lead the result.
            descriptors.AddRange(CreditUserQualificationContext.GetPropertyDescriptors());
            
            // Union keeps the first of any entries that compare equal and appends the rest, so
            // expiring entries equal to credit ones are not repeated and the order stays credit
            // first.
            return descriptors.Union(ExpiringUserQualificationContext.GetPropertyDescriptors()).ToList();
        }
    }
    
    /// <summary>
    /// Adds the review to the user and qualification held by the base.
    /// </summary>
    public class CreditUserQualificationContext : UserQualificationContext
    {
        public CreditUserQualificationContext(User user, UserQualification qualification, ReviewJoinEntities review) : base(user, qualification)
        {
            Review = review;
        }
        
        public ReviewJoinEntities Review { get; set; }

        public static new List<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Six entries; the Review entry is the one the expiring list lacks.
            var descriptors = new List<PropertyDescriptor>();
            descriptors.Add(new DynamicPropertyDescriptor(nameof(Qualification), typeof(UserQualification), new Attribute[] { new IRDisplayNameAttribute("Qualification") }, false));
            // The name is the dotted path "Qualification.Configuration", reaching the
            // configuration through the qualification property.
            descriptors.Add(new DynamicPropertyDescriptor(nameof(Qualification) + "." + nameof(Qualification.Configuration), typeof(QualificationConfiguration), new Attribute[] { new IRDisplayNameAttribute("Configuration") }, false));
            descriptors.Add(new DynamicPropertyDescriptor(nameof(Review), typeof(ReviewJoinEntities), new Attribute[] { new IRDisplayNameAttribute("Review") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("User", typeof(User), new Attribute[] { new IRDisplayNameAttribute("User") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("LocalDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("UtcDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") }, false));
            return descriptors;
        }
    }
    
    /// <summary>
    /// Adds no state of its own; it differs from the credit context only by having no review.
    /// </summary>
    public class ExpiringUserQualificationContext : UserQualificationContext
    {
        public ExpiringUserQualificationContext(User user, UserQualification qualification) : base(user, qualification)
        {
        }

        public static new List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var descriptors = new List<PropertyDescriptor>();
            // This list uses the same attributes and time types as the credit list,
            // so its shared entries compare equal to theirs in the base union.
            descriptors.Add(new DynamicPropertyDescriptor(nameof(Qualification), typeof(UserQualification), new Attribute[] { new IRDisplayNameAttribute("Qualification") }, false));
            // Uses the same dotted path as the credit list, so the union can match it.
            descriptors.Add(new DynamicPropertyDescriptor(nameof(Qualification) + "." + nameof(Qualification.Configuration), typeof(QualificationConfiguration), new Attribute[] { new IRDisplayNameAttribute("Configuration") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("User", typeof(User), new Attribute[] { new IRDisplayNameAttribute("User") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("LocalDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("UtcDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") }, false));
            return descriptors;
        }
    }
}
