// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class BmsCTProgramming
    {
        public const string IS_BACNET = nameof(Protocol);

        public const string ONLINE_INPUT = nameof(OnlineInput);

        public const string RS_232 = nameof(Rs232);

        public const string TCP = nameof(TcpOptions);
    }
}
