/*
 * Fixed description of one event code, built only through the constructor: its text, the review
 * transition and type it maps to, and a door state change that defaults to None.
 */
using System;
using IXLAVO.Integriti.DbObjects;

namespace SaltoPlugin
{
    public class SaltoEventOperation
    {
        public int Code { get; private set; }
        public string Description { get; private set; }
        public ReviewBase.Transitions Transition { get; private set; }
        public ReviewBase.ReviewTypes Type { get; private set; }
        public SaltoDoorStateChange StateChange { get; private set; }

        public SaltoEventOperation(int code, string description, ReviewBase.Transitions transition, ReviewBase.ReviewTypes type, SaltoDoorStateChange stateChange = SaltoDoorStateChange.None)
        {
            Code = code;
            Description = description;
            Transition = transition;
            Type = type;
            StateChange = stateChange;
        }
    }
}
