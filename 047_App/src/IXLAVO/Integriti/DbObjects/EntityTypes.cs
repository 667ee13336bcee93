namespace IXLAVO.Integriti.DbObjects
{
    // Entity types that DockPanelFactory.OpenEntityListPanel tests list types against. Nothing else
    // in the code names or uses them, so they carry no members.

    /// <summary>A Unibus node; its list is shown only while Unibus is enabled for the operator.</summary>
    public class UnibusNode
    {
    }

    /// <summary>Base of rule entities; their lists need explicit View permission.</summary>
    public abstract class Rule
    {
    }
}
