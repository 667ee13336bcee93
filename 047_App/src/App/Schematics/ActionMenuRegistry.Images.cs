/*
 * Builds the icon sets this registry exposes: a small and a large image list for the registered
 * entities, and keyed image caches for action types, reader hardware types and alert icon types.
 * BuildImageLists walks entityMap and adds each entity's small and large icon under its type name.
 * It then writes the small-list index back onto the entity for later lookups. The action and
 * reader caches are filled from ImageResources, with several keys sharing one image, and
 * BuildAlertImages fills the alert cache the same way. InitializeHost creates a menu builder bound
 * to this registry and calls RequestRefresh on it.
 */
namespace App.Schematics
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Drawing;

    using global::IXLAVO.Integriti.DbObjects;
    using global::IXLAVO.Integriti.DbObjects.Alert;
    using Size = System.Drawing.Size;

    public partial class ActionMenuRegistry : RegistryBase
    {
        /// <summary>
        /// Assigns the field before calling RequestRefresh, so the refresh is requested on the
        /// builder the registry now holds; a second call replaces the previous builder.
        /// </summary>
        public void InitializeHost()
        {
            bootstrapper = new CustomEnhancementMenuBuilder(this);
            bootstrapper.RequestRefresh();
        }

        #region Integriti Object Images
        /// <summary>
        /// Each call creates new collections rather than appending, so calling it again replaces
        /// both lists and both caches instead of duplicating entries.
        /// </summary>
        private void BuildImageLists()
        {
            Images16x16 = new DevExpress.Utils.ImageCollection();
            Images32x32 = new DevExpress.Utils.ImageCollection();

            // The two lists receive exactly one entry per entity in the same pass and order, so a
            // position in the 16x16 list also names the matching 32x32 image. For example, the
            // third entity enumerated sits at index 2 in both lists. Positions follow the
            // enumeration order of entityMap.Values.
            foreach (var t in entityMap.Values)
            {
                var imageIndex16x16 = Images16x16.Images.Add(t.SmallIconImage, t.EntityType.Name);
                Images32x32.Images.Add(t.LargeIconImage, t.EntityType.Name);
                // Only the small-list index is stored; it is valid for the large list only because
                // both lists are filled in lockstep.
                t.ImageIndex = imageIndex16x16;
            }

            // Several action types map to the same resource. SetLift, LockLift,
            // ActivateLiftCarLight and SetFloor all use the lift floor image, and SetDoorLock
            // reuses the door image.
            var actionImages = new ImageCache<ActionType>();
            actionImages.AddImage(ActionType.SetArea, ImageResources.DBEdit_Area);
            actionImages.AddImage(ActionType.SetAreaList, ImageResources.DBEdit_AreaList);
            actionImages.AddImage(ActionType.SetAux, ImageResources.DBEdit_Auxiliary);
            actionImages.AddImage(ActionType.SetAuxList, ImageResources.DBEdit_AuxilaryList);
            actionImages.AddImage(ActionType.SetDoor, ImageResources.DBEdit_Door);
            actionImages.AddImage(ActionType.SetDoorList, ImageResources.DBEdit_DoorList);
            actionImages.AddImage(ActionType.SetInput, ImageResources.DBEdit_Input);
            actionImages.AddImage(ActionType.SetGeneralVariable, ImageResources.DBEdit_GeneralVariable);
            actionImages.AddImage(ActionType.SetGeneralTimer, ImageResources.DBEdit_GeneralTimer);
            actionImages.AddImage(ActionType.SetLift, ImageResources.DBEdit_Lift_Floor_16x16);
            actionImages.AddImage(ActionType.LockLift, ImageResources.DBEdit_Lift_Floor_16x16);
            actionImages.AddImage(ActionType.SetLiftList, ImageResources.DBEdit_Lift_Floor_List_16x16);
            actionImages.AddImage(ActionType.RunLift, ImageResources.DBEdit_Lift_Floor_List_16x16);
            actionImages.AddImage(ActionType.ActivateLiftCarLight, ImageResources.DBEdit_Lift_Floor_16x16);
            actionImages.AddImage(ActionType.PulseAux, ImageResources.DBEdit_Auxiliary);
            actionImages.AddImage(ActionType.PulseAuxList, ImageResources.DBEdit_AuxilaryList);
            actionImages.AddImage(ActionType.LatchAuxList, ImageResources.DBEdit_AuxilaryList);
            actionImages.AddImage(ActionType.NotUsed_28, ImageResources.DBEdit_Input);
            actionImages.AddImage(ActionType.SetUser, ImageResources.DBEdit_User);
            actionImages.AddImage(ActionType.SetUserList, ImageResources.DBEdit_User);
            actionImages.AddImage(ActionType.NotUsed_14, ImageResources.DBEdit_Input);
            actionImages.AddImage(ActionType.NotUsed_15, ImageResources.DBEdit_Alert_16x16);
            actionImages.AddImage(ActionType.SetAircon, ImageResources.DBEdit_Aircon_16x16);
            actionImages.AddImage(ActionType.SetAirconList, ImageResources.DBEdit_Aircon_16x16);
            actionImages.AddImage(ActionType.SetMacro, ImageResources.DBEdit_Macro);
            actionImages.AddImage(ActionType.NotUsed_20, ImageResources.DBEdit_Input);
            actionImages.AddImage(ActionType.NotUsed_21, ImageResources.DBEdit_CommsTask);
            actionImages.AddImage(ActionType.NotUsed_22, ImageResources.DBEdit_User);
            actionImages.AddImage(ActionType.SetAlert, ImageResources.DBEdit_Alert_16x16);
            actionImages.AddImage(ActionType.NotUsed_30, ImageResources.Ribbon_Page_Administration);
            actionImages.AddImage(ActionType.SetController, ImageResources.DBEdit_Controller);
            actionImages.AddImage(ActionType.SetDoorLock, ImageResources.DBEdit_Door);
            actionImages.AddImage(ActionType.SetLocker, ImageResources.DBEdit_Locker_16x16);
            actionImages.AddImage(ActionType.NotUsed_34, ImageResources.DBEdit_GeneralTimer);
            actionImages.AddImage(ActionType.NotUsed_35, ImageResources.DBEdit_Warning);
            actionImages.AddImage(ActionType.SetLocation, ImageResources.DBEdit_Location_16x16);
            actionImages.AddImage(ActionType.NotUsed_37, ImageResources.DBEdit_Reader_16x16);
            actionImages.AddImage(ActionType.SetFloor, ImageResources.DBEdit_Lift_Floor_16x16);
            actionImages.AddImage(ActionType.NotUsed_38, ImageResources.DBEdit_Reader_16x16);
            // The cache is published through the property only after all entries have been added
            // to the local variable.
            ActionImages = actionImages;

            var readerImages = new ImageCache<ReaderHardwareType>();
            // Reader and ReaderFixed each convert the communication handler resource to a 16x16
            // bitmap through ActionHelpers.ToBitmap, with a separate call for each key. The other
            // reader types use resources added as they are, and BLE reuses the card image.
            readerImages.AddImage(ReaderHardwareType.Reader, ActionHelpers.ToBitmap(ImageResources.DBEdit_CommunicationHandler, new Size(16, 16)));
            readerImages.AddImage(ReaderHardwareType.ReaderFixed, ActionHelpers.ToBitmap(ImageResources.DBEdit_CommunicationHandler, new Size(16, 16)));
            readerImages.AddImage(ReaderHardwareType.Card, ImageResources.DBEdit_Card_16x16);
            readerImages.AddImage(ReaderHardwareType.LCD, ImageResources.DBEdit_LCDTerminal_16x16);
            readerImages.AddImage(ReaderHardwareType.CardFormat, ImageResources.DBEdit_CardFormat_16x16);
            readerImages.AddImage(ReaderHardwareType.BLE, ImageResources.DBEdit_Card_16x16);
            ReaderImages = readerImages;
        }

        /// <summary>
        /// All six icon types map to the same alert image, so alert entries show the same icon
        /// whichever icon type an alert definition uses.
        /// </summary>
        private void BuildAlertImages()
        {
            var alertImages = new ImageCache<AlertDefinition.IconType>();
            alertImages.AddImage(AlertDefinition.IconType.Arrow_Down, ImageResources.DBEdit_Alert_16x16);
            alertImages.AddImage(AlertDefinition.IconType.Arrow_Left, ImageResources.DBEdit_Alert_16x16);
            alertImages.AddImage(AlertDefinition.IconType.Arrow_Right, ImageResources.DBEdit_Alert_16x16);
            alertImages.AddImage(AlertDefinition.IconType.Arrow_Up, ImageResources.DBEdit_Alert_16x16);
            alertImages.AddImage(AlertDefinition.IconType.Cross_Circle, ImageResources.DBEdit_Alert_16x16);
            alertImages.AddImage(AlertDefinition.IconType.Dot, ImageResources.DBEdit_Alert_16x16);
            AlertImages = alertImages;
        }
        #endregion
    }
}
