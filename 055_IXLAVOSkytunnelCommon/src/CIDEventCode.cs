namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// One Contact ID event code: the code, what its point number is (input, user or system) and its description.
    /// </summary>
    public class CIDEventCode
    {
        public CIDEventCode(ushort code, CIDDataType dataType, string description)
        {
            Code = code;
            DataType = dataType;
            Description = description;
        }

        public ushort Code { get; }

        public CIDDataType DataType { get; }

        public string Description { get; }
    }

    /// <summary>
    /// One Contact ID category (a decade of event codes): its first code, transition class and description.
    /// </summary>
    public class CIDEventCategory
    {
        public CIDEventCategory(ushort code, CIDTransitionClass transitionType, string description)
        {
            Code = code;
            TransitionType = transitionType;
            Description = description;
        }

        public ushort Code { get; }

        public CIDTransitionClass TransitionType { get; }

        public string Description { get; }
    }
}
