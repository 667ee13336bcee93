/*
 * Converts site keywords to and from a flat JSON object holding name, id, partitionId and
 * navigationGroupType. Writing copies the keyword into SiteInfo. Reading parses that shape back,
 * picks a Site or Partition instance from the group type name, and sets the ORM identity from id.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Newtonsoft.Json;
using System;

namespace ActionCommands
{
    public class SiteKeywordConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(SiteKeyword).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var siteInfo = serializer.Deserialize<SiteInfo>(reader);
            if (siteInfo == null)
            {
                return null;
            }

            // A group type that is not an exact enum member name leaves the existing value in
            // place rather than failing.
            if (!Enum.IsDefined(typeof(NavigationGroup.Types), siteInfo.NavigationGroupType))
            {
                return existingValue;
            }

            var type = (NavigationGroup.Types)Enum.Parse(typeof(NavigationGroup.Types), siteInfo.NavigationGroupType);

            SiteKeyword keyword = null;

            // Only Site and Partition produce a keyword; any other enum member falls through and
            // keeps the existing value.
            switch (type)
            {
                case NavigationGroup.Types.Site:
                    keyword = (SiteKeyword)Activator.CreateInstance(typeof(SiteKeyword));
                    break;
                case NavigationGroup.Types.Partition:
                    keyword = (SiteKeyword)Activator.CreateInstance(typeof(Partition));
                    break;
            }

            if (keyword == null)
            {
                return existingValue;
            }

            keyword.PartitionID = siteInfo.PartitionId;
            keyword.Name = siteInfo.Name;

            // The id from the JSON becomes the entity identity. It is set after the plain fields
            // and before AcceptEntityChanges.
            ORMUtilities.SetEntityIdentity(keyword, siteInfo.Id);

            var accepted = ORMUtilities.AcceptEntityChanges(keyword);

            return keyword;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var info = new SiteInfo((SiteKeyword)value);

            serializer.Serialize(writer, info);
        }

        public class SiteInfo
        {
            [JsonProperty("name")]
            public string Name;

            [JsonProperty("id")]
            public int Id;

            [JsonProperty("partitionId")]
            public int PartitionId;

            [JsonProperty("navigationGroupType")]
            public string NavigationGroupType;

            public SiteInfo()
            {

            }

            public SiteInfo(SiteKeyword site)
            {
                Id = site.ID;
                PartitionId = site.PartitionID;
                Name = site.Name;
                // Stored as the enum name, which is the form that ReadJson checks with
                // Enum.IsDefined and parses back.
                NavigationGroupType = site.NavigationGroupType.ToString();
            }
        }
    }
}
