using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SaltoPlugin.SaltoCommands.CommandForms
{
    /// <summary>
    /// Editor of the delete-key command (DeleteKeyViaEncoderData): the encoder id, bound to the
    /// command data the host hands in as DataSource.
    /// </summary>
    public class ctlDeleteKeyViaEncoder : UserControl, ICommandEditor
    {
        private readonly BindingSource bindingSource = new BindingSource();
        private readonly TextBox txtEncoderID = new TextBox { Dock = DockStyle.Top };

        public ctlDeleteKeyViaEncoder()
        {
            Controls.Add(txtEncoderID);
        }

        public void InitializeControl(DeviceInfo context)
        {
        }

        public object DataSource
        {
            get { return bindingSource.DataSource; }
            set
            {
                bindingSource.DataSource = value;
                txtEncoderID.DataBindings.Clear();
                if (value != null)
                    txtEncoderID.DataBindings.Add(nameof(TextBox.Text), bindingSource, nameof(DeleteKeyViaEncoderData.EncoderID), false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
    }

    /// <summary>Editor of the door import command: the command has no settings, as the full import's.</summary>
    public class ctlSaltoDoorImport : UserControl, ICommandEditor
    {
        private readonly BindingSource bindingSource = new BindingSource();

        public void InitializeControl(DeviceInfo context)
        {
        }

        public object DataSource
        {
            get { return bindingSource.DataSource; }
            set { bindingSource.DataSource = value; }
        }
    }

    /// <summary>Editor of the user import command: the command has no settings, as the full import's.</summary>
    public class ctlSaltoUserImport : UserControl, ICommandEditor
    {
        private readonly BindingSource bindingSource = new BindingSource();

        public void InitializeControl(DeviceInfo context)
        {
        }

        public object DataSource
        {
            get { return bindingSource.DataSource; }
            set { bindingSource.DataSource = value; }
        }
    }
}
