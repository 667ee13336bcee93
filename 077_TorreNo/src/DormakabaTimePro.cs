/*
 * Extends a time profile with a Function name that is carried into an Integriti time period as a
 * single-option custom field. The build path and the update path both run the base profile logic
 * for the name and times first. They then look Function up in the entity manager's shared table of
 * time pro functions, and they set the mode field only on a match.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;

namespace TorreNo
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "TimePro")]
    public class DormakabaTimePro : DormakabaTimeProfile
    {
        public DormakabaTimePro()
        {
        }

        /// <summary>
        /// Copies Id and the time windows through the base constructor; Function is not read from
        /// the period.
        /// </summary>
        public DormakabaTimePro(IXLAVO.Integriti.DbObjects.TimePeriod timePeriod) : base(timePeriod)
        {
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Function { get; set; }

        public override TimePeriod GenerateTimePeriod()
        {
            var newObjectIntegritiTimePeriod = base.GenerateTimePeriod();
            var cav = newObjectIntegritiTimePeriod.CustomFieldAccessor;

            //This is where we put the functionality of the timepro into the timeperiod
            object timeProMode;
            // If Function is not in the table, the new period gets no mode field value here.
            if (DormakabaEntityManager.m_timeProFunctions.TryGetValue(Function, out timeProMode))
            {
                cav.SetValue(Constants.TIME_PRO_MODE, timeProMode, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.SingleOption);
            }

            return newObjectIntegritiTimePeriod;
        }

        public override void SetTimePeriodSettings(IXLAVO.Integriti.DbObjects.TimePeriod timePeriod)
        {
            base.SetTimePeriodSettings(timePeriod);
            var cav = timePeriod.CustomFieldAccessor;

            //This is where we put the functionality of the timepro into the timeperiod
            object timeProMode;
            // If there is no match, the period's existing mode value is left as it was.
            if (DormakabaEntityManager.m_timeProFunctions.TryGetValue(Function, out timeProMode))
            {
                cav.SetValue(Constants.TIME_PRO_MODE, timeProMode, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.SingleOption);
            }
        }
    }
}
