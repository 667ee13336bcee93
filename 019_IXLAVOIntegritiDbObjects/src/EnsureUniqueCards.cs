/*
 * Maps rows of the V_EnsureUniqueCards view, with DDL checking turned off, to objects that hold an
 * ID, the linked card and user, and the controller's card data string.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table(NoDDLChecking = true, Name = "V_EnsureUniqueCards")]
    public class EnsureUniqueCards : DBObject
    {
        public EnsureUniqueCards () : base() { }
        #region Methods
        #endregion


        #region Properties

        [PrimaryKey]
        public Guid ID { get; set; }


        /// <summary>
        /// The card is joined through the same ID column as the primary key, so each row's ID is
        /// also the key of its card.
        /// </summary>
        [ManyToOne( ColumnName = "ID" )]
        public Card Card { get; set; }


        [ManyToOne( ColumnName = "TUser_ID" )]
        public User User { get; set; }

        [Column( ColumnName = "controllerData" )]
        public string ControllerCardData { get; set; }

        #endregion

    }


}
