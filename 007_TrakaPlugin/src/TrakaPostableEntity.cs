/*
 * Entity base that adds a foreign key to the shared entity fields.
 */
namespace TrakaPlugin;

public abstract class TrakaPostableEntity : TrakaEntity
{
    protected TrakaPostableEntity()
    {
    }

    public string ForeignKey { get; set; }
}
