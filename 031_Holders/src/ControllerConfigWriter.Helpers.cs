using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using System.Linq.Expressions;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {

        #region Macroperation


        /// <summary>
        /// Translates the model data object for Integriti ID into the data that can be sent to the panel for the associated Controller ID
        /// Typically used in the process of sending an item to a panel
        /// </summary>
        /// <param name="nextChange">Type of change</param>
        /// <param name="controller">Controller attached to the panel</param>
        /// <param name="macro">Macro</param>
        /// <param name="integritiID">The model data object Integriti ID that needs translation for panel terms</param>
        /// <returns>Next workable change for the panel</returns>
        public ControllerWriteRequest BuildFileCommand(ControllerWriteRequest.WriteKind nextChange, Controller controller, Macro macro, ushort integritiID)
        {

            FILE_ID_T fileID = new FILE_ID_T()
            {
                m_file = STRUCT_TYPE_T.MACRO_S,
                m_item = integritiID
            };

            ENTITY_T entityID = new ENTITY_T();
            entityID.ChangeStructType(fileID);
            EntityKey tempNextChange = new EntityKey(entityID);


            //Building our response object
            ControllerWriteRequest info;
            if (macro != null)
            {
                info = new ControllerWriteRequest(nextChange, controller, tempNextChange, macro);
                // Registers the macro against the controller so a failed send is reported with the
                // macro warning type.
                converter.AssignEntityAndController(macro, controller, WarningType.ControllerDataSyncError_Write, true);
            }
            else
            {
                info = new ControllerWriteRequest(nextChange, controller, tempNextChange);
                // With no macro the panel receives an all-default MACROP_T, which blanks that slot
                // on the panel.
                info.Data = IXLAVO.Util.StructConverter.ToBytes(new MACROP_T());
            }

            return info;
        }


        /// <summary>
        /// Translates the model data object into the data that can be sent to the panel for the associated Controller ID
        /// Typically used in the process of sending an item to a panel
        /// </summary>
        /// <param name="controlModule">Control module attached to the panel</param>
        /// <returns>Next workable change for the panel</returns>
        public ControllerWriteRequest BuildModuleCommand(ControlModule controlModule)
        {
            EntityKey entityID = new EntityKey(STRUCT_TYPE_T.CM_MOD_S, 1);
            // The host is cast to Controller, so a module whose host is another type throws here.
            // The address is always control item 1.
            ControllerWriteRequest info = new ControllerWriteRequest(ControllerWriteRequest.WriteKind.Write, (Controller)controlModule.Controller, entityID, controlModule);
            // This uses the macro warning type, not a control-module one.
            converter.AssignEntityAndController(controlModule, (Controller)controlModule.Controller, WarningType.ControllerDataSyncError_Write, true);
            return info;
        }

        /// <summary>
        /// Updates the controller next change counter
        /// </summary>
        /// <param name="changedEntity"></param>
        /// <param name="controller"></param>
        public static void ApplyEntityLimit(Controller controller, GlobalEntity changedEntity)
        {
            if (changedEntity == null)
                return;

            // A controller in no partition (partition zero) never updates the entity.
            if (controller.PartitionID != 0)
            {
                // Only acts when the entity's number exceeds the in-partition limit of its type;
                // otherwise the entity is left unchanged.
                if (changedEntity.Number > Entity.Max_Number(changedEntity.GetType(), true))
                {
                    changedEntity.PartitionOrControllerID = controller.PartitionID;
                    // Inverse of EntityWriteSession.ToByteId: local numbers count down from the top.
                    changedEntity.Number = changedEntity.MaxAddressSize - changedEntity.Number + 1;
                }
            }
        }
        #endregion


        #region Helper Functions


        /// <summary>
        /// Converts panel struct if it is empty to
        /// </summary>
        /// <typeparam name="A"></typeparam>
        /// <param name="entity">Standard entity in the model</param>
        /// <returns>Empty panel struct</returns>
        private A CreateDefault<A>(ControllerEntity entity) where A : struct
        {
            return new A();
        }


        private A CreateDefault<A>(ModuleEntity entity) where A : struct
        {
            return new A();
        }

        /// <summary>
        /// Converts panel struct if it is empty to
        /// </summary>
        /// <typeparam name="A"></typeparam>
        /// <param name="bytes">The bytes that represent the panel struct</param>
        /// <returns>Empty panel struct</returns>
        private A CreateDefault<A>(byte[] bytes = null) where A : struct
        {
            return new A();
        }


        /// <summary>
        /// Converts site code string into an integer for struct
        /// </summary>
        /// <param name="siteCode">Site code to convert</param>
        /// <returns>Unit32 that represents the site code string</returns>
        private uint GetCrc(string siteCode)
        {
            // An empty site code maps to zero instead of failing to parse.
            if (string.IsNullOrEmpty(siteCode))
                return 0;
            // The site code is read as hex text; the first four decoded bytes form the value in
            // the machine's byte order. Fewer than four bytes makes ToUInt32 throw, and invalid
            // hex makes Parse throw.
            return BitConverter.ToUInt32(SoapHexBinary.Parse(siteCode).Value, 0);
        }


        /// <summary>
        /// Adds the error to the context as a warning
        /// </summary>
        /// <param name="errorType">Type of error</param>
        /// <param name="message">Additional message</param>
        private void ReportError(ErrorType errorType, string message)
        {
            converter.AddWarning(errorType, message, null);
        }

        /// <summary>
        /// Adds the error to the context as an error
        /// </summary>
        /// <param name="errorType">Type of error</param>
        /// <param name="message">Additional message</param>
        private void ReportAlert(ErrorType errorType, string message)
        {
            converter.AddError(errorType, message, null);
        }

        /// <summary>
        /// Accepts a version in the format at 6.4.19412.16412 and returns if it's
        /// less than the supplied version
        /// </summary>
        /// <param name="bladeVersion">The blade version </param>
        /// <param name="major">Version major number to test</param>
        /// <param name="minor">Version minor number to test</param>
        /// <param name="build">Version build number to test</param>
        /// <returns>True if it's less than</returns>
        public static bool IsVersionBelow(string bladeVersion, int major, int minor, int build)
        {
            // A missing version counts as not below, so version-gated behaviour takes the newer
            // path.
            if (string.IsNullOrEmpty(bladeVersion))
                return false;
            // Version.Parse throws on malformed text such as "6.4" being fine but "6.x" not, so a
            // bad stored version aborts the caller instead of returning false.
            Version version = Version.Parse(bladeVersion);
            // A major of zero is compared on the build number alone, ignoring minor and the major
            // argument. Otherwise major, then minor, then build are compared in turn.
            if (version.Major == 0)
                return version.Build < build;
            else if (version.Major < major)
                return true;
            else if (version.Major == major)
            {
                if (version.Minor < minor)
                    return true;
                else if (version.Minor == minor && version.Build < build)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a list of cards from the database by integriti
        /// </summary>
        /// <param name="pSession">Model sessiob for doing queries</param>
        /// <param name="facility">Facility code to look up</param>
        /// <param name="cardNumber">Card number to look up</param>
        /// <param name="issueNumber">Issue number to look up</param>
        /// <returns>A collection of cards</returns>
        public static List<Card> QueryCards(ISession pSession, long facility, long cardNumber, short issueNumber, ushort count)
        {
            CardMaskClosure cardMask = new CardMaskClosure();
            cardMask.MinCode = facility;
            cardMask.Flags = issueNumber;
            cardMask.MaxCode = cardNumber;
            cardMask.Mask = count;
            // The closure fields are read inside the expression rather than the parameters, so the
            // LINQ provider sees them as captured values. A card matches by its text number, or by
            // its numeric number when that is non-zero, so a numeric zero never matches on its
            // own.
            List<Card> cards = pSession.CreateLinqQuery<Card>().Where(card =>
                  CardFormat.SITE_CODE_TYPES.Contains(card.CardType.Format.CardType)
                        && card.CardType.SiteCodeNumber == cardMask.MinCode
                        && card.IssueNumber == cardMask.Flags
                        && (card.CardNumber == cardMask.MaxCode.ToString()
                                || (card.CardNumberNumeric != 0 && card.CardNumberNumeric == cardMask.MaxCode))).ToList();
            // The query above narrows the cards in the database; this second pass drops any card
            // the closure's own match test rejects, after the results are loaded.
            cards.RemoveAll(cardMask.MatchesCardMask);
            return cards;
        }


        /// <summary>
        /// Checks the blade version or control module in the context to see if it 
        /// is less than the supplied version
        /// </summary>
        /// <param name="major">Version major number to test</param>
        /// <param name="minor">Version minor number to test</param>
        /// <param name="build">Version build number to test</param>
        /// <returns>Whether it's less than the supplied version</returns>
        private bool IsVersionBelow(int major, int minor, int build)
        {
            return IsVersionBelow(converter.CurrentControlModule.FirmwareVersion, major, minor, build);
        }

        /// <summary>
        /// Converts the passed in text card string to a 32bit unsigned integer
        /// </summary>
        /// <param name="wiegandNumber">Text representation of the weigand number</param>
        /// <returns>The 32bit representation of the wiegand number</returns>
        private uint ParseCardNumber(string wiegandNumber, out bool swapEndian, bool doChecks = false)
        {
            // Swapping is the default; only the version check below turns it off, and only when
            // doChecks is set and the control module reports hardware revision zero.
            swapEndian = true;
            if (doChecks)
            {
                if (converter.CurrentControlModule.HardwareRevision == 0)
                {
                    //If this if statement passes then the wiegand data is hex and needs to be left in ber edian
                    if (IsVersionBelow(3, 2, 18900))
                    {
                        swapEndian = false;
                    }
                }
            }
                    
            uint retValue = 0;
            
            // Without the swap the text is read straight as a uint. TryParse leaves zero on text
            // it cannot parse or on values above UInt32.MaxValue, so no exception is raised on
            // this path.
            if (!swapEndian)
            {
                uint.TryParse(wiegandNumber, out retValue);
                return retValue;
            }

            // Any width is accepted, but only the last four bytes of the reversed 64-bit value,
            // its low bytes, are read below, so anything above 32 bits is dropped. Null becomes an empty string,
            // so Parse throws rather than returning zero.
            byte[] cardNumber = Enumerable.Reverse(BitConverter.GetBytes(UInt64.Parse(wiegandNumber ?? ""))).ToArray();

            // The eight bytes are always present after the reverse, so these length checks always
            // pass; each byte goes into the result shifted by its position among the last four.
            if (cardNumber.Length > 4)
                retValue |= cardNumber[4];

            if (cardNumber.Length > 5)
                retValue |= ((UInt32)cardNumber[5]) << (8 * 1);

            if (cardNumber.Length > 6)
                retValue |= ((UInt32)cardNumber[6]) << (8 * 2);

            if (cardNumber.Length > 7)
                retValue |= ((UInt32)cardNumber[7]) << (8 * 3);

            return retValue;
        }


        /// <summary>
        /// Swaps a uint passed in from ber endian to alpha endian
        /// </summary>
        /// <param name="value">Value to swap </param>
        /// <returns>New swapped int</returns>
        public static uint SwapBytes(uint value)
        {
            uint ber = 0;
            // Reverses the four bytes, for example 0x11223344 becomes 0x44332211; applying it
            // twice returns the input.
            ber |= (value & 0xFF) << 24;
            ber |= ((value >> 8) & 0xFF) << 16;
            ber |= ((value >> 16) & 0xFF) << 8;
            ber |= ((value >> 24) & 0xFF) << 0;
            return ber;
        }

        /// <summary>
        /// Removes entities from a dictionary collection based on the keys of a collection of controllers
        /// </summary>
        /// <typeparam name="A">Type of data collection</typeparam>
        /// <param name="datacollection">Colleciton to separate out by controller</param>
        /// <param name="controllers">List of controllers to create the base from</param>
        /// <returns>A collection of objects orgainized per controller</returns>
        private static Dictionary<int, List<A>> GroupByController<A>(IEnumerable<A> datacollection, Dictionary<int, Controller> controllers)
         where A : QPair
        {
            Dictionary<int, List<A>> items = new Dictionary<int, List<A>>();

            //Fill up the dictionary with emopty controllers
            foreach (int controllerKey in controllers.Keys)
            {
                // Every controller gets a list up front, so callers always find an entry for each
                // key even when nothing was assigned to it.
                items.Add(controllerKey, new List<A>());
            }

            // Null items are skipped; items with no entity, or device-common items with no host,
            // are placed under no controller.
            foreach (A item in datacollection.Where(x=>x != null))
            {
                if (item.What != null)
                {
                    if (item.BelongsInControllers())
                    {
                        GlobalEntity globalEntity = item.What as GlobalEntity;
                        if (globalEntity != null)
                        {
                            //Only controller entities that are nominated for 1 controller
                            foreach (KeyValuePair<int, List<A>> controllerEntities in items)
                            {
                                // A global entity can go into several lists: every controller when
                                // its ControllerID is zero, otherwise only the one whose key
                                // matches.
                                if (MatchesController(controllers[controllerEntities.Key], item, globalEntity))
                                {
                                    controllerEntities.Value.Add(item);
                                }
                            }
                        }
                        else if (item.What is IControllerEntity)
                        {
                            List<A> data = null;
                            // A controller entity whose ControllerID is not among the given keys
                            // is silently dropped.
                            if (items.TryGetValue(((IControllerEntity)item.What).ControllerID, out data))
                            {
                                data.Add(item);
                            }
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Determines if the entity should be added based on the controller if it is given to the method
        /// </summary>
        /// <typeparam name="A">The type of entity to check</typeparam>
        /// <param name="controller">The controller to load the entity to</param>
        /// <param name="item">Entity generic to check</param>
        /// <param name="entity">Entity to process</param>
        /// <returns>True if the entity belongs to the controller</returns>
        private static bool MatchesController<A>(Controller controller, A item, GlobalEntity entity)
        where A : QPair
        {
            // Zero means the entity is not tied to a controller and so matches all of them.
            if (entity.PartitionOrControllerID != 0 &&
                entity.PartitionOrControllerID != controller.PartitionID)
            {
                return false;
            }
            return true;
        }


        private static DATEREP_T ToScheduleTime(DateTime time)
        {
            return new DATEREP_T()
            {
                m_year = (byte)(System.Math.Max(2000, time.Year) - 2000),
                m_month = (byte)time.Month,
                m_day = (byte)time.Day,
                m_hour = (byte)time.Hour,
                m_min = (byte)time.Minute
            };
        }

        private static DateTime ToDateTime(DATEREP_T time)
        {
            // Throws when the stored month, day, hour or minute is out of range, for example a
            // zeroed struct with month 0.
            return new DateTime(time.m_year + 2000, time.m_month, time.m_day, time.m_hour, time.m_min, 0);
        }


        private ushort ToScheduleUnits(TimeSpan span, int ticks)
        {
            // Rounds toward zero and clamps to 0..65535 units; for example 125 seconds with
            // 10-second ticks gives 12, losing 5 seconds.
            return (ushort)System.Math.Max(0, System.Math.Min((span.TotalSeconds / ticks), UInt16.MaxValue));
        }

        private TimeSpan FromScheduleUnits(ushort span, int ticks)
        {
            // The product is computed as an int, so the largest unit count with large ticks can
            // overflow before the conversion.
            return TimeSpan.FromSeconds(span * ticks);
        }

        /// <summary>
        /// Card values shared by the card query and the follow-up filter
        /// </summary>
        private sealed partial class CardMaskClosure
        {
        }

        #endregion

    }
}
