namespace IXLAVO.Skytunnel.Client.ClientFeatures
{
	public partial class HttpWebPacketWrapped
	{
		/// <summary>
		/// The address a request is forwarded to, or a response came from (for the log).
		/// </summary>
		public string Url { get; set; }
	}
}
