using System;
using System.Collections.Generic;

namespace Authentication
{
	/// <summary>
	/// The profile read from a validated ID token: the registered claims given to the constructor,
	/// and the optional claims, each null when the token lacks it.
	/// </summary>
	public class UserInfo
	{
		public UserInfo(string subject, string issuer, List<string> audiences, DateTime issuedAt, DateTime validTo)
		{
			this.Subject = subject;
			this.Issuer = issuer;
			this.Audiences = audiences;
			this.IssuedAt = issuedAt;
			this.ValidTo = validTo;
		}

		public string Subject { get; }
		public string Issuer { get; }
		public List<string> Audiences { get; }
		public DateTime IssuedAt { get; }
		public DateTime ValidTo { get; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string FirstName { get; set; }
		public string MiddleName { get; set; }
		public string LastName { get; set; }
		public string Username { get; set; }
		public string Ver { get; set; }
		public string Jti { get; set; }
		public DateTime? AuthTime { get; set; }
		public IList<string> AuthenticationMethodReferences { get; set; }
		public string Idp { get; set; }
		public string Nonce { get; set; }
		public string Nickname { get; set; }
		public bool EmailVerified { get; set; }
		public string Profile { get; set; }
		public string ZoneInfo { get; set; }
		public string Locale { get; set; }
		public string Address { get; set; }
		public string PhoneNumber { get; set; }
		public string Picture { get; set; }
		public string Website { get; set; }
		public string Gender { get; set; }
		public string Birthdate { get; set; }
		public DateTime? UpdatedAt { get; set; }
		public string AtHash { get; set; }
		public string CHash { get; set; }
		public List<string> Groups { get; set; }
	}
}
