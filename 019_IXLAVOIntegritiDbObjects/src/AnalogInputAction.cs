 /*
  * Defines an action entity of type AnalogInput that pairs a target entity with an integer value
  * to apply to it. It adds no logic; both properties only carry data, with attributes supplying
  * display and mapping details.
  */
 using IXLAVO.ORM; 
 using IXLAVO.ORM.Mapping; 
 
 using System;  
 using System.Data.SqlTypes;  
 using IXLAVO.Util.Translation; 
 

 namespace IXLAVO.Integriti.DbObjects 
 {
 
    [Union]
    [Serializable]
    [TypeId(ActionType.AnalogInput)]
    [EntityDisplayName("Analog Input Action", "Analog Input Actions")]
    public class AnalogInputAction: EntityAction 
    { 
        public AnalogInputAction() : base()
        {

        } 
 
#region Action
         /// <summary>
         /// Matches the TypeId attribute on the class, so the two must change together.
         /// </summary>
         public override ActionType ActionType 
                { 
                    get 
                    { 
                        return ActionType.AnalogInput; 
 
                    } 
                } 
#endregion 

		#region Config
		
        		/// <summary>
        		/// Re-declared only to attach these attributes. Reads and writes go straight to
        		/// base.Entity, so no separate state exists.
        		/// </summary>
        		[IRDisplayName("Input")]
		[IRDescription("Select the Input to be controlled by this Action.")]
		[IRCategory("Configuration")]


		[TypeFilter(typeof(Input))]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		new public Entity Entity
		{
			get { return base.Entity; }
			set { base.Entity = value; }
		}
		#endregion

		#region Config (Config)

        		/// <summary>
        		/// Any int is accepted, since the setter performs no range checks.
        		/// </summary>
        		[IRDisplayName("Value")]
		[IRDescription("The value to set the Analog part of the Input to")]		[Column]
		[IRCategory("Config")]

		public  int Value { get; set; }
		#endregion
	
	} 
	
 } 
