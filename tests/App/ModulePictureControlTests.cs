using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Schematics;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using Xunit;

namespace Security.Tests
{
    public class ModulePictureControlTests
    {
        private static PictureEdit Picture(Control control) => control.Controls.OfType<PictureEdit>().Single();

        [Fact]
        public void AControllerShownAfterAReaderShowsOnlyTheControllerPictureAndTheNextReaderOnlyItsOwn()
        {
            using (var control = new ModulePictureControl())
            {
                var picture = Picture(control);

                control.ModuleCache = new ModuleComponentCache { Module = new IntelligentReaderModule() };
                Assert.Equal(new Size(32, 32), Assert.IsAssignableFrom<Image>(picture.EditValue).Size);

                control.ModuleCache = new ModuleComponentCache { Module = new ControlModule() };
                Assert.Null(picture.EditValue);
                Assert.NotNull(picture.SvgImage);

                control.ModuleCache = new ModuleComponentCache { Module = new IntelligentReaderModule() };
                Assert.Null(picture.SvgImage);
                Assert.Equal(new Size(32, 32), Assert.IsAssignableFrom<Image>(picture.EditValue).Size);
            }
        }
    }
}
