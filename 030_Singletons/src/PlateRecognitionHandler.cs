using System;
using System.Linq;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>
    /// License plate recognition class that handles the data sent from a recognition device and presents them to the Integriti software
    /// License plates can be sent from device that are connected to the Integriti controllers that are configured as license plate codecs, 
    /// or, devices that are linked to Integriti cameras that are license plate codecs
    /// </summary>
    public sealed class PlateRecognitionHandler : ILicencePlateRecognitionInterfaceWithDetails, ILicencePlateRecognitionWithSnapshotInterface, ILicencePlateRecognitionInterface
    {
        public bool LicencePlateRecognised(DeviceInfo camera, string plate)
        {
            var details = new LicensePlateDetectedDetails();
            details.Camera = camera;
            details.LicensePlate = plate;
            return LicencePlateRecognised(details);
        }

        public bool LicencePlateRecognised(DeviceInfo camera, string plate, EventSnapshot snapshot)
        {
            var details = new LicensePlateDetectedDetails();
            details.Camera = camera;
            details.LicensePlate = plate;
            details.Snapshot = snapshot;
            return LicencePlateRecognised(details); 
        }

        public bool LicencePlateRecognised(LicensePlateDetectedDetails details)
        {
            // Both overloads funnel here; a blank plate or missing camera is rejected before any
            // session is opened.
            if (string.IsNullOrWhiteSpace(details?.LicensePlate) || details?.Camera == null)
                return false;

            // The session is opened without data caching and is always disposed in the finally
            // block, including on every early return.
            var interfaceSession = DALServicesAccess.CreateThreadSessionWithoutDataCaching(HttpContextProvider.Context);
            try
            {
                var session = interfaceSession.Session;

                var camera = session.GetObject<CCTVCamera>(details.Camera.Guid);

                // Invalid camera info 
                if (camera == null || camera.LPRMode == LPRMode.LPR_NONE) 
                    return false;
                    
                // Nothing links to the camera, so we can't handle this event
                var (door, lanModule, cardFormatPosition) = GetAssociatedLocation(session, camera);

                // A null module means no door, module or reader slot could be resolved for the
                // camera, so no swipe can be simulated.
                if (lanModule == null)
                    return false;

                // This license plate is not in use for the camera.
                if (!camera.IsLicensePlateInUse())
                {
                    App.Logger.Log(LogLevel.Information,
                        "Plate rejected:" +
                        camera.Name);

                    return false;
                }

                // Find the card associated to the plate
                var card = Integriti_Card_Find(session, details.LicensePlate);

                if (card == null)
                {
                    App.Logger.Log(LogLevel.Error, "No card found for plate: "
                        + details.LicensePlate
                        + " " + details.Camera.Name
                        + " licence place recognized</font>");
                    // Returns true even though no card matched, so the plate counts as handled; no
                    // review event is created and no swipe is sent.
                    return true;
                }

                // The review is queued before the snapshot is attached so the evidence can
                // reference its Guid.
                var reviewGuid = CCTVEvent_Create(camera, door, lanModule, details);

                var eventSnapshot = details.Snapshot;
                if (eventSnapshot != null)
                {
                    var evidenceItem = eventSnapshot.CreateEvidenceFromEventSnapshot(reviewGuid, camera, door, Transitions.LICENCE_PLATE_DETECTED, DateTimeOffset.Now);

                    if (evidenceItem != null)
                    {
                        var dbSession = session;
                        if (dbSession != null)
                        {
                            // The evidence is committed on the thread session here, before the
                            // swipe message is sent.
                            dbSession.AttachEvidenceItem(evidenceItem, eventSnapshot.GetEventSnapshotImageData());

                            // Commit the saved evidence item
                            dbSession.Commit();
                        }
                    }
                }

                // Simulate a card swipe
                var invokeVirtualCardReadMessage = Interfaces_CardReader_MessageCreate(card, lanModule, cardFormatPosition);

                if (invokeVirtualCardReadMessage != null)
                {
                    // Messages go through the environment messaging services rather than the
                    // thread session.
                    var ms = App.Environment.MessagingServices;
                    //Can't send messages to the thread session, 
                    //It will be disposed shortly and the messages won't be delivered
                    ms.SendMessage(invokeVirtualCardReadMessage);
                }

                // True only when a virtual card read message was built and sent.
                return invokeVirtualCardReadMessage != null;
            }
            finally
            {
                interfaceSession?.Dispose();
            }
        }

        private InvokeVirtualCardReadMessage Interfaces_CardReader_MessageCreate(Card card
            , LANModuleBase lanModule
            , int deviceNumber)
        {
            var message = new InvokeVirtualCardReadMessage();

            // The module's device type is overwritten with its module type before it is placed on
            // the message.
            lanModule.DeviceType = lanModule.ModuleType;
            message.LANModule = lanModule;
            message.DeviceNumber = deviceNumber;
            // CardData is read through Value, so a card whose data has no value will throw here.
            message.CardDataValue = card.CardData.Value.CardDataValue;
            message.IsLicensePlate = card.IsLicensePlate;

            return message;
        }

        private (Door, LANModuleBase, int) GetAssociatedLocation(ISession session
            , CCTVCamera camera)
        {
            // A hardware codec camera reports through its own controller, so no door is resolved
            // and the controller device slot is used as the reader position.
            if (camera.LPRMode == LPRMode.LPR_HardwareCodec)
            {
                return (null, camera.ControllerDevice, camera.ControllerDeviceSlot);
            }

            if (camera.LPRMode != LPRMode.LPR_NONE)
            {
                var entityList = camera.Entities;

                // Only the first entity linked as a door is used; other linked doors are ignored.
                Door door = entityList?.Select(f => f.Entity).FirstOrDefault(f => f?.EntityType == EntityType.LINKTODOOR) as Door;

                if (door == null)
                    return (null, null, -1);

                // Only the first LAN module linked to the door is used.
                var lanModule = session.GetLANModulesLinkedToEntity(door.ID).FirstOrDefault();

                if (lanModule == null)
                    return (null, null, -1);

                var cardReaderSlot = GetCardReaderSlotFromModuleEntityRef(lanModule
                    , door
                    , camera.LPRMode);

                // A negative slot means the module has no reader with the in or out function that
                // the camera mode asks for.
                if (cardReaderSlot < 0)
                    return (null, null, -1);
                else
                    return (door, lanModule, cardReaderSlot);
            }

            return (null, null, -1);
        }

        /// <summary>
        /// Determines the card reader position for a given linked entity to a camera
        /// </summary>
        /// <param name="module">The License Plate Recognition device, this can be either a controller or an IP Reader</param>
        /// <param name="door">The door that the card reader position is to be found against</param>
        /// <param name="mode">The license plate mode to find the position in. i.e. in plate or out plate</param>
        /// <returns>The position of the card reader in this device</returns>
        private int GetCardReaderSlotFromModuleEntityRef(IDoorAccessModule module, Door door, LPRMode mode)
        {
            var objectGuidPosition = 0;
            // If several linked entity refs match the door, the last matching index wins; with no
            // match the position stays 0.
            for (var i = 0; i < module.LinkedEntityRefs.Length; i++)
            {
                if (module.LinkedEntityRefs[i] != null)
                    if (module.LinkedEntityRefs[i].ID == door.ID)
                        objectGuidPosition = i;
            }

            // The returned slot is one-based: the first access device gives 1, so 0 is never
            // returned and -1 means no reader matched the door and mode.
            for (var n = 0; n < module.AccessDevice.Length; n++)
            {
                if (module.AccessDevice[n] != null)
                    if (mode == LPRMode.LPR_In && module.AccessDevice[n].Function == EntityLinkExtensions.InFunction(objectGuidPosition))
                        return n + 1;
                    else if (mode == LPRMode.LPR_Out && module.AccessDevice[n].Function == EntityLinkExtensions.OutFunction(objectGuidPosition))
                        return n + 1;
                    else if (mode == LPRMode.LPR_Both && 
                        (module.AccessDevice[n].Function == EntityLinkExtensions.InFunction(objectGuidPosition)
                        || module.AccessDevice[n].Function == EntityLinkExtensions.OutFunction(objectGuidPosition)))
                        return n + 1;
            }
            return -1;
        }

        /// <summary>
        /// Attempts to find a card, in Integriti, where it has the card data as the license plate number
        /// </summary>
        /// <param name="session">valid session pointer</param>
        /// <param name="licensePlate">license plate</param>
        /// <returns>if found, a valid Card entity, or null</returns>
        private Card Integriti_Card_Find(ISession session
            , string licensePlate)
        {
            // Only the first card format matching these type, codec and protocol values is
            // searched; if none exists no plate can match a card.
            var licensePlateCardFormat = session.CreateLinqQuery<CardFormat>()
                .Where(f => f.CardType == 14
                    && f.SoftwareCodecType == 1
                    && f.LicensePlateCodecProtocol == 0)
                .FirstOrDefault();

            if (licensePlateCardFormat == null)
                return null;

            // Value translated to the internal hex value in the Client by the Card format
            var result = session.CreateLinqQuery<Card>()
                .Where(f => f.CardData == licensePlate
                    && f.CardTemplateGuid == licensePlateCardFormat.Guid)
                .FirstOrDefault();

            return result;
        }

        private Guid CCTVEvent_Create(CCTVCamera camera
            , Door door
            , LANModuleBase lanModule
            , LicensePlateDetectedDetails details)
        {

            var message = $"Plate Detected: {details.LicensePlate} Camera Name: {camera.Name} ({camera.Integration.Name})";

            // A confidence of zero or less is left out of the message.
            if (details.ConfidenceLevel > 0)
                message += $" with {details.ConfidenceLevel}% confidence";

            if (!string.IsNullOrEmpty(details.CustomField))
                message += $" - {details.CustomField}";

            App.Logger.Log(LogLevel.Debug, message);

            var review = Review.Create(DateTimeOffset.Now
                , App.Environment.Area.Guid
                , Transitions.LICENCE_PLATE_DETECTED
                , Levels.NORMAL
                , message);

            // A hardware codec camera has no door, so Source0 is left unset in that case.
            if (door != null)
                review.Source0 = door.ID;

            review.Source1 = lanModule.ID;
            // The camera and its integration Guids are kept in the custom fields so the event can
            // be traced back to the source camera.
            review.CustomField1 = camera.Guid;
            review.CustomField2 = camera.Integration.Guid;

            App.Environment.ReviewQueue.Add(review);

            return review.Guid;
        }
    }
}
