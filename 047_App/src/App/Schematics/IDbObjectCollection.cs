namespace App.Schematics
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Client;
    using IXLAVO.ORM.Criteria;
    using System.Windows.Forms;
    using System;

    /// <summary>
    /// Filter and sort state are settable flags. ApplyFilter takes a type, a filter expression and
    /// property names.
    /// </summary>
    public interface IDbObjectCollection
    {
        bool IsFiltered { get; set; }

        bool IsSorted { get; set; }

        void ApplyFilter(Type type, FilterExpression filter, string[] propertyNames);

        void ClearFilter();
    }
}
