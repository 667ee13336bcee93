using System;

namespace GuardRfidPlugin
{
    /// <summary>
    /// The page requests of the command invoker. The request the tag server takes for paging a tag
    /// (and its annunciation pattern) is not in the source, so both stop here.
    /// </summary>
    public static class GuardRfidSessionPaging
    {
        public static void PageTag(this GuardRfidSession session, string tagNumber, GuardRfidPageCommandData commandData)
        {
            throw new NotSupportedException("The tag server's page request is not in the source.");
        }

        public static void StopPagingTag(this GuardRfidSession session, string tagNumber)
        {
            throw new NotSupportedException("The tag server's stop-paging request is not in the source.");
        }
    }
}
