/*
 * Converts values between paired enum types through a static registry, and maps several platform
 * enums and operator tokens onto application values. CreateEnumMap builds a two-way map for a type
 * pair and registers it under both types, so a lookup by either type finds the same map, which
 * then picks its direction from the input's runtime type. ConvertEnumStrict throws when no map or
 * value matches, TryConvertEnum returns false, and the instance ConvertEnum records a warning or
 * error on the session given to the constructor and falls back to the zero value. The remaining
 * static methods are self-contained switches that do not touch the registry.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IntegritiPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed partial class EnumMapper
    {
        /// <summary>
        /// Receives the warnings and errors raised by ConvertEnum; the static conversion methods
        /// never use it.
        /// </summary>
        private EntityWriteSession errorReporter;

        /// <summary>
        /// Shared by every instance and static method; each map is stored twice, once under each of
        /// its two enum types.
        /// </summary>
        private static Dictionary<Type, Binding> bindings = new Dictionary<Type, Binding>();

        public EnumMapper(EntityWriteSession session)
        {
            errorReporter = session;
        }

        /// <summary>
        /// Convert something to something else.
        /// </summary>
        public TResponse ConvertEnum<TResponse>(Enum tInput)
        {
            // A registered map with a matching value returns at once and reports nothing.
            if (TryConvertEnum(tInput, out TResponse o))
            {
                return o;
            }

            string context = "No response for input";
            string message = $"Don't know how to convert to {typeof(TResponse)}";
            
            ErrorType errorType = ErrorType.UnknownEnum;
            // A map found for TResponse means the type is known but this input value is not
            // paired, so the message names the pair's two types and the error type narrows to an
            // unknown value.
            if (bindings.TryGetValue(typeof(TResponse), out var twoWayConversion))
            {
                message =
                    $"Don't know how to convert from {tInput}. Not a valid response for translation, valid responses are : {twoWayConversion.GetFromType()}, {twoWayConversion.GetToType()}.";
                errorType = ErrorType.UnknownEnumValue;
            }
            
            // Failures with CommonCodebase as the target are recorded as errors, while every other
            // target type only produces a warning; in both cases the method still returns.
            if (typeof(IntegritiPlatformDefinitions.CommonCodebase) !=
                typeof(TResponse)) errorReporter.AddWarning(errorType, context, message);
            else errorReporter.AddError(errorType, context, message);

            // The fallback is the value 0 of the target type, whether or not the enum names a
            // member with that value; Enum.ToObject throws ArgumentException if TResponse is not
            // an enum.
            return (TResponse)Enum.ToObject(typeof(TResponse), 0);
        }

        /// <summary>
        /// Convert from one type T1 to T2
        /// </summary>
        public static T2 ConvertEnumStrict<T2>(Enum enumInstance1)
        {
            // Unlike TryConvertEnum, this throws a plain Exception when T2 has no map, and Convert
            // throws when the value has no pair.
            if (!bindings.TryGetValue(typeof(T2), out var conv))
                throw new Exception($"Coded error: No conversion registered to :{typeof(T2)}");

            // The map picks its direction from the input's runtime type, so the input must be the
            // pair's other type; the hop through object lets the Enum result be cast to the
            // unconstrained T2.
            return (T2)(object)conv.Convert(enumInstance1);
        }
        
        public static bool TryConvertEnum<T2>(Enum input, out T2 acrConverted)
        {
            // A missing map and a missing value both return false, with acrConverted set to
            // default(T2).
            if (!bindings.TryGetValue(typeof(T2), out var conv))
            {
                acrConverted = default;
                return false;
            }

            if(!conv.TryConvert(input, out var conv2))
            {
                acrConverted = default;
                return false;
            }

            acrConverted = (T2)(object)conv2;
            return true;
        }
        
        /// <summary>
        /// Matches an operator token exactly and case-sensitively; a null or empty token, one
        /// longer than three characters, or an unrecognised one throws a plain Exception.
        /// </summary>
        public static IntegritiPlatformDefinitions.MACRO_OPERATORS ParseMacroOperator(string nameOfOp)
        {
            if (nameOfOp == null)
            {
                throw new Exception($"Unable to comparse {nameOfOp} to GreaterThan);");
            }
            // Switching on length and then on one character narrows the token to a few candidates,
            // and the Contains check against a short literal list then confirms the whole token,
            // since with the length fixed only an exact match is a substring.
            switch (nameOfOp.Length)
            {
                // Two-character tokens are keyed on their second character, so '<=' and '>=' share
                // the '=' case and are told apart by the Contains checks: '>=' fails the first
                // list and returns GREATERTHANEQUAL.
                case 2:
                    switch (nameOfOp[1])
                    {
                        case '&':
                            if (", && , ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.AND;
                            break;
                        case '<':
                            if (", <<, ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.SHIFTLEFT;
                            break;
                        case '=':
                            if (", <=, ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.LESSTHANEQUAL;
                            if (", >=, ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.GREATERTHANEQUAL;
                            break;
                        case '>':
                            if (", >>, ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.SHIFTRIGHT;
                            break;
                        case '^':
                            if (", ^= , ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.XOR;
                            break;
                        case 'n':
                            break;
                        case 'r':
                            if (", or , ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.OR;
                            break;
                        case 's':
                            break;
                        case '|':
                            if (", || , ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.OR;
                            break;
                    }
                    break;
                case 3:
                    switch (nameOfOp[0])
                    {
                        case 'a':
                            if (", and , ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.AND;
                            break;
                        case 'x':
                            if (", xor , ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.XOR;
                            break;
                    }
                    break;
                // Single-character tokens are keyed on the character itself; '&', '|' and '^' map
                // to the bitwise operators, separate from the longer forms.
                case 1:
                    switch (nameOfOp[0])
                    {
                        case '&':
                            if (", &,".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.BITAND;
                            break;
                        case '*':
                            if (", *, ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.MULTIPLY;
                            break;
                        case '+':
                            if (", +, ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.ADD;
                            break;
                        case '-':
                            if (", -, ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.SUBTRACT;
                            break;
                        case '/':
                            if (", /,  ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.DIVIDE;
                            break;
                        case '<':
                            if (", < ,".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.LESSTHAN;
                            break;
                        case '=':
                            if (", = ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.EQUALS;
                            break;
                        case '>':
                            if (", > ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.GREATERTHAN;
                            break;
                        case '^':
                            if (", ^,".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.BITXOR;
                            break;
                        case '|':
                            if (", |, ".Contains(nameOfOp))
                                return IntegritiPlatformDefinitions.MACRO_OPERATORS.BITOR;
                            break;
                    }
                    break;
            }
            // Reached by any token length other than 1 to 3, and by a token whose character case
            // exists but whose Contains check fails; for example '<>' lands in the '>' case and
            // fails the ', >>, ' list.
            throw new Exception($"Unable to comparse {nameOfOp} to GreaterThan);");
        }

        /// <summary>
        /// Two-way lookup between a pair of enum types; the dictionaries are static, so all
        /// instances with the same T1 and T2 share one pair of tables.
        /// </summary>
        private sealed class BidirectionalEnumMap<T1, T2> : Binding
        {
            /// <summary>
            /// Fills both directions in one call; Dictionary.Add throws ArgumentException on a
            /// duplicate key in either direction, so each value may pair with only one other.
            /// Returns the map so calls can be chained.
            /// </summary>
            public BidirectionalEnumMap<T1, T2> AddPair(T1 val1, T2 val2)
            {
                forwardMap.Add(val1, val2);
                reverseMap.Add(val2, val1);
                return this;
            }

            private static Dictionary<T1, T2> forwardMap = new Dictionary<T1, T2>();
            private static Dictionary<T2, T1> reverseMap = new Dictionary<T2, T1>();

            public void Register(Enum value1, Enum value2)
            {
                // Check if IntegritiPlatformDefinitions code base.
                if (typeof(IntegritiPlatformDefinitions.CommonCodebase) != value1.GetType())
                {
                    throw new Exception();
                }

                var ret = AddPair((T1)(object)value1, (T2)(object)value2);
            }

            /// <summary>
            /// The direction follows the input's runtime type, tested against T1 first; an input of
            /// neither type returns false with item2 null, while a missing key returns false with
            /// item2 holding the target type's boxed default, its zero value.
            /// </summary>
            public bool TryConvert(Enum item1, out Enum item2)
            {
                var ret = false;
                object answer = null;
                if (item1 is T1 arg1)
                {
                    ret = forwardMap.TryGetValue(arg1, out var val);

                    answer = val;
                }
                else if (item1 is T2 arg2)
                {
                    ret = reverseMap.TryGetValue(arg2, out var val);

                    answer = val;
                }

                item2 = (Enum)answer;
                return ret;
            }

            /// <summary>
            /// Uses the same direction rule as TryConvert, but a missing key is rethrown as a plain
            /// Exception with the original as inner exception; an input of neither type fails the
            /// T2 cast with an InvalidCastException that is not wrapped.
            /// </summary>
            public Enum Convert(Enum item1)
            {
                try
                {
                    if (item1 is T1 arg1) return (Enum)(object)forwardMap[arg1];

                    return (Enum)(object)reverseMap[(T2)(object)item1];
                }
                catch (KeyNotFoundException e)
                {
                    throw new Exception($"Unable to convert {item1}", e);
                }
            }

            public Type GetFromType()
            {
                return typeof(T1);
            }

            public Type GetToType()
            {
                return typeof(T2);
            }
        }

        /// <summary>
        /// Lets one dictionary hold maps for different enum pairs, with callers converting through
        /// plain Enum values.
        /// </summary>
        public interface Binding
        {
            Enum Convert(Enum enum1);
            bool TryConvert(Enum item1, out Enum item2);
            Type GetFromType();
            Type GetToType();
        }

        /// <summary>
        /// Registers the new, empty map under both of its types before any pairs are added;
        /// Dictionary.Add throws if either type is already registered, so an enum type can belong
        /// to only one pair. Callers fill the returned map with AddPair.
        /// </summary>
        private static BidirectionalEnumMap<T1, T2> CreateEnumMap<T1, T2>()
        {
            var oConvert = new BidirectionalEnumMap<T1, T2>();
            bindings.Add(oConvert.GetFromType(), oConvert);
            bindings.Add(oConvert.GetToType(), oConvert);
            return oConvert;
        }

        /// <summary>
        /// Only the four listed door states have a transition; every other state becomes LOG_NONE.
        /// </summary>
        internal static ReviewBase.Transitions DoorStateToTransition(IntegritiPlatformDefinitions.DOOR_STATE_T curState)
        {
            switch (curState)
            {
                case IntegritiPlatformDefinitions.DOOR_STATE_T.DOOR_ACCESS:
                    return ReviewBase.Transitions.DOOR_ACCESS;
                case IntegritiPlatformDefinitions.DOOR_STATE_T.DOOR_CLOSED:
                    return ReviewBase.Transitions.DOOR_CLOSED;
                case IntegritiPlatformDefinitions.DOOR_STATE_T.DOOR_OPEN:
                    return ReviewBase.Transitions.DOOR_OPEN;
                case IntegritiPlatformDefinitions.DOOR_STATE_T.DOOR_OVERRIDE:
                    return ReviewBase.Transitions.DOOR_OVERRIDE;
                default:
                    return ReviewBase.Transitions.LOG_NONE;
            }
        }

        /// <summary>
        /// Determines the controller hardware type from the device info.
        /// </summary>
        public static Controller.ControllerHardwareTypes GetControllerHardwareType(
            IntegritiPlatformDefinitions.DEV_INFO_T device)
        {
            // The software flag and the detected model together pick one of four hardware types;
            // bHardware is the negation of bSoftware, so exactly one of the two is true, and any
            // other model gives Unknown.
            var bSoftware = device.IS_SOFTWARE();
            var bHardware = !device.IS_SOFTWARE();
            var model = device.DETERMINE_MODEL();

            if (bSoftware && model == IntegritiPlatformDefinitions.DET_MODEL_T.DET_OSDP)
                return Controller.ControllerHardwareTypes.Integriti_IAC;
            if (bSoftware && model == IntegritiPlatformDefinitions.DET_MODEL_T.DET_MAX) return Controller.ControllerHardwareTypes.Integriti_ISC;
            if (bHardware && model == IntegritiPlatformDefinitions.DET_MODEL_T.DET_OSDP) return Controller.ControllerHardwareTypes.Infiniti_IAC;
            if (bHardware && model == IntegritiPlatformDefinitions.DET_MODEL_T.DET_MAX) return Controller.ControllerHardwareTypes.Infiniti_ISC;
            return Controller.ControllerHardwareTypes.Unknown;
        }

        /// <summary>
        /// Fixed one-to-one table from global platform states to transitions whose names do not
        /// line up with the state names, so each pair must be edited on its own; any state not
        /// listed gives INTEGRITI_GLOBAL_UNKNOWN_STATE.
        /// </summary>
        internal static ReviewBase.Transitions GlobalStateToTransition(IntegritiPlatformDefinitions.GLOBAL_STATES_T state)
        {
            switch (state)
            {
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_ALARM:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_ALERT_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_NONE:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_NORMAL_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_MASK:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_INITIAL_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_ORIENT:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_WARNING_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_FAULT:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_FIRE_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_RANGE:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_SECURITY_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_TAMPERL:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_MEDICAL_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_TAMPERH:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_MANUAL1_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_TAMPER:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_MANUAL2_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_ZST_FAIL:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_MANUAL3_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_LOW_BATT:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_MANUAL4_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_CRYPT_FAIL:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_AUTO1_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_POLL_FAIL:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_AUTO2_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_12:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_AUTO3_STATE;
                case IntegritiPlatformDefinitions.GLOBAL_STATES_T.GLOBAL_STATE_SOAKING:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_AUTO4_STATE;
                default:
                    return ReviewBase.Transitions.INTEGRITI_GLOBAL_UNKNOWN_STATE;
            }
        }
    }
}
