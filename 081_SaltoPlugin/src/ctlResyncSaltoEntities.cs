/*
 * A WinForms control that the host uses as a command editor. It shows a fixed, read-only block of
 * text from resources and passes its DataSource straight through to a BindingSource.
 * InitializeControl takes no action with its context.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SaltoPlugin
{
    public partial class ctlResyncSaltoEntities : UserControl, ICommandEditor
    {
        public ctlResyncSaltoEntities()
        {
            InitializeComponent();
        }
        
        public void InitializeControl(DeviceInfo context)
        {
            
        }

        /// <summary>
        /// RefreshProperties.All makes a property grid read every property again after DataSource
        /// changes.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public object DataSource
        {
            get
            {
                return documentBindingSource.DataSource;
            }
            set
            {
                documentBindingSource.DataSource = value;
            }
        }
    }
}
