using System;
using System.CodeDom.Compiler;
using IXLAVO.ORM;
namespace Singletons{public interface ISessionScope:ICachedAnswerSession,IXLAVO.ORM.ISession,IDisposable{IXLAVO.ORM.ISession Session{get;}}}
