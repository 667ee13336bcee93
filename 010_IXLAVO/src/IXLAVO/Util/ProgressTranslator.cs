/*
 * Rescales a sub-task's step count into a slice of an overall 0 to 100 range set by
 * SetProgressScope, and prefixes the text with the task category.
 */
using System;

namespace IXLAVO.Util
{
    public class ProgressTranslator
    {
        private string taskCategory;

        private int startPercentage;

        private int endPercentage;

        public ProgressTranslator() { }

        public void SetProgressScope(string taskCategory, int startPercentage, int endPercentage)
        {
            this.taskCategory = taskCategory;
            this.startPercentage = startPercentage;
            this.endPercentage = endPercentage;
        }

        public void TranslateProgress(ref string text, ref int stepNo, ref int totalSteps)
        {
            // A 0..0 scope, the state before SetProgressScope is called, passes all three values
            // through unchanged.
            if (startPercentage == 0 && endPercentage == 0)
                return;

            //Caller wants this covering  0 .. totalSteps, but we're going to report on 0..100%, and from start..endPercentage limited
            stepNo = startPercentage + (int)((endPercentage - startPercentage) * ((double)stepNo / (double)totalSteps));
            // Example: scope 20..60 with step 5 of 10 gives 20 + (int)(40 × 0.5) = 40 of 100.
            totalSteps = 100;

            if (!String.IsNullOrWhiteSpace(taskCategory))
            {
                text = $"{taskCategory}: {text}";
            }
        }
    }
}
