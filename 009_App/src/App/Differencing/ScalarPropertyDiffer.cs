/*
 * Compares one property, read by reflection from two database objects, and returns at most one
 * difference: missing on the left, missing on the right, or a changed value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;

namespace App.Differencing
{
    public sealed class ScalarPropertyDiffer : PropertyMapping
    {
        private DBObject leftObject;

        private DBObject rightObject;

        /// <summary>
        /// The match mode is always ByAddress here, whatever the property.
        /// </summary>
        public ScalarPropertyDiffer(DBObject left, DBObject right, PropertyInfo property, string name)
            : base(property, name, ExportLoader.MatchMode.ByAddress)
        {
            leftObject = left;
            rightObject = right;
        }

        public override List<DiffResult> GetChildMappings()
        {
            var list = new List<DiffResult>();
            // The as cast turns any non-string value into null, so such a property counts as
            // missing on that side.
            var leftText = propertyInfo.GetValue(leftObject) as string;
            var rightText = propertyInfo.GetValue(rightObject) as string;
            if (leftText == null)
            {
                if (rightText == null)
                {
                    return list;
                }

                list.Add(new MissingOnLeftDifference(displayName, rightText));
            }
            else if (rightText == null)
            {
                list.Add(new MissingOnRightDifference(displayName, leftText));
            }
            else if (!leftText.Equals(rightText))
            {
                list.Add(new DataDifference(displayName, leftText, rightText));
            }

            return list;
        }
    }
}
