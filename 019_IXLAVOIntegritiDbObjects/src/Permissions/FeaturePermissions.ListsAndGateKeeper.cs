/*
 * Adds six boolean permission flags to the partial feature-permissions object, covering list
 * sorting and column changes, the gatekeeper window's close, minimize and restore-down actions,
 * and slideshow control. Each flag carries the same indexed Field mapping attribute.
 */
namespace IXLAVO.Integriti.DbObjects.Permissions
{
	using IXLAVO.Integriti.DbObjects.Permissions;
	using IXLAVO.ORM;
	using IXLAVO.ORM.Mapping;
	using Newtonsoft.Json;
	using PostSharp.Extensibility;
	using PostSharp.Patterns.Diagnostics;
	using PostSharp.Patterns.Model;
	using System;

	/// <summary>
	/// Controls what Client GUI features the operator has access to of the client.
	/// </summary>
    public partial class FeaturePermissions : DBObject
    {
        /// <summary>
        /// Each of these auto-properties starts as false on a new instance until it is set.
        /// </summary>
        [Field(Index = true, Description = "Abstract Bit Field")]
        public bool CanSortLists { get; set; }

        [Field(Index = true, Description = "Abstract Bit Field")]
        public bool CanModifyListColumns { get; set; }


        /// <summary>
        /// The three gatekeeper flags are separate, so any one window action can be allowed on its
        /// own.
        /// </summary>
        [Field(Index = true, Description = "Abstract Bit Field")]
        public bool CanCloseGateKeeper { get; set; }


        [Field(Index = true, Description = "Abstract Bit Field")]
        public bool CanMinimizeGateKeeper { get; set; }


        [Field(Index = true, Description = "Abstract Bit Field")]
        public bool CanRestoreDownGateKeeper { get; set; }


        [Field(Index = true, Description = "Abstract Bit Field")]
        public bool CanControlSlideshow { get; set; }

	}
}
