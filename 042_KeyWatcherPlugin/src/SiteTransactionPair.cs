/*
 * Holds a settable ID paired with its last transaction key.
 */
namespace KeyWatcherPlugin
{
	public class SiteTransactionPair
	{
		public SiteTransactionPair(int id, int transKey)
		{
			ID = id;
			LastTransactionKey = transKey;
		}

		public int ID { get; set; }
		public int LastTransactionKey { get; set; }
	}
}
