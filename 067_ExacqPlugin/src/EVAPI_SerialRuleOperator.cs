/*
 * Int-backed comparison operators used by serial rule patterns, numbered 0 to 8 explicitly.
 */
namespace ExacqPlugin
{
    public enum EVAPI_SerialRuleOperator : int
    {
        Unknown = 0, //!< SERIALRULEOP_UNKNOWN
        Equal = 1, //!< SERIALRULEOP_EQUAL
        NotEqual = 2, //!< SERIALRULEOP_NOTEQUAL
        GreaterOrEqual = 3, //!< SERIALRULEOP_GREATEROREQUAL
        LessOrEqual = 4, //!< SERIALRULEOP_LESSOREQUAL
        GreaterThan = 5, //!< SERIALRULEOP_GREATERTHAN
        LessThan = 6, //!< SERIALRULEOP_LESSTHAN
        Contains = 7, //!< SERIALRULEOP_CONTAINS
        NotContains = 8, //!< SERIALRULEOP_NOTCONTAINS
        /// <summary>
        /// Max follows NotContains and so equals 9, one past the last operator.
        /// </summary>
        Max
    }
}
