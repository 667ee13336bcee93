/*
 * Maps an RF remote credential to a database table and offers its fob data as a hex string and its
 * template number as a facility code. It also supplies equality comparers so that hashed
 * collections can match cards by the bytes of their card data, and remotes by fob data together
 * with template ID. In each comparer, GetHashCode is built from the same values that Equals
 * compares.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Audit(Enabled = true)]
    [Table]
    [Index("IX_RUserID", false, "^TUser_ID")]
    [EntityDisplayName("RF Remote", "RF Remotes")]
    public class RfRemote : CredentialBase
    {
        public RfRemote()
        { }

        [Column]
        public uint FobData { get; set; }

        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Remote Data")]
        [IRCategory("Credential")]
        [IRDescription("Data associated with RF Remote")]
        public string FobDataHex
        {
            // Formats as uppercase hex with no leading zeros, so a FobData of 255 reads "FF"; the
            // setter parses through HexConverter.ToLong and casts the long down to uint.
            get { return FobData.ToString("X"); }
            set { FobData = (uint)HexConverter.ToLong(value); }
        }

        [IRDescription(
             "Assign an appropriate RF Remote Template to this Remote to define the operations.")]
        [IRCategory("Credential")]
        [IRDisplayName("Remote Template")]
        [ManyToOne(ColumnName = "FobTemplate_ID")]
        public FobTemplate Template { get; set; }

        [IRDisplayName("Replacement For")]
        [IRCategory("Association")]
        [IRDescription("The Credential that this Credential is replacing")]
        [ManyToOne(ColumnName = "ReplacementFor_ID")]
        public RfRemote ReplacementFor { get; set; }

        /// <summary>
        /// The facility code of this remote: the number of its Remote Template on the controller
        /// (the panel's remote plate), or null without a template.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Facility Code")]
        [IRCategory("Credential")]
        [IRDescription("The number of this remote's Remote Template.")]
        public string FacilityCode
        {
            // The null-conditional makes a remote without a template yield null instead of
            // throwing.
            get { return Template?.Number.ToString(); }
        }
    }
    public class CardComparer : IEqualityComparer<Card>
    {
        public CardComparer()
        { }

        /// <summary>
        /// Two null cards count as unequal here; otherwise the CardData arrays must match element
        /// by element and in length.
        /// </summary>
        public bool Equals(Card card1, Card card2)
        { return card1 != null && card2 != null && card1.CardData.SequenceEqual(card2.CardData); }

        /// <summary>
        ///     Compute 32-bit (FNV-1a method)
        /// </summary>
        public static int ComputeHash(byte[] data)
        {
            // Folds each byte in FNV-1a style, starting from the 32-bit offset basis 2166136261
            // written as a signed int and multiplying by the FNV prime 16777619; overflow wraps.
            int num = data.Aggregate(-2128831035, (hash, value) => (hash ^ value) * 16777619);
            // These shift-add and shift-xor steps mix the FNV result further so that small input
            // differences spread across all bits.
            num += (num << 13);
            num ^= (num >> 7);
            num += (num << 3);
            num ^= (num >> 17);
            return num + (num << 5);
        }

        /// <summary>
        /// Hashing the CardData content keeps the hash consistent with Equals, so cards with equal
        /// data fall into the same bucket.
        /// </summary>
        public int GetHashCode(Card card)
        { return ComputeHash(card.CardData); }
    }

    public class RfRemoteComparer : IEqualityComparer<RfRemote>
    {
        public RfRemoteComparer()
        { }

        public bool Equals(RfRemote fob1, RfRemote fob2)
        {
            // If either remote is null the result is false, even when both are null.
            if (fob1 != null && fob2 != null)
                return fob1.FobData == fob2.FobData && fob1.Template.ID == fob2.Template.ID;
            return false;
        }

        /// <summary>
        ///     Compute 32-bit (FNV-1a method)
        /// </summary>
        public static int ComputeHash(byte[] data)
        {
            int num = data.Aggregate(-2128831035, (hash, value) => (hash ^ value) * 16777619);
            num += (num << 13);
            num ^= (num >> 7);
            num += (num << 3);
            num ^= (num >> 17);
            return num + (num << 5);
        }

        /// <summary>
        /// XORs the FobData bits, reinterpreted as an int, with the template ID's hash.
        /// </summary>
        public int GetHashCode(RfRemote fob)
        { return (int) fob.FobData ^ fob.Template.ID.GetHashCode(); }
    }
}
