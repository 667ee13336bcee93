namespace App.Schematics
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Client;
    using IXLAVO.ORM.Criteria;
    using System.Windows.Forms;
    using System;

    /// <summary>
    /// A panel that edits one late-bound filter argument (UserParameterInputForm): it is set up
    /// from the expression and the properties it may filter on, and applies its choice back.
    /// </summary>
    public interface IDbObjectCollection
    {
        bool PanelIsValid { get; set; }

        void SetupUI(Type type, FilterExpression filter, string[] filterableProperties);

        void ApplyPanel();
    }
}
