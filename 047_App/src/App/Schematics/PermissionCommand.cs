using System;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace App.Schematics
{
    /// <summary>Runs an action; shown only while the operator's feature permissions pass its check.</summary>
    public class PermissionCommand : EntityTarget
    {
        private readonly Predicate<FeaturePermissions> _check;
        private readonly System.Action _action;

        public PermissionCommand(Predicate<FeaturePermissions> check, System.Action action)
        {
            _check = check;
            _action = action;
        }

        public override bool IsVisible
        {
            get { return ClientContext.ClientSession.Permissions.IsFeaturePermitted(_check); }
        }

        public override void Execute()
        {
            _action();
        }
    }
}
