using System.Collections.Generic;
using System.Reflection;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The custom item field grid fills in a field's key name from its display name only while the
    /// key name is still blank; a key name already set is kept.
    /// </summary>
    public class CustomItemFieldEditorTests
    {
        [Fact]
        public void EditingTheDisplayNameKeepsAKeyNameAlreadySet()
        {
            var named = new CustomItemField { DisplayName = "Colour", KeyName = "colour_code" };
            var blank = new CustomItemField { DisplayName = "Size" };

            using (var editor = new CustomItemFieldEditor())
            {
                editor.DataSource = new List<CustomItemField> { named, blank };
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)typeof(CustomItemFieldEditor)
                    .GetField("m_gridView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);

                view.SetRowCellValue(0, "DisplayName", "Paint Colour");
                view.SetRowCellValue(1, "DisplayName", "Width");
            }

            Assert.Equal("Paint Colour", named.DisplayName);
            Assert.Equal("colour_code", named.KeyName);
            Assert.Equal("Width", blank.KeyName);
        }
    }
}
