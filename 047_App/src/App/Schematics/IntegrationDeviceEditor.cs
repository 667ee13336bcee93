/*
 * Holds the editor control's shared state and binds devices to it. At run time only, the
 * constructor loads service and client server instances, newest heartbeat first. The DataSource
 * setter stores the device and calls LoadPlugin, which fills the plugin fields and narrows the
 * three transition filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.UI;
using IXLAVO.Util;
using IXLAVO.Integriti.Integration.Client;
using DevExpress.XtraRichEdit;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.VectorGraphics;
using static System.Windows.Forms.Control;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.ORM;
namespace App.Schematics
{
    public partial class IntegrationDeviceEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor,
        ILayoutEditor,
        IHighlightable
    {
        /// <summary>
        /// Null until a device with an installed plugin is loaded.
        /// </summary>
        protected IPluginDescription pluginDescription;
        protected ISpecifyLicenseRequirements licenseRequirements;
        private IIntegrationSummary integrationSummary;
        protected Type connectionType;
        /// <summary>
        /// Configuration object for default-editor plugins; null when the plugin supplies its own
        /// editor control.
        /// </summary>
        protected object connectionConfiguration;
        /// <summary>
        /// Plugin editor control; null when a configuration object is used instead.
        /// </summary>
        protected Control attributeEditor;
        protected LayoutBinder editorContext;
        protected IntegratedDevice device;
        private IControlHighlighter highlighter;
        private readonly DevExpress.XtraLayout.LayoutControl layoutControl;
        /// <summary>
        /// Starts empty so designer mode and server filtering work without a query.
        /// </summary>
        private List<ServerInstance> servers = new List<ServerInstance>();

        /// <summary>
        /// The three editors share one criteria value, set when the plugin loads.
        /// </summary>
        protected RepositoryItemReviewTransitionsEditor generationFilter = new RepositoryItemReviewTransitionsEditor();
        protected RepositoryItemReviewTransitionsEditor transitionFilter = new RepositoryItemReviewTransitionsEditor();
        protected RepositoryItemReviewTransitionsEditor anyTransitionFilter = new RepositoryItemReviewTransitionsEditor();

        public IntegrationDeviceEditor()
        {
            // Skips the database query when the control is hosted by the designer.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime)
            {
                servers = ClientContext.ClientSession.DataServices.CreateQuery<ServerInstance>()
                    .Where(Filter.Or(Filter.Equal("ServerType", ServerType.Service), Filter.Equal("ServerType", ServerType.Client))).List().OrderByDescending(
                        server => server.Heartbeat).ToList();
            }
        }

        public object DataSource
        {
            get { return device; }
            set
            {
                // Anything that is not an IntegratedDevice leaves device null, so LoadPlugin
                // returns without loading a plugin.
                device = (value as IntegratedDevice);
                LoadPlugin();
            }
        }

        public IControlHighlighter HighLighting
        {
            get => highlighter;
            set => highlighter = value;
        }
    }
}
