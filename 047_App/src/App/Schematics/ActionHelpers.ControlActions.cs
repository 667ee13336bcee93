/*
 * Turns operator commands from the schematics UI into control actions: door unlocks, area arming,
 * locker locks, lift floor access, card printing and a landscape print preview. Most entry points
 * follow one flow. They pick the entities the confirm filter flags, time an OK/Cancel prompt with
 * a stopwatch and save a review note with that thinking time. Then they reuse one action object,
 * pointing it at each entity before each InvokeAction call. Printing shares the static cachedState
 * wait scope with CloseProgressWindow, which closes it once document building reaches its areas.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Drawing.Printing;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraPrinting;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
	public static partial class ActionHelpers
	{
		/// <summary>
		/// Builds a header with the title centred and a three-entry footer, then shows a landscape
		/// A4 ribbon preview scaled to one page wide.
		/// </summary>
		public static void PrintWithHeaderFooter(IPrintable printable, UserLookAndFeel lookAndFeel, string title)
		{
			PageHeaderArea pageArea = new PageHeaderArea();
			// The three slots are left, centre and right, so the empty strings keep the title in
			// the middle.
			pageArea.Content.AddRange(new string[3] { "", title, "" });
			pageArea.LineAlignment = BrickAlignment.Center;
			PageFooterArea pageArea2 = new PageFooterArea();
			pageArea2.Content.Add(TS.TranslateFS("Printed by: {0}", ClientContext.ClientSession.CurrentOperator.Name));
			// The bracketed tokens are filled in by the printing system, so a translation has to
			// keep them unchanged.
			pageArea2.Content.Add(TS.Translate("Page [Page # of Pages #]"));
			pageArea2.Content.Add(TS.Translate("Printed At [Time Printed] on [Date Printed]"));
			pageArea2.LineAlignment = BrickAlignment.Near;
			PageHeaderFooter pageHeaderFooter = new DevExpress.XtraPrinting.PageHeaderFooter(pageArea, pageArea2);
			PrintableComponentLink printableComponentLink = new PrintableComponentLink(new DevExpress.XtraPrinting.PrintingSystem());
			printableComponentLink.Component = printable;
			printableComponentLink.PageHeaderFooter = pageHeaderFooter;
			printableComponentLink.Landscape = true;
			// Values are left, right, top and bottom in hundredths of an inch, so the top and
			// bottom margins are twice the side margins.
			printableComponentLink.Margins = new System.Drawing.Printing.Margins(20, 20, 40, 40);
			printableComponentLink.PaperKind = DXPaperKind.A4;
			// The wait form covers the start of CreateDocument and is closed by
			// CloseProgressWindow when BeforeCreateAreas fires, so it does not stay over the
			// preview.
			cachedState = new WaitFormScope(TS.Translate("Initializing"), TS.Translate("Initializing Document Creation Process"));
			printableComponentLink.BeforeCreateAreas += CloseProgressWindow;
			printableComponentLink.CreateDocument();
			// Set after CreateDocument, because it acts on the document that call produced.
			printableComponentLink.PrintingSystem.Document.AutoFitToPagesWidth = 1;
			printableComponentLink.ShowRibbonPreview(lookAndFeel);
			// Detaching the static handler stops each later print from adding another
			// subscription.
			printableComponentLink.BeforeCreateAreas -= CloseProgressWindow;
		}

		/// <summary>
		/// Items tagged with an EntityTarget take their visibility from it, and untagged items keep
		/// theirs. A group stays visible only if one of its links has Always visibility, and a page
		/// only if one of its groups stays visible. A group whose items are all Never is hidden,
		/// and so is a page made only of such groups.
		/// </summary>
		public static void UpdateRibbonVisibility(RibbonControl ribbon)
		{
			foreach (BarItem item in ribbon.Items)
			{
				EntityTarget target = item.Tag as EntityTarget;
				if (target != null)
				{
					if (target.IsVisible)
						item.Visibility = BarItemVisibility.Always;
					else
						item.Visibility = BarItemVisibility.Never;
				}
			}
			foreach (RibbonPage page in ribbon.Pages)
			{
				bool visible = false;
				foreach (RibbonPageGroup group in page.Groups)
				{
					bool visible2 = false;
					foreach (BarItemLink itemLink in group.ItemLinks)
					{
						if (itemLink.Item.Visibility == BarItemVisibility.Always)
						{
							visible2 = true;
							break;
						}
					}
					group.Visible = visible2;
					if (visible2)
						visible = true;
				}
				page.Visible = visible;
			}
		}

		/// <summary>
		/// Clearing the field after closing means a second firing of the event does nothing.
		/// </summary>
		private static void CloseProgressWindow(object sender, EventArgs e)
		{
			if (cachedState != null)
				cachedState.CloseForm();
			cachedState = null;
		}

		/// <summary>
		/// Returning on a cancelled selection abandons the whole print, including cards already
		/// chosen for earlier users. Objects that are not Users are skipped.
		/// </summary>
		public static void AssignCardsToUsers(IEnumerable<DBObject> users)
		{
			List<Card> cardsToBeIsolated = new List<Card>();
			foreach (User item in users.OfType<User>())
			{
				if (item.Cards.Count == 0)
				{
					// A user with no cards gets a new Card object bound to them.
					cardsToBeIsolated.Add(new Card
					{
						User = item
					});
				}
				else
				{
					IEnumerable<Card> source = item.Cards.Where(DelegateCache.Instance.HasActiveCredentialState);
					if (source.Count() == 1)
						cardsToBeIsolated.Add(source.First());
					else
					{
						// Reached when a user has zero or several active cards; the dialog offers
						// all of that user's cards, not only the active ones.
						Card card = CardSelectionForm.ShowCardSelection(item.Cards, item.Name);
						if (card == null)
							return;
						cardsToBeIsolated.Add(card);
					}
				}
			}
			CardPhotoPreviewForm.PrintCards(cardsToBeIsolated);
		}

		public static void InvokeAreaAction(IEnumerable<DBObject> areas)
		{
			AreaActionConfirmFilter filter = new AreaActionConfirmFilter();
			filter.ConfirmedAction = new AreaAction
			{
				AreaActionType = AreaActionTypes.None,
				OnAssert = ActionPredicate.IfAllLogicsEvaluateTrue
			};
			// The None/IfAllLogicsEvaluateTrue action is what the filter tests against, and it is
			// the same object later sent for every area.
			List<Entity> list = areas.OfType<IControlNeedsConfirmation>().Where(filter.RequiresAreaConfirmation).Cast<Entity>().ToList();
			Stopwatch stopwatch = Stopwatch.StartNew();
			if (!ConfirmControl(list, stopwatch))
				return;
			// The Cast requires every item in areas to be an Area.
			using (ArmAreaForm armAreaForm = new ArmAreaForm(areas.Cast<Area>().ToList()))
			{
				if (armAreaForm.ShowDialog() == DialogResult.Cancel)
					return;
				SaveControlReview(list, stopwatch.Elapsed);
				// Inputs the form marks for isolation are isolated before the area action is sent.
				foreach (Input inputsToBeIsolated in armAreaForm.InputsToBeIsolated)
				{
					ClientContext.ClientSession.Services.ControlContext.InvokeAction(new IsolateAction
					{
						Entity = inputsToBeIsolated,
						OnAssert = ActionPredicate.IfAllLogicsEvaluateTrue
					});
				}
				{
					foreach (Area item in areas)
					{
						// One action instance is reused, so each InvokeAction call sees only the
						// area assigned just before it.
						filter.ConfirmedAction.Entity = item;
						ClientContext.ClientSession.Services.ControlContext.InvokeAction(filter.ConfirmedAction);
					}
					return;
				}
			}
		}

		/// <summary>
		/// Same flow as InvokeAreaAction but for area lists, using the area-list confirm filter.
		/// </summary>
		public static void InvokeAreaListAction(IEnumerable<DBObject> areaLists)
		{
			AreaListActionConfirmFilter filter = new AreaListActionConfirmFilter();
			filter.ConfirmedAction = new AreaListAction
			{
				AreaActionType = AreaActionTypes.None,
				OnAssert = ActionPredicate.IfAllLogicsEvaluateTrue
			};
			List<Entity> list = areaLists.OfType<IControlNeedsConfirmation>().Where(filter.RequiresAreaListConfirmation).Cast<Entity>().ToList();
			Stopwatch stopwatch = Stopwatch.StartNew();
			if (!ConfirmControl(list, stopwatch))
				return;
			using (ArmAreaForm armAreaForm = new ArmAreaForm(areaLists.Cast<AreaList>().ToList()))
			{
				if (armAreaForm.ShowDialog() == DialogResult.Cancel)
					return;
				SaveControlReview(list, stopwatch.Elapsed);
				foreach (Input inputsToBeIsolated in armAreaForm.InputsToBeIsolated)
				{
					ClientContext.ClientSession.Services.ControlContext.InvokeAction(new IsolateAction
					{
						Entity = inputsToBeIsolated,
						OnAssert = ActionPredicate.IfAllLogicsEvaluateTrue
					});
				}
				{
					foreach (AreaList item in areaLists)
					{
						filter.ConfirmedAction.Entity = item;
						ClientContext.ClientSession.Services.ControlContext.InvokeAction(filter.ConfirmedAction);
					}
					return;
				}
			}
		}

		public static void UnlockEntities(IEnumerable<DBObject> entities, EntityAction action)
		{
			EntityActionConfirmFilter filter = new EntityActionConfirmFilter();
			filter.ConfirmedAction = action;
			List<Entity> list = entities.OfType<IControlNeedsConfirmation>().Where(filter.RequiresEntityConfirmation).Cast<Entity>().ToList();
			Stopwatch stopwatch = Stopwatch.StartNew();
			if (!ConfirmControl(list, stopwatch))
				return;
			// The default is 5 seconds unless the first entity is a Door with a positive standard
			// unlock time; a door with 10 seconds makes the prompt start at 10 seconds.
			TimeSpan standardLengthOfTime = TimeSpan.FromSeconds(5.0);
			Door door = entities.FirstOrDefault() as Door;
			if (door?.Configuration != null && door.Configuration.UnlockTimeStandard.TotalSeconds > 0.0)
				standardLengthOfTime = door.Configuration.UnlockTimeStandard;
			bool flag = entities.All(DelegateCache.Instance.AllDoorsFixedUnlock);
			// Dynamic time is allowed by the first door's configuration when it has one, and
			// otherwise only when not every entity has a fixed unlock.
			TimeSpan? nullable = SelectTimeSpanForm.PromptTimeSpan(TS.Translate("Unlock For: "), standardLengthOfTime, door?.Configuration?.CanHaveDynamicUnlockTime ?? !flag);
			// Cancelling the time prompt sends nothing and saves no review.
			if (!nullable.HasValue)
				return;
			filter.ConfirmedAction.SetPrimaryTimeParameter(nullable.Value);
			filter.ConfirmedAction.OnAssert = ActionPredicate.IfAllLogicsEvaluateAndAtLeastOneSucceeds;
			SaveControlReview(list, stopwatch.Elapsed);
			foreach (DBObject entity in entities)
			{
				filter.ConfirmedAction.SetAffectedObject(entity);
				ClientContext.ClientSession.Services.ControlContext.InvokeAction(filter.ConfirmedAction);
			}
		}

		/// <summary>
		/// An empty list passes without a prompt. For 12 entities the message names the first 10
		/// and then a "..." line. The stopwatch is stopped only when the operator presses OK.
		/// </summary>
		private static bool ConfirmControl(List<Entity> entities, Stopwatch stopwatch)
		{
			if (!entities.Any())
				return true;
			if (MessageBox.Show(TS.TranslateFS("Confirmation is required before the control command can be issued to the following {0} items(s):\r\n  * {1}{2}", entities.Count, string.Join("\r\n  * ", entities.Take(10).Select(DelegateCache.Instance.GetEntityName)), (entities.Count > 10) ? "\r\n  * ..." : ""), TS.Translate("Action Confirmation"), MessageBoxButtons.OKCancel) != DialogResult.OK)
				return false;
			stopwatch.Stop();
			return true;
		}

		/// <summary>
		/// Does nothing for an empty list, so the running stopwatch of an unconfirmed call is never
		/// recorded. With 5 entities the note shows 3 labels followed by "...".
		/// </summary>
		private static void SaveControlReview(List<Entity> entities, TimeSpan thinkingTime)
		{
			if (!entities.Any())
				return;
			string note = TS.TranslateFS("Item control after confirmation.  Thinking time: {0}.  {1} Item(s) Controlled: {2}{3}", Misc.formatTimeSpan(thinkingTime), entities.Count, string.Join(", ", entities.Take(3).Select(DelegateCache.Instance.GetEntityLabel)), (entities.Count > 3) ? "..." : "");
			Review item = new Review(DateTimeOffset.Now, null, ReviewBase.Transitions.ItemControlAfterConfirmation, ReviewBase.Levels.User, note, null);
			ClientContext.ClientSession.Services.UtilityServices.SaveReview(item);
		}

		/// <summary>
		/// The caller's action object is mutated and stays pointed at the last entity.
		/// </summary>
		public static void InvokeEntityAction(IEnumerable<DBObject> entities, EntityAction action)
		{
			EntityActionConfirmCheck filter = new EntityActionConfirmCheck();
			filter.ConfirmedAction = action;
			List<Entity> list = entities.OfType<IControlNeedsConfirmation>().Where(filter.RequiresEntityActionConfirmation).Cast<Entity>().ToList();
			Stopwatch stopwatch = Stopwatch.StartNew();
			if (!ConfirmControl(list, stopwatch))
				return;
			SaveControlReview(list, stopwatch.Elapsed);
			foreach (DBObject entity in entities)
			{
				filter.ConfirmedAction.SetAffectedObject(entity);
				ClientContext.ClientSession.Services.ControlContext.InvokeAction(filter.ConfirmedAction);
			}
		}

		public static void LockLockers(IEnumerable<DBObject> lockers, ControlLockerAction action)
		{
			// One user is chosen for all lockers; a cancelled choice locks nothing. Objects that
			// are not Lockers are skipped.
			User user = FindEntityForm.SelectObject<User>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
			if (user == null)
				return;
			action.User = user;
			foreach (Locker current in lockers.OfType<Locker>())
			{
				action.SetAffectedObject(current);
				ClientContext.ClientSession.Services.ControlContext.InvokeAction(action);
			}
		}

		/// <summary>
		/// Floors are asked for at most once, for the first lift that needs them, and reused for
		/// later lifts. A lift that does not need them gets the action with no floor.
		/// </summary>
		public static void InvokeFloorLiftAction(IEnumerable<DBObject> lifts, FloorLiftAction action)
		{
			IEnumerable<LiftFloor> enumerable = null;
			foreach (LiftCar item in lifts.OfType<LiftCar>())
			{
				bool flag = RequiresLiftInfo(item);
				action.Lift = item;
				if (enumerable == null && flag)
				{
					enumerable = FindEntityForm.SelectObjects<LiftFloor>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
					// A cancelled floor choice skips this lift and leaves the floors unset, so the
					// next lift that needs floors prompts again.
					if (enumerable == null)
						continue;
				}
				else if (!flag)
				{
					action.Floor = null;
					action.SetAffectedObject(item);
					ClientContext.ClientSession.Services.ControlContext.InvokeAction(action);
					continue;
				}
				foreach (LiftFloor floor in enumerable)
				{
					action.Floor = floor;
					// Each floor becomes the affected object while Lift stays set to the current
					// car.
					action.SetAffectedObject(floor);
					ClientContext.ClientSession.Services.ControlContext.InvokeAction(action);
				}
			}
		}
	}
}
