/*
 * Concrete Actor that adds no members; only its ActorType.Controller type id and its display names
 * set it apart.
 */
namespace IXLAVO.Integriti.DbObjects
{
   using System;
   using IXLAVO.ORM.Mapping;
   using IXLAVO.Util.Translation;
   using System;
using IXLAVO.Util;
using IXLAVO.ORM;

   [Serializable]
   [Union]
   [TypeId(ActorType.Controller)]
   [EntityDisplayName("Controller", "Controllers")]
   public class ControllerActor : Actor
   {
      public ControllerActor()
      {
 
      }
   }
}
