/*
 * Pairs a field name with a behaviour saying whether the field is skipped, updated or inserted.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;

namespace App.Mqtt
{
    public class FieldRule
    {
        public FieldRule()
        {

        }

        private string m_fieldName;
        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }


        private RuleBehaviour m_behaviour;
        public RuleBehaviour Behaviour
        {
            get { return m_behaviour; }
            set { m_behaviour = value; }
        }


        /// <summary>
        /// Skip is the first member, so a new FieldRule defaults to Skip.
        /// </summary>
        public enum RuleBehaviour
        {
            Skip,
            Update,
            Insert,
        }
    }
}
