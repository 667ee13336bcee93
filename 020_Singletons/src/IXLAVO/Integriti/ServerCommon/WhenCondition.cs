/*
 * Holds two rule sets for one action, one granting and one denying, and turns them into an
 * ActionAllowed result against an IStateOracle. Both sets start empty and are filled by callers.
 * DoReduction and CopyCondition apply the matching PermissionRules operation to each set.
 */
namespace IXLAVO.Integriti.ServerCommon
{
    public class WhenCondition
    {
        public WhenCondition()
        {
            AllowWhen = new PermissionRules();
            DenyWhen = new PermissionRules();
        }

        /// <summary>
        /// Representing when this action will be denied
        /// </summary>
        public PermissionRules DenyWhen { get; private set; }
        /// <summary>
        /// A collection of properties that will be permissed
        /// </summary>
        public PermissionRules AllowWhen { get; private set; }

        /// <summary>
        /// How allowed is that to be?
        /// </summary>
        public ActionAllowed IsValid(IStateOracle stateOracle)
        {
            // Deny is checked first, so it overrides allow: if both sets evaluate true, the result
            // is ExplicitlyDenied.
            if (DenyWhen.Evaluate(stateOracle))
                return ActionAllowed.ExplicitlyDenied;
            else if (AllowWhen.Evaluate(stateOracle))
                return ActionAllowed.Allowed;
            // Neither set matched, so access is denied by default rather than explicitly.
            return ActionAllowed.Denied;
        }

        public void DoReduction()
        {
            AllowWhen.DoReduction();
            DenyWhen.DoReduction();
        }
        internal WhenCondition CopyCondition()
        {
            var newCondition = new WhenCondition();
            // The copy gets rule sets from CopyRules in place of the empty ones its constructor
            // made.
            newCondition.AllowWhen = AllowWhen.CopyRules();
            newCondition.DenyWhen = DenyWhen.CopyRules();
            return newCondition;
        }


        public override bool Equals(object obj)
        {
            if (obj is WhenCondition other)
            {
                return (this.AllowWhen, this.DenyWhen) ==

                    (other.AllowWhen, other.DenyWhen);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return (AllowWhen, DenyWhen).GetHashCode();
        }

        internal static WhenCondition CreateSerialisationBase()
        {
            var pc = new WhenCondition();
            pc.AllowWhen = new PermissionRules();
            pc.DenyWhen = new PermissionRules();
            return pc;
        }
    }
}
