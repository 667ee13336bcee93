/*
 * Shapes of a user as read from and sent to the remote service. The outgoing form adds access
 * lists, mobility options and templates to the identities, personal data and validity that both
 * forms carry. Json.NET maps each property to its attribute's key, and the ShouldSerialize methods
 * decide, on each write, whether some keys appear at all.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
	public class UserData
	{
		[JsonProperty("firstName")]
		public string FirstName { get; set; }
		[JsonProperty("familyName")]
		public string FamilyName { get; set; }
		[JsonProperty("department")]
		public string Department { get; set; }
		/// <summary>The user's card numbers, each followed by a comma (SchindlerLiftClient.BuildUserRecord).</summary>
		[JsonProperty("cardNumbers")]
		public string CardNumbers { get; set; }
	}
	public class SchindlerUserResponseDto
	{
		[JsonProperty("identity")]
		public List<UserIdentity> Identity { get; set; }
		[JsonProperty("userData")]
		public UserData UserData { get; set; }
		[JsonProperty("validity")]
		public Validity Validity { get; set; }
	}
	public class SchindlerUserPostOrPatch
	{
		[JsonProperty("identity")]
		public List<UserIdentity> Identity { get; set; }
		[JsonProperty("userData")]
		public UserData UserData { get; set; }
		[JsonProperty("access")]
		public Access Access { get; set; }
		[JsonProperty("options")]
		public AccessInDoorMobility Options { get; set; }
		[JsonProperty("template")]
		public List<string> Template { get; set; }
		[JsonProperty("validity")]
		public Validity Validity { get; set; }
	}
	public class UserIdentity
	{
		[JsonProperty("id")]
		public string Id { get; set; }
		/// <summary>
		/// Type is the only identity field marked required for DataAnnotations validation, so Id
		/// and TextId may be absent.
		/// </summary>
		[JsonProperty("type")]
		[Required]
		public string Type { get; set; }
		[JsonProperty("textId")]
		public string TextId { get; set; }
	}
	public class AccessInDoorMobility
	{
		[JsonProperty("autoDestination")]
		public List<AutoDestination> AutoDestination { get; set; }

		/// <summary>
		/// Json.NET finds this method by its name. It always returns true, so this method never
		/// suppresses the key, and a null list is left to the serializer's null handling.
		/// </summary>
		public bool ShouldSerializeAutoDestination()
		{
			return true;
		}
	}
	public class Access
	{
		[JsonProperty("zones")]
		public List<string> Zones { get; set; }
		[JsonProperty("profiles")]
		public List<string> Profiles { get; set; }
		[JsonProperty("objects")]
		public List<string> Objects { get; set; }

		/// <summary>
		/// A null or empty list returns false, and Json.NET then omits the key, while a list with
		/// one zone is written. Profiles and Objects follow the same rule.
		/// </summary>
		public bool ShouldSerializeZones()
		{
			return Zones != null && Zones.Count > 0;
		}
		public bool ShouldSerializeProfiles()
		{
			return Profiles != null && Profiles.Count > 0;
		}
		public bool ShouldSerializeObjects()
		{
			return Objects != null && Objects.Count > 0;
		}
	}
	public class AutoDestination
	{
		[JsonProperty("startFloor")]
		public int? StartFloor { get; set; }
		[JsonProperty("startZone")]
		public string StartZone { get; set; }
		/// <summary>
		/// Non-nullable, unlike StartFloor, so it is always written as a number and reads as 0 when
		/// absent.
		/// </summary>
		[JsonProperty("destinationFloor")]
		public int DestinationFloor { get; set; }
		[JsonProperty("destinationZone")]
		public string DestinationZone { get; set; }
	}

}
