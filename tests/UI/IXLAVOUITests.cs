using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.Integriti.Integration.LegacyData;
using IXLAVO.Integriti.Integration.LegacyData.AttributeDetails;
using IXLAVO.Integriti.Integration.LegacyData.Attributes;
using IXLAVO.UI;
using IXLAVO.Util;
using Xunit;

namespace Security.Tests
{
    public class IXLAVOUITests
    {
        public class Door
        {
            [Category("Access"), Display(Order = 2), DisplayName("Lock time")]
            public int LockTime { get; set; } = 5;

            [Category("Access"), Display(Order = 1), DisplayName("Door name")]
            public string Name { get; set; } = "Front";

            [Category("Details")]
            public string Note { get; set; } = "n";
        }

        [Fact]
        public void PropertyGridShowsPropertiesInDisplayOrderAndHidesNamelessOnes()
        {
            using (var grid = new IRPropertyGridControl())
            {
                grid.SelectedObject = new Door();

                Assert.Equal(new[] { "Access", "Details" }, grid.Rows.Select(r => r.Properties.Caption).ToArray());
                Assert.Equal(new[] { "Name", "LockTime" }, grid.Rows[0].ChildRows.Select(r => r.Properties.FieldName).ToArray());
                Assert.Equal(5, grid.Rows[0].ChildRows[1].Properties.Value);

                // Without a display name Note is hidden, and its emptied category goes with it.
                grid.HideNamelessColumns = true;
                grid.SelectedObject = new Door();
                Assert.Equal(new[] { "Access" }, grid.Rows.Select(r => r.Properties.Caption).ToArray());
            }
        }

        [Fact]
        public void PropertyGridHidesCategoryWhoseRowsAHandlerHides()
        {
            using (var grid = new IRPropertyGridControl())
            {
                grid.SelectedObject = new Door();
                grid.CustomRowVisbility += (s, e) => { e.Visible = e.Row.Properties.FieldName == "Note"; e.Handled = true; };

                grid.RefreshRows();

                Assert.False(grid.Rows[0].Visible);
                Assert.True(grid.Rows[1].Visible);
            }
        }

        [Fact]
        public void RecorderAttributeEditorLoadsSavedValuesAndDefaultsAndSavesThemBack()
        {
            var schema = new CCTVAttributeDetail[]
            {
                new TextboxAttribute { DisplayName = "Address", KeyName = "addr", DefaultValue = "127.0.0.1" },
                new TextboxAttribute { DisplayName = "Password", KeyName = "pwd", DefaultValue = "" },
                new CheckboxAttribute { DisplayName = "Use SSL", KeyName = "ssl", TrueString = "Y", FalseString = "N" },
                new ComboboxAttribute { DisplayName = "Scale", KeyName = "scale", DefaultValue = "Always", Options = { new ComboboxOptionData("Always", "0"), new ComboboxOptionData("If Larger", "2") } },
                new HiddenAttribute { DisplayName = "Sort Order", KeyName = "sort", Value = "3" },
            };
            using (var ctl = new ctlEditInsightRecorderAttributes())
            {
                ctl.InitializeControl(new InsightEditingPluginDescription(Guid.NewGuid(), "DVR", schema));
                ctl.DataSource = SerializeHelper.SerializeItem(new CCTVAttributes
                {
                    new KeyValuePairAttribute { Key = "ssl", Value = "Y" },
                    new KeyValuePairAttribute { Key = "scale", Value = "If Larger" },
                });

                var rows = ((VGridControl)ctl.Controls[0]).Rows;
                Assert.Equal(new[] { "Address", "Password", "Use SSL", "Scale" }, rows.Select(r => r.Properties.Caption).ToArray());
                Assert.True(((RepositoryItemTextEdit)rows[1].Properties.RowEdit).UseSystemPasswordChar);

                rows[2].Properties.Value = false;
                var saved = SerializeHelper.DeserializeItem<CCTVAttributes>(ctl.DataSource).ToDictionary(a => a.Key, a => a.Value);
                Assert.Equal("127.0.0.1", saved["addr"]);
                Assert.Equal("N", saved["ssl"]);
                Assert.Equal("If Larger", saved["scale"]);
                Assert.Equal("3", saved["sort"]);
            }
        }
    }
}
