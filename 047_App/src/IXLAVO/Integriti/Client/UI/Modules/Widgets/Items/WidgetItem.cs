/*
 * Abstract base for every widget item. It holds the settings that are saved to XML (caption, font,
 * unique id) and the runtime links that are not saved (layout, host widget, context cache, context
 * type, edit mode). A host constructs or deserializes an item, calls Initialize to subscribe to
 * context changes, calls CreateControl, then sets LayoutItem and calls ResetLayoutItemData.
 * Context changes are moved onto the layout's UI thread before OnBoundContextChanged runs.
 * Designer editors come from OnCustomRepositoryItem, cached per property, and GotFocus,
 * PropertyRefresh and FinaliseRequested report back to the host.
 */
using App.Schematics;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    /// <summary>
    /// XmlSerializer can write or read a subclass through the WidgetItem type only if it is listed
    /// here.
    /// </summary>
    [XmlInclude(typeof(BrowserItem))]
    [XmlInclude(typeof(ActionButtonItem))]
    [XmlInclude(typeof(InformationDisplayItem))]
    [XmlInclude(typeof(ImageItem))]
    [XmlInclude(typeof(OperatorResponseItem))]
    [XmlInclude(typeof(ButtonItem))]
    [XmlInclude(typeof(AlertDetailsViewItem))]
    [XmlInclude(typeof(CheckListStepsItem))]
    [XmlInclude(typeof(ResponseHistoryItem))]
    [XmlInclude(typeof(InformationBoxItem))]
    [XmlInclude(typeof(CustomFieldItem))]
    [XmlInclude(typeof(ChallengeCacheViewerItem))]
    [XmlInclude(typeof(ChallengePassButton))]
    [XmlInclude(typeof(ChallengeFailButton))]
    [XmlInclude(typeof(CCTVItem))]
    public abstract class WidgetItem
    {
        /// <summary>
        /// Stores only non-null editors, so a property without a custom editor asks
        /// OnCustomRepositoryItem again on every call.
        /// </summary>
        private Dictionary<string, RepositoryItem> m_repositoryMap = new Dictionary<string, RepositoryItem>();
        private string m_displayText;
        private Font m_textFont;

        public WidgetItem()
        {
            // Deserialization overwrites this id with the saved UniqueNameId, because the id is a
            // public, serialized property.
            UniqueNameId = Guid.NewGuid();
            // EditMode is not serialized, so deserialized items also start in edit mode until the
            // host clears it.
            EditMode = true;
        }


        public void Initialize(LayoutControl layout,IWidgetHost parentWidget, ContextCacheBase contextCache)
        {
            Layout = layout;
            ParentWidget = parentWidget;
            ContextCache = contextCache;
            // contextCache must not be null. This subscription is what drives
            // OnBoundContextChanged.
            ContextCache.CurrentContextChanged += ContextCache_OnBoundContextChanged;
        }


        public event EventHandler GotFocus;
        protected void OnGotFocus()
        {
            if (GotFocus != null)
                GotFocus(this, null);
        }

        public event EventHandler PropertyRefresh;
        protected void OnPropertyRefresh()
        {
            if (PropertyRefresh != null)
                PropertyRefresh(this, null);
        }

        public event EventHandler<string> FinaliseRequested;
        /// <summary>
        /// Passes the response string to subscribers unchanged, and does nothing when there are
        /// none.
        /// </summary>
        protected void RequestFinalise(string response)
        {
            if (FinaliseRequested != null)
            {
                FinaliseRequested(this, response);
            }
        }

        [XmlIgnore]
        public LayoutControl Layout { get; set; }


        [XmlIgnore]
        public LayoutControlItem LayoutItem { get; set; }

        [XmlIgnore]
        public ContextCacheBase ContextCache
        {
            get;private set;
        }

        [XmlIgnore]
        public IWidgetHost ParentWidget
        {
            get;private set;
        }


        [XmlIgnore]
        public Type ContextType { get; set; }

        [XmlIgnore]
        public bool EditMode { get; set; }

        /// <summary>
        /// Used to name controls "Control_{id}" and layout items "Item_{id}".
        /// </summary>
        public Guid UniqueNameId { get; set; }

        [IRDescription("Sets the text to display in the caption")]
        [IRDisplayName("Caption Text")]
        [IRCategory("Settings")]
        public string DisplayText
        {
            get { return m_displayText; }
            set
            {
                m_displayText = value;
                // Before LayoutItem is set the caption is only stored, and ResetLayoutItemData
                // applies it later.
                if (LayoutItem != null)
                {
                    LayoutItem.Text = m_displayText;
                }
            }
        }

        [IRDescription("The font to use for this item if applicable")]
        [IRDisplayName("Text Font")]
        [IRCategory("Settings")]
        [XmlIgnore]
        public Font TextFont
        {
            get { return m_textFont; }
            set
            {
                m_textFont = value;
                // The virtual hook lets subclasses reapply the font to their own control.
                OnTextFontChanged();
            }
        }

        [XmlElement("TextFont")]
        [System.ComponentModel.Browsable(false)]
        public string XMLTextFont
        {
            get
            {
                return FontXmlConverter.ConvertToString(TextFont);
            }
            set
            {
                // Deserialization sets the font through this path, so it also goes through the
                // TextFont setter and its hook.
                TextFont = FontXmlConverter.ConvertToFont(value);
            }
        }


        public RepositoryItem GetCustomRepositoryItem(string propertyName)
        {
            RepositoryItem repositoryItem = null;
            // A cached editor is returned, so each property gets one editor and its handlers are
            // attached once.
            if (m_repositoryMap.TryGetValue(propertyName, out repositoryItem))
            {
                return repositoryItem;
            }

            repositoryItem = OnCustomRepositoryItem(propertyName);
            if (repositoryItem != null)
            {
                m_repositoryMap[propertyName] = repositoryItem;
            }

            return repositoryItem;
        }

        public virtual Control CreateControl()
        {
            return null;
        }
        public virtual void OnTextFontChanged()
        {

        }

        //Handlers

        void ContextCache_OnBoundContextChanged(object sender, EventArgs<IXLAVO.Integriti.DbObjects.Contexts.WidgetContextBase> e)
        {
            // Context changes may arrive off the UI thread. BeginInvoke queues this same method on
            // Layout's thread, where InvokeRequired is false. This needs Initialize to have set
            // Layout.
            if (Layout.InvokeRequired)
            {
                Layout.BeginInvoke(new MethodInvoker(() => ContextCache_OnBoundContextChanged(sender, e)));
            }
            else
            {
                OnBoundContextChanged();
            }
        }


        public virtual void ResetLayoutItemData()
        {
            // Does nothing until the host assigns LayoutItem.
            if (LayoutItem == null)
            {
                return;
            }


            LayoutItem.Text = DisplayText;
            LayoutItem.CustomizationFormText = DisplayText;
            LayoutItem.AppearanceItemCaption.Font = m_textFont;
            LayoutItem.TextLocation = DevExpress.Utils.Locations.Top;

            LayoutItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;
          
            LayoutItem.MinSize = new Size(0, 0);
            LayoutItem.MaxSize = new Size(0, 0);


            LayoutItem.Name = string.Format("Item_{0}", UniqueNameId);
            // The Tag lets code find this item again from its layout item.
            LayoutItem.Tag = this;

        }

        protected virtual void OnBoundContextChanged()
        {

        }

        protected virtual RepositoryItem OnCustomRepositoryItem(string propertyName)
        {
            return null;
        }

        public virtual bool IsValidForFinalize()
        {
            // The default allows finalizing, and subclasses override it to block finalizing until
            // they are complete.
            return true;
        }

        public virtual void OnWidgetClosing()
        {

        }

        protected void AddResponseMessage(string message)
        {
            var ctx = ContextCache.CurrentContext as IXLAVO.Integriti.DbObjects.Contexts.AlertWidgetContext;
            // Does nothing when the context is not an alert widget context, has no alert, or the
            // message is null or empty. Otherwise the message is recorded as an operator response
            // on that alert's ID.
            if (ctx == null || ctx.Alert == null || string.IsNullOrEmpty(message)) return;

            ClientContext.ClientSession.Services.AlertServices.AddOperatorResponse(ctx.Alert.ID, message);
        }
    }
}
