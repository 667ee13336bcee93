/*
 * Fields shared by offline and realtime Traka events; the numeric fields are nullable, so an
 * absent value stays null rather than zero.
 */
namespace TrakaPlugin;

public abstract class TrakaEventBase
{
    protected TrakaEventBase()
    {
    }

    public int? EventCode { get; set; }

    public string EventType { get; set; }

    public string UserPrimaryKey { get; set; }

    public string UserForeignKey { get; set; }

    public string IFobSerialNumber { get; set; }

    public int? Position { get; set; }

    public int? UserEventNo { get; set; }
}
