namespace IXLAVO.Integriti.Scheduler.Actions
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using Scheduling;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// this action will cause the Task to wait for a period 
    /// </summary>
    public class DelayTaskAction : TaskAction
    {
        private DateTime m_goalTime;
        System.Threading.ManualResetEvent m_delayEvt = new System.Threading.ManualResetEvent(false);


        public DelayTaskAction()
        {

        }

        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.Delay;
            }
        }

        /// <summary>
        /// how long the action will wait befre completing (ie 15 mins)
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Delay Time")]
        [XmlIgnore]
        public TimeSpan DelayTime
        {
            get;
            set;
        }


        public override bool Execute(ContextBase context)
        {
            // A zero delay completes at once without creating a timer.
            if (DelayTime == TimeSpan.Zero)
            {
                return true;
            }

            // The goal time is an absolute wall-clock time, so the callback compares against
            // DateTime.Now on every tick.
            m_goalTime = DateTime.Now.Add(this.DelayTime);
            m_delayEvt.Reset();

            // a timer periodically checks whether the wait is over
            System.Threading.Timer t = new System.Threading.Timer(TimeCallBack, null, 1000, 1000);

            // This blocks the calling thread until the callback sets the event, either after the
            // goal time passes or when the server begins shutting down.
            m_delayEvt.WaitOne();

            t.Dispose();
            // The event is reset after each wait, so Execute on the same instance can run again.
            m_delayEvt.Reset();

            return true;
        }


        public void TimeCallBack(Object o)
        {
            // Shutdown ends the wait early, and the action still returns true.
            if (DateTime.Now > m_goalTime || SchedulerService.Instance?.ShuttingDown == true)
            {
                m_delayEvt.Set();
            }
        }

        public override string ActionTypeName()
        {
            return FileStore.Strings.GetString("Delay");
        }

        public override string ToString()
        {
            // The hours part appears only when the delay is 60 minutes or more. For example, 90
            // minutes gives "1" followed by the minutes text.
            string thisString = this.DelayTime.TotalMinutes > 59 ? String.Format("{0} {1}", (int)this.DelayTime.TotalHours, this.DelayTime.Hours > 1 ? FileStore.Strings.GetString(FileStore.KeywordList.ReportHours) : "") : "";

            thisString = thisString + String.Format(FileStore.Strings.GetString("DB_Delay_Behaviour") + " {0} " + FileStore.Strings.GetString(FileStore.KeywordList.ReportMinutes), this.DelayTime.Minutes, this.DelayTime.Minutes == 1 ? "" : FileStore.Strings.GetString(FileStore.KeywordList.ReportHours));

            return String.Format("{0} {1} {2}", thisString, this.DelayTime, this.DelayTime.Seconds == 1 ? "" : FileStore.Strings.GetString(FileStore.KeywordList.ReportHours));
        }

        /// <summary>
        /// do not use this, used for XML serialisation ONLY
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("DelayTime")]
        public string DelayTimeXml
        {
            get
            {
                // TimeSpan.ToString produces the constant "c" format, for example "00:15:00",
                // which TimeSpan.Parse reads back.
                return this.DelayTime.ToString();
            }
            set
            {
                // Parse throws on malformed text, so a bad stored value fails deserialisation.
                DelayTime = TimeSpan.Parse(value);
            }
        }
    }
}
