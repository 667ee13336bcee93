using IXLAVO.Integriti.DbObjects.Contexts;

namespace App.Schematics
{
    /// <summary>
    /// Arguments describing a change to a widget context.
    /// </summary>
    public class ContextChangeArgs
    {
        /// <summary>
        /// Set once by the constructor; the private setters keep both values fixed afterwards.
        /// </summary>
        private WidgetContextBase contextAffected;
        private ContextChangeType updateType;

        /// <summary>
        /// Create a new instance of <see cref="ContextChangeArgs"/>.
        /// </summary>
        public ContextChangeArgs(WidgetContextBase ContextAffected, ContextChangeType UpdateType)
        {
            this.ContextAffected = ContextAffected;
            this.UpdateType = UpdateType;
        }

        /// <summary>
        /// The <see cref="WidgetContextBase"/> that needs to be updated.
        /// </summary>
        public WidgetContextBase ContextAffected
        {
            get { return contextAffected; }
            private set { contextAffected = value; }
        }

        /// <summary>
        /// The type of change to the <see cref="WidgetContextBase"/>
        /// </summary>
        public ContextChangeType UpdateType
        {
            get { return updateType; }
            private set { updateType = value; }
        }
    }
}
