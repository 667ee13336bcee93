using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics {
    /// <summary>
    /// One compiled entry point of a context-menu custom enhancement, with the row version it was
    /// compiled from.
    /// </summary>
    public class CustomEnhancementCommand {
        public CustomEnhancementCommand( CustomEnhancement enhancement, string methodName ) {
            EnhancementID = enhancement.ID;
            RowVersion = enhancement.RowVersion;
            var ep = CodeProviderHelper.GetEntryPoint( enhancement, methodName );
            EntryPointResult = ep.Result;
            EntryPoint = ep.Method;
        }

        public Guid EnhancementID { get; }
        public long RowVersion { get; }
        public CustomCodeManager.GetEntryPointResult.Results EntryPointResult { get; }
        public MethodInfo EntryPoint { get; }

        /// <summary>Passed to each call of the entry point; kept between calls.</summary>
        public object State { get; set; }
    }

    /// <summary>What a ShouldShow script gets: the record under the menu and the operator.</summary>
    public class ShouldShowCommandParams {
        public ShouldShowCommandParams( DBObject target, Operator currentOperator ) {
            Target = target;
            Operator = currentOperator;
        }

        public DBObject Target { get; }
        public Operator Operator { get; }
    }

    /// <summary>What an ExecuteClientSide script gets: the selected records, options and an API.</summary>
    public class ContextCommandParams {
        public ContextCommandParams( IEnumerable<DBObject> selection, string extraOptionsSerialized ) {
            Selection = selection;
            ExtraOptionsSerialized = extraOptionsSerialized;
        }

        public IEnumerable<DBObject> Selection { get; }
        public string ExtraOptionsSerialized { get; }
        public IApi Api { get; set; }
    }

    /// <summary>An ExecuteClientSide script's answer: what to ask the user before the server step.</summary>
    public class ContextCommandClientResponse {
        public bool ShouldShowPrompt { get; set; }
        public string Prompt { get; set; }
        public bool ShouldShowParams { get; set; }
        public object Params { get; set; }
    }

    public static class CodeProviderHelper {
        public static CustomCodeManager.GetEntryPointResult GetEntryPoint( ICustomEnhancementCodeProvider codeProvider, string methodName ) {
            return CustomCodeManager.GetEntryPoint( new IXLAVO.CompilerServices.CallPointRequest( codeProvider.ClassName,
                CustomCodeManager.ConstructSource( codeProvider.Usings, "\r\nnamespace " + codeProvider.CodeNameSpace + "\r\n{\r\n",
                    codeProvider.SrcCode + ExecuteCodeAction.NameSpaceFooter ), codeProvider.ReferencedAssemblies ) {
                ClassName = codeProvider.CodeNameSpace + "." + codeProvider.ClassName, MethodName = methodName
            } );
        }

        /// <summary>
        /// XML text of the options, as the type the provider's typeMethodName returns (the options'
        /// own type when it has no such method); null without options.
        /// </summary>
        public static string SerializeOptions( ICustomEnhancementCodeProvider codeProvider, object options, string typeMethodName ) {
            if ( options == null ) {
                return null;
            }

            var ep = GetEntryPoint( codeProvider, typeMethodName );
            var type = ( ep.Result == CustomCodeManager.GetEntryPointResult.Results.OK ? ep.Method.Invoke( null, null ) as Type : null ) ??
                       options.GetType();
            using ( var writer = new StringWriter() ) {
                new XmlSerializer( type ).Serialize( writer, options );
                return writer.ToString();
            }
        }

        /// <summary>
        /// The options read from their XML text, as the type the provider's typeMethodName returns;
        /// a new instance of that type when the text is blank, and null when the provider has no
        /// such method.
        /// </summary>
        public static object GetCustomSettings( ICustomEnhancementCodeProvider codeProvider, string xml, string typeMethodName ) {
            var ep = GetEntryPoint( codeProvider, typeMethodName );
            var type = ep.Result == CustomCodeManager.GetEntryPointResult.Results.OK ? ep.Method.Invoke( null, null ) as Type : null;
            if ( type == null ) {
                return null;
            }
            if ( string.IsNullOrWhiteSpace( xml ) ) {
                return Activator.CreateInstance( type );
            }
            using ( var reader = new StringReader( xml ) ) {
                return new XmlSerializer( type ).Deserialize( reader );
            }
        }
    }

    /// <summary>
    /// The API a client-side script gets: reads and saves through the client session's data
    /// services; actions, reviews and server sessions are server-only.
    /// </summary>
    public class ApiScope : IApi {
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public void SendAction( IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge ) => throw new NotSupportedException();
        public AsyncOperationState SendAction_WaitForResponse( IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge, TimeSpan timeout ) => throw new NotSupportedException();
        public void InvokeNonProgrammableAction( InvokeNonProgrammableActionMessage msg ) => throw new NotSupportedException();
        public AsyncOperationState InvokeNonProgrammableAction_WaitForResponse( InvokeNonProgrammableActionMessage msg, TimeSpan timeout ) => throw new NotSupportedException();
        public void WriteReview( string sMessage, ReviewBase.Levels level ) => throw new NotSupportedException();
        public T DeSerialize<T>( string src ) where T : class => SerializeHelper.DeserializeItem<T>( src );
        public string Serialize<T>( T item ) where T : class => SerializeHelper.SerializeItemForHumans<T>( item );
        public void LogError( string sMessage ) => Log.Write( LogLevel.ERROR, "{0}", sMessage );
        public void LogWarning( string sMessage ) => Log.Write( LogLevel.WARNING, "{0}", sMessage );
        public void LogTrace( string sMessage ) => Log.Write( LogLevel.DEBUG, "{0}", sMessage );
        public SiteProperties GetEffectiveSiteProperties( int siteId ) => throw new NotSupportedException();
        public void Save( object obj ) => ClientContext.ClientSession.DataServices.SaveEntity( obj );
        public void Remove( object obj ) => throw new NotSupportedException();
        public T GetObject<T>( object id ) => (T)ClientContext.ClientSession.DataServices.GetObject( typeof( T ), id );
        public object GetSession() => throw new NotSupportedException();
        public void EndSession( object session ) => throw new NotSupportedException();
        public void Save( object obj, object session ) => throw new NotSupportedException();
        public void Remove( object obj, object session ) => throw new NotSupportedException();
        public T GetObject<T>( object id, object session ) => throw new NotSupportedException();
        public IOrderedQueryable<T> Query<T>( object session ) => throw new NotSupportedException();
        public IApiSession CreateSession() => throw new NotSupportedException();
        public IOrderedQueryable<T> Query<T>() => ClientContext.ClientSession.DataServices.Query<T>();

        /// <summary>Nothing is held, so there is nothing to release.</summary>
        public void Dispose() {
        }
    }
}
