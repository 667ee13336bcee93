/*
 * Shows the door schedules of one door in a modal dialog, with a left toolbar to add, edit or
 * delete and a top row of grouped check buttons that switch the list filter. Every filter is the
 * door filter built in the constructor, combined with a time or state condition, so the list stays
 * limited to that door. The constructor's initial query matches the Future button, which the
 * designer sets as pressed. Deleting first invokes a door action on the schedule's door and then
 * deletes the schedule.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using DevExpress.XtraEditors.Controls;

namespace App.Schematics
{
    public partial class DoorScheduleListForm : XtraForm
    {
        private IRHyperlinkEdit IRHyperlinkEdit1;
        private Label labelControl1;

        Door _door;
        /// <summary>
        /// Built once in the constructor and reused by every filter button, so each new filter
        /// still matches only this door.
        /// </summary>
        private FilterExpression _doorFilter;
        public DoorScheduleListForm(Door door)
        {
            InitializeComponent();
            // Edit and Delete act only on the first selected schedule, so single selection keeps
            // the selection equal to the item acted on.
            ctlEntityList1.GridView.OptionsSelection.MultiSelect = false;
            _door = door;
            _doorFilter = Filter.Equal("AssociatedDoor", _door);
            // The null-conditional reads avoid a NullReferenceException when the door or its
            // configuration is null.
            Text = TS.TranslateFS("Showing Door Schedules for {0}", _door?.Name);

            IRHyperlinkEdit1.EditValue = _door?.Configuration?.FreeAccessTimePeriod;

            ctlEntityList1.ApplyItemPermissions(new App.Grid.ListQuery(typeof(DoorSchedule),
                Filter.And(
                        _doorFilter, 
                        Filter.GreaterOrEqual("EndTime", DateTimeOffset.Now))
            ));
        }

        private void btnAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var item = ClientMetadataHolder.Instance.CreateEntity(typeof(DoorSchedule), 0) as DoorSchedule;
                // Linking the new schedule to this door before opening the editor makes it belong
                // to the door shown.
                item.SetAssociatedDoor(_door);
                ClientMetadataHolder.Instance.OpenEntityEditor(item, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    TS.TranslateFS("Could not create new Door Schedule:\r\n{0}", ex.Message),
                    TS.Translate("Error creating Door Schedule"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // With nothing selected, FirstOrDefault gives null and the click does nothing.
                var item = ctlEntityList1.GetSelectedObjects<DoorSchedule>().FirstOrDefault();

                if (item != null)
                {
                    ClientMetadataHolder.Instance.EditEntityItem(typeof(DoorSchedule), item, false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    TS.TranslateFS("Could not edit Door Schedule:\r\n{0}", ex.Message),
                    TS.Translate("Error editing Door Schedule"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var item = ctlEntityList1.GetSelectedObjects<DoorSchedule>().FirstOrDefault();

                if (item == null)
                    return;

                // The wait form closes when the using block ends, including when an exception
                // leaves it.
                using (new WaitFormScope(TS.Translate("Deleting Door Schedule, please wait"), ""))
                {
                    // The action is invoked before the delete, so if invoking it throws, the
                    // schedule is not deleted; the catch shows a message and logs the exception.
                    var action = new DoorAction
                    {
                        OnAssert = ActionPredicate.UnlockAndLockDoor
                    };
                    action.SetAffectedObject(item.AssociatedDoor);
                    ClientContext.ClientSession.Services.ControlContext.InvokeAction(action);

                    ClientContext.ClientSession.DataServices.DeleteObject(item);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(TS.Translate("Unable to delete the selected Door Schedule and Lock the Door."),
                    TS.Translate("Error Deleting Item"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteException(LogLevel.Errors, ex, "An error occurred while deleting Door Schedule");
            }
        }

        /// <summary>
        /// Entities that are not a Door are ignored; the dialog is disposed once it closes.
        /// </summary>
        internal static void ShowForDoor(DBObject entity)
        {
            if (!(entity is Door door))
                return;

            using (var form = new DoorScheduleListForm(door))
                form.ShowDialog();
        }

        private void btnFuture_ItemClick(object sender, ItemClickEventArgs e)
        {
            ctlEntityList1.FilterCriteria = Filter.And(
                _doorFilter,
                Filter.GreaterOrEqual("EndTime", DateTimeOffset.Now)
            );
        }

        private void btnToday_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Matches schedules starting at or after today's midnight and ending before the next
            // midnight, so a schedule that crosses midnight is left out.
            ctlEntityList1.FilterCriteria = Filter.And(
                _doorFilter,
                Filter.GreaterOrEqual("StartTime", DateTimeOffset.Now.Date),
                Filter.Less("EndTime", DateTimeOffset.Now.Date.AddDays(1))
            );
        }

        private void btnThisWeek_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Days back to Monday, since DayOfWeek counts Sunday as 0: Sunday gives (7 + -1) % 7 =
            // 6, Wednesday gives (7 + 2) % 7 = 2, Monday gives 0.
            int daysTillMonday = (7 + ((int)DateTimeOffset.Now.DayOfWeek - 1)) % 7;
            // The window runs from that Monday at midnight to the following Monday at midnight,
            // seven days later.
            DateTime epoch = DateTimeOffset.Now.AddDays(-daysTillMonday).Date;

            ctlEntityList1.FilterCriteria = Filter.And(
                _doorFilter,
                Filter.GreaterOrEqual("StartTime", epoch),
                Filter.Less("EndTime", epoch.AddDays(7))
            );
        }

        private void btnThisMonth_ItemClick(object sender, ItemClickEventArgs e)
        {
            DateTimeOffset now = DateTimeOffset.Now;
            // First day of the current month at midnight with the current offset; on 17 March this
            // is 1 March, and the end bound is 1 April.
            DateTimeOffset start = new DateTimeOffset(now.Year, now.Month, 1, 0, 0, 0, now.Offset);
            ctlEntityList1.FilterCriteria = Filter.And(
                _doorFilter,
                Filter.GreaterOrEqual("StartTime", start),
                Filter.Less("EndTime", start.AddMonths(1))
            );
        }

        private void btnActive_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Filters by schedule state alone, with no time condition.
            ctlEntityList1.FilterCriteria = Filter.And(
                _doorFilter,
                Filter.Equal("State", DoorScheduleState.Active)
            );
        }

        private void btnCompleted_ItemClick(object sender, ItemClickEventArgs e)
        {
            ctlEntityList1.FilterCriteria = Filter.And(
                _doorFilter,
                Filter.Equal("State", DoorScheduleState.Completed)
            );
        }
    }
}
