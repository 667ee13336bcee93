/*
 * Rescales an item-based progress report onto a 0 to 100 scale, confined to a configured
 * sub-range, and prefixes the message with a base text.
 */
namespace Utilities
{
    public class ProgressTracker
    {
        public void Configure(string baseMessage, int cumulativeBase, int cumulativeItemCount)
        {
            baseMessage_ = baseMessage;
            cumulativeBase_ = cumulativeBase;
            cumulativeItemCount_ = cumulativeItemCount;
        }

        public void FormatProgress(ref string message, ref int itemNumber, ref int itemCount)
        {
            if (cumulativeBase_ != 0 || cumulativeItemCount_ != 0)
            {
                // Example: base 20, cumulativeItemCount 60 and item 5 of 10 give 20 + (int)(40 ×
                // 0.5) = 40 of 100. When both settings are zero, the arguments stay untouched.
                itemNumber = (cumulativeBase_ + (int)((cumulativeItemCount_ - cumulativeBase_) * ((double)itemNumber / itemCount)));
                itemCount = 100;

                if (!string.IsNullOrWhiteSpace(baseMessage_))
                {
                    message = $"{baseMessage_}: {message}";
                }
            }
        }

        private string baseMessage_;
        private int cumulativeBase_;
        private int cumulativeItemCount_;
    }
}
