namespace App.Schematics
{
    using DevExpress.XtraTreeList;

    /// <summary>
    /// Tree list that does not make nodes visible while sorting or refreshing its source
    /// </summary>
    public class SortAwareTreeList : TreeList
    {
        /// <summary>
        /// Flag indicating if it's ok to refresh the source
        /// </summary>
        private bool refreshSourceOK = true;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SortAwareTreeList()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SortAwareTreeList class with the specified data source obj as an argument.
        /// </summary>
        /// <param name="dataSourceOBJ">Data source</param>
        protected SortAwareTreeList(object dataSourceOBJ)
            : base(dataSourceOBJ)
        {
        }

        /// <summary>
        /// Disable source refresh while sorting
        /// </summary>
        protected override void OnStartSorting()
        {
            this.refreshSourceOK = false;
            base.OnStartSorting();
        }

        /// <summary>
        /// Enable source refresh
        /// </summary>
        /// <param name="makeFocusedNodeVisible">Flag indicating if the node should be visible</param>
        protected override void OnEndSorting(bool makeFocusedNodeVisible)
        {
            // The base call runs while the flag is still false, so the end of sorting never
            // scrolls to the focused node even when makeFocusedNodeVisible is true.
            base.OnEndSorting(makeFocusedNodeVisible);
            this.refreshSourceOK = true;
        }

        /// <summary>
        /// Refresh the data source method
        /// </summary>
        public override void RefreshDataSource()
        {
            // Any MakeNodeVisible call raised while the base reloads returns -1 instead of
            // scrolling.
            this.refreshSourceOK = false;
            base.RefreshDataSource();
            // This is not in a finally block, so if the base call throws the flag stays false and
            // MakeNodeVisible keeps returning -1.
            this.refreshSourceOK = true;
        }
 
        /// <summary>
        /// Makes the node visible if source refresh is allowed
        /// </summary>
        /// <param name="node">Node to make visible</param>
        /// <returns>Result of the base call, or -1 when not allowed</returns>
        public override int MakeNodeVisible(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            // Returns -1 without scrolling while a sort or reload is under way.
            if (!this.refreshSourceOK)
            {
                return -1;
            }

            return base.MakeNodeVisible(node);
        }
    }
}
