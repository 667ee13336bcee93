namespace IXLAVO.Integriti.DbObjects
{
    public partial class User
    {
        /// <summary>
        /// Whether the lock plug-in (056) sends the user with the door relay set; no column or
        /// editor names it, so it is not stored.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsWhitelisted { get; set; }
    }
}
