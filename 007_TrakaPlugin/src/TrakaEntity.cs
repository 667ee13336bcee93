/*
 * Abstract base that gives a Traka record its string PrimaryKey.
 */
namespace TrakaPlugin;

public abstract class TrakaEntity
{
    protected TrakaEntity()
    {
    }

    public string PrimaryKey { get; set; }
}
