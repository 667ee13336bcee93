using System;

namespace IXLAVO.Util;

/// <summary>
/// Check - extension methods for assertions or checking preconditions
/// </summary>
public static class Check
{
    /// <summary>
    /// An assertion that the value is not null
    /// </summary>
    public static T NotNull<T>(T value, string parameterName)
        where T : class
    {
        // The 'is null' pattern ignores any overloaded == operator on T.
        if (value is null)
        {
            throw new ArgumentNullException(parameterName);
        }
        return value;
    }
}
