using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// The stored entity that the request addresses on its controller, so fields a record does
        /// not carry keep their values; a new one (on the request's controller and number) when none
        /// is stored yet.
        /// </summary>
        private T FindOrCreate<T>(ControllerWriteBase request) where T : Entity, new()
        {
            T entity = EntityAddressing.ResolveEntity(request.EntityReference, request.Controller) as T;
            if (entity == null)
            {
                entity = new T();
                if (entity is ControllerEntity controllerEntity)
                {
                    controllerEntity.Controller = request.Controller;
                    controllerEntity.Number = request.EntityReference.ItemNumber;
                }
            }
            return entity;
        }
    }
}
