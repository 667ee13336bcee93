/*
 * Wraps a string value that is set once and read-only afterwards.
 */
namespace IXLAVO.ORM
{
	public class LiteralSQL
	{
		public LiteralSQL(string value)
		{
			Value = value;
		}

		public string Value { get; private set; }
	}
}
