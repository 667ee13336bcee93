using System.Windows;
using System.Windows.Controls;

namespace Singletons
{
    /// <summary>
    /// Interaction logic for SvgCanvas.xaml
    /// </summary>
    public partial class SpinnerControl : UserControl
    {
        /// <summary>
        /// Shows two paths on a canvas; the code here adds nothing beyond loading the XAML.
        /// </summary>
        public SpinnerControl()
        {
            InitializeComponent();
        }
    }
}
