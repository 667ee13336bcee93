namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common
{
	public static class Constants
	{
		/// <summary>
		/// Claim type for the device id in the JWT.
		/// </summary>
		public const string JwtCustomClaimType_DeviceId = "Device";

		/// <summary>
		/// Skycommand Service should check this against the cloud service, to check protocol compatibility
		/// </summary>
		public const string CurrentProtocolVersion = "1.1.0";
	}
}
