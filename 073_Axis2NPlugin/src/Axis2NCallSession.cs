/*
 * Plain data holder for a call session, read and written through Newtonsoft.Json; the session
 * number maps to the JSON field "session", while Direction and State keep their own property
 * names.
 */
using Newtonsoft.Json;

namespace Axis2NPlugin
{
	public class Axis2NCallSession
	{
		private int sessionId;
		private string direction;
		private string state;

		[JsonProperty("session")]
		public int SessionID
		{
			get
			{
				return this.sessionId;
			}
			set
			{
				this.sessionId = value;
			}
		}

		public string Direction
		{
			get
			{
				return this.direction;
			}
			set
			{
				this.direction = value;
			}
		}

		public string State
		{
			get
			{
				return this.state;
			}
			set
			{
				this.state = value;
			}
		}
	}
}
