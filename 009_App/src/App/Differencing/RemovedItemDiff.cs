/*
 * Reports an object that exists only on the right as missing on the left, describing it with
 * DescribeObject; there is no comparison step and GetChildMappings always yields exactly one
 * entry.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using static IntegritiDiff.DiffManager;
using IXLAVO.ORM;

namespace App.Differencing
{
    public sealed class RemovedItemDiff : PropertyMapping
    {
        private readonly DBObject rightItem;

        public RemovedItemDiff(DBObject item,
            PropertyInfo property, string name) : base(
            property, name,
            ExportLoader.MatchMode.ByAddress)
        {
            rightItem = item;
        }

        public override List<DiffResult> GetChildMappings()
        {
            return new List<DiffResult>
            {
                new MissingOnLeftDifference(displayName,
                    DescribeObject(rightItem))
            };
        }
    }
}
