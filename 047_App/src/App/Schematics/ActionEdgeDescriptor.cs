using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace App.Schematics
{
    /// <summary>Sends one action on the given edge, aimed at each selected record in turn.</summary>
    public class ActionEdgeDescriptor : EntityCollectionBase
    {
        private readonly Action _action;
        private readonly ActionEdgeType _edge;

        public ActionEdgeDescriptor(Action action, ActionEdgeType edge)
        {
            _action = action;
            _edge = edge;
        }

        public override void Execute()
        {
            foreach (DBObject entity in Entitys ?? new[] { Entity })
            {
                _action.SetAffectedObject(entity);
                ClientContext.ClientSession.Services.ControlContext.InvokeAction(_action, _edge);
            }
        }
    }
}
