using System.Collections.Generic;
using IXLAVO.ORM;
using App.Schematics;

namespace App.Ribbons
{
    /// <summary>Runs an edit on the selected records and the one the menu was opened on.</summary>
    public class EditActionCommand : EntityCollectionBase
    {
        private readonly System.Action<IEnumerable<DBObject>, DBObject> _action;

        public EditActionCommand(System.Action<IEnumerable<DBObject>, DBObject> action)
        {
            _action = action;
        }

        public override void Execute()
        {
            _action(Entitys, Entity);
        }
    }
}
