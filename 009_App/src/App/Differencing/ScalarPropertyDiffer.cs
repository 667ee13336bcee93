using System;
using System.Collections.Generic;
using System.Reflection;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;

namespace App.Differencing
{
    /// <summary>
    /// Diffs one string property read by reflection from a left and right object; always matches by
    /// address.
    /// </summary>
    public sealed class ScalarPropertyDiffer : PropertyMapping
    {
        private DBObject leftObject;

        private DBObject rightObject;

        public ScalarPropertyDiffer(DBObject left, DBObject right, PropertyInfo property, string name)
            : base(property, name, ExportLoader.MatchMode.ByAddress)
        {
            leftObject = left;
            rightObject = right;
        }

        public override List<DiffResult> GetChildMappings()
        {
            var list = new List<DiffResult>();
            // A value that is not a string reads as null here, so non-string properties report as
            // missing or are skipped.
            var text = propertyInfo.GetValue(leftObject) as string;
            var text2 = propertyInfo.GetValue(rightObject) as string;
            if (text == null)
            {
                // Both sides null is no difference and yields an empty list.
                if (text2 == null)
                {
                    return list;
                }

                list.Add(new MissingOnLeftDifference(displayName, text2));
            }
            else if (text2 == null)
            {
                list.Add(new MissingOnRightDifference(displayName, text));
            }
            else if (!text.Equals(text2))
            {
                list.Add(new DataDifference(displayName, text, text2));
            }

            return list;
        }
    }
}
