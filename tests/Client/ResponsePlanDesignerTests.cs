using App.Schematics;
using IXLAVO.Integriti.DbObjects.Alert;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The response plan designer (WidgetDesignControl): plan items that it cannot read are not
    /// replaced by an empty list when the plan is saved.
    /// </summary>
    public class ResponsePlanDesignerTests
    {
        [Fact]
        public void SavingAPlanWhoseItemsCannotBeReadKeepsTheStoredItems()
        {
            const string storedItems = "<ArrayOfWidgetItem><Unknown /></ArrayOf";
            var plan = new ResponsePlan { PlanItemsXml = storedItems };

            using (var designer = new WidgetDesignControl())
            {
                designer.DataSource = plan;
                designer.SaveWidgetState();
            }

            Assert.Equal(storedItems, plan.PlanItemsXml);
        }
    }
}
