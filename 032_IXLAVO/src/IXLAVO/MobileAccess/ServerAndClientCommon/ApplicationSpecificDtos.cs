/*
 * Message DTOs that carry either an application's valid credentials or a serialized Web API
 * invocation. Each one has an Exception constructor that passes the failure to the DtoMessage
 * base.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    using System;
    using System.Collections.Generic;

    public class DtoValidCredentials : DtoMessage
    {
        public DtoValidCredentials()
        {
        }

        public DtoValidCredentials(Exception ex)
            : base(ex)
        {
        }

        public List<DtoCredential> Credentials { get; set; }
    }

    public class DtoWebApiInvocation : DtoMessage
    {
        public DtoWebApiInvocation()
        {
        }

        public DtoWebApiInvocation(Exception ex)
            : base(ex)
        {
        }

        public string InvocationDtoJson { get; set; }
    }
}
