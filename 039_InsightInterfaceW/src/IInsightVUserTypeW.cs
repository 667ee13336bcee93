/*
 * Declares a user-type record for COM: settable Name and Notes, read-only Panel and Index, and
 * Refresh, at dispatch IDs 1 to 5.
 */
namespace InsightInterfaceW
{
    using System.Runtime.InteropServices;

    [Guid("4D135344-4209-44C3-8321-732C338EE522")]
    public interface IInsightVUserTypeW
    {
        [DispId(1)]
        string Name { get; set; }

        [DispId(2)]
        IInsightVPanelW Panel { get; }

        [DispId(3)]
        int Index { get; }

        [DispId(4)]
        void Refresh();

        [DispId(5)]
        string Notes { get; set; }
    }
}
