/*
 * Holds a snapshot of a long operation's progress: a phase, a numbered stage with its message, and
 * a finer sub-stage with its own message. All values are plain read-write properties with no
 * validation, so callers choose the stage numbering.
 */
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using IntegritiDiff;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using MoreLinq;
using System.Collections.Concurrent;


namespace App.Differencing
{
    public sealed class ProgressState
    {
        public ProgressState(ProgressPhase state, int stage, string message)
        {
            CurrenState = state;
            Stage = stage;
            Message = message;
            // A new state always starts its sub-step at zero with an empty sub-message, so only
            // Stage and Message need passing in.
            SubStage = 0;
            SubMessage = "";
        }

        private ProgressPhase
            currentState;

        private int stage;

        private int subStage;

        private string message;

        private string subMessage;

        /// <summary>
        /// Values follow declaration order, 0 for Pending up to 4 for Completed, so any comparison
        /// of phases by value follows this order.
        /// </summary>
        public enum ProgressPhase
        {
            Pending,
            Running,
            Comparing,
            Saving,
            Completed,
        }

        public ProgressPhase
            CurrenState
        {
            get
            {
                return currentState;
            }
            set
            {
                currentState = value;
            }
        }

        public int Stage
        {
            get
            {
                return stage;
            }
            set
            {
                stage = value;
            }
        }

        /// <summary>
        /// Stores whatever is set, with no check against Stage.
        /// </summary>
        public int SubStage
        {
            get
            {
                return subStage;
            }
            set
            {
                subStage = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public string SubMessage
        {
            get
            {
                return subMessage;
            }
            set
            {
                subMessage = value;
            }
        }
    }
}
