/*
 * Holds one parsed site-file element's name, identifier and type.
 */
namespace CellGuardPlugin
{
    public class CellGuardElementDetails
    {
        public string Name { get; set; }

        public string Id { get; set; }

        public ElementType ElementType { get; set; }
    }
}
