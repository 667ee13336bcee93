using System;
using System.Text;
using IntegritiPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Class to infer detail about a controller review
    /// </summary>
    public sealed class ReviewEntry
    {
        /// <summary>
        /// The Review associated with this record
        /// </summary>
        public IntegritiPlatformDefinitions.REVIEW_T Content;

        /// <summary>
        /// Message to be associated with this record
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Record constructor
        /// </summary>
        /// <param name="r"></param>
        public ReviewEntry(IntegritiPlatformDefinitions.WELLEVIO_REVIEW_T r)
        {
            // Records of the first revision carry no message, so Message is set to empty rather
            // than left null.
            Content = r.m_content;
            Message = "";
        }
        /// <summary>
        /// Record constructor - second revision
        /// </summary>
        /// <param name="r"></param>
        public ReviewEntry(IntegritiPlatformDefinitions.WELLEVIO_REVIEW2_ITEM_T r)
        {
            // Second revision records bring their own message text.
            Content = r.m_review.m_content;
            Message = r.GetMessage();
        }

        /// <summary>
        /// to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows only the sequence and timestamp; Description adds the record type and message.
            return String.Format(StringTable.GetString(8318),
                Content.m_sequence,
                PacketCodec.ReadTimestamp(Content.m_tstamp));
        }

        /// <summary>
        /// Display string including the record type and message
        /// </summary>
        public string Description
        {
            get
            {
                string text = String.Format(StringTable.GetString(8357),
                    Content.m_sequence,
                    PacketCodec.ReadTimestamp(Content.m_tstamp),
                    Content.m_rtype);
                // A null or empty message is turned into an empty string, so the format below
                // never receives null.
                string message = (Message != null && Message != "") ? Message : "";

                return text + String.Format(StringTable.GetString(8416), message);
            }
        }
    }
}
