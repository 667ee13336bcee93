using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IntegritiPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Class used to handle review records present with a controller response to a review request
    /// </summary>
    public class ReviewBatch : ProtocolMessage
    {        
        private List<ReviewEntry> m_records;
   
        /// <summary>
        /// Constructor which creates an empty record list
        /// </summary>
        internal ReviewBatch()
        {
            m_records = new List<ReviewEntry>();
        }

        /// <summary>
        /// Review records in the response
        /// </summary>
        public List<ReviewEntry> Records
        {
            get { return m_records; }
            set { m_records = value; }
        }

        /// <summary>
        /// Creates the review message matching a received command
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        internal static ReviewBatch CreateCommand(Frame c)
        {
            // Picks the concrete batch type from the command code. Any other code gives null, so
            // callers must check for it.
            switch (c.Header.Command)
            {
                case IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_CMDT_REVIEW_CHANGE:
                    return new ReviewRequest(c);

                case IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_CMDT_REVIEW2_RESP:
                // Both the plain and the extended second revision responses are decoded by the
                // same type.
                case IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_CMDT_REVIEW2_RESP_EXT:
                    return new ReviewItemsResponse(c);

                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Checks that every record is present
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // The index counts from zero and is reported for the first null entry only; checking
            // stops there.
            int record_no = 0;
            foreach (ReviewEntry r in Records)
            {
                if (r == null)
                {
                    InconsistencyError = String.Format(StringTable.GetString(7944), record_no);
                    return false;
                }
                record_no++;
            }

            // A batch with no records fails validation, even though no entry is null.
            if (m_records.Count > 0)
            {
                return base.Validate();
            }

            return false;
        }

        /// <summary>
        /// Display string
        /// </summary>
        public override string ToString()
        {
            String tmp = base.ToString();
            // The plural suffix is added for every count except one, so zero records also reads as
            // plural.
            String sep = String.Format(StringTable.GetString(7975), m_records.Count, m_records.Count != 1 ? StringTable.GetString(8014) : "");

            return tmp + sep;
        }

        /// <summary>
        /// Display string
        /// </summary>
        public override string Description
        {
            get
            {
                string text = String.Format(StringTable.GetString(8017), Command, m_records.Count, m_records.Count != 1 ? StringTable.GetString(8014) : "");

                m_records.ForEach(r =>
                {
                    text += StringTable.GetString(21784);
                    // Null entries are shown with a placeholder text so the listing can still be
                    // built.
                    text += r != null ? r.Description : StringTable.GetString(21680);
                });

                return text;
            }
        }
    }
}
