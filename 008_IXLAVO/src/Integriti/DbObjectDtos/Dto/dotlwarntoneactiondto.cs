namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Used to turn the DOTL Warn Tone off or on in the a particular Expansion module or a Specified Intelligent Reader.
    /// </summary>
    public class DOTLWarnToneActionDto : EntityActionDto
    {
    }
}
