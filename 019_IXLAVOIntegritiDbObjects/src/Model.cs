/*
 * Defines two database-mapped actions that each set a count: one on an Area's user count, one on
 * an Input's count. Both derive from EntityAction, report a fixed ActionType that matches their
 * TypeId attribute, and re-declare the inherited Entity property so the editor restricts the
 * target to a single entity type. Each keeps its value in a private field behind a mapped column
 * property. Each builds a translated description from the state name for the given edge, the
 * target's name and the stored value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace IXLAVO.Integriti.DbObjects {
    /// <summary>
    /// Entity: [Action.SetAreaUserCountACT]
    /// </summary>
    [System.Serializable()]
    [EntityDisplayName("Area Count Assignment", "Area Count Assignments")]
    [Union()]
    [TypeId(ActionType.SetAreaUserCount)]
    public class SetAreaUserCountAction : EntityAction {
        
        /// <summary>
        /// Column: [UserCount]
        /// </summary>
        private uint userCount;
        
        /// <summary>
        /// Entity Constructor - called by db class to generate an instance of this class
        /// </summary>
        public SetAreaUserCountAction() {
        }
        
        /// <summary>
        /// Returns the same ActionType constant named in the TypeId attribute, so the type an
        /// instance reports agrees with the type it is registered under.
        /// </summary>
        public override ActionType ActionType {
            get {
                return ActionType.SetAreaUserCount;
            }
        }
        
        /// <summary>
        /// Hidden with new only to attach the Area type filter and display attributes; the getter
        /// and setter forward to base.Entity, so both properties share one stored value.
        /// </summary>
        [TypeFilter(new System.Type[] {
                    typeof(Area)})]
        [IRDisplayName("Area")]
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the Area to be adjusted by this Action.")]
        public new Entity Entity {
            get {
                return base.Entity;
            }
            set {
                base.Entity = value;
            }
        }
        
        /// <summary>
        /// Column: [UserCount]
        /// </summary>
        [Column()]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Enter the value that the Area Count will be set to when the Action is triggered.")]
        [IRCategory("Configuration")]
        [IRDisplayName("User Count")]
        public uint UserCount {
            get {
                return this.userCount;
            }
            // Held as uint, so a negative user count cannot be represented here, unlike the signed
            // Count on the input action.
            set {
                this.userCount = value;
            }
        }
        
        /// <summary>
        /// Fills {0} with the state name looked up for the action taken on this edge; for example,
        /// an entity named Lobby with UserCount 5 gives "&lt;state&gt; User Count in 'Lobby' to 5".
        /// </summary>
        public override string GetActionDescription(ActionEdgeType edgeType) {
            return TS.TranslateFS("{0} User Count in \'{1}\' to {2}", ActionInfo.GetStateName(this.ActionType, this.GetActionToTake(edgeType)), this.GetEntityName(), UserCount);
        }
    }
    
    /// <summary>
    /// Entity: [Action.SetInputCountsACT]
    /// </summary>
    [System.Serializable()]
    [Union()]
    [TypeId(ActionType.SetInputCounts)]
    [EntityDisplayName("Input Count Assignment", "Input Count Assignments")]
    public class SetInputCountsAction : EntityAction {
        
        /// <summary>
        /// Column: [Count]
        /// </summary>
        private int count;
        
        /// <summary>
        /// Entity Constructor - called by db class to generate an instance of this class
        /// </summary>
        public SetInputCountsAction() {
        }
        
        public override ActionType ActionType {
            get {
                return ActionType.SetInputCounts;
            }
        }
        
        /// <summary>
        /// Same forwarding pattern as the area action, but the type filter limits the selectable
        /// target to Input.
        /// </summary>
        [TypeFilter(new System.Type[] {
                    typeof(Input)})]
        [IRDescription("Select the Input that will have its Count adjusted by this Action.")]
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Input")]
        public new Entity Entity {
            get {
                return base.Entity;
            }
            set {
                base.Entity = value;
            }
        }
        
        /// <summary>
        /// Column: [Count]
        /// </summary>
        [Column()]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Enter the Count Value required. The selected input will have its count adjusted to this value when the" +
            " Action is triggered.")]
        [IRDisplayName("Count")]
        [IRCategory("Configuration")]
        public int Count {
            get {
                return this.count;
            }
            // Stored as a signed int, so zero and negative values are accepted as they are.
            set {
                this.count = value;
            }
        }
        
        /// <summary>
        /// Uses different wording from the area action; with Count -2 and an entity named Door, the
        /// result is "&lt;state&gt; count value of 'Door' to -2".
        /// </summary>
        public override string GetActionDescription(ActionEdgeType edgeType) {
            return TS.TranslateFS("{0} count value of \'{1}\' to {2}", ActionInfo.GetStateName(this.ActionType, this.GetActionToTake(edgeType)), this.GetEntityName(), Count);
        }
    }
}
