/*
 * Shows a read-only picture of the module in the current ModuleCache, chosen by its ModuleType.
 * Assigning ModuleCache reruns the choice. Controllers get an SVG image, the terminal and reader
 * types get a raster image, and a placeholder is shown when there is no cache, no module or an
 * unlisted type. CacheBindingSource and Query are only stored.
 */
using DevExpress.Utils;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class ModulePictureControl : DevExpress.XtraEditors.XtraUserControl, IModuleEditor
    {

        ModuleComponentCache _ModuleCache;
        BindingSource _CacheBindingSource;

        IModuleDashboardQuery _Query;

        public ModulePictureControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter redraws the picture on every assignment, including null.
        /// </summary>
        public ModuleComponentCache ModuleCache
        {
            get { return _ModuleCache; }
            set 
            {
                _ModuleCache = value;
                OnModuleChanged();
                
            }
        }

        public BindingSource CacheBindingSource
        {
            get { return _CacheBindingSource; }
            set { _CacheBindingSource = value; }
        }

        public IModuleDashboardQuery Query
        {
            get { return _Query; }
            set { _Query = value; }
        }

        void OnModuleChanged()
        {
            // Clearing the SVG first matters because every path except Controller sets only
            // EditValue. Without this, an SVG left from a previous controller would stay set.
            this.picModuleImage.SvgImage = null;
            // ModuleCache is checked before ModuleCache.Module, so Module is never read through a
            // null cache.
            if (ModuleCache == null || ModuleCache.Module == null)
            {
                this.picModuleImage.EditValue = ImageResources.DBEdit_No_Icon_128x128;
                return;
            }

            switch (ModuleCache.Module.ModuleType)
            {
                case ModuleType.Controller:
                    // Controller sets SvgImage while the other types set EditValue, so the raster
                    // image from an earlier module is cleared first.
                    this.picModuleImage.EditValue = null;
                    this.picModuleImage.SvgImage = ImageResources.DBEdit_Controller;
                    break;
                case ModuleType.LCDTerminal:
                    // Terminal and reader types use their 32x32 raster resources as EditValue.
                    this.picModuleImage.EditValue = ImageResources.DBEdit_LCDTerminal_32x32;
                    break;
                case ModuleType.GraphicTerminal:
                    this.picModuleImage.EditValue = ImageResources.DBEdit_GraphicTerminal_32x32;
                    break;
                case ModuleType.IntelligentReader:
                    this.picModuleImage.EditValue = ImageResources.DBEdit_Reader_32x32;
                    break;
                // Unlisted module types show the placeholder image.
                default:
                    this.picModuleImage.EditValue = ImageResources.DBEdit_No_Icon_128x128;
                    break;
            }

        }
    }
}
