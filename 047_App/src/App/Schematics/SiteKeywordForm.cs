/*
 * Runs a three-page setup wizard (welcome, card access defaults, completion) that names a site and
 * chooses its default card format and card template. The constructor loads the site's defaults and
 * its SiteProperties row, creating the row if it is missing, and binds that row to the format and
 * template editors. Radio answers, editor changes and button clicks all end in UpdateAccessPage,
 * which reveals the next question and decides whether the wizard may move on. Finishing saves the
 * site and its properties, may offer to fix reader programming, and records a setting so that
 * NeedsToRun returns false afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWizard;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;
using Settings = IXLAVO.Integriti.DbObjects.Settings;
using ORM = IXLAVO.ORM;
using Scheduler = IXLAVO.Integriti.Scheduler.Actions;
using Sch = IXLAVO.Integriti.Common.Scheduler;
using TS = IXLAVO.Util.TS;

namespace App.Schematics
{
	public class SiteKeywordForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Set when the operator declines card setup. Being static, it keeps its value for later
		/// instances and for callers outside the form, and nothing shown here resets it.
		/// </summary>
		public static bool SkippedAccessSetup;
		/// <summary>
		/// Stays false while the constructor presets the radio groups, so
		/// rdoCard_SelectedIndexChanged ignores those programmatic changes and does not pick
		/// formats or open dialogs during construction.
		/// </summary>
		readonly bool doneLoading;

		/// <summary>
		/// True when the caller passed a site. In that case the welcome page, which asks for the
		/// site name, is removed.
		/// </summary>
		readonly bool siteSupplied;

		/// <summary>
		/// The site being configured: either the site passed in or the highest site visible to the
		/// session. Its ID keys both SiteDefaults and SiteProps.
		/// </summary>
		IXLAVO.Integriti.DbObjects.SiteKeyword topSite;

		IXLAVO.Integriti.DbObjects.SiteKeyword TopSite
		{
			get
			{
				return topSite;
			}
			set
			{
				topSite = value;
			}
		}

		/// <summary>
		/// Holds, for card format and card template, the value set directly on this site and the
		/// value inherited from a parent site. Code here falls back to the inherited value whenever
		/// SiteProps has none.
		/// </summary>
		IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults siteDefaults;

		IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults SiteDefaults
		{
			get
			{
				return siteDefaults;
			}
			set
			{
				siteDefaults = value;
			}
		}

		/// <summary>
		/// This site's own editable settings. It is the data source of sitePropertiesBindingSource,
		/// so the format and template editors read from it and write to it directly.
		/// </summary>
		IXLAVO.Integriti.DbObjects.SiteProperties siteProps;

		IXLAVO.Integriti.DbObjects.SiteProperties SiteProps
		{
			get
			{
				return siteProps;
			}
			set
			{
				siteProps = value;
			}
		}

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraWizard.WizardControl m_wizard;
		private DevExpress.XtraWizard.WelcomeWizardPage wizPageWelcome;
		private DevExpress.XtraWizard.WizardPage wizPageAccessDefaults;
		private DevExpress.XtraWizard.CompletionWizardPage wizPageCompleted;
		private DevExpress.XtraEditors.LabelControl lblAccessQuestion;
		private DevExpress.XtraEditors.TextEdit txtProposedSiteCodeDec;
		private DevExpress.XtraEditors.SimpleButton btnNoToAccess;
		private DevExpress.XtraEditors.SimpleButton btnYesToAccess;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.TextEdit txtSiteName;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private IRHyperlinkEdit m_CardTemplate;
		private DevExpress.XtraEditors.LabelControl lblDefaultCardFormat;
		private IRHyperlinkEdit m_CardFormat;
		private DevExpress.XtraEditors.LabelControl lblWhyCardTemplate;
		private DevExpress.XtraEditors.LabelControl lblProposedSiteCodeDec;
		private DevExpress.XtraEditors.SimpleButton btnMakeNewCardTemplate;
		private System.Windows.Forms.BindingSource sitePropertiesBindingSource;
		private DevExpress.XtraEditors.LabelControl lblTemplateWarning;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.SimpleButton btnEnrollController;
		private DevExpress.XtraEditors.SimpleButton btnChangePassword;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.SimpleButton btnSetupBackups;
		private DevExpress.XtraEditors.PictureEdit imgReportPass;
		private DevExpress.XtraEditors.PictureEdit imgControllerPass;
		private DevExpress.XtraEditors.PictureEdit imgPasswordPass;
		private DevExpress.XtraEditors.LabelControl lblCardType;
		private DevExpress.XtraEditors.RadioGroup rdoCardType;
		private DevExpress.XtraEditors.LabelControl lblCardTech;
		private DevExpress.XtraEditors.RadioGroup rdoCardTech;
		private DevExpress.XtraEditors.TextEdit txtProposedSiteCodeHex;
		private DevExpress.XtraEditors.LabelControl lblProposedSiteCodeHex;
		private DevExpress.XtraEditors.GroupControl grpCardTemplate;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		/// <summary>
		/// Construction order matters. The site must be resolved before its defaults load, and
		/// SiteProps must exist before it is bound. The radios are preset before doneLoading is set
		/// so that their change events are ignored. An empty SiteProperties row is saved and then
		/// read back, so later saves and bindings use the stored entity.
		/// </summary>
		public SiteKeywordForm(IXLAVO.Integriti.DbObjects.SiteKeyword site = null)
		{
			InitializeComponent();

			TopSite = site;

			if (TopSite == null)
			{
				TopSite = ClientContext.ClientSession.Services.NavigationServices.RetrieveHighestVisibleSite();
			}
			else
			{
				siteSupplied = true;
			}

			if (siteSupplied)
			{
				// The welcome page is always at index 0 here, since the wizard's pages have not
				// been changed yet.
				m_wizard.Pages.RemoveAt(0);
			}

			//Load Defaults
			SiteDefaults = ClientContext.ClientSession.GetSiteDefaults(TopSite.ID);
			SiteProps = ClientContext.ClientSession.DataServices.GetObjectById<SiteProperties>(TopSite.ID);

			if (SiteProps == null)
			{
				SiteProps = new SiteProperties(TopSite.ID);
				ClientContext.ClientSession.DataServices.SaveEntity(SiteProps);
				SiteProps = ClientContext.ClientSession.DataServices.GetObjectById<SiteProperties>(TopSite.ID);
			}

			txtSiteName.EditValue = TopSite.Name;

			sitePropertiesBindingSource.DataSource = SiteProps;

			// When the site has no format of its own, the editor's null text shows the inherited
			// format and the parent site it came from.
			if (SiteDefaults.CardFormat.InherritedValue != null)
			{
				m_CardFormat.Properties.NullText = TS.TranslateFS("Inherited {0} (from Parent Site: {1})",
																					   SiteDefaults.CardFormat.InherritedValue.Name,
																					   SiteDefaults.CardFormat.InherritedValueSource.Name);
			}
			if (SiteDefaults.CardTemplate.InherritedValue != null)
			{
				m_CardTemplate.Properties.NullText = TS.TranslateFS("Inherited {0} (from Parent Site: {1})",
																					   SiteDefaults.CardTemplate.InherritedValue.Name,
																					   SiteDefaults.CardTemplate.InherritedValueSource.Name);
			}

			// Only an explicit format on this site presets the answers: a Wiegand type selects
			// RFID, otherwise Mag Swipe, and HasSiteCode selects Site Code, otherwise Direct
			// Entry.
			if (SiteDefaults.CardFormat.Value != null)
			{
				SelectedCardTechnology = SiteDefaults.CardFormat.Value.IsWiegandCardType ? CardTechnology.Rfid : CardTechnology.MagSwipe;
				SelectedCardNumbering = SiteDefaults.CardFormat.Value.HasSiteCode ? CardNumbering.SiteCode : CardNumbering.DirectEntry;
			}


			UpdateCompletionIcons();

			// If no format is set or inherited, the page stays on its opening question until the
			// operator clicks Yes.
			if (GetCardSetupState() != CardSetupState.FormatMissing)
			{
				UpdateAccessPage();
			}

			doneLoading = true; //Done Loading
		}

		/// <summary>
		/// True until a Settings row named "WelcomeWizardHasRun" exists. Only m_wizard_FinishClick
		/// creates that row.
		/// </summary>
		public static bool NeedsToRun()
		{
			if (ClientContext.ClientSession.DataServices.CreateQuery<Settings>().Where(ORM.Filter.Equal("Name", "WelcomeWizardHasRun")).FirstResult() == null)
				return true;
			return false;
		}

		/// <summary>
		/// With both answers known, this returns the lowest-ID format whose CardType is in
		/// GetMatchingCardTypes. Otherwise it takes the format of the most recently modified card
		/// that has a type and a user, and if there is none, the first format with 26 total bits
		/// ordered by CardType descending. It may return null.
		/// </summary>
		private IXLAVO.Integriti.DbObjects.CardFormat FindBestCardFormat()
		{
			if ((SelectedCardTechnology != CardTechnology.Unknown && SelectedCardNumbering != CardNumbering.Unknown))
			{
				//Ok these are settings to use - lets find a card format meets this
				return ClientContext.ClientSession.DataServices.CreateQuery<IXLAVO.Integriti.DbObjects.CardFormat>().Where(ORM.Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.CardFormat.CardType), GetMatchingCardTypes())).OrderBy(nameof(IXLAVO.Integriti.DbObjects.CardFormat.ID), ORM.SortOrder.Asc).FirstResult();
			}
			else
			{
				//Try to match existing cards
				var cardWithFormat = ClientContext.ClientSession.DataServices.CreateQuery<IXLAVO.Integriti.DbObjects.Card>().Where(ORM.Filter.And(ORM.Filter.IsNotNull(nameof(IXLAVO.Integriti.DbObjects.Card.CardType)), ORM.Filter.IsNotNull(nameof(IXLAVO.Integriti.DbObjects.Card.User)))).OrderBy(nameof(IXLAVO.Integriti.DbObjects.Card.ModifiedDate), ORM.SortOrder.Descending).FirstResult();
				if (cardWithFormat != null && cardWithFormat.CardType != null && cardWithFormat.CardType.Format != null)
				{
					return cardWithFormat.CardType.Format;
				}
				return ClientContext.ClientSession.DataServices.CreateQuery<IXLAVO.Integriti.DbObjects.CardFormat>().Where(ORM.Filter.Equal(nameof(IXLAVO.Integriti.DbObjects.CardFormat.TotalBits), 26)).OrderBy(nameof(IXLAVO.Integriti.DbObjects.CardFormat.CardType), ORM.SortOrder.Descending).FirstResult();//Some random default
			}
		}

		/// <summary>
		/// The name is only overwritten when the box is non-blank, so clearing it keeps the
		/// existing site name. Site and properties are saved before the reader check because that
		/// check reads the site defaults.
		/// </summary>
		private void m_wizard_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//Finished
			if (!string.IsNullOrWhiteSpace(txtSiteName.EditValue.ToString()))
				TopSite.Name = txtSiteName.EditValue.ToString();

			ClientContext.ClientSession.DataServices.SaveEntity(TopSite);
			ClientContext.ClientSession.DataServices.SaveEntity(SiteProps);

			//Only offer the reader check to operators with full controller permissions
			if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(new System.Predicate<IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions>(p => p.CanAdministerServers && p.CanImportData && p.EnrolControllers && p.UpgradeControllerFirmware)))
			{
				//Look for mis-programmed readers on modules that can be fixed automatically
				CheckReaderProgramming();
			}

			//Mark Wizard as Done
			Settings hasRun = ClientContext.ClientSession.DataServices.CreateQuery<Settings>().Where(ORM.Filter.Equal("Name", "WelcomeWizardHasRun")).FirstResult();
			// The marker is written once. A later finish leaves the first timestamp in place.
			if (hasRun == null)
			{
				hasRun = new Settings { Name = "WelcomeWizardHasRun", StringValue = DateTime.Now.ToString() };
				ClientContext.ClientSession.DataServices.SaveEntity(hasRun);
			}
		}

		/// <summary>
		/// Reuses the form to show only the access-defaults page. Pages are removed from the end
		/// backwards so each removal leaves the lower indexes still to be checked unchanged.
		/// </summary>
		public DialogResult ShowAccessDefaultsDialog()
		{
			for (int tabIndex = m_wizard.Pages.Count - 1; tabIndex >= 0; tabIndex--)
			{
				if (m_wizard.Pages[tabIndex] != wizPageAccessDefaults)
					m_wizard.Pages.RemoveAt(tabIndex);
			}
			return base.ShowDialog();
		}

		/// <summary>
		/// Skipping card setup unlocks Next. When the access page is the only page left, as after
		/// ShowAccessDefaultsDialog, the form closes instead.
		/// </summary>
		private void btnNoToAccess_Click(object sender, System.EventArgs e)
		{
			SkippedAccessSetup = true;
			wizPageAccessDefaults.AllowNext = true;

			if (m_wizard.Pages[m_wizard.Pages.Count - 1] == wizPageAccessDefaults)
			{
				Close();//Only the access page is shown, so there is no next page
				return;
			}

			m_wizard.SetNextPage();
		}

		/// <summary>
		/// Yes does not change any data. It only starts the question sequence in UpdateAccessPage.
		/// </summary>
		private void btnYesToAccess_Click(object sender, System.EventArgs e)
		{
			UpdateAccessPage();
		}

		/// <summary>
		/// Reveals the questions in order and returns at the first one that is unanswered:
		/// technology, then numbering, then format. Controls revealed here are never hidden again.
		/// The template group, the Next button, the warning and the site-code boxes are then set
		/// from GetCardSetupState and the effective format, which is the site's own format or else
		/// the inherited one.
		/// </summary>
		private void UpdateAccessPage()
		{
			var sitePropsState = GetCardSetupState();

			//Really we need 3 Questions
			lblCardTech.Visible = rdoCardTech.Visible = true;//Card Technology (RFID / MAGSTRIPE) 
			if (SelectedCardTechnology == CardTechnology.Unknown) return; //>> Go to Next Page

			lblCardType.Visible = rdoCardType.Visible = true; //Card Type (Site Code / NO SITE CODE ) 
			if (SelectedCardNumbering == CardNumbering.Unknown) return; //>> Go to Next Page

			lblDefaultCardFormat.Visible = m_CardFormat.Visible = true; //Default Card Format (FORMAT DROPDOWN)

			//Can Only show back when ok 
			grpCardTemplate.Visible = sitePropsState != CardSetupState.FormatMissing;
			wizPageAccessDefaults.AllowNext = sitePropsState != CardSetupState.FormatMissing;

			//Meaning they should be prompted with a template selection
			lblTemplateWarning.Visible = sitePropsState == CardSetupState.TemplateInvalid;

			var chosenFormat = SiteProps.CardFormat ?? SiteDefaults.CardFormat.InherritedValue;

			var hasSiteCode = chosenFormat != null && chosenFormat.HasSiteCode;

			lblProposedSiteCodeDec.Visible = hasSiteCode;
			txtProposedSiteCodeDec.Visible = hasSiteCode;
			lblProposedSiteCodeHex.Visible = hasSiteCode;
			txtProposedSiteCodeHex.Visible = hasSiteCode;
		}

		public enum CardSetupState : int
		{
			FormatMissing,
			TemplateInvalid,
			Complete,
		}

		/// <summary>
		/// Works on effective values, meaning the site's own value or else the inherited one. With
		/// no format the result is FormatMissing. With no template the result is Complete. Example:
		/// effective format ID 5 and template format ID 7 gives TemplateInvalid. A template whose
		/// format uses site codes but whose SiteCodeNumber is 0 is also TemplateInvalid.
		/// </summary>
		public CardSetupState GetCardSetupState()
		{
			var chosenFormat = SiteProps.CardFormat ?? SiteDefaults.CardFormat.InherritedValue;

			if (chosenFormat == null) //Show Card Formats dropdown first
				return CardSetupState.FormatMissing;

			var chosenTemplate = SiteProps.CardTemplate ?? SiteDefaults.CardTemplate.InherritedValue;

			if (chosenTemplate != null)
			{
				if (chosenTemplate.Format == null || chosenFormat.ID != chosenTemplate.Format.ID)
					return CardSetupState.TemplateInvalid; // Not valid offer to create new one!

				if (chosenTemplate.Format != null)
				{
					if (chosenTemplate.Format.HasSiteCode && chosenTemplate.SiteCodeNumber == 0)
						return CardSetupState.TemplateInvalid;//No Template but has format ask them to pick
				}
			}
			return CardSetupState.Complete;//Both Set
		}

		/// <summary>
		/// Direct Entry sets the format without asking and, when the site has no explicit template,
		/// creates one silently by passing a null sender. Site Code uses the only matching format
		/// if exactly one exists. For zero or several matches it opens a picker, and cancelling it
		/// leaves the format unchanged.
		/// </summary>
		private void AutoSelectCardFormat()
		{
			//Automatically determine Format off Template setting
			if (SelectedCardNumbering == CardNumbering.DirectEntry)
			{
				//Direct Entry Card Numbers (no site code found on cards)
				SiteProps.CardFormat = FindBestCardFormat();
				// ResetBindings refreshes the bound editors from SiteProps after the property is
				// set in code.
				sitePropertiesBindingSource.ResetBindings(false);
				if (SiteDefaults.CardTemplate.Value == null)
				{
					btnMakeNewCardTemplate_Click(null, null);//Create a template
				}
				return;
			}

			List<IXLAVO.Integriti.DbObjects.CardFormat> cardFormats = ClientContext.ClientSession.DataServices.CreateQuery<IXLAVO.Integriti.DbObjects.CardFormat>().Where(ORM.Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.CardFormat.CardType), GetMatchingCardTypes())).List();

			IXLAVO.Integriti.DbObjects.CardFormat cardFormat = null;

			if (cardFormats.Count == 1)
			{
				cardFormat = cardFormats.First();
			}
			else
			{
				cardFormat = FindEntityForm.SelectObject<IXLAVO.Integriti.DbObjects.CardFormat>(new List<FindEntityForm.EntityCategory> {new FindEntityForm.EntityCategory(TS.Translate("Matching Formats"), ImageResources.DBEdit_Card_16x16, typeof(IXLAVO.Integriti.DbObjects.CardFormat), ORM.Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.CardFormat.CardType), GetMatchingCardTypes()), null), new FindEntityForm.EntityCategory(TS.Translate("All Formats"),ImageResources.DBEdit_Card_16x16,typeof(IXLAVO.Integriti.DbObjects.CardFormat),null,null)}, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
			}

			if (cardFormat != null)
			{
				SiteProps.CardFormat = cardFormat;
				sitePropertiesBindingSource.ResetBindings(false);
			}

		}

		/// <summary>
		/// Raised by both radio groups. The format is only picked automatically once both questions
		/// are answered, but the page is refreshed after every change.
		/// </summary>
		private void rdoCard_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!doneLoading) return;

			if ((SelectedCardTechnology != CardTechnology.Unknown && SelectedCardNumbering != CardNumbering.Unknown))
			{
				AutoSelectCardFormat();
			}
			UpdateAccessPage();
		}

		/// <summary>
		/// Builds a template for the effective format. For site-code formats the decimal box must
		/// parse to a non-zero int, otherwise a message is shown and nothing is saved. Example:
		/// site code 42 and site name "North" give the name "SC 42 Cards (North)"; without a site
		/// code the name is "Cards (North)", and a blank site name is replaced by the format name.
		/// </summary>
		private void btnMakeNewCardTemplate_Click(object sender, System.EventArgs e)
		{
			IXLAVO.Integriti.DbObjects.CardFormat cardFormat = SiteProps.CardFormat ?? SiteDefaults.CardFormat.InherritedValue;
			IXLAVO.Integriti.DbObjects.CardTemplate curCardTemplate = SiteProps.CardTemplate ?? SiteDefaults.CardTemplate.InherritedValue;

			if (cardFormat == null)
				return; //No format to base a template on

			IXLAVO.Integriti.DbObjects.CardTemplate newCardTemplate = new IXLAVO.Integriti.DbObjects.CardTemplate() { Site = SiteDefaults.Site, Format = cardFormat };

			string siteCodeName = "";

			if (cardFormat.HasSiteCode)
			{
				int siteCode = 0;

				if (!int.TryParse(txtProposedSiteCodeDec.Text, out siteCode) || siteCode == 0)
				{
					MessageBox.Show(TS.TranslateFS("{0} is not a valid Site Code", txtProposedSiteCodeDec.Text));
					return;
				}

				newCardTemplate.SiteCodeNumber = siteCode;
				siteCodeName = TS.TranslateFS("SC {0} ", siteCode);
			}

			var cardName = string.IsNullOrWhiteSpace(txtSiteName.EditValue.ToString()) ? cardFormat.Name : txtSiteName.EditValue.ToString();
			//Auto Name
			newCardTemplate.Name = TS.TranslateFS("{0}Cards ({1})", siteCodeName, cardName);

			//Check existing doesnt match
			var isAlreadyCompatible = false;
			// An existing template is compatible when it has the same format and, for site-code
			// formats, the same site code.
			if (curCardTemplate != null && curCardTemplate.Format != null && curCardTemplate.Format.ID == newCardTemplate.Format.ID)
			{
				if (!cardFormat.HasSiteCode || (cardFormat.HasSiteCode && curCardTemplate.SiteCodeNumber == newCardTemplate.SiteCodeNumber))
				{
					isAlreadyCompatible = true;
				}
			}
			if (isAlreadyCompatible)
			{
				// A null sender means AutoSelectCardFormat called this method, so a compatible
				// template is kept without asking the operator.
				if ((sender == null))
				{
					//Leave it it is fine we know what we are doing
					return;
				}

				//A compatible one exists and the user clicked the button - so lets prompt the user to make duplicate
				if (DialogResult.Yes != MessageBox.Show(TS.Translate("This already has a compatible Card Template.\r\n\r\nWould you like to create a duplicate?"), TS.Translate("Already Exists"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					return;
				}

			}

			//Duplicate stuff with new number
			newCardTemplate.Number = (int)(long)ClientContext.ClientSession.DataServices.GetObjectByKey((ushort)newCardTemplate.Site.PartitionID, typeof(IXLAVO.Integriti.DbObjects.CardTemplate));

			//Save Card Template
			ClientContext.ClientSession.DataServices.SaveEntity(newCardTemplate);

			//Set As Default Site Template
			SiteProps.CardTemplate = newCardTemplate;
			sitePropertiesBindingSource.ResetBindings(false);

			UpdateAccessPage();
		}

		/// <summary>
		/// Shared by the format and template editors. BeginInvoke queues the refresh so it runs
		/// after the current edit-value change has been handled, not inside it.
		/// </summary>
		private void cardEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			BeginInvoke(new System.Action(() => UpdateAccessPage()));
		}

		private enum CardTechnology : int
		{
			Unknown,
			Rfid,
			MagSwipe,
		}

		/// <summary>
		/// Index 0 maps to Rfid, any other non-negative index to MagSwipe, and -1 (no selection) to
		/// Unknown.
		/// </summary>
		private CardTechnology SelectedCardTechnology
		{
			get
			{
				if (rdoCardTech.SelectedIndex >= 0)
				{
					return rdoCardTech.SelectedIndex == 0 ? CardTechnology.Rfid : CardTechnology.MagSwipe;
				}
				return CardTechnology.Unknown;
			}
			set
			{
				if (value == CardTechnology.Unknown)
					rdoCardTech.SelectedIndex = -1;

				rdoCardTech.SelectedIndex = value == CardTechnology.Rfid ? 0 : 1;
			}
		}

		private enum CardNumbering : int
		{
			Unknown,
			SiteCode,
			DirectEntry,
		}

		/// <summary>
		/// Index 0 maps to SiteCode, any other non-negative index to DirectEntry, and -1 to
		/// Unknown.
		/// </summary>
		private CardNumbering SelectedCardNumbering
		{
			get
			{
				if (rdoCardType.SelectedIndex >= 0)
				{
					return rdoCardType.SelectedIndex == 0 ? CardNumbering.SiteCode : CardNumbering.DirectEntry;
				}
				return CardNumbering.Unknown;
			}
			set
			{
				if (value == CardNumbering.Unknown)
					rdoCardType.SelectedIndex = -1;
				rdoCardType.SelectedIndex = value == CardNumbering.SiteCode ? 0 : 1;
			}
		}

		/// <summary>
		/// Close clears the format and Ellipsis opens a picker with matching and all formats.
		/// Setting EditValue goes through the binding into SiteProps and raises
		/// cardEdit_EditValueChanged. Cancelling the picker keeps the current value.
		/// </summary>
		private void m_CardFormat_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			var button = (DevExpress.XtraEditors.ButtonEdit)sender;

			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
			{
				button.EditValue = null;
			}
			else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
			{
				IXLAVO.Integriti.DbObjects.CardFormat theObject = FindEntityForm.SelectObject<IXLAVO.Integriti.DbObjects.CardFormat>(new List<FindEntityForm.EntityCategory> {new FindEntityForm.EntityCategory(TS.Translate("Matching Formats"), ImageResources.DBEdit_Card_16x16, typeof(IXLAVO.Integriti.DbObjects.CardFormat), ORM.Filter.AnyOf(nameof(IXLAVO.Integriti.DbObjects.CardFormat.CardType), GetMatchingCardTypes()), null), new FindEntityForm.EntityCategory(TS.Translate("All Formats"),ImageResources.DBEdit_Card_16x16,typeof(IXLAVO.Integriti.DbObjects.CardFormat),null,null)}, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
				if (theObject != null)
					button.EditValue = theObject;
			}
		}

		private void m_CardTemplate_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			var button = (DevExpress.XtraEditors.ButtonEdit)sender;

			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
			{
				button.EditValue = null;
			}
			else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
			{
				// The "Matching Templates" filter uses only this site's own CardFormat, not an
				// inherited one.
				IXLAVO.Integriti.DbObjects.CardTemplate theObject = FindEntityForm.SelectObject<IXLAVO.Integriti.DbObjects.CardTemplate>(new List<FindEntityForm.EntityCategory> {new FindEntityForm.EntityCategory(TS.Translate("Matching Templates"), ImageResources.DBEdit_Card_16x16, typeof(IXLAVO.Integriti.DbObjects.CardTemplate), ORM.Filter.Equal(nameof(IXLAVO.Integriti.DbObjects.CardTemplate.Format), SiteProps.CardFormat), null), new FindEntityForm.EntityCategory(TS.Translate("All Templates"),ImageResources.DBEdit_Card_16x16,typeof(IXLAVO.Integriti.DbObjects.CardTemplate),null,null)}, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
				if (theObject != null)
					button.EditValue = theObject;
			}
		}
		/// <summary>
		/// Starts from every CardTypes value and drops those that contradict either answer. RFID
		/// drops mag types and Mag Swipe keeps only mag types. Direct Entry drops site-code types
		/// and Site Code keeps only site-code types. An Unknown answer filters nothing on its axis.
		/// Example: RFID plus Site Code leaves the types that are site-code types but not mag
		/// types.
		/// </summary>
		private System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.CardTypes> GetMatchingCardTypes()
		{
			System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.CardTypes> types = new System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.CardTypes>();
			foreach (IXLAVO.Integriti.DbObjects.CardTypes type in System.Enum.GetValues(typeof(IXLAVO.Integriti.DbObjects.CardTypes)))
			{
				if ((SelectedCardTechnology == CardTechnology.Rfid && System.Linq.Enumerable.Contains(IXLAVO.Integriti.DbObjects.CardFormat.MAG_CARD_TYPES, type)) ||
					(SelectedCardTechnology == CardTechnology.MagSwipe && !System.Linq.Enumerable.Contains(IXLAVO.Integriti.DbObjects.CardFormat.MAG_CARD_TYPES, type)) ||
					(SelectedCardNumbering == CardNumbering.DirectEntry && System.Linq.Enumerable.Contains(IXLAVO.Integriti.DbObjects.CardFormat.SITE_CODE_TYPES, type)) ||
					(SelectedCardNumbering == CardNumbering.SiteCode && !System.Linq.Enumerable.Contains(IXLAVO.Integriti.DbObjects.CardFormat.SITE_CODE_TYPES, type)))
				{
					continue;
				}

				types.Add(type);
			}

			return types;
		}

		private void sitePropertiesBindingSource_BindingComplete(object sender, System.Windows.Forms.BindingCompleteEventArgs e)
		{
			return;
		}

		/// <summary>
		/// Each tick shows when its check passes: the operator's password does not match the fixed
		/// value encrypted here, at least one controller exists, and a backup task exists. Any
		/// exception leaves all three icons as they were.
		/// </summary>
		private void UpdateCompletionIcons()
		{
			//Updates the Icons on page 3
			try
			{
				var encryptedCommunicationPassword = new IXLAVO.Util.EasyCrypto().Encrypt("installer", "IDontCare", null);
				imgPasswordPass.Visible = !ClientContext.ClientSession.Services.OperatorAdmin.IsCurrentOperatorPassword(ClientContext.ClientSession.CurrentOperator.ID, encryptedCommunicationPassword);
				imgControllerPass.Visible = ClientContext.ClientSession.DataServices.CreateQuery<Controller>().Top(1).List().Count > 0;
				imgReportPass.Visible = ClientContext.ClientSession.Services.UtilityServices.HasBackupTasks();
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Icons are refreshed after each dialog closes because the dialog may have changed what
		/// they check.
		/// </summary>
		private void btnChangePassword_Click(object sender, System.EventArgs e)
		{
			using (ChangePasswordForm pwForm = new ChangePasswordForm(false))
			{
				pwForm.ShowDialog();
			}
			UpdateCompletionIcons();
		}

		private void btnEnrollController_Click(object sender, System.EventArgs e)
		{
			using (ConnectControllerForm form = new ConnectControllerForm())
			{
				form.ShowDialog(ClientMetadataHolder.Instance.MainForm);
			}
			UpdateCompletionIcons();
		}

		/// <summary>
		/// Each click saves another scheduled task that runs a database backup, including review
		/// data, to the default backup directory every Friday. The first firing time is calculated
		/// from server time, not local time, and is saved as its own trigger row. The scheduler is
		/// then notified that the task type changed.
		/// </summary>
		private void btnSetupBackups_Click(object sender, System.EventArgs e)
		{
			var dbTask = new Scheduler.DBBackupTaskAction();
			dbTask.IncludeReview = true;
			dbTask.AppendDateTime = false;
			dbTask.FileLocation = ClientContext.ClientSession.Services.UtilityServices.GetDefaultDBBackupDirectory();

			var actions = new Scheduler.SequentialTaskAction();
			actions.Actions.Add(dbTask);

			Sch.WeeklyTrigger trigger = new Sch.WeeklyTrigger { RecurCount = 1, Enabled = true, ValidDays = new System.Collections.Generic.List<System.DayOfWeek>() { DayOfWeek.Friday } };

			ScheduledTask taskDbItem = new ScheduledTask { Name = TS.Translate("Friday Night Backup"), Notes = TS.Translate("Automatically created from the Welcome Wizard"), XmlTriggerList = IXLAVO.Util.SerializeHelper.SerializeItem(new System.Collections.Generic.List<Sch.TriggerBase>() { trigger }), XmlTaskToPerform = IXLAVO.Util.SerializeHelper.SerializeItem<Scheduler.TaskAction>(actions) };

			ClientContext.ClientSession.DataServices.SaveEntity(taskDbItem);

			DateTime now = ClientContext.ClientSession.DataServices.GetServerTime();
			ScheduledTimeTrigger dbItem2 = new ScheduledTimeTrigger { Task = taskDbItem, TriggerTime = trigger.CalculateTriggerTimeAfter(now).Value };
			ClientContext.ClientSession.DataServices.SaveEntity(dbItem2);

			//Tell Scheduler To Update Trigger 
			ClientMetadataHolder.Instance.NotifyTypeChanged(taskDbItem.GetType(), false, false);

			UpdateCompletionIcons();
		}


		private void m_wizard_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
		{
		}

		/// <summary>
		/// Does nothing until an effective format exists. The server lists modules whose readers
		/// differ from the site defaults, and they are only fixed if the operator agrees.
		/// </summary>
		private void CheckReaderProgramming()
		{
			//Check if my system has any reader programming mistakes
			if ((SiteProps.CardFormat ?? SiteDefaults.CardFormat.InherritedValue) == null)
				return; //Not enough info to determine this at the moment

			System.Collections.Generic.List<long> modules;

			using (new WaitFormScope(this.ParentForm, TS.Translate("Analysing Reader Programming..."), ""))
			{
				modules = ClientContext.ClientSession.Services.UtilityServices.GetModulesWithIncorrectReaderProgramming(TopSite);
			}

			if (modules.Count == 0)
				return;

			string message = TS.TranslateFS("{0} Module(s) have reader(s) that don't match their site defaults.\r\n\r\nWould you like to correct this now?", modules.Count);

			if (DialogResult.Yes == MessageBox.Show(message, TS.Translate("Incorrect Reader Programming Detected"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				ClientContext.ClientSession.Services.UtilityServices.FixModulesWithIncorrectReaderProgramming(modules);
		}

		/// <summary>
		/// Mirrors the decimal site code into the hex box. Example: "255" becomes "ff". An empty
		/// box sets the hex to "0", and text that does not parse leaves the hex box unchanged.
		/// </summary>
		private void txtProposedSiteCodeDec_EditValueChanged(object sender, System.EventArgs e)
		{
			if (txtProposedSiteCodeDec.Text == string.Empty)
				txtProposedSiteCodeHex.Text = "0";

			int sc;
			if (int.TryParse(txtProposedSiteCodeDec.Text, out sc))
			{
				txtProposedSiteCodeHex.Text = sc.ToString("x");
			}
		}

		/// <summary>
		/// Parses the hex text using the culture from TS. Example: "ff" becomes "255". An empty box
		/// sets the decimal to "0".
		/// </summary>
		private void txtProposedSiteCodeHex_EditValueChanged(object sender, System.EventArgs e)
		{
			if (txtProposedSiteCodeHex.Text == string.Empty)
				txtProposedSiteCodeDec.Text = "0";

			int sc;
			if (int.TryParse(txtProposedSiteCodeHex.Text, System.Globalization.NumberStyles.HexNumber, TS.GetCultureInfo(), out sc))
			{
				txtProposedSiteCodeDec.Text = sc.ToString();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Pages are added in the order welcome, access defaults, completed, which the constructor
		/// and ShowAccessDefaultsDialog rely on. Next starts disabled on the access page. The
		/// format and template editors bind to SiteProperties with OnPropertyChanged, so each edit
		/// is written to the bound object straight away.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteKeywordForm));
			this.m_wizard = new DevExpress.XtraWizard.WizardControl();
			this.wizPageWelcome = new DevExpress.XtraWizard.WelcomeWizardPage();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.txtSiteName = new DevExpress.XtraEditors.TextEdit();
			this.wizPageAccessDefaults = new DevExpress.XtraWizard.WizardPage();
			this.grpCardTemplate = new DevExpress.XtraEditors.GroupControl();
			this.lblWhyCardTemplate = new DevExpress.XtraEditors.LabelControl();
			this.txtProposedSiteCodeHex = new DevExpress.XtraEditors.TextEdit();
			this.lblTemplateWarning = new DevExpress.XtraEditors.LabelControl();
			this.lblProposedSiteCodeHex = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.txtProposedSiteCodeDec = new DevExpress.XtraEditors.TextEdit();
			this.m_CardTemplate = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
			this.sitePropertiesBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.btnMakeNewCardTemplate = new DevExpress.XtraEditors.SimpleButton();
			this.lblProposedSiteCodeDec = new DevExpress.XtraEditors.LabelControl();
			this.lblCardType = new DevExpress.XtraEditors.LabelControl();
			this.rdoCardType = new DevExpress.XtraEditors.RadioGroup();
			this.lblCardTech = new DevExpress.XtraEditors.LabelControl();
			this.rdoCardTech = new DevExpress.XtraEditors.RadioGroup();
			this.lblDefaultCardFormat = new DevExpress.XtraEditors.LabelControl();
			this.m_CardFormat = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
			this.btnNoToAccess = new DevExpress.XtraEditors.SimpleButton();
			this.btnYesToAccess = new DevExpress.XtraEditors.SimpleButton();
			this.lblAccessQuestion = new DevExpress.XtraEditors.LabelControl();
			this.wizPageCompleted = new DevExpress.XtraWizard.CompletionWizardPage();
			this.imgReportPass = new DevExpress.XtraEditors.PictureEdit();
			this.imgControllerPass = new DevExpress.XtraEditors.PictureEdit();
			this.imgPasswordPass = new DevExpress.XtraEditors.PictureEdit();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.btnSetupBackups = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.btnEnrollController = new DevExpress.XtraEditors.SimpleButton();
			this.btnChangePassword = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(this.m_wizard)).BeginInit();
			this.m_wizard.SuspendLayout();
			this.wizPageWelcome.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSiteName.Properties)).BeginInit();
			this.wizPageAccessDefaults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpCardTemplate)).BeginInit();
			this.grpCardTemplate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtProposedSiteCodeHex.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProposedSiteCodeDec.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_CardTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sitePropertiesBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdoCardType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdoCardTech.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_CardFormat.Properties)).BeginInit();
			this.wizPageCompleted.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgReportPass.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imgControllerPass.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imgPasswordPass.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.SuspendLayout();
			// m_wizard
			// 
			this.m_wizard.Controls.Add(this.wizPageWelcome);
			this.m_wizard.Controls.Add(this.wizPageAccessDefaults);
			this.m_wizard.Controls.Add(this.wizPageCompleted);
			this.m_wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_wizard.Location = new System.Drawing.Point(0, 0);
			this.m_wizard.Name = "m_wizard";
			this.m_wizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wizPageWelcome,
            this.wizPageAccessDefaults,
            this.wizPageCompleted});
			this.m_wizard.Size = new System.Drawing.Size(847, 496);
			this.m_wizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.m_wizard_SelectedPageChanging);
			this.m_wizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.m_wizard_FinishClick);
			// wizPageWelcome
			// 
			this.wizPageWelcome.Controls.Add(this.labelControl1);
			this.wizPageWelcome.Controls.Add(this.txtSiteName);
			this.wizPageWelcome.IntroductionText = (string)(resources.GetString("wizPageWelcome.IntroductionText"));
			this.wizPageWelcome.Name = "wizPageWelcome";
			this.wizPageWelcome.Size = new System.Drawing.Size(630, 363);
			this.wizPageWelcome.Text = TS.Translate("Integriti - first time setup...");
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(67, 133);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(52, 13);
			this.labelControl1.TabIndex = 1;
			this.labelControl1.Text = TS.Translate("Site Name:");
			// txtSiteName
			// 
			this.txtSiteName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSiteName.Location = new System.Drawing.Point(67, 152);
			this.txtSiteName.Name = "txtSiteName";
			this.txtSiteName.Size = new System.Drawing.Size(489, 20);
			this.txtSiteName.TabIndex = 0;
			// wizPageAccessDefaults
			// 
			this.wizPageAccessDefaults.AllowNext = false;
			this.wizPageAccessDefaults.Controls.Add(this.grpCardTemplate);
			this.wizPageAccessDefaults.Controls.Add(this.lblCardType);
			this.wizPageAccessDefaults.Controls.Add(this.rdoCardType);
			this.wizPageAccessDefaults.Controls.Add(this.lblCardTech);
			this.wizPageAccessDefaults.Controls.Add(this.rdoCardTech);
			this.wizPageAccessDefaults.Controls.Add(this.lblDefaultCardFormat);
			this.wizPageAccessDefaults.Controls.Add(this.m_CardFormat);
			this.wizPageAccessDefaults.Controls.Add(this.btnNoToAccess);
			this.wizPageAccessDefaults.Controls.Add(this.btnYesToAccess);
			this.wizPageAccessDefaults.Controls.Add(this.lblAccessQuestion);
			this.wizPageAccessDefaults.DescriptionText = TS.Translate("");
			this.wizPageAccessDefaults.Name = "wizPageAccessDefaults";
			this.wizPageAccessDefaults.Size = new System.Drawing.Size(815, 351);
			this.wizPageAccessDefaults.Text = TS.Translate("Configure Access Control");
			// grpCardTemplate
			// 
			this.grpCardTemplate.AllowHtmlText = true;
			this.grpCardTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grpCardTemplate.Controls.Add(this.lblWhyCardTemplate);
			this.grpCardTemplate.Controls.Add(this.panelControl1);
			this.grpCardTemplate.Controls.Add(this.labelControl3);
			this.grpCardTemplate.Controls.Add(this.m_CardTemplate);
			this.grpCardTemplate.Controls.Add(this.lblTemplateWarning);
			this.grpCardTemplate.Location = new System.Drawing.Point(475, 46);
			this.grpCardTemplate.Name = "grpCardTemplate";
			this.grpCardTemplate.Size = new System.Drawing.Size(337, 302);
			this.grpCardTemplate.TabIndex = 18;
			this.grpCardTemplate.Text = TS.Translate("<b>Optional</b> - Make a Card Template Now");
			this.grpCardTemplate.Visible = false;
			// lblWhyCardTemplate
			// 
			this.lblWhyCardTemplate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblWhyCardTemplate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblWhyCardTemplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblWhyCardTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblWhyCardTemplate.Location = new System.Drawing.Point(2, 21);
			this.lblWhyCardTemplate.Name = "lblWhyCardTemplate";
			this.lblWhyCardTemplate.Padding = new System.Windows.Forms.Padding(5);
			this.lblWhyCardTemplate.Size = new System.Drawing.Size(333, 132);
			this.lblWhyCardTemplate.TabIndex = 8;
			this.lblWhyCardTemplate.Text = TS.Translate("Card Templates store repeating parts of Card Numbers (like Site Code)\r\n\r\nIf you know what site code you will be using you can make your Card Template now");
			// txtProposedSiteCodeHex
			// 
			this.txtProposedSiteCodeHex.EditValue = "0";
			this.txtProposedSiteCodeHex.Location = new System.Drawing.Point(220, 7);
			this.txtProposedSiteCodeHex.Name = "txtProposedSiteCodeHex";
			this.txtProposedSiteCodeHex.Size = new System.Drawing.Size(81, 20);
			this.txtProposedSiteCodeHex.TabIndex = 17;
			this.txtProposedSiteCodeHex.EditValueChanged += new System.EventHandler(this.txtProposedSiteCodeHex_EditValueChanged);
			// lblTemplateWarning
			// 
			this.lblTemplateWarning.Appearance.ForeColor = System.Drawing.Color.Red;
			this.lblTemplateWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTemplateWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblTemplateWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblTemplateWarning.Location = new System.Drawing.Point(2, 264);
			this.lblTemplateWarning.Name = "lblTemplateWarning";
			this.lblTemplateWarning.Size = new System.Drawing.Size(333, 36);
			this.lblTemplateWarning.TabIndex = 11;
			this.lblTemplateWarning.Text = TS.Translate("Invalid Card Template:\r\nCheck the Format && Site Code\r\n");
			this.lblTemplateWarning.Visible = false;
			// lblProposedSiteCodeHex
			// 
			this.lblProposedSiteCodeHex.Location = new System.Drawing.Point(180, 9);
			this.lblProposedSiteCodeHex.Name = "lblProposedSiteCodeHex";
			this.lblProposedSiteCodeHex.Size = new System.Drawing.Size(34, 13);
			this.lblProposedSiteCodeHex.TabIndex = 16;
			this.lblProposedSiteCodeHex.Text = TS.Translate("(Hex): ");
			// labelControl3
			// 
			this.labelControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelControl3.Location = new System.Drawing.Point(2, 221);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
			this.labelControl3.Size = new System.Drawing.Size(112, 23);
			this.labelControl3.TabIndex = 7;
			this.labelControl3.Text = TS.Translate("Default Card Template:");
			// txtProposedSiteCodeDec
			// 
			this.txtProposedSiteCodeDec.EditValue = "0";
			this.txtProposedSiteCodeDec.Location = new System.Drawing.Point(93, 6);
			this.txtProposedSiteCodeDec.Name = "txtProposedSiteCodeDec";
			this.txtProposedSiteCodeDec.Size = new System.Drawing.Size(81, 20);
			this.txtProposedSiteCodeDec.TabIndex = 0;
			this.txtProposedSiteCodeDec.EditValueChanged += new System.EventHandler(this.txtProposedSiteCodeDec_EditValueChanged);
			// m_CardTemplate
			// 
			this.m_CardTemplate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.sitePropertiesBindingSource, "CardTemplate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.m_CardTemplate.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_CardTemplate.Location = new System.Drawing.Point(2, 244);
			this.m_CardTemplate.Name = "m_CardTemplate";
			this.m_CardTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_CardTemplate.Properties.ReadOnly = false;
			this.m_CardTemplate.Size = new System.Drawing.Size(333, 20);
			this.m_CardTemplate.TabIndex = 6;
			this.m_CardTemplate.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_CardTemplate_ButtonPressed);
			this.m_CardTemplate.EditValueChanged += new System.EventHandler(this.cardEdit_EditValueChanged);
			// sitePropertiesBindingSource
			// 
			this.sitePropertiesBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.SiteProperties);
			this.sitePropertiesBindingSource.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(this.sitePropertiesBindingSource_BindingComplete);
			// btnMakeNewCardTemplate
			// 
			this.btnMakeNewCardTemplate.Location = new System.Drawing.Point(86, 33);
			this.btnMakeNewCardTemplate.Name = "btnMakeNewCardTemplate";
			this.btnMakeNewCardTemplate.Size = new System.Drawing.Size(215, 23);
			this.btnMakeNewCardTemplate.TabIndex = 9;
			this.btnMakeNewCardTemplate.Text = TS.Translate("Make a new Compatible Card Template");
			this.btnMakeNewCardTemplate.Click += new System.EventHandler(this.btnMakeNewCardTemplate_Click);
			// lblProposedSiteCodeDec
			// 
			this.lblProposedSiteCodeDec.Location = new System.Drawing.Point(5, 9);
			this.lblProposedSiteCodeDec.Name = "lblProposedSiteCodeDec";
			this.lblProposedSiteCodeDec.Size = new System.Drawing.Size(82, 13);
			this.lblProposedSiteCodeDec.TabIndex = 10;
			this.lblProposedSiteCodeDec.Text = TS.Translate("Site Code (Dec): ");
			// lblCardType
			// 
			this.lblCardType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCardType.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.lblCardType.Location = new System.Drawing.Point(34, 145);
			this.lblCardType.Name = "lblCardType";
			this.lblCardType.Size = new System.Drawing.Size(202, 19);
			this.lblCardType.TabIndex = 15;
			this.lblCardType.Text = TS.Translate("What type of cards are they?");
			this.lblCardType.Visible = false;
			// rdoCardType
			// 
			this.rdoCardType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rdoCardType.Location = new System.Drawing.Point(34, 170);
			this.rdoCardType.Name = "rdoCardType";
			this.rdoCardType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Site Code"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Direct Entry")});
			this.rdoCardType.Size = new System.Drawing.Size(416, 26);
			this.rdoCardType.TabIndex = 14;
			this.rdoCardType.Visible = false;
			this.rdoCardType.SelectedIndexChanged += new System.EventHandler(this.rdoCard_SelectedIndexChanged);
			// lblCardTech
			// 
			this.lblCardTech.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCardTech.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
			this.lblCardTech.Location = new System.Drawing.Point(34, 62);
			this.lblCardTech.Name = "lblCardTech";
			this.lblCardTech.Size = new System.Drawing.Size(297, 19);
			this.lblCardTech.TabIndex = 13;
			this.lblCardTech.Text = TS.Translate("What card technology is used on this site?");
			this.lblCardTech.Visible = false;
			// rdoCardTech
			// 
			this.rdoCardTech.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rdoCardTech.Location = new System.Drawing.Point(34, 87);
			this.rdoCardTech.Name = "rdoCardTech";
			this.rdoCardTech.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "RFID Cards"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Mag Swipe Cards")});
			this.rdoCardTech.Size = new System.Drawing.Size(416, 26);
			this.rdoCardTech.TabIndex = 12;
			this.rdoCardTech.Visible = false;
			this.rdoCardTech.SelectedIndexChanged += new System.EventHandler(this.rdoCard_SelectedIndexChanged);
			// lblDefaultCardFormat
			// 
			this.lblDefaultCardFormat.Location = new System.Drawing.Point(34, 233);
			this.lblDefaultCardFormat.Name = "lblDefaultCardFormat";
			this.lblDefaultCardFormat.Size = new System.Drawing.Size(102, 13);
			this.lblDefaultCardFormat.TabIndex = 5;
			this.lblDefaultCardFormat.Text = TS.Translate("Default Card Format:");
			this.lblDefaultCardFormat.Visible = false;
			// m_CardFormat
			// 
			this.m_CardFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_CardFormat.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.sitePropertiesBindingSource, "CardFormat", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.m_CardFormat.Location = new System.Drawing.Point(34, 252);
			this.m_CardFormat.Name = "m_CardFormat";
			this.m_CardFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_CardFormat.Properties.ReadOnly = false;
			this.m_CardFormat.Size = new System.Drawing.Size(416, 20);
			this.m_CardFormat.TabIndex = 4;
			this.m_CardFormat.Visible = false;
			this.m_CardFormat.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_CardFormat_ButtonPressed);
			this.m_CardFormat.EditValueChanged += new System.EventHandler(this.cardEdit_EditValueChanged);
			// btnNoToAccess
			// 
			this.btnNoToAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNoToAccess.Image = ImageResources.DBEdit_Error_16x16;
			this.btnNoToAccess.Location = new System.Drawing.Point(716, 3);
			this.btnNoToAccess.Name = "btnNoToAccess";
			this.btnNoToAccess.Size = new System.Drawing.Size(96, 25);
			this.btnNoToAccess.TabIndex = 3;
			this.btnNoToAccess.Text = TS.Translate("No");
			this.btnNoToAccess.Click += new System.EventHandler(this.btnNoToAccess_Click);
			// btnYesToAccess
			// 
			this.btnYesToAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnYesToAccess.Image = ImageResources.DBEdit_OK_16x16;
			this.btnYesToAccess.Location = new System.Drawing.Point(614, 3);
			this.btnYesToAccess.Name = "btnYesToAccess";
			this.btnYesToAccess.Size = new System.Drawing.Size(96, 25);
			this.btnYesToAccess.TabIndex = 2;
			this.btnYesToAccess.Text = TS.Translate("Yes");
			this.btnYesToAccess.Click += new System.EventHandler(this.btnYesToAccess_Click);
			// lblAccessQuestion
			// 
			this.lblAccessQuestion.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
			this.lblAccessQuestion.Location = new System.Drawing.Point(0, 3);
			this.lblAccessQuestion.Name = "lblAccessQuestion";
			this.lblAccessQuestion.Size = new System.Drawing.Size(429, 25);
			this.lblAccessQuestion.TabIndex = 1;
			this.lblAccessQuestion.Text = TS.Translate("Do you want to setup Cards for this site now?");
			// wizPageCompleted
			// 
			this.wizPageCompleted.Controls.Add(this.imgReportPass);
			this.wizPageCompleted.Controls.Add(this.imgControllerPass);
			this.wizPageCompleted.Controls.Add(this.imgPasswordPass);
			this.wizPageCompleted.Controls.Add(this.labelControl8);
			this.wizPageCompleted.Controls.Add(this.btnSetupBackups);
			this.wizPageCompleted.Controls.Add(this.labelControl7);
			this.wizPageCompleted.Controls.Add(this.labelControl6);
			this.wizPageCompleted.Controls.Add(this.labelControl5);
			this.wizPageCompleted.Controls.Add(this.labelControl4);
			this.wizPageCompleted.Controls.Add(this.btnEnrollController);
			this.wizPageCompleted.Controls.Add(this.btnChangePassword);
			this.wizPageCompleted.FinishText = "";
			this.wizPageCompleted.Name = "wizPageCompleted";
			this.wizPageCompleted.ProceedText = "";
			this.wizPageCompleted.Size = new System.Drawing.Size(630, 363);
			this.wizPageCompleted.Text = TS.Translate("Integriti Setup Complete");
			// imgReportPass
			// 
			this.imgReportPass.EditValue = ImageResources.DBEdit_OK_32x32;
			this.imgReportPass.Location = new System.Drawing.Point(28, 211);
			this.imgReportPass.Name = "imgReportPass";
			this.imgReportPass.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.imgReportPass.Size = new System.Drawing.Size(39, 42);
			this.imgReportPass.TabIndex = 10;
			this.imgReportPass.Visible = false;
			// imgControllerPass
			// 
			this.imgControllerPass.EditValue = ImageResources.DBEdit_OK_32x32;
			this.imgControllerPass.Location = new System.Drawing.Point(28, 125);
			this.imgControllerPass.Name = "imgControllerPass";
			this.imgControllerPass.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.imgControllerPass.Size = new System.Drawing.Size(39, 42);
			this.imgControllerPass.TabIndex = 9;
			this.imgControllerPass.Visible = false;
			// imgPasswordPass
			// 
			this.imgPasswordPass.EditValue = ImageResources.DBEdit_OK_32x32;
			this.imgPasswordPass.Location = new System.Drawing.Point(25, 52);
			this.imgPasswordPass.Name = "imgPasswordPass";
			this.imgPasswordPass.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.imgPasswordPass.Size = new System.Drawing.Size(39, 42);
			this.imgPasswordPass.TabIndex = 8;
			this.imgPasswordPass.Visible = false;
			// labelControl8
			// 
			this.labelControl8.Location = new System.Drawing.Point(247, 219);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(195, 26);
			this.labelControl8.TabIndex = 7;
			this.labelControl8.Text = TS.Translate("Backups && other automated tasks:\r\n          Administration -> Scheduled Tasks");
			// btnSetupBackups
			// 
			this.btnSetupBackups.Location = new System.Drawing.Point(73, 219);
			this.btnSetupBackups.Name = "btnSetupBackups";
			this.btnSetupBackups.Size = new System.Drawing.Size(157, 26);
			this.btnSetupBackups.TabIndex = 6;
			this.btnSetupBackups.Text = TS.Translate("Setup Regular Backups");
			this.btnSetupBackups.Click += new System.EventHandler(this.btnSetupBackups_Click);
			// labelControl7
			// 
			this.labelControl7.Location = new System.Drawing.Point(247, 133);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(238, 52);
			this.labelControl7.TabIndex = 5;
			this.labelControl7.Text = TS.Translate("Controllers can be:\r\n          Enrolled (Home -> Connect New Controller)\r\n          Auto-Discovered via USB (Plug and Play)\r\n          Connected via SkyTunnel");
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(247, 60);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(245, 39);
			this.labelControl6.TabIndex = 4;
			this.labelControl6.Text = TS.Translate("Your password can also be changed from:\r\n          Application Menu (Top left of the application)\r\n          System -> Operators (Edit Screen)");
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(3, 3);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(232, 13);
			this.labelControl5.TabIndex = 3;
			this.labelControl5.Text = TS.Translate("Integriti Setup is now complete!");
			// labelControl4
			// 
			this.labelControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl4.Location = new System.Drawing.Point(471, 347);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(156, 13);
			this.labelControl4.TabIndex = 2;
			this.labelControl4.Text = TS.Translate("Exit the wizard by clicking \'Finish\'");
			// btnEnrollController
			// 
			this.btnEnrollController.Location = new System.Drawing.Point(73, 133);
			this.btnEnrollController.Name = "btnEnrollController";
			this.btnEnrollController.Size = new System.Drawing.Size(157, 26);
			this.btnEnrollController.TabIndex = 1;
			this.btnEnrollController.Text = TS.Translate("Enrol a Controller");
			this.btnEnrollController.Click += new System.EventHandler(this.btnEnrollController_Click);
			// btnChangePassword
			// 
			this.btnChangePassword.Location = new System.Drawing.Point(73, 60);
			this.btnChangePassword.Name = "btnChangePassword";
			this.btnChangePassword.Size = new System.Drawing.Size(157, 26);
			this.btnChangePassword.TabIndex = 0;
			this.btnChangePassword.Text = TS.Translate("Change Your Password");
			this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.btnMakeNewCardTemplate);
			this.panelControl1.Controls.Add(this.lblProposedSiteCodeDec);
			this.panelControl1.Controls.Add(this.txtProposedSiteCodeHex);
			this.panelControl1.Controls.Add(this.txtProposedSiteCodeDec);
			this.panelControl1.Controls.Add(this.lblProposedSiteCodeHex);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl1.Location = new System.Drawing.Point(2, 153);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(333, 68);
			this.panelControl1.TabIndex = 18;
			// SiteKeywordForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(847, 496);
			this.Controls.Add(this.m_wizard);
			this.Name = "WelcomeWizard";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = TS.Translate("Welcome To Integriti");
			((System.ComponentModel.ISupportInitialize)(this.m_wizard)).EndInit();
			this.m_wizard.ResumeLayout(false);
			this.wizPageWelcome.ResumeLayout(false);
			this.wizPageWelcome.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSiteName.Properties)).EndInit();
			this.wizPageAccessDefaults.ResumeLayout(false);
			this.wizPageAccessDefaults.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpCardTemplate)).EndInit();
			this.grpCardTemplate.ResumeLayout(false);
			this.grpCardTemplate.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtProposedSiteCodeHex.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtProposedSiteCodeDec.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_CardTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sitePropertiesBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdoCardType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdoCardTech.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_CardFormat.Properties)).EndInit();
			this.wizPageCompleted.ResumeLayout(false);
			this.wizPageCompleted.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgReportPass.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imgControllerPass.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imgPasswordPass.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
