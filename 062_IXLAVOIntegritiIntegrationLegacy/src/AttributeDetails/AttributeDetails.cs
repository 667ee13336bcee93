using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.LegacyData.AttributeDetails
{
    /// <summary>
    /// The attribute schema of one plugin: its field descriptions in display order.
    /// </summary>
    public class AttributeDetails : List<CCTVAttributeDetail>
    {
    }
}
