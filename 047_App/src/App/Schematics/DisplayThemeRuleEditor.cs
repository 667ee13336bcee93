using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// The rules of a display theme in order of preference: the selected rule is edited in the
    /// property grid; Add and Remove change DisplayTheme.DisplayRules.
    /// </summary>
    public class DisplayThemeRuleEditor : XtraUserControl
    {
        readonly ListBoxControl m_listRules = new ListBoxControl { Dock = DockStyle.Left, Width = 260 };
        readonly PropertyGrid m_gridRule = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        readonly SimpleButton m_btnAdd = new SimpleButton { Text = TS.Translate("Add"), Dock = DockStyle.Top };
        readonly SimpleButton m_btnRemove = new SimpleButton { Text = TS.Translate("Remove"), Dock = DockStyle.Top };
        List<DisplayThemeRule> m_rules;

        public DisplayThemeRuleEditor()
        {
            var buttons = new Panel { Dock = DockStyle.Right, Width = 90 };
            buttons.Controls.Add(m_btnRemove);
            buttons.Controls.Add(m_btnAdd);
            Controls.Add(m_gridRule);
            Controls.Add(m_listRules);
            Controls.Add(buttons);
            m_listRules.DisplayMember = nameof(DisplayThemeRule.Overview);
            m_listRules.SelectedIndexChanged += (s, e) => m_gridRule.SelectedObject = m_listRules.SelectedItem;
            m_gridRule.PropertyValueChanged += (s, e) => m_listRules.Refresh();
            m_btnAdd.Click += OnAdd;
            m_btnRemove.Click += OnRemove;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DisplayTheme DisplayTheme { get; set; }

        /// <summary>The type of the rows the theme colours.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EntityType { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_rules; }
            set
            {
                m_rules = value as List<DisplayThemeRule>;
                m_listRules.DataSource = null;
                m_listRules.DataSource = m_rules;
                m_btnAdd.Enabled = m_btnRemove.Enabled = m_rules != null;
            }
        }

        void OnAdd(object sender, EventArgs e)
        {
            if (DisplayTheme == null)
                return;
            var rule = new DisplayThemeRule { Preference = (uint)DisplayTheme.DisplayRules.Count };
            DisplayTheme.DisplayRules.Add(rule);
            DataSource = DisplayTheme.DisplayRulesOrdered;
            m_listRules.SelectedItem = rule;
        }

        void OnRemove(object sender, EventArgs e)
        {
            if (DisplayTheme == null || !(m_listRules.SelectedItem is DisplayThemeRule rule))
                return;
            DisplayTheme.DisplayRules.Remove(rule);
            DataSource = DisplayTheme.DisplayRulesOrdered;
        }
    }
}
