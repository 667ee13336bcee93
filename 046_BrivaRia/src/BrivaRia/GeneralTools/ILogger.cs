/*
 * Defines a logger that records entries tagged with a MessageSignificance, then serializes them,
 * counts them per level or in total, or reports the highest level logged.
 */
using System;

namespace BrivaRia.GeneralTools
{
    public interface ILogger
    {
        void Log(String strEntry, MessageSignificance enLogEntrySignificance = MessageSignificance.Normal, bool bNewLineAfterEntryHeader = false);
        String SerializeEntries();
        String SerializeEntries(MessageSignificance enLogEntrySignificance, bool bIncludeMoreSignificantLevels = true);
        int GetNumberOfEntriesAtLevel(MessageSignificance enLogEntrySignificance);
        int GetTotalNumberOfEntries(bool bCountBlankLines);
        MessageSignificance GetHighestSignificanceLogged();
    }
}
