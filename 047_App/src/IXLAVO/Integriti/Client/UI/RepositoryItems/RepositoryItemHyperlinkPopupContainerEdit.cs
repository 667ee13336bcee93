/*
 * Holds the settings of a hyperlink-style popup container editor: link color, activation shortcut,
 * caption, image, image alignment, single-click activation and browser window style. Each property
 * setter ignores an unchanged value and otherwise raises OnPropertiesChanged so editors using the
 * item refresh. The static constructor registers the editor name together with
 * HyperlinkPopupContainerEdit, this item type, ButtonEditViewInfo and ButtonEditCustomPainter. A
 * non-empty caption replaces the display text of non-null values and makes the item read-only.
 * Assign copies all settings and OpenLink handlers from another item of this type.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using App.Schematics;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout.Customization.Controls;
using DevExpress.XtraPrinting;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
	[UserRepositoryItem("Register")]
	public class RepositoryItemHyperlinkPopupContainerEdit : RepositoryItemPopupContainerEdit
	{
		/// <summary>
		/// Name under which Register adds the editor and which EditorTypeName reports.
		/// </summary>
		public const string EDITOR_NAME = "HyperlinkPopupContainerEdit";

        /// <summary>
        /// Gets or sets the foreground color of the editor's display text.
        /// </summary>
        [
        IRDescription("Gets or sets the foreground color of the editor's display text."),
		IRCategory("Appearance")
		]
        public virtual Color LinkColor
		{
			get
			{
				return this.fLinkColor;
			}
			set
			{
				if(LinkColor == value)
					return;
				this.fLinkColor = value;
				base.OnPropertiesChanged();
			}
		}

        /// <summary>
        /// Gets or sets the style in which text is displayed and edited in the editor.
        /// </summary>
        [
        IRDescription("Gets or sets the style in which text is displayed and edited in the editor."),
        IRCategory("Behavior"),
        DefaultValue(TextEditStyles.DisableTextEditor)
        ]
        public override TextEditStyles TextEditStyle {
            // Only delegates to the base; the constructor sets the base field fTextEditStyle
            // directly so the default matches the DefaultValue attribute.
            get {
                return base.TextEditStyle;
            }
            set {
                base.TextEditStyle = value;
            }
        }

        internal bool ShouldSerializeReadOnly() {
            // With a caption, read-only is implied by the getter, so the flag is not serialized;
            // otherwise it is serialized only when set.
            if (Caption != string.Empty)
                return false;
            return base.ReadOnly;
        }

        /// <summary>
        /// Gets or sets the read-only status of the editor.
        /// </summary>
		[
        IRDescription("Gets or sets the read-only status of the editor."),
        IRCategory("Behavior")
		]
        public override bool ReadOnly {
            get {
                // A non-empty caption forces read-only whatever flag is stored; the setter still
                // stores the flag, so clearing the caption brings it back.
                return base.ReadOnly || Caption != string.Empty;
            }
            set {
                base.ReadOnly = value;
            }
        }
        /// <summary>
        /// The ShouldSerialize/Reset pair is found by name through the component model and lets
        /// designers treat Color.Empty as the default.
        /// </summary>
        private bool ShouldSerializeLinkColor()
		{
			return !LinkColor.IsEmpty;
		}
		private void ResetLinkColor()
		{
			LinkColor = Color.Empty;
		}
		private Color GetColor(Color color, Skin skin, string objectName)
		{
			if(!color.IsEmpty)
				return color;
			return skin.Colors.GetColor(objectName);
		}
		public Color GetLinkColor()
		{
			// Resolution order is the explicit LinkColor, then the skin's hyperlink text color
			// when a skin is active, then Color.Blue.
			Color color = LinkColor;
			if(LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin)
			{
				Skin skin = EditorsSkins.GetSkin(LookAndFeel);
				color = this.GetColor(color, skin, EditorsSkins.SkinHyperlinkTextColor);
			}
			if(color.IsEmpty)
				color = Color.Blue;
			return color;
		}

		static RepositoryItemHyperlinkPopupContainerEdit()
		{
			// openLink is the key under which OpenLink handlers are stored in Events, and must
			// exist before any handler is added.
			RepositoryItemHyperlinkPopupContainerEdit.openLink = new object();
			RepositoryItemHyperlinkPopupContainerEdit.Register();
		}

		public RepositoryItemHyperlinkPopupContainerEdit()
		{
			this.fLinkColor = Color.Empty;
			// Each item gets its own KeyShortcut built from Ctrl+Enter.
			this.fStartKey = new KeyShortcut(defStartKey);
			this.image = null;
			this.imageAlignment = HorzAlignment.Near;
			// DefaultSingleClick depends on OwnerEdit, so this captures its value at construction
			// time.
			this.singleClick = DefaultSingleClick;
			this.browserWindowStyle = ProcessWindowStyle.Normal;
			this.fCaption = string.Empty;
			this.fTextEditStyle = TextEditStyles.DisableTextEditor;
		}

        ProcessWindowStyle browserWindowStyle;

        /// <summary>
        /// Gets or sets the manner in which the window for the process executed by the hyperlink editor should appear on-screen.
        /// </summary>
        [
        IRDescription("Gets or sets the manner in which the window for the process executed by the hyperlink editor should appear on-screen."),
		DefaultValue(ProcessWindowStyle.Normal),
		IRCategory("Appearance")
        ]
        public virtual ProcessWindowStyle BrowserWindowStyle
        {
			get
			{
				return browserWindowStyle;
			}
			set
			{
				if(BrowserWindowStyle == value)
					return;
				this.browserWindowStyle = value;
				base.OnPropertiesChanged();
			}
        }
        private bool ShouldSerializeStartKey()
		{
			// StartKey is serialized only when its key differs from Ctrl+Enter.
			return !(StartKey.Key == defStartKey);
		}
        /// <summary>
        /// Gets or sets a shortcut to activate the hyperlink.
        /// </summary>
        [
        IRDescription("Gets or sets a shortcut to activate the hyperlink."),
		IRCategory("Behavior"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Editor("DevExpress.XtraEditors.Design.EditorButtonShortcutEditor, DevExpress.XtraEditors.v24.2.Design", typeof(UITypeEditor))
        ]
        public virtual KeyShortcut StartKey
        {
			get
			{
				return fStartKey;
			}
			set
			{
				if(StartKey == value)
					return;
				this.fStartKey = value;
				base.OnPropertiesChanged();
			}
		}
        /// <summary>
        /// Gets or sets the caption string displayed in the edit box.
        /// </summary>
        [
        Localizable(true),
        IRDescription("Gets or sets the caption string displayed in the edit box."),
		IRCategory("Appearance"),
		DefaultValue("")
        ]
        public virtual string Caption
        {
			get
			{
				return fCaption;
			}
			set
			{
				// A null caption becomes string.Empty, so the empty checks in ReadOnly and
				// GetDisplayText hold.
				if(value == null)
					value = string.Empty;
				if(Caption == value)
					return;
				this.fCaption = value;
				base.OnPropertiesChanged();
			}
		}
        /// <summary>
        /// Gets or sets the image displayed within the edit box.
        /// </summary>
        [
        IRDescription("Gets or sets the image displayed within the edit box."),
		DefaultValue(null),
		IRCategory("Appearance")
        ]
        public Image Image
        {
			get
			{
				return image;
			}
			set
			{
				if(Image == value)
					return;
				// The stored image is the result of MakeTransparent, not the value passed in.
				this.image = DevExpress.Utils.Controls.ImageHelper.MakeTransparent(value);
				base.OnPropertiesChanged();
			}
		}
        /// <summary>
        /// Gets or sets the alignment of the image displayed within the edit box.
        /// </summary>
        [
        IRDescription("Gets or sets the alignment of the image displayed within the edit box."),
		IRCategory("Behavior"),
		DefaultValue(HorzAlignment.Near)
        ]
        public HorzAlignment ImageAlignment
        {
			get
			{
				return imageAlignment;
			}
			set
			{
				if(ImageAlignment == value)
					return;
				this.imageAlignment = value;
				base.OnPropertiesChanged();
			}
		}

		private bool ShouldSerializeSingleClick()
		{
			// SingleClick is serialized only when it differs from the current DefaultSingleClick.
			return !(SingleClick == DefaultSingleClick);
		}
		protected internal virtual bool DefaultSingleClick
		{
			get
			{
				// True when the item has an OwnerEdit, false otherwise.
				return OwnerEdit != null;
			}
		}
        /// <summary>
        /// Gets or sets whether hyperlink functionality is activated a single or double click.
        /// </summary>
        [
        IRDescription("Gets or sets whether hyperlink functionality is activated a single or double click."),
		IRCategory("Behavior"),
        ]
        public bool SingleClick
        {
			get
			{
				return singleClick;
			}
			set
			{
				if(SingleClick == value)
					return;
				singleClick = value;
				base.OnPropertiesChanged();
			}
		}

		protected override bool NeededKeysContains(Keys key)
		{
			// Listing StartKey as both needed and activating lets the editor receive the shortcut
			// and be activated by it.
			if(StartKey != null && key == StartKey.Key)
				return true;
			return base.NeededKeysContains(key);
		}
		protected override bool ActivationKeysContains(Keys key)
		{
			if(StartKey != null && key == StartKey.Key)
				return true;
			return base.ActivationKeysContains(key);
		}
        public override string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue)
        {
            
            // Non-null values show the caption instead; null values keep the base null-value
            // handling.
            if (Caption!=string.Empty && !IsNullValue(editValue))
                editValue = Caption;
            
            return base.GetDisplayText(format, editValue);
        }
        [Browsable(false)]
        public override string EditorTypeName { get { return EDITOR_NAME; } }
		new public static void Register()
		{
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EDITOR_NAME, typeof(HyperlinkPopupContainerEdit), typeof(RepositoryItemHyperlinkPopupContainerEdit),
				typeof(ButtonEditViewInfo), new ButtonEditCustomPainter(), true));
		}      
        
		public override VisualBrick GetBrick(PrintCellHelperInfo info)
		{
			TextBrick textBrick = this.CreateTextBrick(info);
			// The printed brick links to the edit value's text, or to an empty string when the
			// value is null.
			textBrick.Url = (info.EditValue == null)? string.Empty: info.EditValue.ToString();
			return textBrick;
		}
		public override void Assign(RepositoryItem item)
		{
			// Fields are set directly inside BeginUpdate/EndUpdate, so the copy raises no
			// per-property notifications. The finally block also runs EndUpdate when the source is
			// a different item type.
			BeginUpdate();
			try
			{
				base.Assign(item);
				RepositoryItemHyperlinkPopupContainerEdit source = item as RepositoryItemHyperlinkPopupContainerEdit;
				if(source == null)
					return;
				this.fLinkColor = source.LinkColor;
				// A new KeyShortcut is built from the key so the two items do not share one
				// instance.
				this.fStartKey = new KeyShortcut(source.StartKey.Key);
				this.fCaption = source.Caption;
				this.image = source.Image;
				this.imageAlignment = source.ImageAlignment;
				this.singleClick = source.SingleClick;
				this.browserWindowStyle = source.BrowserWindowStyle;
				// The source's handlers are added to this item's existing ones rather than
				// replacing them.
				Events.AddHandler(openLink, source.Events[openLink]);
			}
			finally
			{
				EndUpdate();
			}
		}       
		protected override AppearanceObject GetOverrideAppearance()
		{
			// The override appearance fixes the foreground to the resolved link color and leaves
			// the background empty.
			return new AppearanceObject(new AppearanceDefault(this.GetLinkColor(), Color.Empty));
		}

		protected Color fLinkColor;
		protected KeyShortcut fStartKey;
		protected string fCaption;
		protected const Keys defStartKey = Keys.Control | Keys.Enter;
		
        static object openLink;
		[
        IRDescription("Occurs before hyperlink execution."),
		IRCategory("Events")
        ]
		public event OpenLinkEventHandler OpenLink
		{
			add { Events.AddHandler(openLink, value); }
			remove { Events.RemoveHandler(openLink, value);}
		}
		protected internal virtual void RaiseOpenLink(OpenLinkEventArgs e)
		{
			// Handlers are invoked with GetEventSender as the sender, and nothing happens when
			// none are attached.
			OpenLinkEventHandler handler = Events[openLink] as OpenLinkEventHandler;
			if(handler != null)
				handler(GetEventSender(), e);
		}

		Image image;
		HorzAlignment imageAlignment;
		bool singleClick;

	}
}
