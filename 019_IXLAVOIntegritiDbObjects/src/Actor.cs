/*
 * Abstract base for actor records, mapped to a database table with delay loading turned off,
 * carrying a generated database ID and a display Name. Concrete actor kinds derive from it, and
 * ToString shows the Name.
 */
namespace IXLAVO.Integriti.DbObjects
{
   using System;
   using IXLAVO.ORM.Mapping;
   using IXLAVO.Util.Translation;
   using System;
using IXLAVO.Util;
using IXLAVO.ORM;
using System.ComponentModel;

   [Serializable]
   [Table]
   [DelayLoad(false)]
   public abstract partial class Actor : DBObject
   {
      protected Actor()
      {
 
      }
      public override string ToString()
      {
         // A null Name yields an empty string, so callers displaying an actor never receive null.
         return Name ?? "";
      }

      /// <summary>
      /// The identifier for the <see cref="ID"/> property.
      /// </summary>
      [IRDescription("The ID of this object in the database.")]
      [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
      [IXLAVO.Util.Translation.IRDisplayName("Database ID")]
      [System.ComponentModel.ReadOnly(true)]
      [Visibility(VisLevel.InPropertyGrid_Hidden)]
      public long ID { get; set; }
     
      /// <summary>
      /// Name is the one mapped column declared here, and it is also flagged as an import key.
      /// </summary>
      [IXLAVO.Util.Translation.IRDisplayName("Name")]
      [Column]
      [Visibility(
          VisLevel.InGrid |
          VisLevel.InPropertyGrid |
          VisLevel.InWebInterface |
          VisLevel.InMultiSelect |
          VisLevel.ImportExport |
          VisLevel.Filter |
          VisLevel.ImportKey)]
      public string Name
      {
         get;set;
      }
   }
}
