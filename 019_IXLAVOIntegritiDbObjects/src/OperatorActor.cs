/*
 * Concrete Actor with no members of its own, distinguished only by its ActorType.Operator type id
 * and display names.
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
   [TypeId(ActorType.Operator)]
   [EntityDisplayName("Operator", "Operators")]
   public class OperatorActor : Actor
   {
      public OperatorActor()
      {
 
      }
   }
}
