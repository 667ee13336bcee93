/*
 * Supplies a photo ID card designer with three parts: a settings holder for card templates, a
 * static converter from standard card sizes to inches, millimetres and pixels, and a designer
 * workspace. The workspace builds its context menu items once, in its constructor. Each item's Tag
 * holds a command object, and every item routes clicks to OnMenuItemClicked, which runs that
 * command against the workspace. The workspace also registers its element and detail types with
 * the base registry, creates default details for barcode, icon and label elements, and prompts for
 * label text when a label is added.
 */
using DesignTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;
using IXLAVO.Integriti.Design;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID
{


    /// <summary>
    /// Holds template settings as plain auto-properties with no validation, so a new instance
    /// starts with DPI 0, DoubleSided false and each enum at its zero value.
    /// </summary>
    public class TemplateProperties
    {

        public TemplateProperties() { }

        public CardOrientation Orientation { get; set; }

        public int DPI { get; set; }

        public bool DoubleSided { get; set; }

        public CardSizeType CardSize { get; set; }

        public double CardWidth { get; set; }

        public double CardHeight { get; set; }

        public UnitsType Units { get; set; }
    }
}

namespace App.Schematics
{
    /// <summary>
    /// Every dimension comes from the two inch tables below; the millimetre and pixel methods
    /// derive theirs with the 25.4 factor, so a size added to one table must also be added to the
    /// other.
    /// </summary>
    public static class CardSizeConverter
    {
        public static double GetCardWidthInches(CardSizeType cardSize)
        {
            // Sizes not listed fall to the default and return 0, which then yields 0 millimetres
            // and 0 pixels downstream.
            switch (cardSize)
            {
                case CardSizeType.CR50:
                    return 3.5;
                case CardSizeType.CR60:
                    return 3.25;
                case CardSizeType.CR70:
                    return 2.875;
                case CardSizeType.CR80:
                    // CR80 is the size GetCardWidthPixels and GetCardHeightPixels use.
                    return 3.37;
                case CardSizeType.CR90:
                    return 3.63;
                case CardSizeType.CR100:
                    return 3.88;
                case CardSizeType.ID2:
                    return 4.134;
                case CardSizeType.ID3:
                    return 4.921;
                default:
                    return 0;
            }
        }

        public static double GetCardHeightInches(CardSizeType cardSize)
        {
            switch (cardSize)
            {
                case CardSizeType.CR50:
                    return 1.75;
                case CardSizeType.CR60:
                    return 2.312;
                case CardSizeType.CR70:
                    return 2.125;
                case CardSizeType.CR80:
                    return 2.125;
                case CardSizeType.CR90:
                    return 2.37;
                case CardSizeType.CR100:
                    return 2.63;
                case CardSizeType.ID2:
                    return 2.913;
                case CardSizeType.ID3:
                    return 3.465;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// For CR80, 3.37 × 25.4 gives 85.598 mm.
        /// </summary>
        public static double GetCardWidthMillimetres(CardSizeType cardSize)
        {
            return GetCardWidthInches(cardSize) * 25.4;
        }

        public static double GetCardHeightMillimetres(CardSizeType cardSize)
        {
            return GetCardHeightInches(cardSize) * 25.4;
        }

        /// <summary>
        /// Any units value other than Inches is treated as millimetres here.
        /// </summary>
        public static double GetCardHeight(CardSizeType cardSize, UnitsType units)
        {
            if (units != UnitsType.Inches)
            {
                return GetCardHeightMillimetres(cardSize);
            }
            return GetCardHeightInches(cardSize);
        }

        public static double GetCardWidth(CardSizeType cardSize, UnitsType units)
        {
            if (units != UnitsType.Inches)
            {
                return GetCardWidthMillimetres(cardSize);
            }
            return GetCardWidthInches(cardSize);
        }

        /// <summary>
        /// Only Millimetres is divided back to inches, and every other UnitsType value is taken as
        /// inches. GetCardWidth and GetCardHeight instead treat every non-Inches value as
        /// millimetres. For example, 85.598 mm at 300 dpi becomes 3.37 inches and then about 1011
        /// pixels.
        /// </summary>
        public static double ConvertToPixels(double value, UnitsType unitsType, int dpi)
        {
            if (unitsType == UnitsType.Millimetres) { value = value / 25.4; }
            return value * dpi;
        }

        public static double InchesToMillimetres(double valueInInches)
        {
            return valueInInches * 25.4;
        }
        public static double MillimetresToInches(double valueInMM)
        {
            return valueInMM / 25.4;
        }

        /// <summary>
        /// Fixed to CR80 at 300 dpi, whatever the template's settings. Ceiling rounds any
        /// fractional pixel up, so the result is never smaller than the card.
        /// </summary>
        public static int GetCardWidthPixels()
        {
            return (int)Math.Ceiling(ConvertToPixels(GetCardWidthInches(CardSizeType.CR80), UnitsType.Inches, 300));
        }

        /// <summary>
        /// 2.125 × 300 gives 637.5, which Ceiling turns into 638 pixels.
        /// </summary>
        public static int GetCardHeightPixels()
        {
            return (int)Math.Ceiling(ConvertToPixels(GetCardHeightInches(CardSizeType.CR80), UnitsType.Inches, 300));
        }
    }

    /// <summary>
    /// The menu items are created once in the constructor and reused for every context menu.
    /// GetContextMenuItems only resets their Enabled state each time it runs.
    /// </summary>
    public class PhotoIDDesignerMenu : PhotoIdTypeRegistry
    {
        private ToolStripMenuItem cutItem;

        private ToolStripMenuItem copyItem;

        private ToolStripMenuItem pasteItem;

        private ToolStripMenuItem deleteItem;

        private ToolStripMenuItem bringToFrontItem;

        private ToolStripMenuItem sendToBackItem;

        private ToolStripMenuItem alignMenuItem;

        private ToolStripMenuItem groupMenuItem;

        private ToolStripMenuItem ungroupMenuItem;

        private ToolStripMenuItem groupOuterMenuItem;

        public PhotoIDDesignerMenu()
        {
            InitialiseAlignMenuItems();
        }




        private void InitialiseAlignMenuItems()
        {
            // Each command lives in the item's Tag, and OnMenuItemClicked reads it from there.
            // Because the same command instance is reused each time the menu opens, a command must
            // not rely on fresh state per click.
            cutItem = new ToolStripMenuItem(TS.Translate("Cut"), ImageResources.DBEdit_Cut_16x16, OnMenuItemClicked)
            {
                Tag = new CutCommand()
            };
            copyItem = new ToolStripMenuItem(TS.Translate("Copy"), ImageResources.DBEdit_Copy_16x16, OnMenuItemClicked)
            {
                Tag = new CopyCommand()
            };
            pasteItem = new ToolStripMenuItem(TS.Translate("Paste"), ImageResources.DBEdit_Paste_16x16, OnMenuItemClicked)
            {
                Tag = new PasteCommand()
            };
            deleteItem = new ToolStripMenuItem(TS.Translate("Delete"), new SvgBitmap(ImageResources.Icon_Minus).Render(new System.Drawing.Size(16, 16), SvgPaletteHelper.GetSvgPalette(UserLookAndFeel.Default, ObjectState.Normal), DefaultBoolean.Default, DefaultBoolean.Default), OnMenuItemClicked)
            {
                Tag = new DeleteCommand()
            };
            bringToFrontItem = new ToolStripMenuItem(TS.Translate("Bring To Front"), ImageResources.DBEdit_Bring_To_Front_16x16, OnMenuItemClicked)
            {
                Tag = new BringToFrontCommand()
            };
            sendToBackItem = new ToolStripMenuItem(TS.Translate("Send To Back"), ImageResources.DBEdit_Send_To_Back_16x16, OnMenuItemClicked)
            {
                Tag = new SendToBackCommand()
            };
            // The Align parent has no Tag, so clicking it does nothing and only its child items
            // run commands.
            alignMenuItem = new ToolStripMenuItem(TS.Translate("Align"), ImageResources.DBEdit_AlignLeft_16x16, OnMenuItemClicked);

            // The variable is reused for every alignment child. Each item is added to the
            // drop-down before the variable is reassigned, so no item is lost.
            ToolStripMenuItem alignLeft = new ToolStripMenuItem(TS.Translate("Align Left"), ImageResources.DBEdit_AlignLeft_16x16, OnMenuItemClicked)
            {
                Tag = new AlignCommand(AlignmentActions.AlignmentKind.Left)
            };
            alignMenuItem.DropDownItems.Add(alignLeft);
            alignLeft = new ToolStripMenuItem(TS.Translate("Align Center"), ImageResources.DBEdit_AlignCenter_16x16, OnMenuItemClicked)
            {
                Tag = new AlignCommand(AlignmentActions.AlignmentKind.Center)
            };
            alignMenuItem.DropDownItems.Add(alignLeft);
            alignLeft = new ToolStripMenuItem(TS.Translate("Align Right"), ImageResources.DBEdit_AlignRight_16x16, OnMenuItemClicked)
            {
                Tag = new AlignCommand(AlignmentActions.AlignmentKind.Right)
            };
            alignMenuItem.DropDownItems.Add(alignLeft);
            // The separator splits the horizontal alignments (left, center, right) from the
            // vertical ones (top, middle, bottom).
            alignMenuItem.DropDownItems.Add(new ToolStripSeparator());
            alignLeft = new ToolStripMenuItem(TS.Translate("Align Top"), ImageResources.DBEdit_AlignTop_16x16, OnMenuItemClicked)
            {
                Tag = new AlignCommand(AlignmentActions.AlignmentKind.Top)
            };
            alignMenuItem.DropDownItems.Add(alignLeft);
            alignLeft = new ToolStripMenuItem(TS.Translate("Align Middle"), ImageResources.DBEdit_AlignMiddle_16x16, OnMenuItemClicked)
            {
                Tag = new AlignCommand(AlignmentActions.AlignmentKind.Middle)
            };
            alignMenuItem.DropDownItems.Add(alignLeft);
            alignLeft = new ToolStripMenuItem(TS.Translate("Align Bottom"), ImageResources.DBEdit_AlignBottom_16x16, OnMenuItemClicked)
            {
                Tag = new AlignCommand(AlignmentActions.AlignmentKind.Bottom)
            };
            alignMenuItem.DropDownItems.Add(alignLeft);
            groupMenuItem = new ToolStripMenuItem(TS.Translate("Group"), ImageResources.DBEdit_Group_16x16, OnMenuItemClicked)
            {
                Tag = new GroupCommand()
            };
            ungroupMenuItem = new ToolStripMenuItem(TS.Translate("Ungroup"), ImageResources.DBEdit_Group_16x16, OnMenuItemClicked)
            {
                Tag = new UngroupCommand()
            };
            // The outer "Group" item is a submenu parent with no Tag; its two children carry the
            // group and ungroup commands.
            groupOuterMenuItem = new ToolStripMenuItem(TS.Translate("Group"), ImageResources.DBEdit_Group_16x16, OnMenuItemClicked);
            groupOuterMenuItem.DropDownItems.Add(groupMenuItem);
            groupOuterMenuItem.DropDownItems.Add(ungroupMenuItem);
        }

        /// <summary>
        /// Appends this designer's detail, load and item types after the entries the base class
        /// adds itself.
        /// </summary>
        protected override void AddKnownTypes2(List<Type> additionalTypes)
        {
            base.AddKnownTypes2(additionalTypes);
            additionalTypes.Add(typeof(PhotoIDElementDetails2));
            additionalTypes.Add(typeof(PhotoIdLoadType2));
            additionalTypes.Add(typeof(PhotoItem));
            additionalTypes.Add(typeof(LabelItem2));
            additionalTypes.Add(typeof(CustomImageItem));
            additionalTypes.Add(typeof(BarcodeItem));
            additionalTypes.Add(typeof(PhotoIdLoadType7));
            additionalTypes.Add(typeof(BarcodeItemBase));
            additionalTypes.Add(typeof(PhotoIdLoadType9));
            additionalTypes.Add(typeof(PhotoIdLoadType10));
            additionalTypes.Add(typeof(PhotoIdLoadType11));
        }

        protected override Type GetDefaultDetailsType()
        {
            return typeof(PhotoIDElementDetails2);
        }

        /// <summary>
        /// After the base refresh, hides the block size setting. Then each element whose details
        /// are PhotoIDElementDetails is pointed back at this workspace and asked to update; other
        /// elements are skipped.
        /// </summary>
        protected override void RefreshElementDetails()
        {
            base.RefreshElementDetails();

            if (Design != null && Design.Settings != null)
            {
                Design.Settings.HideBlockSizeSetting = true;
            }

            if (Design != null)
            {
                foreach (Element element in Design.Elements)
                {
                    if (element.ElementDetails is PhotoIDElementDetails details)
                    {
                        details.Workspace = this;
                        details.RequestUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when the user cancels the label text editor. Otherwise it asks any
        /// existing details to update and returns true.
        /// </summary>
        public override bool ConfigureNewElement(Element element)
        {
            if (element.ElementDetails is PhotoIDLabelDetails)
            {
                // The editor is given the card model's property descriptors, and the text it
                // returns replaces the "New Label" text that CreateElementDetails sets.
                if (!FormatStringEditorForm.EditFormatString("New Label", CardModelContext.GetPropertyDescriptors(), out string result))
                {
                    return false;
                }

                ((PhotoIDLabelDetails)element.ElementDetails).DisplayText = result;
            }

            // Elements with no details skip the update but still return true.
            if (element.ElementDetails != null)
            {
                element.ElementDetails.RequestUpdate();
            }

            return true;
        }

        /// <summary>
        /// Checks barcode, then icon, then label, and the first match wins. Any other element gets
        /// null details.
        /// </summary>
        public override ElementDetails CreateElementDetails(Element element, IActiveTool activeTool = null)
        {
            if (element is PhotoIDBarcodeElement)
            {
                // A new barcode starts with the digits 1234567890 as its data.
                return new PhotoIDBarcodeDetails()
                {
                    BarcodeData = "1234567890"
                };
            }

            if (element is IconElement)
            {
                PhotoIDPhotographDetails returnDetails = new PhotoIDPhotographDetails();

                // Only the PhotoItem tool binds the photograph to "User.Photo". Other tools leave
                // PropertyName at whatever PhotoIDPhotographDetails sets by default.
                if (activeTool is PhotoItem)
                {
                    returnDetails.PropertyName = "User.Photo";
                }

                return returnDetails;
            }

            if (element is LabelElement)
            {
                return new PhotoIDLabelDetails()
                {
                    DisplayText = "New Label"
                };
            }

            return null;
        }

        public override bool AllowsDesignEditing()
        {
            return true;
        }

        /// <summary>
        /// The grid is drawn at a tenth of the block size, so a block 300 wide gives grid lines
        /// every 30. The center marker uses the full block size. Nothing happens when no design is
        /// loaded.
        /// </summary>
        public void UpdateGridSettings(bool showGrid, bool showCenter)
        {
            if (Design != null)
            {
                ShowGrid(showGrid, Design.BlockWidth / 10, Design.BlockHeight / 10);
                ShowCenter(showCenter, Design.BlockWidth, Design.BlockHeight);
            }
        }

        /// <summary>
        /// Builds a new list on each call from the shared items. Paste is enabled only when the
        /// current user can write designs, and with nothing selected it is the only item offered.
        /// </summary>
        protected override List<ToolStripItem> GetContextMenuItems()
        {
            List<ToolStripItem> retList = new List<ToolStripItem>();

            pasteItem.Enabled = ClientContext3.CurrentUserAccountContext.UserAccountInformation.CanWriteDesigns;

            if (!Selection.HasElements)
            {
                retList.Add(pasteItem);
                return retList;
            }

            // Grouping needs at least two selected elements, and ungrouping needs every selected
            // element to be a group. The outer Group submenu stays enabled if either one applies.
            groupMenuItem.Enabled = Selection.SelectedElements.Count > 1;
            ungroupMenuItem.Enabled = Selection.SelectedElements.All(el => el is GroupElement);
            groupOuterMenuItem.Enabled = groupMenuItem.Enabled || ungroupMenuItem.Enabled;

            retList.Add(cutItem);
            retList.Add(copyItem);
            retList.Add(pasteItem);
            retList.Add(deleteItem);
            retList.Add(new ToolStripSeparator());
            retList.Add(bringToFrontItem);
            retList.Add(sendToBackItem);
            retList.Add(alignMenuItem);
            retList.Add(groupOuterMenuItem);
            return retList;
        }

        /// <summary>
        /// Shared click handler for every item built in InitialiseAlignMenuItems. Items without a
        /// Tag, such as the submenu parents, are ignored.
        /// </summary>
        public void OnMenuItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item == null || item.Tag == null)
            {
                return;
            }

            // The command receives this workspace as the target it performs against. Tags that are
            // not ICommandTag fall through and do nothing.
            if (item.Tag is ICommandTag)
            {
                ((ICommandTag)item.Tag).Perform(this);
                return;
            }
        }
    }
}
