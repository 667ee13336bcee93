/*
 * Shows an entity's cross references as a tree that loads lazily. LoadReferences fetches the root
 * object's references from the data services and builds a root node with "Referred From" and
 * "Referred To" groups. Each reference node gets its detail item as Tag and an expand button, so
 * opening it the first time makes BeforeExpand fetch and add that item's own groups. Reference
 * nodes with a known type show a hyperlink in the first column, and following it opens the
 * referenced entity for editing. Icons come from one image cache shared by all instances.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.Util;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

namespace App.Schematics
{
    public partial class CrossReferenceControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Keyed by entity type, plus the two marker objects below for the group icons; IndexOf on
        /// a key gives the StateImageIndex used by tree nodes.
        /// </summary>
        private static ImageCache<object> m_imageList = new ImageCache<object>();
        /// <summary>
        /// Plain objects used only as unique keys into the image cache.
        /// </summary>
        static readonly object RIncommingImage = new object();
        static readonly object ROutgoingImage = new object();

        static CrossReferenceControl() 
        {
            // Without a registry, neither the entity icons nor the two group icons are added to
            // the cache.
            if (!EntityInfo.HasRegistry) return;
            
            foreach (EntityInfo entityInfo in EntityInfo.Registry.Entities)
                m_imageList.AddImage(entityInfo.EntityType, entityInfo.SmallIconImage);

            m_imageList.AddImage(RIncommingImage, ImageResources.DBEdit_Ref_Incomming_16x16);
            m_imageList.AddImage(ROutgoingImage, ImageResources.DBEdit_Ref_Outgoing_16x16);
        }

        public CrossReferenceControl()
        {
            InitializeComponent();

            // Shares the cache's image list with the tree so StateImageIndex values point into it.
            m_treeList.StateImageList = m_imageList.Images;
        }

     
        public void LoadReferences(DBObject dbObject)
        {
            // Clearing before the null check means a null object leaves an empty tree rather than
            // the previous object's references.
            m_treeList.Nodes.Clear();
            if (dbObject == null)
                return;

            using (new WaitFormScope(ParentForm, TS.Translate("Loading Cross References"), TS.TranslateFS("Loading Cross References for '{0}', please wait...", dbObject.ToString())))
            {
                var detail = ClientContext.ClientSession.DataServices.GetCrossReferences(dbObject.GetType(), dbObject.GetIdentity());
                // Begin/EndUnboundLoad batch the node additions; the finally block makes sure the
                // tree leaves load mode even if a call throws.
                m_treeList.BeginUnboundLoad();
                try
                {

                    var name = m_treeList.AppendNode(new object[] { detail.Name }, null);
                    name.StateImageIndex = m_imageList.IndexOf(detail.Type);
                    name.HasChildren = true;

                    AddCrossReferenceChildNodes(name, detail);
                }
                finally { m_treeList.EndUnboundLoad(); }

            }
            
        }

        void m_treeList_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            // Nodes already filled are skipped, so each reference is fetched at most once per
            // load; the root and group nodes carry no detail Tag and stop at the next check.
            if (e.Node.Nodes.Count > 0)
                return;

            CrossReferenceDetail.Item detailItem = e.Node.Tag as CrossReferenceDetail.Item;
            if (detailItem == null)
                return;

            using (new WaitFormScope(ParentForm, TS.Translate("Loading Cross References"), TS.TranslateFS("Loading Cross References for '{0}', please wait...", detailItem.Name)))
            using (new WaitCursorScope(Cursors.WaitCursor))
            {
                // Fetches by the item's type and ID, so expanding needs no loaded entity.
                var detail = ClientContext.ClientSession.DataServices.GetCrossReferences(detailItem.Type, detailItem.ID);
                m_treeList.BeginUnboundLoad();
                try
                {
                    AddCrossReferenceChildNodes(e.Node, detail);
                }
                finally { m_treeList.EndUnboundLoad(); }
            }
        }

        /// <summary>
        /// Adds both group nodes under the given node, even when a list is empty, then one child
        /// per reference. Each child has name and property cells, its detail item as Tag and an
        /// expand button.
        /// </summary>
        private void AddCrossReferenceChildNodes(TreeListNode node, CrossReferenceDetail detail)
        {
            var refFrom = m_treeList.AppendNode(new object[] { TS.Translate("Referred From") }, node);
            refFrom.StateImageIndex = m_imageList.IndexOf(RIncommingImage);
            var refTo = m_treeList.AppendNode(new object[] { TS.Translate("Referred To") }, node);
            refTo.StateImageIndex = m_imageList.IndexOf(ROutgoingImage);

            foreach (var detailItem in detail.ReferencesFrom)
            {
                var child = m_treeList.AppendNode(new object[] { detailItem.Name, detailItem.Property }, refFrom);
                child.StateImageIndex = m_imageList.IndexOf(detailItem.Type);
                child.Tag = detailItem;
                child.HasChildren = true;
            }

            foreach (var detailItem in detail.ReferencesTo)
            {
                var child = m_treeList.AppendNode(new object[] { detailItem.Name, detailItem.Property }, refTo);
                child.StateImageIndex = m_imageList.IndexOf(detailItem.Type);
                child.Tag = detailItem;
                child.HasChildren = true;
            }


        }


        void m_treeList_CustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
        {
            // Only the entity column, which has no FieldName, gets the hyperlink; the Property
            // column keeps its default editor.
            if (!string.IsNullOrEmpty(e.Column.FieldName))
                return;

            CrossReferenceDetail.Item detailItem = e.Node.Tag as CrossReferenceDetail.Item;
            // Root and group nodes have no detail item, and items without a Type cannot be opened,
            // so they keep the plain editor.
            if (detailItem == null || detailItem.Type == null)
                return;

            e.RepositoryItem = m_hyperlinkEdit;
        }

       

        void m_hyperlinkEdit_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // Marking the event handled stops the hyperlink editor's own default open action on
            // the cell text.
            e.Handled = true;

            if(m_treeList.FocusedNode == null)
                return;

            CrossReferenceDetail.Item detailItem = m_treeList.FocusedNode.Tag as CrossReferenceDetail.Item;
            if (detailItem == null)
                return;

            // Only DBObject types can be opened in the entity editor; any other type is ignored.
            if (!typeof(DBObject).IsAssignableFrom(detailItem.Type))
                return;

            ClientMetadataHolder.Instance.EditEntityItem(detailItem.Type, detailItem.ID, true);


            this.Focus();
            
        }

        void m_treeList_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (m_treeList.FocusedNode == null)
                return;

            CrossReferenceDetail.Item detailItem = m_treeList.FocusedNode.Tag as CrossReferenceDetail.Item;
            // Cancels the editor on nodes without an openable item; when no node is focused the
            // editor is left alone.
            if (detailItem == null || detailItem.Type == null)
                e.Cancel = true;
 
        }

       
    

      
    }
}
