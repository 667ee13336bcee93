/*
 * Supplies a reflection Binder whose only custom behaviour is in SelectMethod. That method picks
 * the first candidate whose parameter list accepts the given argument types, and falls back to the
 * default binder when none does. The matching also lets a non-enum argument type bind to an enum
 * parameter through the enum's underlying type. Field, method-call, conversion, reordering and
 * property binding are all passed to Type.DefaultBinder unchanged.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace App.Networking
{
    /// <summary>
    /// Binder to choose the correct Method implementation.
    /// </summary>
    public class OverloadBinder : Binder
    {
        public OverloadBinder()
        {
        }

        /// <summary>
        /// Selects the method for production.
        /// </summary>
        /// <param name="bindingAttr">The binding attribute.</param>
        /// <param name="match">The match.</param>
        /// <param name="types">The types.</param>
        /// <param name="modifiers">The modifiers.</param>
        /// <returns>
        /// The method that was choosen when matching the provided types.
        /// </returns>
        public override MethodBase SelectMethod(BindingFlags bindingAttr, MethodBase[] match, Type[] types, ParameterModifier[] modifiers)
        {
            // Candidates are tried in array order and the first acceptable one wins, with no
            // ranking by specificity. For example, given M(object) before M(string) and the types
            // [string], M(object) is returned.
            var method = match.FirstOrDefault(candidate => IsMatch(types, false, candidate));
            if (method == null)
            {
                // The default binder is consulted only when no candidate passes IsMatch.
                method = Type.DefaultBinder.SelectMethod(bindingAttr, match, types, modifiers);
            }
            return method;
        }

        /// <summary>
        /// Checks if the specified method is a match.
        /// </summary>
        /// <param name="argTypes">The provided types.</param>
        /// <param name="exactMatch">Whether an exact match is requested; not evaluated.</param>
        /// <param name="method">The method to compare.</param>
        /// <returns>
        ///   <c>true</c> if method is a match, else <c>false</c>.
        /// </returns>
        private static bool IsMatch(Type[] argTypes, bool exactMatch, MethodBase method)
        {
            var parameters = method.GetParameters();

            // The counts must be equal, so optional parameters and params arrays never match here
            // when arguments are left out.
            if (parameters.Length != argTypes.Length)
            {
                return false;
            }

            for (int i = 0; i < parameters.Length; i++)
            {
                var parameter = parameters[i];

                // An open generic parameter accepts any argument type, so it is not checked.
                if (parameter.ParameterType.IsGenericParameter)
                {
                    continue;
                }

                // An enum parameter compared with a non-enum argument is checked against the
                // underlying type. For an int-backed enum and the argument type int, the check
                // becomes int.IsAssignableFrom(int), which is true. An enum argument is checked
                // against the enum type itself.
                var parameterType = parameter.ParameterType.IsEnum && !argTypes[i].IsEnum ? parameter.ParameterType.GetEnumUnderlyingType() : parameter.ParameterType;

                // Assignability allows derived types and interface implementations, but not
                // numeric widening such as int to long.
                if (!parameterType.IsAssignableFrom(argTypes[i]))
                {
                    return false;
                }
            }

            // A method with no parameters matches an empty argument-type array.
            return true;
        }

        /// <summary>
        /// Binds to field.
        /// </summary>
        /// <param name="bindingAttr">The binding attribute.</param>
        /// <param name="match">The match.</param>
        /// <param name="value">The value.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The Field that was Choosen.
        /// </returns>
        public override FieldInfo BindToField(BindingFlags bindingAttr, FieldInfo[] match, object value, CultureInfo culture)
        {
            // All the remaining overrides delegate to Type.DefaultBinder, so only method selection
            // differs from the default behaviour.
            return Type.DefaultBinder.BindToField(bindingAttr, match, value, culture);
        }

        /// <summary>
        /// Binds to method.
        /// </summary>
        /// <param name="bindingAttr">The binding attribute.</param>
        /// <param name="match">The match.</param>
        /// <param name="args">The args.</param>
        /// <param name="modifiers">The modifiers.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="names">The names.</param>
        /// <param name="state">The state.</param>
        /// <returns>
        /// The Method that was Choosen.
        /// </returns>
        public override MethodBase BindToMethod(BindingFlags bindingAttr, MethodBase[] match, ref object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] names, out object state)
        {
            return Type.DefaultBinder.BindToMethod(bindingAttr, match, ref args, modifiers, culture, names, out state);
        }

        /// <summary>
        /// Changes the type.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="type">The type.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The Value that got changed
        /// </returns>
        public override object ChangeType(object value, Type type, CultureInfo culture)
        {
            return Type.DefaultBinder.ChangeType(value, type, culture);
        }

        /// <summary>
        /// Reorders the argument array.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <param name="state">The state.</param>
        public override void ReorderArgumentArray(ref object[] args, object state)
        {
            Type.DefaultBinder.ReorderArgumentArray(ref args, state);
        }

        /// <summary>
        /// Selects the property.
        /// </summary>
        /// <param name="bindingAttr">The binding attribute.</param>
        /// <param name="match">The match.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <param name="indexes">The indexes.</param>
        /// <param name="modifiers">The modifiers.</param>
        /// <returns>
        /// The Property that matches our selection criteria
        /// </returns>
        public override PropertyInfo SelectProperty(BindingFlags bindingAttr, PropertyInfo[] match, Type returnType, Type[] indexes, ParameterModifier[] modifiers)
        {
            return Type.DefaultBinder.SelectProperty(bindingAttr, match, returnType, indexes, modifiers);
        }
    }
}
