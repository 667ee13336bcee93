/*
 * Pairs a numeric event code and its description with a transition and a review type, all given
 * once through the constructor.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.ReviewBase;
using System;

namespace SaltoPlugin
{
    public class SaltoEventOperation
    {
        public SaltoEventOperation(int code, string description, Transitions transition, ReviewTypes type)
        {
            Code = code;
            Description = description;
            Transition = transition;
            Type = type;
        }

        /// <summary>
        /// The setters are private, so values can change only inside this class, and here only the
        /// constructor sets them.
        /// </summary>
        public int Code { get; private set; }
        public string Description { get; private set; }
        public Transitions Transition { get; private set; }
        public ReviewTypes Type { get; private set; }
    }
}
