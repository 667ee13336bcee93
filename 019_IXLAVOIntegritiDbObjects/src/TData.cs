/*
 * Declares ORM-mapped database entities: a uniquely named binary data record, a telephone number
 * entity and a list that groups telephone numbers. Attributes set the table, index, key and column
 * mapping. Each telephone class reports an EntityType that matches its TypeId attribute. The list
 * holds its numbers through a many-to-many join and exposes them both as a typed list and as a
 * non-generic IList with its element type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using System.Data;
using System;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable()]
    [Table()]
    [Index("IX_TData_Name", true, "Name ASC")]
    [DelayLoad(false)]
    public class TData : DBObject
    {
        public TData()
        {
            Name = "";
        }


        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        [Column, RowVersion()]
        public Int64 structType { get; set; }
        [Column]
        public String Name { get; set; }
        /// <summary>
        /// 0x7fffffff is int.MaxValue, so the binary column is given the largest length an int can
        /// express.
        /// </summary>
        [Column(FieldType = DbType.Binary, FieldLength = 0x7fffffff)]
        public byte[] Data { get; set; }
    }

    [TypeId(EntityType.TelNum), IXLAVO.Util.Translation.EntityDisplayName("Telephone Number", "Telephone Numbers")]

    [Table()]
    public class TelephoneNumber : GlobalEntity
    {
        public TelephoneNumber() : base() { }

        /// <summary>
        /// Number is set only after the base constructor has run, so it overrides any default the
        /// base assigns.
        /// </summary>
        public TelephoneNumber(int number) : base() { Number = number; }

        /// <summary>
        /// This value must agree with the TypeId attribute on the class.
        /// </summary>
        protected override EntityType EntityType { get { return EntityType.TelNum; } }


        [IXLAVO.Util.Translation.IRDisplayName("Number"), Column]
        [IXLAVO.Util.Translation.IRDescription("Enter the Telephone Number. \r\nSome Telephone Numbers such as the SMS Service number must be entered in international format starting with the country code.")]
        [Visibility(VisLevel.Default_WithAutoExpand), IXLAVO.Util.Translation.IRCategory("Telephone Number")]
        public string DialNumber { get; set; }
    }

    [Serializable()]
    [IXLAVO.Util.Translation.EntityDisplayName("Telephone Number List", "Telephone Number Lists")]
    [Table()]
    [TypeId(EntityType.TNumList)]
    public class TelephoneNumberList : GlobalEntity, IListEntity
    {
        /// <summary>
        /// Creates an empty TelephoneNumbers list during pre-construction; the parameterless
        /// constructor also assigns a new list.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            TelephoneNumbers = new List<TelephoneNumber>();
        }

        public TelephoneNumberList(int number)
            : base()
        {
            Number = number;
        }

        protected override EntityType EntityType { get { return EntityType.TNumList; } }

        public TelephoneNumberList() : base()
        {
            TelephoneNumbers = new List<TelephoneNumber>();
        }

        /// <summary>
        /// Returns the same list object as TelephoneNumbers, so items added through Items also
        /// appear in TelephoneNumbers.
        /// </summary>
        public System.Collections.IList Items { get { return TelephoneNumbers; } }

        [IXLAVO.Util.Translation.IRDisplayName("Telephone Numbers")]
        [ManyToMany("RefTelephoneNumberList", LocalColumnName = "TelephoneNumberList_ID")]
        [Visibility(VisLevel.ImportExportAndFilter)]
        [IXLAVO.Util.Translation.IRDescription("Assign the required Telephone Numbers to the list.   Select from the available Telephone Numbers in the “Not In List” field.   The Telephone Numbers are programmed separately.")]
        public List<TelephoneNumber> TelephoneNumbers { get; set; }

        /// <summary>
        /// Tells generic list handling that Items holds TelephoneNumber objects.
        /// </summary>
        public System.Type ItemType { get { return typeof(TelephoneNumber); } }

    }
}
