namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Base DBO DTO Class
    /// </summary>
    public class DBObjectDto
    {

    }
}
