using System.Linq;
using App.Grid;
using DevExpress.Data.Filtering;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using Xunit;
using GroupOperator = DevExpress.Data.Filtering.GroupOperator;

namespace Security.Tests
{
    public class GridFilterTests
    {
        [Fact]
        public void GridFilter_BecomesTheOrmFilterWithTypedValues()
        {
            var gridFilter = new GroupOperator(GroupOperatorType.And,
                new BinaryOperator(new OperandProperty("Number"), new OperandValue("5"), BinaryOperatorType.Less),
                new FunctionOperator(FunctionOperatorType.StartsWith, new OperandProperty("Name"), new OperandValue("Fr")));

            var filter = (AggregateExpression)gridFilter.Accept(new CriteriaFilterVisitor { EntityType = typeof(Door) });

            var parts = filter.SubExpressions.Cast<PropertyExpression>().ToList();
            Assert.Equal(2, parts.Count);
            Assert.Equal("Number", parts[0].PropertyName);
            Assert.Equal(OperatorType.Less, parts[0].OperatorType);
            Assert.Equal(5, parts[0].Args[0]);
            Assert.Equal("Name", parts[1].PropertyName);
            Assert.Equal(OperatorType.Like, parts[1].OperatorType);
            Assert.Equal("Fr*", parts[1].Args[0]);
        }

        [Fact]
        public void GridFilterOnAnEnumValueKeepsItsOperatorAndValue()
        {
            var gridFilter = new BinaryOperator(new OperandProperty("ExternalCredentialType"), new OperandValue(ExternalCredentialType.Face), BinaryOperatorType.NotEqual);

            var filter = (PropertyExpression)gridFilter.Accept(new CriteriaFilterVisitor { EntityType = typeof(ExternalCredentialData) });

            Assert.Equal("ExternalCredentialType", filter.PropertyName);
            Assert.Equal(OperatorType.DoesNotEqual, filter.OperatorType);
            Assert.Equal(ExternalCredentialType.Face, filter.Args[0]);
        }
    }
}
