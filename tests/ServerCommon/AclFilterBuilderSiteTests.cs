using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The server's operator permission cache (AclFilterBuilder) over an operator type whose ACL grants one site.
    /// </summary>
    public class AclFilterBuilderSiteTests
    {
        /// <summary>Answers every call on an interface from one function (the session and query the cache reads).</summary>
        private class Answering<T> : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> answer;

            private Answering(Func<IMethodCallMessage, object> answer) : base(typeof(T)) { this.answer = answer; }

            public static T Create(Func<IMethodCallMessage, object> answer) => (T)new Answering<T>(answer).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void OperatorLimitedToOneSite_SeesThatSiteAndItsOperatorsOnly()
        {
            ORMTypeInfo.Get(typeof(Operator));
            var root = new SiteKeyword { ID = 1 };
            var own = new SiteKeyword { ID = 2, Parent = root };
            var other = new SiteKeyword { ID = 3, Parent = root };
            var operatorType = new OperatorType();
            operatorType.SiteACL.Add(new ACLSite(operatorType, root));
            var ownAcl = new ACLSite(operatorType, own) { View = true };
            ownAcl.TypePermissions.Add(new ACLEntityType(typeof(Operator)) { View = PermissionType.Grant });
            operatorType.SiteACL.Add(ownAcl);

            var groups = Answering<IQuery<NavigationGroup>>.Create(call => new List<NavigationGroup> { root, own, other });
            var session = Answering<ISession>.Create(call => groups);
            var permissions = new AclFilterBuilder(session);
            permissions.LoadForOperator(session, new Operator { OperatorType = operatorType });

            Assert.True(permissions.HasSiteView(2));
            Assert.False(permissions.HasSiteView(3));
            Assert.True(permissions.HasEntityPermissionDeep(2, typeof(Operator), 7L));
            Assert.False(permissions.HasEntityPermissionDeep(3, typeof(Operator), 7L));
        }
    }
}
