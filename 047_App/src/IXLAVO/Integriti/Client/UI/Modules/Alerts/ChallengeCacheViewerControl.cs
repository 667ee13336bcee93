using System;
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.Widgets.Items;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;

namespace IXLAVO.Integriti.Client.UI.Modules.Alerts
{
    /// <summary>
    /// Shows the cached challenge contexts as cards labelled with the parent item's label content;
    /// clicking a card makes its context the current one.
    /// </summary>
    public class ChallengeCacheViewerControl : UserControl
    {
        private readonly FlowLayoutPanel m_cards = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        private ContextCacheBase m_contextProvider;

        public ChallengeCacheViewerControl()
        {
            Controls.Add(m_cards);
        }

        public ChallengeCacheViewerItem ParentWidgetItem { get; set; }

        public ContextCacheBase ContextProvider
        {
            get => m_contextProvider;
            set
            {
                if (m_contextProvider != null) m_contextProvider.ContextChanged -= ContextProvider_ContextChanged;
                m_contextProvider = value;
                if (m_contextProvider != null) m_contextProvider.ContextChanged += ContextProvider_ContextChanged;
                RefreshCards();
            }
        }

        public void SetViewMode(ViewMode mode)
        {
            m_cards.FlowDirection = mode == ViewMode.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            m_cards.WrapContents = mode != ViewMode.Carousel;
        }

        private void ContextProvider_ContextChanged(object sender, EventArgs<ContextChangeArgs> e)
        {
            if (InvokeRequired) BeginInvoke(new MethodInvoker(RefreshCards));
            else RefreshCards();
        }

        private void RefreshCards()
        {
            m_cards.Controls.Clear();
            if (m_contextProvider == null) return;
            foreach (WidgetContextBase context in m_contextProvider.Contexts)
            {
                var card = new Button { AutoSize = true, Tag = context, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
                card.Text = new FormatStringConverter(context, ParentWidgetItem?.ItemLabelContent ?? string.Empty).GetValue();
                card.Click += (s, e) => m_contextProvider.CurrentContext = (WidgetContextBase)((Control)s).Tag;
                m_cards.Controls.Add(card);
            }
        }
    }
}
