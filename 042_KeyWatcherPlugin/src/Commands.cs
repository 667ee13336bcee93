/*
 * Holds the command payloads for XML serialization; the XmlInclude attributes let a serializer
 * declared for BaseCommand read and write either subclass. A reserve command carries a user, a
 * key, separate start and end dates and times, and a description, while a cancel command carries
 * only a key.
 */
using System;
using System.Xml.Serialization;

namespace KeyWatcherPlugin
{
    #region Base Command Class
    [XmlInclude(typeof(ReserveKeyCommandData))]
    [XmlInclude(typeof(CancelReservationsCommandData))]    
    public class BaseCommand
    {
    }
    #endregion
    #region Reserve Key
    public class ReserveKeyCommandData : BaseCommand
    {
        public ReserveKeyCommandData()
        {
            StartDate = DateTime.Today;
            EndDate = DateTime.Today;
            // Midnight tomorrow minus one minute gives 23:59 today, so the default reservation
            // covers the whole current day.
            EndTime = DateTime.Today.AddDays(1).Subtract(new TimeSpan(0, 1, 0));
            StartTime = DateTime.Today;
        }
        public SiteUserDetails User { get; set; }
        public KeyDetails Key { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime EndDate { get; set; }
        public string Description { get; set; }
    }
    #endregion
    #region Cancel Key Reservations
    public class CancelReservationsCommandData : BaseCommand
    {
        public CancelReservationsCommandData()
        {
        }
        public KeyDetails Key { get; set; }
    }
    #endregion
}
