/*
 * Keeps a partition's short name filled and at most three characters before it is saved. When
 * ShortName is blank at save time, it is built from Name: uppercase letters and digits first,
 * otherwise the start of the stripped name in capitals.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Mapping = IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Mapping.Table]
    [Mapping.TypeId(NavigationGroup.Types.Partition)]
    [Util.Translation.EntityDisplayName("Partition", "Partitions")]
    public partial class Partition : SiteKeyword
    {
        public Partition()
        {
        }

        public override NavigationGroup.Types NavigationGroupType => NavigationGroup.Types.Partition;

        /// <summary>
        /// The Maximum Characters this field can contain
        /// </summary>
        public const int SHORT_NAME_FIELD_LENGTH = 3;

        /// <summary>
        /// Used to identify the Partition To the User.
        /// </summary>
        [Mapping.Column(FieldLength = 10)]
        [Util.Translation.IRDisplayName("Short Name")]
        [Util.Translation.IRDescription("3 Letters that uniquely identify this Partition.\n" +
            "These letters are used to prefix the ID (Address) of all partitioned items.")]
        [StringLength(SHORT_NAME_FIELD_LENGTH)]
        public string ShortName { get; set; }

        /// <summary>
        /// Base validation runs first. After that, a blank ShortName is derived from Name rather
        /// than rejected.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            // Universal Validation
            base.ValidateBeforeSave();

            // Short Name
            if (string.IsNullOrWhiteSpace(ShortName))
                SetShortNameFromName();

            // ShortName is still blank here when Name is null or empty, or when stripping it
            // leaves nothing, so the save is refused.
            if (string.IsNullOrWhiteSpace(ShortName))
                throw new Exception("Short Name must be entered");
        }

        public void SetShortNameFromName()
        {
            if (string.IsNullOrEmpty(Name))
                return;

            string nameStripped = Util.Misc.StripNonAlphaNumericCharacters(Name);

            // If the stripped name is "NorthBuilding2", this keeps N, B and 2, giving "NB2".
            ShortName = string.Join("", nameStripped.Where((c) => char.IsUpper(c) || char.IsNumber(c)).Take(SHORT_NAME_FIELD_LENGTH));

            // A name with no capitals or digits, such as "lobby", falls back to "LOB". A shorter
            // name like "ab" gives "AB".
            if (string.IsNullOrEmpty(ShortName))
                ShortName = nameStripped.Substring(0, Math.Min(SHORT_NAME_FIELD_LENGTH, nameStripped.Length)).ToUpper();
        }
    }
}
