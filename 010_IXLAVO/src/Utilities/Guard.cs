namespace Utilities
{
    using System;

    /// <summary>
    /// Argument guard helpers
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Returns an object if assigned otherwise throws an <see cref="ArgumentNullException"/>.
        /// </summary>
        /// <typeparam name="T">The type of object to test and return.</typeparam>
        /// <param name="o">The object to be tested to be not null.</param>
        /// <param name="argumentName">The name for the expception if it has to be thrown.</param>
        /// <returns>The object that was successfully tested.</returns>
        public static T ThrowIfNull<T>(this T o, string argumentName)
            where T : class
        {
            // Casting to object avoids any user-defined == on T, so only a real null reference
            // fails.
            if ((object)o == null)
            {
                throw new ArgumentNullException(argumentName);
            }

            // Returns the argument so the check can sit inline, e.g. this.x = x.ThrowIfNull("x").
            return o;
        }
    }
}
