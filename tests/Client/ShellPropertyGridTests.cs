using System.ComponentModel;
using IXLAVO.UI;
using Xunit;

namespace Security.Tests
{
    public class ShellPropertyGridTests
    {
        class Door
        {
            [Category("Door")] public string Name { get; set; } = "Front";
            [Category("Door")] public int UnlockTime { get; set; } = 5;
        }

        class Grid : ctlIRSearchablePropertyGrid
        {
            public IRPropertyGridControl Inner => m_propertyGrid;
            public void Search(string text) => m_searchEdit.EditValue = text;
        }

        [Fact]
        public void SearchHidesRowsThatDoNotMatchAndClearingShowsThemAgain()
        {
            using (var grid = new Grid())
            {
                grid.SelectedObject = new Door();

                grid.Search("unlock");
                Assert.False(grid.Inner.GetRowByFieldName("Name").Visible);
                Assert.True(grid.Inner.GetRowByFieldName("UnlockTime").Visible);

                grid.Search("");
                Assert.True(grid.Inner.GetRowByFieldName("Name").Visible);
            }
        }
    }
}
