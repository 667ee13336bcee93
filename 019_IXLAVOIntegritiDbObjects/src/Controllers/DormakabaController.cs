namespace IXLAVO.Integriti.DbObjects.Controllers
{
    using IXLAVO.Integriti.DbObjects.Doors;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    using System;

    /// <summary>
    /// An object representing the 'DormakabaController'
    /// </summary>
    [Serializable, TypeId(ControllerType.DormakabaController), Union]
    [RequiredIntegration("{07DA8AC0-948C-4F31-999E-F15528D8487A}")]
    [EntityDisplayName("Dormakaba Controller", "Dormakaba Controllers")]
    public class DormakabaController : ThirdPartyController
    {
        #region Constructor(s)
        /// <summary>
        /// Creates an instance of the 'DormakabaController' - ONLY TO BE USED INTERNALLY BY THE API
        /// </summary>
        public DormakabaController() { }

        /// <summary>
        /// Creates an instance of the 'DormakabaController' object
        /// </summary>
        /// <param name="id">The database object ID</param>
        public DormakabaController(int id) : base(id) { }
        #endregion

        /// <summary>
        /// Reports the concrete controller kind, matching the TypeId attribute on this class, so
        /// the stored record and its type identifier agree.
        /// </summary>
        protected override ControllerType Type
        {
            get
            {
                // Must stay the same value as the TypeId attribute above, or the Type reported
                // here would no longer match the one the class is tagged with.
                return ControllerType.DormakabaController;
            }
        }

        #region Public Properties
        /// <summary>
        /// The Card ID used by default for Door
        /// </summary>
        [IRDisplayName("Card ID in Keyplan"),
        IRCategory("Card Settings"),
        IRDescription("The Card ID used by default for Door's associated with this Controller"),
        Column]
        public DormakabaCardIDType KeyPlanCardID { get; set; }
        #endregion
    }
}
