/*
 * Defines an EntityAction that targets one Input, with a mode choosing the isolate or soak state
 * and a flag for whether the isolation outlasts the Area being turned off. The class is partial,
 * so other parts may add members.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects;

[Serializable]
[EntityDisplayName("Isolate Action", "Isolate Actions")]
[TypeId(ActionType.Isolate)]
[Union]
public partial class IsolateAction : EntityAction
{
    public IsolateAction()
    {
    }

    public override ActionType ActionType => ActionType.Isolate;

    /// <summary>
    /// Hiding with new narrows the selectable targets to Input alone; get and set still pass
    /// straight through to base.Entity.
    /// </summary>
    [IRDisplayName("Input")]
    [TypeFilter(typeof(Input))]
    [IRDescription("Select the Input to be Isolated by this Action.")]
    [IRCategory("Configuration")]
    [Visibility(VisLevel.Default_WithAutoExpand)]
    public new Entity Entity
    {
        get => base.Entity;
        set => base.Entity = value;
    }

    [IRDisplayName("Mode")]
    [IRDescription("Choose whether to set the input to the isolate state or the soak state.")]
    [IRCategory("Configuration")]
    [Column]
    [Visibility(VisLevel.Default_WithAutoExpand)]
    public ActionIsolateMode IsolateMode { get; set; }

    [IRDisplayName("Sticky isolate")]
    [IRDescription(
        "Enable this option if the Input is not to be De-Isolated by Area Off.  (Isolated Inputs are normally de-isolated when the Area is turned off)")]
    [IRCategory("Configuration")]
    [Column]
    [Visibility(VisLevel.Default_WithAutoExpand)]
    public bool Sticky { get; set; }
}
