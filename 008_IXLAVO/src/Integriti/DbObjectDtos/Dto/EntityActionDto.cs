namespace IXLAVO.Integriti.DbObjectDtos.Dto
{

    /// <summary>
    /// Class that provides Parent entity. An action can provide one parent entity OR multiple parent entities, but not
    /// both.
    /// </summary>
    public class EntityActionDto : ActionDto
    {
    }

    /// <summary>
    /// Parent base class for activate, de-activate, put area in mode
    /// </summary>
    public class AreaActionBaseDto : EntityActionDto
    {
    }

    /// <summary>
    /// AreaActionDto and AreaListActionDto are siblings, so a check for AreaActionBaseDto matches
    /// both. Use the concrete type to tell them apart.
    /// </summary>
    public class AreaActionDto : AreaActionBaseDto
    {
    }

    public class AreaListActionDto : AreaActionBaseDto
    {
    }
}
