/*
 * Describes one menu group for COM clients: Name and Notes are plain stored values, Index and
 * StructIndex always read 0, and Refresh and Update return without doing anything. The owning
 * panel is stored by setPanel, which InsightMenuGroupsW calls right after construction, and read
 * back through Panel.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    [Guid("221F4E14-7362-41C4-BCE0-67DC4FC2F31C"), ClassInterface(ClassInterfaceType.None)]
    public class InsightMenuGroupW : IInsightMenuGroupW, IInsightItemW, IInsightPanelItemW
    {
        protected InsightPanelW _IMPPanel;
        public string Name { get; set; }
        public int Index
        {
            get { return 0; }
        }
        public int StructIndex
        {
            get { return 0; }
        }
        public void Refresh()
        {
            return;
        }

        public void Update()
        {
            return;
        }

        public string Notes { get; set; }

        public InsightMenuGroupW()
        {
        }

        public InsightPanelW Panel
        {
            get { return _IMPPanel; }
        }
        #region _IMP
        /// <summary>
        /// Hidden from COM; Panel stays null until this is called.
        /// </summary>
        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            _IMPPanel = panel;
        }
        #endregion
    }

    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class MenuGrpEnum : InsightEnumerator<InsightMenuGroupsW, InsightMenuGroupW>
    {
        public MenuGrpEnum(InsightMenuGroupsW lifts)
            : base(lifts)
        {
        }
    }
}
