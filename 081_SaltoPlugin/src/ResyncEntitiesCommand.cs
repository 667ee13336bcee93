/*
 * Declares an empty abstract command base and a resync command type that derives from it and holds
 * no data.
 */
namespace SaltoPlugin
{
    public abstract class BaseCommand
    {
        protected BaseCommand()
        {
        }
    }

    public class ResyncEntitiesCommandData : BaseCommand
    {
        public ResyncEntitiesCommandData()
        {
        }
    }
}
