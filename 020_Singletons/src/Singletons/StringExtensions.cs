/*
 * Joins two strings with a separator, skipping the join depending on the second string.
 */
namespace Singletons;

public static class StringExtensions
{
    public static string JoinWith(this string value, string separator, string other)
    {
        // When this check reports true for other, value is returned unchanged.
        if (InstanceHolder0484.Invoke(other))
        {
            return value;
        }

        return SingletonHolder70.Invoke(separator, new string[] { value, other });
    }
}
