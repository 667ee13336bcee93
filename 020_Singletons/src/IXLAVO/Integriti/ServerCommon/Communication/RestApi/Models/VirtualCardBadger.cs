using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;
using Singletons;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    public class VirtualCardBadger
    {
        BadgeCardOptions m_options;
        BadgeCardQueryParams m_params;
        long m_doorID;
        InvokeVirtualCardReadMessage m_cardReadMessage;
        public VirtualCardBadger(BadgeCardOptions options, BadgeCardQueryParams qParams)
        {
            m_options = options;
            m_params = qParams;
            m_cardReadMessage = new InvokeVirtualCardReadMessage();
        }

        //The public method to invoke the badging. Saving the InvokeVirtualCardReadMessage
        //triggers a message from the server and causes a card read.
        public BadgeCardResult BadgeCard(DatabaseManager dbManager)
        {
            BadgeCardResult badgeCardResult = new BadgeCardResult();

            // This message reads the card data and target, so it fails unless Initialize has set
            // both.
            string resultsMessage = $"Attempting to badge {BitConverter.ToString(m_cardReadMessage.CardData)}" +
                $" as a {m_cardReadMessage.Entity.GetType().Name} on controller {m_cardReadMessage.Entity.ControllerID}, reader {m_cardReadMessage.ReaderNumber}";

            // A zero timeout is passed when the caller does not want to wait for a response.
            TimeSpan timeout = new TimeSpan();


            if (m_params.ResponseWaitMode != BadgeCardQueryParams.ResponseWaitModes.None)
            {
                timeout = m_params.ValidateWaitTime();
                resultsMessage += $" (Invoked with timeout: {timeout.TotalMilliseconds}ms)";
            }

            badgeCardResult.ControllerCommand = new ControllerCommand(resultsMessage);

            // The time is taken before saving so that any review the read produces is inserted at
            // or after it.
            DateTime saveDateTime = DateTime.UtcNow;
            if (Singletons.ActionCommands.SendControllerCommandAndWait(dbManager, m_cardReadMessage, timeout, badgeCardResult.ControllerCommand))
            {
                if (m_params.ResponseWaitMode == BadgeCardQueryParams.ResponseWaitModes.WaitForAccessReview)
                {
                    using (var session = (ISession)dbManager.CurrentProvider.GetReviewSource())
                    {
                        // Either a granted or a denied outcome ends the wait, so the states from
                        // both are combined. An access review holds its door as the first entity
                        // and the reader it was read at as the third (031's access reviews).
                        List<ReviewBase.Transitions> transitions = ReviewBase.GrantedTransitions.Union(ReviewBase.DeniedTransitions).ToList();
                        AggregateExpression reviewExpression =
                            IXLAVO.ORM.Filter.And(
                                IXLAVO.ORM.Filter.AnyOf(nameof(ReviewBase.Transition), transitions),
                                IXLAVO.ORM.Filter.GreaterOrEqual(nameof(ReviewBase.UTCTimeInserted), saveDateTime),
                                IXLAVO.ORM.Filter.Equal(nameof(ReviewBase.Entity_3_ID), m_cardReadMessage.Entity.ID),
                                IXLAVO.ORM.Filter.Equal(nameof(ReviewBase.Entity_1_ID), m_doorID)
                           );
                        // The search starts three minutes before the save, while the filter still
                        // requires the review to be inserted at or after the save time.
                        var accessReview = Singletons.ActionCommands.FindReviewSince(session, saveDateTime.AddMinutes(-3), timeout, reviewExpression, saveDateTime);
                        var review = new AccessReview();
                        // When no review arrives within the timeout, a review with a null ID
                        // and null text is still returned.
                        review.ID = accessReview?.ID.ToString();
                        review.Text = accessReview?.Text;
                        badgeCardResult.AccessReview = review;
                    }
                }
            }

            return badgeCardResult;
        }

        /// <summary>
        /// Initialize the object with any database lookups required
        /// </summary>
        public void Initialize(ISession session)
        {
            // Card data has to be set before the message is sent, and BadgeCard also reads the
            // target and reader number that this sets up, so Initialize must run first.
            SetCardData(session);
            SetReaderAndNumber(session);
        }

        //This method can utilize the options to set all data related to the card and how it is presented to Integriti
        private void SetCardData(ISession session)
        {
            if (!string.IsNullOrEmpty(m_options.CardData))
            {
                m_cardReadMessage.CardData = Convert.FromBase64String(m_options.CardData);
                // A bit length of 0 means the full length of the decoded bytes, so a 4-byte
                // reference gives 32 bits.
                m_cardReadMessage.BitCount = m_options.CardBitLength == 0 ? m_cardReadMessage.CardData.Length * 8 : m_options.CardBitLength;
            }
            //See if a CardID has been passed in
            else if (Guid.Empty != m_options.CardID)
            {
                //Find our card so we can send it to our hardware
                QueryableORMData<Card> cardQuery = session.CreateLinqQuery<Card>();
                Card card = cardQuery.Where(e => e.ID == m_options.CardID).FirstOrDefault();
                if (card == null || card.CardType == null || card.CardType.Format == null)
                {
                    throw new HttpStatusException(ErrorMessages.CardNotFound, HttpStatusCode.BadRequest);
                }
                m_cardReadMessage.BitCount = card.CardType.Format.TotalBits;
                m_cardReadMessage.CardData = card.CardData;
            }
            else if (!string.IsNullOrEmpty(m_options.LPR))
            {
                //Find the most recent card format that can decode the full card format
                QueryableORMData<CardFormat> cardFormatQuery = session.CreateLinqQuery<CardFormat>();
                // Only licence plate formats of the first protocol (IntegritiLPR, the one whose
                // codec is LicencePlateCardDataCodec) are candidates, and the most recently
                // modified one is used.
                IQueryable<CardFormat> cardformats = cardFormatQuery.Where(e => e.CardType == CardTypes.CustomSoftwareCodec && 
                                                                           e.SoftwareCodecType == SoftwareCodecType.LicencePlate &&
                                                                           e.LicensePlateCodecProtocol == 0);
                CardFormat cf = cardformats.OrderByDescending(e => e.ModifiedDate).FirstOrDefault();
                if (cf == null)
                {
                    throw new ArgumentException(ErrorMessages.NoCardformatConfigured);
                }

                LicencePlateCardDataCodec codec = new LicencePlateCardDataCodec();
                Card card = new Card();
                card.CardNumber = m_options.LPR;
                codec.ToCardData(cf, null, card);
                m_cardReadMessage.CardData = card.CardData;
                m_cardReadMessage.BitCount = cf.TotalBits;
            }
            else
            {
                throw new ArgumentException(ErrorMessages.NoCardDataSpecified);
            }

        }

        private void SetReaderAndNumber(ISession session)
        {
            //If the reader ID and reader number are both set then just use them
            if(m_options.ReaderModuleID != 0 && m_options.ReaderNumber != 0){
                m_cardReadMessage.ReaderNumber = m_options.ReaderNumber;
                m_cardReadMessage.Entity = session.GetObject<LANModuleBase>(m_options.ReaderModuleID);//The ReaderModule maps to our target
                if (m_cardReadMessage.Entity == null)
                {
                    throw new HttpStatusException(ErrorMessages.ReaderNotFound, HttpStatusCode.BadRequest);
                }
                // The door ID is kept so that a later access review search can filter on this
                // door; 0 means the reader is not at a door.
                m_doorID = FindTargetFromSlot(m_cardReadMessage.Entity as IDoorAccessModule, m_cardReadMessage.ReaderNumber);
                return;
            }

            // TryIdentifyDoor has to run before FindHardwareForDoor, because the module search
            // matches on the door ID it sets.
            if (!this.TryIdentifyDoor(session))
            {
                throw new HttpStatusException(ErrorMessages.NoDoorIdentificationDataProvided, HttpStatusCode.BadRequest);
            }

            int doorNum;
            var dam = this.FindHardwareForDoor(session, out doorNum);

            m_cardReadMessage.Entity = dam as LANModuleBase;
            // Reader locations pair up per door: door n's entry reader sits at location 2n-1 and
            // its exit at 2n, so door 2 gives 3 and 4. FindIndex returns -1 when no reader
            // matches, so a missing reader becomes reader number 0.
            var numReaders = dam.Readers.FindIndex(r => r?.Location == (Reader.ReaderLocations)((doorNum * 2) - 1)) + 1;
            var numRex = dam.Readers.FindIndex(r => r?.Location == (Reader.ReaderLocations)(doorNum * 2)) + 1;

            // Inside picks the entry reader and Outside the exit reader. Any other side prefers
            // the exit reader and falls back to the entry reader when the module has no exit
            // reader.
            m_cardReadMessage.ReaderNumber = m_options.BadgeSide == BadgeCardOptions.BadgeSides.Inside ? numReaders : m_options.BadgeSide == BadgeCardOptions.BadgeSides.Outside ? numRex : numRex > 0 ? numRex : numReaders;
        }

        // Looks up the door in the module's door slot that the given reader is located at
        private static long FindTargetFromSlot(IDoorAccessModule dam, int readerNumber)
        {
            // Reader numbers are 1-based, so reader 1 is list index 0. LocationSlot is also
            // 1-based, and 0 means the reader is not placed at any door slot.
            var read = DoorReaderAssociation.GetLockFromReaderLocation(dam.Readers.ToList()[readerNumber - 1].Location);
            if (read == 0)
                return 0;
            // The slot is 1-based, so slot 3 reads DoorAccess index 2; an empty slot yields no
            // door ID.
            Door door = dam.Doors[(int)read - 1];
            if (door == null)
                return 0;

            return door.ID;
        }

        /// <summary>
        /// This method will attempt to find a module on the bus that is connected to the door specified. It will also
        /// Figure out what the door number is that the door is connected to, on the module.
        /// </summary>
        private IDoorAccessModule FindHardwareForDoor(ISession session, out int doorNum)
        {
            try
            {
                QueryableORMData<XRef> xRefQuery = session.CreateLinqQuery<XRef>();
                // A module holds its doors in its Door1 to Door8 properties.
                var xRefs = xRefQuery.Where(e => (long)e.IdTo == m_doorID &&
                                         e.Property.StartsWith(nameof(Door))).ToList();

                // Only cross-references from modules that implement IDoorAccessModule are
                // considered, since the casts below depend on it (a reference names its source
                // by the short name of its model type).
                foreach (var xRef in xRefs.Where(o => typeof(IDoorAccessModule).IsAssignableFrom(typeof(LANModuleBase).Assembly.GetType(typeof(LANModuleBase).Namespace + "." + o.TypeFrom))))
                {
                    IDoorAccessModule dam = (IDoorAccessModule)session.GetObject<LANModuleBase>(xRef.IdFrom);
                    // DoorAccess can hold empty slots, so null entries are skipped; the index is
                    // made 1-based, and 0 means this module does not hold the door.
                    doorNum = dam.Doors.FindIndex(d =>  d != null ? d.ID == m_doorID : false) + 1;
                    if (doorNum >= 1)
                    {
                        return dam;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any lookup failure is wrapped with the module-not-found message and the original
                // error kept as its cause.
                throw new Exception(ErrorMessages.ModuleNotFound, ex);
            }

            // Reached when no module holds the door in a slot, which is reported to the caller as
            // a bad request.
            throw new HttpStatusException(ErrorMessages.ModuleNotFound, HttpStatusCode.BadRequest);
        }

        /// <summary>
        /// This tries to find a door ID using the options provided
        /// </summary>
        private bool TryIdentifyDoor(ISession session)
        {
            //If the doorID is sent then we can bypass all the other checks
            if (m_options.DoorID != 0)
            {
                // A door ID supplied directly is used as it is, without checking that the door
                // exists.
                m_doorID = m_options.DoorID;
                return true;
            }
            //If the DoorName is specified then use that first
            else if (!string.IsNullOrEmpty(m_options.DoorName))
            {
                QueryableORMData<Door> xRefQuery = session.CreateLinqQuery<Door>();
                m_doorID = xRefQuery.Where(e => e.Name == m_options.DoorName).Select(e => e.ID).FirstOrDefault();
                // The query returns 0 when no door has that name.
                if (m_doorID == 0)
                {
                    throw new HttpStatusException(ErrorMessages.DoorNotFound + m_options.DoorName, HttpStatusCode.BadRequest);
                }
                return true;
            }
            //This uses the controllerId and doorNumber
            else if (!string.IsNullOrEmpty(m_options.DoorAddress))
            {
                ControllerBase controller;
                if (TryGetController(session, out controller))
                {
                    // The door's address on that controller (e.g. D4) names its natural key.
                    m_doorID = EntityManager.GetNaturalKey(controller.PartitionID, (ushort)controller.ID, m_options.DoorAddress);
                    if (m_doorID == 0)
                    {
                        throw new HttpStatusException(ErrorMessages.DoorNotFound, HttpStatusCode.BadRequest);
                    }
                    return true;
                }
            }

            return false;
        }

        //This tries to find a controller using the options provided
        private bool TryGetController(ISession session, out ControllerBase controller)
        {
            controller = null;
            //If the Controller ID is explicitly sent then we can try that first
            if (m_options.ControllerID != 0)
            {
                QueryableORMData<ControllerBase> xRefQuery = session.CreateLinqQuery<ControllerBase>();
                controller = xRefQuery.Where(e => e.ID == m_options.ControllerID).FirstOrDefault();
                if (controller == null)
                {
                    throw new HttpStatusException(ErrorMessages.ControllerNotFound + m_options.ControllerID, HttpStatusCode.BadRequest);
                }
                return true;
            }
            //Otherwise check to see if a controller name is provided
            else if (!string.IsNullOrEmpty(m_options.ControllerName))
            {
                QueryableORMData<ControllerBase> xRefQuery = session.CreateLinqQuery<ControllerBase>();
                controller = xRefQuery.Where(e => e.Name == m_options.ControllerName).FirstOrDefault();
                if (controller == null)
                {
                    throw new HttpStatusException(ErrorMessages.ControllerNotFound + m_options.ControllerName, HttpStatusCode.BadRequest);
                }
                return true;
            }
            return false;
        }
    }
}
