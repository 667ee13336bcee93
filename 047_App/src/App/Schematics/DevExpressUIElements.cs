/*
 * Plain data holders describe context-menu entries for the schematics view, apart from the menu
 * control that will show them. MenuItemBase holds the shared caption, three image forms and a
 * group-start flag, and each subclass adds one payload: a tag object, a list of child entries for
 * a submenu, or a list of schematic elements for the video command. Every property is a direct
 * field read or write with no validation.
 */
namespace App.Schematics
{
    using System.Collections.Generic;
    using System.Drawing;

    using DevExpress.Utils.Drawing;
    using DevExpress.Utils.Svg;

    /// <summary>
    /// The protected constructor means only derived item kinds can be created, and any caption or
    /// image may be left null.
    /// </summary>
    public abstract class MenuItemBase
    {
        private string caption;
        private Image smallImage;
        private Image largeImage;
        private SvgImage svgImage;
        private bool beginsGroup;

        protected MenuItemBase()
        {
        }

        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
            }
        }

        public Image SmallImage
        {
            get
            {
                return this.smallImage;
            }
            set
            {
                this.smallImage = value;
            }
        }

        public Image LargeImage
        {
            get
            {
                return this.largeImage;
            }
            set
            {
                this.largeImage = value;
            }
        }

        public SvgImage SvgImage
        {
            get
            {
                return this.svgImage;
            }
            set
            {
                this.svgImage = value;
            }
        }

        public bool BeginsGroup
        {
            get
            {
                return this.beginsGroup;
            }
            set
            {
                this.beginsGroup = value;
            }
        }
    }

    public class ShowVideoAtPointMenuItem : MenuItemBase
    {
        private List<IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements.SchematicElementDetails> elements = new List<IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements.SchematicElementDetails>();

        /// <summary>
        /// Preset entry: the constructor fixes a translated caption and the camera icon, and sets
        /// BeginsGroup so the entry starts a new group.
        /// </summary>
        public ShowVideoAtPointMenuItem()
        {
            base.BeginsGroup = true;
            base.Caption = IXLAVO.Util.TS.Translate("Show Video At Point");
            base.SvgImage = ImageResources.DBEdit_IntegratedDevice_CCTVCamera;
        }

        /// <summary>
        /// AsReadOnly wraps the current list rather than copying it, so callers see later changes
        /// but cannot add or remove through the wrapper.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements.SchematicElementDetails> Elements
        {
            get
            {
                return this.elements.AsReadOnly();
            }
        }

        /// <summary>
        /// Keeps the caller's list itself in place of the initial empty one, so later changes the
        /// caller makes to that list show through Elements.
        /// </summary>
        public void SetElements(List<IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements.SchematicElementDetails> elements)
        {
            this.elements = elements;
        }
    }

    public class TaggedMenuItem : MenuItemBase
    {
        private object tag;

        public TaggedMenuItem()
        {
        }

        public object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }
    }

    public class GroupMenuItem : MenuItemBase
    {
        private List<MenuItemBase> children;

        public GroupMenuItem()
        {
            // Children starts as an empty list so entries can be added at once; the setter swaps
            // in whatever list it is given.
            this.Children = new List<MenuItemBase>();
        }

        public List<MenuItemBase> Children
        {
            get
            {
                return this.children;
            }
            set
            {
                this.children = value;
            }
        }
    }
}
