using App.Persistence;
using IXLAVO.Util;
using System;
using System.Collections;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// A collection that accepts any non-null value and stores what gets stored as criteria parameters;
    /// entities are stored by their identity and time spans by their ticks
    /// </summary>
    public class ParameterCollection : ArrayList
    {
        public ParameterCollection() : base() { }

        /// <summary>
        /// Null items throw, entities are stored by identity and TimeSpans by their ticks as long.
        /// </summary>
        public ParameterCollection(IEnumerable items) : base()
        {
            foreach (var i in items)
            {
                if (i == null)
                {
                    throw new NullReferenceException(TS.Translate("Properties of filters are not allowed to be empty"));
                }
                else if (i is IEntity)
                {
                    this.Add(((IEntity)i).GetIdentity());
                }
                else if (i.GetType().IsAssignableFrom(typeof(TimeSpan)))
                {
                    this.Add(((TimeSpan)i).Ticks);
                }
                else
                {
                    Add(i);
                }
            }
        }
    }
}
