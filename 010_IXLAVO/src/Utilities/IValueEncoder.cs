/*
 * Contract with one Evaluate overload per node type, chosen by static type.
 */
namespace Utilities {
    public interface IValueEncoder
    {
        object Evaluate(ValueNode node);
        object Evaluate(UnaryOperatorNode node);
        object Evaluate(BinaryOperatorNode node);
    }
}
