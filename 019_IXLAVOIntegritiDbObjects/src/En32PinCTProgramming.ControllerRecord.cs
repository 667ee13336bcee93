// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class En32PinCTProgramming
    {
        public const string REVIEW_FILTER = nameof(ReviewFilter);

        public const string GROUP_1 = nameof(Group1);

        public const string GROUP_2 = nameof(Group2);

        public const string GROUP_3 = nameof(Group3);

        public const string GROUP_4 = nameof(Group4);

        public const string GROUP_5 = nameof(Group5);

        public const string GROUP_6 = nameof(Group6);

        public const string GROUP_7 = nameof(Group7);

        public const string GROUP_8 = nameof(Group8);
    }
}
