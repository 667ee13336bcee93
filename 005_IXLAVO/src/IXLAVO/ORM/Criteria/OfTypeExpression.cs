using IXLAVO.ORM.Engine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// A filter expression that uses the entity type(s) as part of the criteria
    /// </summary>
    [Serializable]
    public class OfTypeExpression : FilterExpression
    {
        /// <summary>
        /// Stores only short type names, so types with the same name in different namespaces cannot
        /// be told apart.
        /// </summary>
        public OfTypeExpression(IEnumerable<string> typeNames)
        {
            this.TypeNames = typeNames.ToList();
        }

        public OfTypeExpression(IEnumerable<Type> types) :
            this(types.Select(t => t.Name))
        {            
        }

        public OfTypeExpression(params Type[] types) : this((IEnumerable<Type>)types)
        {
        }

        public OfTypeExpression()
        {

        }

        /// <summary>
        /// The name of the types (class and interface) that are valid within this expression
        /// </summary>
        public List<string> TypeNames { get; set; }

        /// <summary>
        /// The types closure of this expression as <see cref="TypeNames"/>
        /// </summary>
        public IEnumerable<Type> Types { get { return this.TypeNames.Select(tn => ORMTypeInfo.Get(tn).Type); } }

        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitOfTypeExpression(this);
        }

        /// <summary>
        /// Resolves names on each call. TypeNames is null after the parameterless constructor, and
        /// then this throws.
        /// </summary>
        public override bool HasValue()
        {
            return this.Types.Any();
        }
    }
}
