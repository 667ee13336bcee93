using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Transactions;
using System.Xml.Schema;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using PostSharp.Extensibility;
using TableAttribute = IXLAVO.ORM.Mapping.TableAttribute;
using static IXLAVO.ORM.Filter;

namespace Integriti.Aspects
{
    /// <summary>
    /// Global criteria interceptor handles site keyword (site and controller)
    /// </summary>
    internal class SiteControllerInterceptor : IXLAVO.ORM.Criteria.ICriteriaInterceptor
    {
        /// <summary>
        /// Converts Controller and Site property filters to casts on the controller and global entities
        /// </summary>
        public IXLAVO.ORM.Criteria.FilterExpression TransformFilterExpression(IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, IXLAVO.ORM.Criteria.PropertyExpression propertyExpression)
        {
            // Only the first path segment decides, so "Site.Name" and "Site" are both handled; any
            // other root returns null so other interceptors or the default handling apply.
            switch (propertyExpression.PropertyName.Split('.')[0])
            {
                case "Controller":
                    return Cast(typeof(IXLAVO.Integriti.DbObjects.ControllerEntity), propertyExpression);
                case "Site":
                    // Site matches either a global record that carries Site directly or a
                    // controller-bound record through its controller, so "Site.Name" is also tried
                    // as "Controller.Site.Name".
                    return Or(new IXLAVO.ORM.Criteria.FilterExpression[] {Cast(typeof(IXLAVO.Integriti.DbObjects.GlobalEntity), propertyExpression), Cast(typeof(IXLAVO.Integriti.DbObjects.ControllerEntity), new IXLAVO.ORM.Criteria.PropertyExpression("Controller." + propertyExpression.PropertyName, propertyExpression.OperatorType, propertyExpression.Args)), });
                default: return null;
            }
        }

        /// <summary>
        /// Converts Controller and Site property sorts to casts on the controller and global entities
        /// </summary>
        public IXLAVO.ORM.Criteria.SortElement TransformSortExpression(IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, IXLAVO.ORM.Criteria.SortElement sortElement)
        {
            // Only plain property sorts are rewritten; other sort kinds pass through unchanged.
            if (!(sortElement is IXLAVO.ORM.Criteria.PropertySort p))
                return null;
            switch (p.PropertyName.Split('.')[0])
            {
                case "Controller":
                    return new IXLAVO.ORM.Criteria.CastPropertySort(typeof(IXLAVO.Integriti.DbObjects.ControllerEntity), p.PropertyName, p.SortOrder);
                case "Site":
                    // The coalesce takes whichever cast applies per row, so global and
                    // controller-bound records sort together on one site value.
                    return new IXLAVO.ORM.Criteria.CoalescedPropertySort(new[] {new IXLAVO.ORM.Criteria.CastPropertySort(typeof(IXLAVO.Integriti.DbObjects.GlobalEntity), p.PropertyName, p.SortOrder), new IXLAVO.ORM.Criteria.CastPropertySort(typeof(IXLAVO.Integriti.DbObjects.ControllerEntity), "Controller." + p.PropertyName, p.SortOrder), });
                default: return null;

            }
        }
    }

}

namespace Integriti.Aspects
{
    /// <summary>
    /// Global criteria interceptor handles type qualified property paths
    /// </summary>
    internal class SubqueryPathInterceptor : IXLAVO.ORM.Criteria.ICriteriaInterceptor
    {
        /// <summary>
        /// Converts MRT references in queries to foreign key references
        /// </summary>
        public IXLAVO.ORM.Criteria.FilterExpression TransformFilterExpression(IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, IXLAVO.ORM.Criteria.PropertyExpression propertyExpression)
        {
            if (propertyExpression.PropertyName.StartsWith("^<"))
            {
                // Works on a copy so the caller's expression keeps its original qualified name.
                var newExpr = DeepCopy.Copy(propertyExpression);
                // Text between the leading "^<" and the first ">" names the type, so
                // "^<Door>Area.Name" yields type "Door" and remaining path "Area.Name". A name
                // with no ">" makes IndexOf return -1 and Substring throw.
                var tp = DBObjectTypeInfo.Get(newExpr.PropertyName.Substring(2, newExpr.PropertyName.IndexOf(">") - 2));
                newExpr.PropertyName = newExpr.PropertyName.Substring(newExpr.PropertyName.IndexOf(">") + 1);
                // An unknown type name falls through and returns null, leaving the expression
                // untouched.
                if (tp != null)
                {
                    // The first segment becomes the foreign key property and the rest is matched
                    // inside the subquery, so "Area.Name" tests Name on the type's rows whose ID
                    // is in Area. A path without a dot makes the next Substring throw.
                    var s = newExpr.PropertyName.Split('.');
                    newExpr.PropertyName = newExpr.PropertyName.Substring(s[0].Length + 1);
                    return AnyOf(s[0], Subquery(tp.Type, "ID").Where(newExpr));
                }
            }
            return null;
        }

        /// <summary>
        /// Not used, this is query specific
        /// </summary>
        public IXLAVO.ORM.Criteria.SortElement TransformSortExpression(IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, IXLAVO.ORM.Criteria.SortElement sortElement)
        {
            // Always null, so sorts on type-qualified paths are not rewritten here.
            return null;
        }
    }

}

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Keeps only ID, Name and ControllerType for serialization; the resolved value is held
    /// separately and excluded from XML.
    /// </summary>
    [Serializable]
    public class SerializedEntityRef<T> : IDBObjectStubProvider where T : Entity
    {
        /// <summary>
        /// The ID number of the entity
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Name of the entity. Used to avoid extra lookups just to get the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type for a possible Stub
        /// </summary>
        public ControllerType ControllerType { get; set; }

        /// <summary>
        /// Used to determine if the value has been set, since the value may be null even if set.
        /// </summary>
        [XmlIgnore]
        private bool m_valueSet;

        /// <summary>
        /// Can only set value via the set then get
        /// </summary>
        [XmlIgnore]
        private T m_value;

        /// <summary>
        /// Throws an error rather than return null when the value has not been set.
        /// </summary>
        [XmlIgnore]
        public T Value
        {
            get
            {
                // A null value is a valid set result, so unset is tracked by the flag rather than
                // by null.
                if (!m_valueSet)
                {
                    throw new FieldAccessException("The value has not been set, Call SetValue First.");
                }
                return m_value;
            }
            private set => m_value = value;
        }

        /// <inheritdoc />
        [XmlIgnore]
        public DBObject StubValue
        {
            get
            {
                try
                {
                    // ID 0 means no record, matching what the setter stores for null.
                    if (ID == 0)
                        return null;
                    // Builds an instance from ID and controller type only, with Name copied in to
                    // avoid a lookup; any failure is swallowed and yields null.
                    var retval = EntityManager.CreateInstance(ID, ControllerType) as T;
                    retval.Name = Name;
                    return retval;
                }
                catch (Exception)
                {
                }
                return null;
            }
            set
            {
                // Assigning a stub clears the resolved value flag, so Value throws until SetValue
                // is called again.
                m_valueSet = false;
                if (value is null)
                {
                    ID = 0;
                    m_value = null;
                    Name = "";

                    return;
                }

                // Throws InvalidCastException if the object is not a T.
                var vval = (T) value;
                ID = vval.ID;
                Name = vval.Name;
                // ControllerType is only updated for controller-bound entities with a controller;
                // otherwise the previous type is kept.
                if (value is IControllerEntity cse && cse.Controller != null)
                {
                    ControllerType = cse.Controller.ControllerType;
                }
            }
        }

        /// <summary>
        /// Indicates that the value was set with SetValue and is therefore valid. When false, the value may be valid but it has not been set so that the value can be null
        /// </summary>
        public bool HasValue()
        {
            return m_valueSet;
        }

        /// <summary>
        /// Set the value, also set m_valueSet to indicate that the value can be returned now
        /// </summary>
        public void SetValue(T val)
        {
            Value = val;
            m_valueSet = true;
        }

        public override string ToString()
        {
            // Falls back to the ID when no name is held; an empty Name after a null assignment is
            // returned as is.
            return Name ?? ID.ToString();
        }
    }

}

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// It is not possible to pass multiple types to a method such as GetExternal<Entity, Keywords> in the old Protegent connection. This stub class should work around that while still being compatible with the current interface and processing time.
    /// </summary>
    [Table(NoDDLChecking = true, Name = "VEntityStub")]
    public class VEntityStub : DBObject
    {
        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        [PrimaryKey()]
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the Address
        /// </summary>
        [Column()]
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the Keyword Site
        /// </summary>
        [ManyToOne(ColumnName = "Site_ID")]
        [DelayLoad(false)]
        public SiteKeyword Site { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        [Column()]
        public string Name { get; set; }

    }

}
