/*
 * Controller entity that pairs one action with the display texts shown when it is asserted and
 * when it is deasserted.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public class NamedActionDto : ControllerEntityDto
    {
        public ActionDto Action { get; set; }
        public string AssertDisplayText { get; set; }
        public string DeassertDisplayText { get; set; }
    }
}
