using Holders;
using IXLAVO.Integriti.Common.Exceptions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.ExpressionParser;
using Xunit;

namespace Security.Tests
{
    public class MacroExpressionVisitorTests
    {
        private static AbstractExpression Binary(string lhs, MacroExpressionOperator op, string rhs)
        {
            // The parser's node takes the right operand first.
            return new BinaryOperatorExpression(new OperatorToken(new MacroOperator { Value = op }),
                new ValueExpression(new MacroNumericToken(rhs)), new ValueExpression(new MacroNumericToken(lhs)));
        }

        [Theory]
        [InlineData("2", MacroExpressionOperator.ShiftLeft, "3", "16")]
        [InlineData("5", MacroExpressionOperator.Minus, "7", "-2")]
        [InlineData("12", MacroExpressionOperator.BitwiseXOr, "10", "6")]
        public void TwoNumericConstantsFoldIntoOneLeftToRight(string lhs, MacroExpressionOperator op, string rhs, string folded)
        {
            var result = (AbstractExpression)Binary(lhs, op, rhs).Accept(new MacroExpressionVisitor());

            Assert.IsType<ValueExpression>(result);
            Assert.Equal(folded, ((ValueToken)result.Token).Text);
        }

        [Fact]
        public void AValueThatIsNeitherNumberNorEntityStopsMacroGeneration()
        {
            Assert.Throws<IntegritiException>(() => new ValueExpression(new StringValueToken("x")).Accept(new MacroExpressionVisitor()));
        }
    }
}
