namespace App.Schematics
{
	/// <summary>
	/// The edition the client runs as, read from the name of the program's assembly: a CS build
	/// connects to controllers directly, any other build signs in through the Integriti server.
	/// </summary>
	public static class AuthenticationSettings
	{
		public static bool AssemplyNameContainsCS()
		{
			var name = (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(AuthenticationSettings).Assembly).GetName().Name;
			return name.Contains("CS");
		}

		public static bool HasAccessToIntegritiServer()
		{
			return !AssemplyNameContainsCS();
		}
	}
}
