/*
 * Stores a reader's logical number in a mapped column and uses that number both as the reader's UI
 * identifier and to decide whether two readers are the same physical reader. The derived class
 * re-exposes the number with display attributes and passes every read and write through to the
 * base property.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{ 
    [Serializable]
    public abstract class NumberedReader : NumberedReaderBase
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberedReader"/> class.
        /// </summary>
        protected NumberedReader()
        {
        }
              
        /// <summary>
        /// Gets or sets the logical number of this reader.
        /// </summary>
        /// <value>The logical number of this reader.</value>
        [IRDisplayName("Number")]
        [IRDescription("The 'Logical Number' of this reader on it's host device")]
        [IRCategory("Reader Setup")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public new int ReaderNumber
        {
            // Forwarding to the base property keeps one stored value, so the attributed property
            // and the mapped column never disagree.
            get => base.ReaderNumber;
            set => base.ReaderNumber = value;
        }
    }

    [Serializable]
    public abstract class NumberedReaderBase : Reader
    {
        [ORM.Mapping.Column]
        public int ReaderNumber { get; set; }

        #region Base Class Overrides 

        /// <summary>
        /// Produces the number as decimal text, so a reader number of 5 gives "5".
        /// </summary>
        public override string UIIdentifier()
        {
            return ReaderNumber.ToString();
        }

        public override bool IsSamePhysicalReader(Reader lhs)
        {
            // A null reader, or one not derived from NumberedReaderBase, is never the same
            // physical reader.
            if ((lhs as NumberedReaderBase) is null) { return false; }
            // Only the numbers are compared, so two readers numbered 3 match even if their other
            // fields differ.
            return (lhs as NumberedReaderBase).ReaderNumber == ReaderNumber;
        }
        #endregion

    }
}
