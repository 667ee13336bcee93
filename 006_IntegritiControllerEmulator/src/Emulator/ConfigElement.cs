/*
 * Holds the reference, alias and label of one configuration element, fixed at construction because
 * their setters are private, and an in-use flag that starts false and only derived classes can
 * change.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Emulator
{
	public class ConfigElement
	{
	    /// <summary>
	    /// Names of the XML child element and attribute that derived classes look up to read a
	    /// referenced ID.
	    /// </summary>
	    protected const string RefTag = "Ref";
	    protected const string IdTag = "ID";

	    public ConfigElement(string reference, string alias, string label)
		{
			Reference = reference;
			Alias = alias;
			Label = label;
		}

		private string m_reference;
		private string m_alias;
		private string m_label;
		private bool m_isInUse;

	    public string Reference
	    {
	        get { return m_reference; }
	        private set { m_reference = value; }
	    }

	    public string Alias
	    {
	        get { return m_alias; }
	        private set { m_alias = value; }
	    }

	    public string Label
	    {
	        get { return m_label; }
	        private set { m_label = value; }
	    }

	    public bool IsInUse
	    {
	        get { return m_isInUse; }
	        protected set { m_isInUse = value; }
	    }
	}
}
