/*
 * Edits a filter expression for one entity type across three tabs: an entity picker, a site and
 * label keyword picker, and a free-form filter editor. TargetType must be set before DataSource is
 * used, because loading the pickers reads the entity metadata it stores. Setting DataSource loads
 * both pickers from the aggregate and hands its first nested aggregate to the filter editor.
 * Reading DataSource rebuilds a new aggregate from the current picker selections plus the editor's
 * expression, and stores it in place of the old one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    public partial class SmartFilterControl : XtraUserControl
    {
        private Type _entityType;
        private DBObjectTypeInfo _entityInfo;
        private FilterExpression _dataSource;

        private IEnumerable<FindEntityForm.EntityCategory> _presetFilters;

        public SmartFilterControl()
        {
            InitializeComponent();
            // The keyword picker is bound to a list of NavigationGroup items; PopulateEntityIDs
            // later splits its items by SiteKeyword and LabelKeyword type.
            m_editKeywords.BoundProperty = new TypePropertyDescriptor(typeof(List<>).MakeGenericType(typeof(NavigationGroup)));
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterExpression DataSource
        {
            // Every read rebuilds _dataSource from the child controls, so the object returned is
            // not the one that was assigned.
            get
            {
                PopulateEntityIDs();
                return _dataSource;
            }
            set
            {
                _dataSource = value;
                SetupFilterDataSource();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type TargetType
        {
            get => _entityType;
            set => SetEntityType(value);
        }

        public IEnumerable<FindEntityForm.EntityCategory> PresetFilters
        {
            get => _presetFilters;
            set => _presetFilters = value;
        }

        /// <summary>
        /// Yields null when no property of the entity targets a SiteKeyword type; if several do,
        /// the first one wins.
        /// </summary>
        public string SiteKeywordProperty => _entityInfo.Properties.Where(p => typeof(SiteKeyword).IsAssignableFrom(p.TargetType)).Select(p => p.Name).FirstOrDefault();
        public string LabelKeywordProperty => _entityInfo.Properties.Where(p => typeof(LabelKeyword).IsAssignableFrom(p.TargetType)).Select(p => p.Name).FirstOrDefault();
        public string PrimaryKeyProperty => _entityInfo.ORMTypeInfo.PrimaryKey.PropertyName;
        #endregion

        #region Methods

        private void SetEntityType(Type type)
        {
            // Re-assigning the current type returns early, so the existing selections are not
            // reset.
            if (type == null || type == _entityType) return;

            _entityType = type;
            _entityInfo = DBObjectTypeInfo.Get(_entityType);

            pageEntities.Text = _entityInfo.PluralDisplayName;

            // A listed type is kept only if it derives from or equals the target type, so a base
            // target admits every listed subtype.
            var allowedTypes = new[]
                {
                    typeof(User),
                    typeof(PermissionGroup),
                    typeof(Door),
                    typeof(Area),
                    typeof(DoorList),
                    typeof(AreaList),
                    typeof(Location),
                    typeof(MenuGroup)
                }.Where(t => _entityType.IsAssignableFrom(t)).ToList();

            // The target type is always appended; Distinct below drops the duplicate when it was
            // already listed.
            allowedTypes.Add(_entityType);

            Attribute[] attributes =
            {
                new TypeFilterAttribute(allowedTypes.Distinct().ToArray())
            };

            m_editEntities.BoundProperty = new TypePropertyDescriptor(typeof(List<>).MakeGenericType(_entityType), attributes);
            m_editFilter.TargetType = _entityType;

            // Assigning through the property runs SetupFilterDataSource, which reloads the pickers
            // from an empty aggregate.
            DataSource = new AggregateExpression();
        }

        private void SetupFilterDataSource()
        {
            // With no data source, the editor gets a detached empty aggregate and the pickers are
            // not reloaded.
            if (_dataSource == null)
            {
                m_editFilter.DataSource = new AggregateExpression();
                return;
            }

            SetupPresetFilters();
            // Passing true creates and attaches a nested aggregate when none exists, so the
            // editor's changes live inside _dataSource.
            m_editFilter.DataSource = GetOrCreateSubAggregateFilter((AggregateExpression)_dataSource, true);
        }

        private void SetupPresetFilters()
        {
            var agg = _dataSource as AggregateExpression;
            if (agg == null) return;
            // When no preset categories are supplied, Lock mode is passed instead of Default.
            m_editEntities.Load(_entityInfo.Type, agg, new[] { this.PrimaryKeyProperty }, this.PresetFilters, this.PresetFilters != null ? FindEntityForm.CategoryLoadMode.Default : FindEntityForm.CategoryLoadMode.Lock);
            m_editKeywords.Load(typeof(NavigationGroup), agg, new[] { SiteKeywordProperty, LabelKeywordProperty });
        }

        private void PopulateEntityIDs()
        {
            var ids = m_editEntities.ItemList.OfType<object>().Select(item => (object)ORMUtilities.GetEntityIdentity(item)).ToList();
            var siteKeywords = m_editKeywords.ItemList.OfType<SiteKeyword>().ToList();
            var labelKeywords = m_editKeywords.ItemList.OfType<LabelKeyword>().ToList();
            var result = new AggregateExpression();

            // AskAtRuntime adds a clause even with no items, so the runtime prompt survives the
            // rebuild.
            if (m_editEntities.AskAtRuntime || ids.Count > 0)
            {
                result.SubExpressions.Add(CreateIdsFilter(this.PrimaryKeyProperty, ids, m_editEntities));
            }

            if (m_editKeywords.AskAtRuntime || siteKeywords.Count > 0)
            {
                result.SubExpressions.Add(CreateIdsFilter(this.SiteKeywordProperty, siteKeywords, m_editKeywords));
            }
            // Label keywords share the keyword picker's AskAtRuntime flag, but a label clause is
            // added only when labels are selected.
            if (labelKeywords.Count > 0)
            {
                result.SubExpressions.Add(CreateIdsFilter(this.LabelKeywordProperty, labelKeywords, m_editKeywords));
            }

            // Adding the editor's aggregate as a direct child lets GetOrCreateSubAggregateFilter
            // find it again when this result is assigned back.
            if (m_editFilter.DataSource.HasValue())
            {
                result.SubExpressions.Add(m_editFilter.DataSource);
            }
            _dataSource = result;
        }

        /// <summary>
        /// At runtime the AnyOf clause is wrapped as late-bound, carrying the control's type and
        /// its bound list's element type. Otherwise no values give an empty PropertyExpression.
        /// </summary>
        private FilterExpression CreateIdsFilter(string field, System.Collections.IEnumerable values, DbObjectCollectionControl control)
        {
            if (control.AskAtRuntime)
            {
                var filter = new LateBoundExpression(Filter.AnyOf(field, values), control.GetType(), control.BoundProperty.PropertyType.GetGenericArguments()[0])
                {
                    PromptText = control.PromptText
                };

                return filter;
            }
            if (!values.OfType<object>().Any())
                return new PropertyExpression();

            return Filter.AnyOf(field, values);
        }

        private AggregateExpression GetOrCreateSubAggregateFilter(AggregateExpression parent, bool createIfDoesNotExist)
        {
            // Only the first nested aggregate is used; null is returned when none exists and
            // creation is not requested.
            var existing = parent.SubExpressions.OfType<AggregateExpression>().FirstOrDefault();
            if (existing == null && createIfDoesNotExist)
            {
                existing = new AggregateExpression();
                parent.SubExpressions.Add(existing);
            }

            return existing;
        }

        #endregion
    }
}
