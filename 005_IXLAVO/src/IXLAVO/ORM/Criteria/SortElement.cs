/*
 * Sort elements form a small visitor hierarchy: each Accept routes to the matching
 * ISortElementVisitor method, so the visitor decides how each kind of sort is rendered.
 * PropertySort holds a fixed property name and direction. CastPropertySort adds a target Type, and
 * CoalescedPropertySort keeps an ordered list of PropertySort entries.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.ORM.Criteria
{
    public abstract class SortElement
    {
        public abstract object Accept(ISortElementVisitor visitor);
    }

    public class PropertySort : SortElement
    {
        private readonly string propertyName;
        private readonly SortOrder sortOrder;

        public PropertySort(string propertyName, SortOrder sortOrder)
        {
            this.propertyName = propertyName;
            this.sortOrder = sortOrder;
        }

        public string PropertyName
        {
            get { return this.propertyName; }
        }

        public SortOrder SortOrder
        {
            get { return this.sortOrder; }
        }

        public override object Accept(ISortElementVisitor visitor)
        {
            return visitor.VisitPropertySort(this);
        }

        /// <summary>
        /// Equality compares name and direction only, so a CastPropertySort equals a PropertySort
        /// with the same name and order whatever its Type.
        /// </summary>
        public override bool Equals(object obj)
        {
            PropertySort propertySort = obj as PropertySort;

            if (propertySort == null)
                return false;

            return this.PropertyName == propertySort.PropertyName && this.SortOrder == propertySort.SortOrder;
        }

        public override int GetHashCode()
        {
            // PropertyName must be non-null here because its GetHashCode is called; equal sorts
            // give equal hashes since both parts match.
            return this.PropertyName.GetHashCode() ^ this.SortOrder.GetHashCode();
        }
    }

    public class CastPropertySort : PropertySort
    {
        public Type Type { get; private set; }

        public CastPropertySort(System.Type type, string propertyName, SortOrder sortOrder) : base(propertyName, sortOrder)
        {
            this.Type = type;
        }

        public override object Accept(ISortElementVisitor visitor)
        {
            return visitor.VisitCastPropertySort(this);
        }
    }

    public class CoalescedPropertySort : SortElement
    {
        /// <summary>
        /// A public mutable field; each constructor replaces the initial empty list with a new
        /// copy, so later changes to the source sequence do not reach it.
        /// </summary>
        public List<PropertySort> CoalescedProperties = new List<PropertySort>();

        public CoalescedPropertySort(params PropertySort[] properties)
            : this((IEnumerable<PropertySort>)properties)
        {
        }

        public CoalescedPropertySort(IEnumerable<PropertySort> properties)
        {
            CoalescedProperties = new List<PropertySort>(properties);
        }

        public override object Accept(ISortElementVisitor visitor)
        {
            return visitor.VisitCoalescedPropertySort(this);
        }
    }
}
