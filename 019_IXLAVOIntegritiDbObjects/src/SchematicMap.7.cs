namespace IXLAVO.Integriti.DbObjects
{
    public partial class SchematicMap : Schematics.Schematic, ILocationContainer
    {
    }
}
