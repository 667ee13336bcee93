/*
 * Shows a scrolling list of labelled status rows, each filled from the current ModuleCache.
 * Callers register StatusItem descriptions through AddStatusItems, which creates one
 * StatusListItem row per item and pairs them in _DashboardItems. Rows stay blank until
 * RefreshStatusValues runs. Values are recomputed whenever ModuleCache is assigned or the
 * CacheBindingSource's current item changes. Each row's text comes from a format string, an image
 * delegate or an enum property description, depending on the item's subclass.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class StatusListControl : DevExpress.XtraEditors.XtraUserControl, IModuleEditor
    {
        ModuleComponentCache _ModuleCache;
        IModuleDashboardQuery _Query;
        BindingSource _CacheBindMysSource;

        /// <summary>
        /// Pairs each row control with the item that describes how to fill it. RefreshStatusValues
        /// walks these pairs.
        /// </summary>
        List<Tuple<StatusListItem, StatusItem>> _DashboardItems = new List<Tuple<StatusListItem, StatusItem>>();

        public StatusListControl()
        {
            InitializeComponent();
        }

        public void AddStatusItems(List<StatusItem> items)
        {
            // Reverses the caller's list in place. Top-docked controls added later sit above
            // earlier ones, so reversing makes the rows appear in the list's original order. Each
            // call appends new rows, and existing ones are kept.
            items.Reverse();
            foreach (var item in items)
            {
                StatusListItem statusRow = new StatusListItem();
                statusRow.Dock = DockStyle.Top;
                xtraScrollableControl1.Controls.Add(statusRow);
                _DashboardItems.Add(new Tuple<StatusListItem, StatusItem>(statusRow, item));
            }
        }

        public ModuleComponentCache ModuleCache
        {
            get { return _ModuleCache; }
            set 
            { 
                _ModuleCache = value;
                OnModuleChanged();
            }
        }

        public IModuleDashboardQuery Query
        {
            get { return _Query; }
            set { _Query = value; }
        }
        void OnModuleChanged()
        {
            RefreshStatusValues();

        }
        public BindingSource CacheBindingSource
        {
            get { return _CacheBindMysSource; }
            set 
            { 
                _CacheBindMysSource = value;
                if (_CacheBindMysSource != null)
                {
                    // Removing the handler before adding it keeps one subscription when the same
                    // source is assigned again. A null source is stored without any subscription.
                    _CacheBindMysSource.CurrentItemChanged -= _CacheBindMysSource_CurrentItemChanged;
                    _CacheBindMysSource.CurrentItemChanged += _CacheBindMysSource_CurrentItemChanged;
                }
            }
        }

        void _CacheBindMysSource_CurrentItemChanged(object sender, EventArgs e)
        {
            RefreshStatusValues();
        }

        public void RefreshStatusValues()
        {
            // With no cache, rows keep their previous text.
            if (ModuleCache == null)
                return;

            foreach (var item in _DashboardItems)
            {

                // A plain StatusItem matches no branch, so its row is left untouched.
                if (item.Item2 is FormattedStatusItem)
                {
                    item.Item1.SetText(item.Item2.DisplayName, new FormatStringConverter(ModuleCache, ((FormattedStatusItem)item.Item2).ValueText).GetValue());
                }
                else if (item.Item2 is ImageStatusItem)
                {
                    item.Item1.SetTextAndImage(item.Item2.DisplayName, ((ImageStatusItem)item.Item2).ImageEvaluation(ModuleCache));
                }
                else if (item.Item2 is EnumStatusItem)
                {
                    string text = "";
                    object value = null;
                    // Reads the property named by EnumProperty from the cache by reflection. A
                    // missing property, a null value or a non-enum value leaves the text empty,
                    // while an enum value shows its description.
                    if (ReflectionHelper.TryGetPropertyValue(ModuleCache, ((EnumStatusItem)item.Item2).EnumProperty, out value))
                    {
                        if (value != null && value.GetType().IsEnum)
                        {
                            text = EnumDescriptionTypeConverter.GetEnumDescription((Enum)value);
                        }
                    }
                    item.Item1.SetText(item.Item2.DisplayName, text);

                }
            }
        }
    }

    /// <summary>
    /// Base description of a status row. DisplayName is the label passed with every value.
    /// </summary>
    public class StatusItem
    {
        string _DisplayName;

        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }
    }

    public class FormattedStatusItem : StatusItem
    {
        string _ValueText;
        public string ValueText
        {
            get { return _ValueText; }
            set { _ValueText = value; }
        }
    }

    public class EnumStatusItem : StatusItem
    {
        string _EnumProperty;
        public string EnumProperty
        {
            get { return _EnumProperty; }
            set { _EnumProperty = value; }
        }
    }

    public class ImageStatusItem : StatusItem
    {
        Func<ModuleComponentCache, object> _ImageEvaluation;
        public Func<ModuleComponentCache, object> ImageEvaluation
        {
            get { return _ImageEvaluation; }
            set { _ImageEvaluation = value; }
        }

    }
}
