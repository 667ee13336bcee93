/*
 * Bundles what describes one review database: the ReviewDB object, its name, connection string, a
 * MinDate to MaxDate range and an ISession, all set once by the constructor.
 */
using System;
using System.Linq.Expressions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public class ReviewContext
    {
        public ReviewContext(ReviewDB ReviewDB, string DBName, string connectionString, DateTime minDate,
            DateTime maxDate, ISession Session)
        {
            this.ReviewDB = ReviewDB;
            this.DBName = DBName;
            this.ConnectionString = connectionString;
            this.MinDate = minDate;
            this.MaxDate = maxDate;
            this.Session = Session;


        }

        public ReviewDB ReviewDB { get; internal set; }
        public string DBName { get; set; }
        public string ConnectionString { get; set; }
        /// <summary>
        /// The internal setters keep ReviewDB, the dates and Session fixed outside this assembly,
        /// while DBName and ConnectionString stay publicly settable.
        /// </summary>
        public DateTime MinDate { get; internal set; }
        public DateTime MaxDate { get; internal set; }
        public ISession Session { get; internal set; }
    }
}
