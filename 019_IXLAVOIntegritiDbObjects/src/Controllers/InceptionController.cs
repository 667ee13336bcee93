using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    /// <summary>
    /// An object representing the 'InceptionController'
    /// </summary>
    [Serializable, TypeId(ControllerType.InceptionController), Union]
    [EntityDisplayName("Inception Controller", "Inception Controllers")]
    public class InceptionController : ThirdPartyController, IDynamicPropertyVisibility
    {
        #region Constructor(s)
        /// <summary>
        /// Creates an instance of the 'InceptionController' - ONLY TO BE USED INTERNALLY BY THE API
        /// </summary>
        public InceptionController() { }

        /// <summary>
        /// Creates an instance of the 'InceptionController' object
        /// </summary>
        /// <param name="id">The database object ID</param>
        public InceptionController(int id) : base(id) { }
        #endregion

        protected override ControllerType Type
        {
            get
            {
                return ControllerType.InceptionController;
            }
        }

        #region Public Properties
        /// <summary>
        /// The Serial Number associated with this Controller
        /// </summary>
        [Column,
        IRDescription("The Serial Number associated with this Controller."),
        IRDisplayName("Serial Number")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Determines if Integriti syncs with this controller
        /// </summary>
        [IRDisplayName("Enabled"),
        Column,
        IRDescription("Set to enable syncing with this Controller.")]
        public bool Enabled { get; set; }
        #endregion

        /// <summary>
        /// Hides the linked integrated device for this controller type; every other property stays
        /// visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // Matched by nameof, so renaming the property in the base class keeps this case in
                // step with it.
                case nameof(ThirdPartySystemDevice):
                    return false;
                default:
                    return true;
            }
        }
    }
}
