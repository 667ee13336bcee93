using IXLAVO.Integriti.DbObjectDtos.Dto;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Base Class for analog Aux action dto
    /// </summary>
    public class AnalogAuxActionBaseDto : EntityActionDto
    {

    }


    /// <summary>
    /// Adds no members of its own; it differs from its siblings only by type.
    /// </summary>
    public class AnalogAuxActionDto : AnalogAuxActionBaseDto
    {
    }


    
    /// <summary>
    /// Adds no members; distinguished from AnalogAuxActionDto by type alone.
    /// </summary>
    public class AnalogAuxListActionDto : AnalogAuxActionBaseDto
    {
    }
}
