/*
 * Carries a list of DirectoryRecord entries, called sensors in its text, for the sensor write
 * command. The frame constructor splits the payload into consecutive fixed-size records, and
 * ToPayload writes them back at multiples of DirectoryRecord.Size in the same order. Validate
 * requires that empty placeholder records may appear only as a trailing run, while
 * ValidationReport lists every record that fails its own check. A payload whose length is not a
 * whole number of records leaves Entries null, and Validate, ValidationReport and Description each
 * report that state instead of reading the list.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class WriteEntriesCommand : ProtocolMessage
    {
        private List<DirectoryRecord> m_sensors;

        public WriteEntriesCommand()
        {
            Entries = new List<DirectoryRecord>();
        }

        public WriteEntriesCommand(Frame r)
        {
            Entries = new List<DirectoryRecord>();
            var valid = Parse(r);
        }

        public List<DirectoryRecord> Entries
        {
            get { return m_sensors; }
            set { m_sensors = value; }
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.CO_FSENSOR_WRITE; }
        }

        public string ValidationReport
        {
            get
            {
                string res = "";

                if (Entries == null)
                {
                    res = "The list is null";
                }
                else
                {
                    int iCounter = 0;
                    foreach (var s in Entries)
                    {
                        iCounter++;
                        string str;
                        // Records that pass their own check are left out of the report entirely.
                        if (!s.TryValidate(out str))
                        {
                            if (res != "")
                            {
                                res = res + Environment.NewLine;
                            }
                            // A failing empty record gets the placeholder message rather than its
                            // error text, and this message repeats once for each such record.
                            if (s.IsEmpty())
                            {
                                res = res + "Remaining sensors are placeholders, ignoring them";
                            }
                            else
                            {
                                // The counter is the record's 1-based position in the list, so it
                                // counts passing records too.
                                res = res + string.Format("Sensor {0}: {1}{2}", iCounter, str, s.ToString());
                            }
                        }
                    }
                }

                return res;
            }
        }

        public override bool Validate()
        {
            if (Entries == null)
            {
                InconsistencyError = "The list is null";
                return false;
            }

            // Once an empty record has been seen, any non-empty record after it fails the
            // packet; further empty records may follow as part of the tail.
            bool encounteredZero = false;
            foreach (var s in Entries)
            {
                // For records [valid, empty-and-failing, valid], the third record trips this check
                // and the packet is rejected.
                if (encounteredZero == true && !s.IsEmpty())
                {
                    InconsistencyError = "Zero ID (placeholder) with non-zero items behind them, packet is invalid";
                    return false;
                }

                string res;
                if (!s.TryValidate(out res))
                {
                    // Only an empty record that also fails TryValidate opens the placeholder tail;
                    // an empty record that passes leaves encounteredZero unchanged.
                    if (s.IsEmpty() == true)
                    {
                        encounteredZero = true;
                    }
                    else
                    {
                        InconsistencyError = res;
                        return false;
                    }
                }
            }

            // The base checks run only after every record has passed or been accepted as a
            // trailing placeholder.
            return base.Validate();
        }

        public bool HasEntries()
        {
            if (Entries == null)
            {
                return false;
            }

            if (0 >= Entries.Count)
            {
                return false;
            }

            // With a non-empty list, the result is whether the final record is empty; a list
            // ending in a non-empty record gives false.
            return Entries[Entries.Count - 1].IsEmpty();
        }

        private bool Parse(Frame r)
        {
            // With a record size of s, a payload of 2*s+1 bytes is rejected here before any record
            // is read.
            if ((r.Payload.Length % DirectoryRecord.Size) != 0)
            {
                LastParseError = string.Format("This seems like a corrupt packet because it's payload length {0} is not a multiple of {1}", r.Payload.Length, DirectoryRecord.Size);
                wasParsedCorrectly = false;
                // Setting Entries to null is how later members learn that parsing failed.
                Entries = null;
                return false;
            }

            var pos = 0;
            // Records are read at 0, Size, 2*Size and so on; the length check above ensures each
            // read stays inside the payload.
            while (pos < r.Payload.Length)
            {
                var i = new DirectoryRecord();
                i.Deserialize(r.Payload, pos);
                Entries.Add(i);
                pos += DirectoryRecord.Size;
            }

            return true;
        }

        public override byte[] ToPayload()
        {
            // Entries must be non-null here, and the buffer is sized for exactly one record per
            // entry.
            var all = new byte[Entries.Count * DirectoryRecord.Size];
            int offset = 0;
            foreach (var i in Entries)
            {
                i.SerializeTo(all, offset);
                offset += DirectoryRecord.Size;
            }

            return all;
        }

        public override string Description
        {
            get
            {
                string str = base.Description;
                if (Entries == null)
                {
                    str = str + "The list is null";
                }
                else
                {
                    str = str + string.Format("Found {0} sensors.", Entries.Count);
                    int entryNo = 0;
                    foreach (var e in Entries)
                    {
                        entryNo++;
                        str = str + string.Format("Sensor {0}: {1}", entryNo, e.Description);
                    }
                }
                return str;
            }
        }
    }
}
