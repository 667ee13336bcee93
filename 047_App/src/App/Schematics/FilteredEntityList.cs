using System;
using System.Drawing;
using DevExpress.Utils.Svg;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    /// <summary>
    /// A named, pre-filtered list of one entity type that the shell can open as its own panel.
    /// </summary>
    public class FilteredEntityList
    {
        public FilteredEntityList(Type entityType, FilterExpression expression, string pluralName, SvgImage iconSvg, bool viewMode)
        {
            EntityType = entityType;
            Expression = expression;
            PluralName = pluralName;
            IconSvg = iconSvg;
            ViewMode = viewMode;
        }

        public Type EntityType { get; private set; }

        public FilterExpression Expression { get; private set; }

        public string PluralName { get; private set; }

        public SvgImage IconSvg { get; private set; }

        public Image Icon { get; set; }

        /// <summary>Opens the list in the compact view.</summary>
        public bool ViewMode { get; private set; }
    }
}
