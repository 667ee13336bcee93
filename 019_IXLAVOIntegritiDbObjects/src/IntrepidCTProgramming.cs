/*
 * Describes the Intrepid kind of comms task as an ORM-mapped entity: the class is marked as a
 * table and tied by its TypeId attribute to the Intrepid task type. It holds the connection
 * details (address, port, username, password) as columns, plus a many-to-one link to an Input and
 * seventeen fence module maps, each linked through its own FenceModN column. The base class runs
 * Preconstructor, which gives every fence map slot a fresh FenceModuleMap. Every property is a
 * plain backing field with no checks, so whatever is assigned, including null, is what gets
 * stored.
 */
using System;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects
{
   /// <summary>
   /// The TypeId attribute and the Type override below both name CommsTaskType.Intrepid, so the
   /// type used for mapping and the type reported at run time match; keep the two the same if
   /// either changes.
   /// </summary>
   [TypeId(CommsTask.CommsTaskType.Intrepid)]
   [Table]
   public class IntrepidCTProgramming : CommsTaskProgramming
   {
      #region Constructor

      /// <summary>
      /// Does no work itself, so until other code assigns values the address, username, password
      /// and online input are null and the port is 0.
      /// </summary>
      public IntrepidCTProgramming()
      {
      }

      #endregion

      #region Properties

      /// <summary>
      /// Read-only and constant: it returns Intrepid whatever the object's state, so nothing can
      /// set a different task type on this class.
      /// </summary>
      public override CommsTask.CommsTaskType Type
      {
         get
         {
            return CommsTask.CommsTaskType.Intrepid;
         }
      }
      #endregion

      #region Pre-Constructor

      /// <summary>
      /// Fills all seventeen fence map slots, FenceMap1 through FenceMap17, so each starts with its
      /// own FenceModuleMap and none holds a null reference.
      /// </summary>
      protected override void Preconstructor()
      {
         // The base setup runs first, so anything it does to shared state is in place before the
         // fence maps are created.
         base.Preconstructor();
         // Each slot gets a separate new instance, so the seventeen slots never share one map, and
         // a change to one module's map does not show in another.
         this.FenceMap1 = new FenceModuleMap();
         this.FenceMap2 = new FenceModuleMap();
         this.FenceMap3 = new FenceModuleMap();
         this.FenceMap4 = new FenceModuleMap();
         this.FenceMap5 = new FenceModuleMap();
         this.FenceMap6 = new FenceModuleMap();
         this.FenceMap7 = new FenceModuleMap();
         this.FenceMap8 = new FenceModuleMap();
         this.FenceMap9 = new FenceModuleMap();
         this.FenceMap10 = new FenceModuleMap();
         this.FenceMap11 = new FenceModuleMap();
         this.FenceMap12 = new FenceModuleMap();
         this.FenceMap13 = new FenceModuleMap();
         this.FenceMap14 = new FenceModuleMap();
         this.FenceMap15 = new FenceModuleMap();
         this.FenceMap16 = new FenceModuleMap();
         // The number of assignments here must match the number of FenceMap properties; adding an
         // eighteenth map needs a new property and a new line here.
         this.FenceMap17 = new FenceModuleMap();
         
      }


      #endregion
      #region parameters
      /// <summary>
      /// Backing field for IPAddress; it stays null until a value is assigned.
      /// </summary>
      private string ipAddress;
      /// <summary>
      /// The getter and setter only pass the string through; any checking tied to the IpAddress
      /// attribute happens elsewhere, not in this setter.
      /// </summary>
      [IRDisplayNameAttribute("IP Address")]
      [IRCategoryAttribute("Connection Details")]
      [IpAddress]
      [IRDescriptionAttribute("View or Enter the IP Address of the Intrepid system.")]
      [Column]
      public string IPAddress
      {
         get
         {
            return ipAddress;
         }
         set
         {
            ipAddress = value;
         }
      }

      /// <summary>
      /// A ushort, so only values from 0 to 65535 can be held and a negative port cannot be stored;
      /// the default is 0.
      /// </summary>
      private ushort port;
      [IRDisplayNameAttribute("Port")]
      [IRDescriptionAttribute("View or Enter the Server TCP Port Number.")]
      [Column]
      [IRCategoryAttribute("Connection Details")]
      public ushort Port
      {
         get
         {
            return port;
         }
         set
         {
            port = value;
         }
      }


      /// <summary>
      /// Backing field for Username; it is null until set, and an empty string is stored as given.
      /// </summary>
      private string username;
      [IRDisplayNameAttribute("Username")]
      [IRDescriptionAttribute("")]
      [Column]
      [IRCategoryAttribute("Connection Details")]
      public string Username
      {
         get
         {
            return username;
         }
         set
         {
            username = value;
         }
      }
       /// <summary>
       /// Backing field for Password; the setter stores the string exactly as given, with no
       /// change.
       /// </summary>
       private string password;
      [Column]
      [IRDescriptionAttribute("")]
      [IRDisplayNameAttribute("Password")]
      [IRCategoryAttribute("Connection Details")]
      public string Password
      {
         get
         {
            return password;
         }
         set
         {
            password = value;
         }
      }

      /// <summary>
      /// Holds the linked Input object itself, not an ID; the link is kept in the OnlineInput_ID
      /// column named on the property below.
      /// </summary>
      private Input onlineInput;
      /// <summary>
      /// Many-to-one link to an Input, described to users as the input to alarm when the task is
      /// not online; null means no input is linked.
      /// </summary>
      [IRDescriptionAttribute("Input to alarm when not online")]
      [IRDisplayNameAttribute("Online Input")]
      [ManyToOne(ColumnName="OnlineInput_ID")]
      public Input OnlineInput
      {
         get
         {
            return onlineInput;
         }
         set
         {
            onlineInput = value;
         }
      }

      /// <summary>
      /// Backing field for the first fence module map; the same field-plus-property pattern
      /// repeats, unchanged, for all seventeen maps.
      /// </summary>
      private FenceModuleMap fenceMap1;
      /// <summary>
      /// Each fence map property is shown under the "Fence Modules" category, marked with
      /// Composition, and mapped many-to-one through its own column, FenceMod1 here up to
      /// FenceMod17.
      /// </summary>
      [IRDisplayNameAttribute("Fence Module 1 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod1")]
      public FenceModuleMap FenceMap1
      {
         get
         {
            return fenceMap1;
         }
         // Assigning replaces the map created in Preconstructor, and assigning null leaves this
         // slot empty because the setter does no checks.
         set
         {
            fenceMap1 = value;
         }
      }

      private FenceModuleMap fenceMap2;
      [IRDisplayNameAttribute("Fence Module 2 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod2")]
      public FenceModuleMap FenceMap2
      {
         get
         {
            return fenceMap2;
         }
         set
         {
            fenceMap2 = value;
         }
      }

      private FenceModuleMap fenceMap3;
      [IRDisplayNameAttribute("Fence Module 3 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod3")]
      public FenceModuleMap FenceMap3
      {
         get
         {
            return fenceMap3;
         }
         set
         {
            fenceMap3 = value;
         }
      }
      private FenceModuleMap fenceMap4;
      [IRDisplayNameAttribute("Fence Module 4 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod4")]
      public FenceModuleMap FenceMap4
      {
         get
         {
            return fenceMap4;
         }
         set
         {
            fenceMap4 = value;
         }
      }
      private FenceModuleMap fenceMap5;
      [IRDisplayNameAttribute("Fence Module 5 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod5")]
      public FenceModuleMap FenceMap5
      {
         get
         {
            return fenceMap5;
         }
         set
         {
            fenceMap5 = value;
         }
      }

      private FenceModuleMap fenceMap6;
      [IRDisplayNameAttribute("Fence Module 6 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod6")]
      public FenceModuleMap FenceMap6
      {
         get
         {
            return fenceMap6;
         }
         set
         {
            fenceMap6 = value;
         }
      }

      private FenceModuleMap fenceMap7;
      [IRDisplayNameAttribute("Fence Module 7 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod7")]
      public FenceModuleMap FenceMap7
      {
         get
         {
            return fenceMap7;
         }
         set
         {
            fenceMap7 = value;
         }
      }

      private FenceModuleMap fenceMap8;
      [IRDisplayNameAttribute("Fence Module 8 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod8")]
      public FenceModuleMap FenceMap8
      {
         get
         {
            return fenceMap8;
         }
         set
         {
            fenceMap8 = value;
         }
      }
      private FenceModuleMap fenceMap9;
      [IRDisplayNameAttribute("Fence Module 9 ")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod9")]
      public FenceModuleMap FenceMap9
      {
         get
         {
            return fenceMap9;
         }
         set
         {
            fenceMap9 = value;
         }
      }

      /// <summary>
      /// From module 10 on, the column names gain a second digit (FenceMod10), so the column suffix
      /// always equals the property's number.
      /// </summary>
      private FenceModuleMap fenceMap10;
      [IRDisplayNameAttribute("Fence Module 10")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod10")]
      public FenceModuleMap FenceMap10
      {
         get
         {
            return fenceMap10;
         }
         set
         {
            fenceMap10 = value;
         }
      }
      private FenceModuleMap fenceMap11;
      [IRDisplayNameAttribute("Fence Module 11")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod11")]
      public FenceModuleMap FenceMap11
      {
         get
         {
            return fenceMap11;
         }
         set
         {
            fenceMap11 = value;
         }
      }

      private FenceModuleMap fenceMap12;
      [IRDisplayNameAttribute("Fence Module 12")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod12")]
      public FenceModuleMap FenceMap12
      {
         get
         {
            return fenceMap12;
         }
         set
         {
            fenceMap12 = value;
         }
      }

      private FenceModuleMap fenceMap13;
      [IRDisplayNameAttribute("Fence Module 13")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod13")]
      public FenceModuleMap FenceMap13
      {
         get
         {
            return fenceMap13;
         }
         set
         {
            fenceMap13 = value;
         }
      }

      private FenceModuleMap fenceMap14;
      [IRDisplayNameAttribute("Fence Module 14")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod14")]
      public FenceModuleMap FenceMap14
      {
         get
         {
            return fenceMap14;
         }
         set
         {
            fenceMap14 = value;
         }
      }
      private FenceModuleMap fenceMap15;
      [IRDisplayNameAttribute("Fence Module 15")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod15")]
      public FenceModuleMap FenceMap15
      {
         get
         {
            return fenceMap15;
         }
         set
         {
            fenceMap15 = value;
         }
      }

      private FenceModuleMap fenceMap16;
      [IRDisplayNameAttribute("Fence Module 16")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod16")]
      public FenceModuleMap FenceMap16
      {
         get
         {
            return fenceMap16;
         }
         set
         {
            fenceMap16 = value;
         }
      }
      /// <summary>
      /// Backing field for the last fence module map slot, the seventeenth.
      /// </summary>
      private FenceModuleMap fenceMap17;
      /// <summary>
      /// The last of the seventeen slots; its column FenceMod17 matches the final assignment in
      /// Preconstructor.
      /// </summary>
      [IRDisplayNameAttribute("Fence Module 17")]
      [IRCategoryAttribute("Fence Modules")]
      [Composition]
      [ManyToOne(ColumnName = "FenceMod17")]
      public FenceModuleMap FenceMap17
      {
         get
         {
            return fenceMap17;
         }
         set
         {
            // Like the other sixteen setters, it stores the reference as given, so two slots can
            // end up pointing at the same map if a caller assigns one map to both.
            fenceMap17 = value;
         }
      }
      #endregion
   }
}
