/*
 * Builds the context-menu commands for custom enhancements that are enabled and triggered as
 * context-menu actions, and runs them when a user clicks one. RequestRefresh debounces rebuild
 * requests, so a burst of calls leads to one RebuildCommands run. That run queries the
 * enhancements, groups them by target type name and hands each group's command definitions to the
 * registry's type info. The ShouldShow and ExecuteClientSide entry-point commands are cached by
 * versioned enhancement ID and reused on the next rebuild. When a menu opens, EvaluateShouldShow
 * decides whether each item is visible. A click runs ExecuteCommand, which may prompt the user
 * before asking the server to run the enhancement.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
namespace App.Schematics {
    public class CustomEnhancementMenuBuilder {
        private ActionMenuRegistry menuRegistry;
/// <summary>
/// Collapses refresh requests that arrive within 500 ms of each other into a single rebuild.
/// </summary>
ThrottledAction refreshThrottle = new ThrottledAction( TimeSpan.FromMilliseconds( 500 ) );

/// <summary>
/// Each rebuild replaces this dictionary with a new one instead of editing it, so entries for
/// enhancements that are gone drop out.
/// </summary>
ConcurrentDictionary<CustomEnhancementVersionedID, List<CustomEnhancementCommand>> commandCache =
            new ConcurrentDictionary<CustomEnhancementVersionedID, List<CustomEnhancementCommand>>();

        public CustomEnhancementMenuBuilder( ActionMenuRegistry registry ) {
            menuRegistry = registry;
        }


        public void RequestRefresh() {
            this.refreshThrottle.Debounce( new System.Action( this.OnRefresh ), true );
        }


        void RebuildCommands() {
            var enhancements = ClientContext.ClientSession.DataServices
                .Query<CustomEnhancement>()
                .Where( ce => ce.TriggerType == CustomEnhancement.EnhancementType.ContextMenuAction && !ce.Disabled ).ToList();
            var newCache = new ConcurrentDictionary<CustomEnhancementVersionedID, List<CustomEnhancementCommand>>();
            // Enhancements without a target type are skipped, and grouping gives one
            // SetCustomCommands call per target type name.
            foreach ( var g in enhancements.Where( ( item ) => item.TargetType != null )
                        .GroupBy( ( item ) => item.TargetTypeName ) ) {
                var commands = new List<CommandDefinition>();
                var isFirst = true;
                // The type info comes from the group's first item, on the assumption that every
                // item sharing a type name shares the type.
                var typeInfo = menuRegistry.GetTypeInfo( g.First().TargetType );
                foreach ( CustomEnhancement enhancement in g ) {
                    var versionedId = new CustomEnhancementVersionedID( enhancement );
                    List<CustomEnhancementCommand> commandList;
                    CustomEnhancementCommand shouldShowCommand;
                    CustomEnhancementCommand clientSideCommand;
                    // On a cache hit, a command is reused only if its ID, entry-point name and row
                    // version all match and its result is OK. When nothing matches, the variable
                    // stays null, and both the visibility check and the click handler treat that
                    // as unavailable.
                    if ( this.commandCache.TryGetValue( versionedId, out commandList ) ) {
                        shouldShowCommand =
                            commandList.FirstOrDefault( ( command ) =>
                                command.EnhancementID == enhancement.ID &&
                                command.EntryPointResult ==
                                CustomCodeManager.GetEntryPointResult.Results.OK &&
                                command.EntryPoint.Name == "ShouldShow" &&
                                command.RowVersion == enhancement.RowVersion );
                        clientSideCommand =
                            commandList.FirstOrDefault( ( command ) =>
                                command.EnhancementID == enhancement.ID &&
                                command.EntryPointResult ==
                                CustomCodeManager.GetEntryPointResult.Results.OK &&
                                command.EntryPoint.Name == "ExecuteClientSide" &&
                                command.RowVersion == enhancement.RowVersion );
                    }
                    else {
                        // On a cache miss, fresh commands are created for both entry points, and
                        // that pair becomes the list cached for this ID.
                        shouldShowCommand = new CustomEnhancementCommand( enhancement, "ShouldShow" );
                        clientSideCommand = new CustomEnhancementCommand( enhancement, "ExecuteClientSide" );
                        commandList = new List<CustomEnhancementCommand>
                        {
                            shouldShowCommand, clientSideCommand
                        };
                    }

                    // Only the first definition in each type's group gets true as the last
                    // argument, because isFirst is cleared straight after.
                    commands.Add( new CommandDefinition( enhancement.ID, enhancement.Name,
                        ImageResources.DBEdit_Schematic_CustomCommand_16x16,
                        new ActionAdapter( selection => {
                            this.ExecuteCommand( selection, clientSideCommand,
                                enhancement );
                        } ),
                        target => this.EvaluateShouldShow( target,
                            shouldShowCommand ), isFirst ) );
                    isFirst = false;
                    // A duplicate key simply takes the latest list.
                    newCache.AddOrUpdate( versionedId, commandList,
                        ( key, existing ) => commandList );
                }

                typeInfo.CommandInfo.SetCustomCommands( commands );
            }

            // The new cache is swapped in only after every group is built, so lookups during the
            // rebuild still see the previous cache.
            this.commandCache = newCache;
        }


        /// <summary>
        /// Returns false when the command is missing or did not load OK. It also returns false when
        /// the entry point throws or returns something that is not a bool; such errors are logged
        /// only at Debug level.
        /// </summary>
        bool EvaluateShouldShow( DBObject target, CustomEnhancementCommand shouldShowCommand ) {
            if ( shouldShowCommand == null ||
                 shouldShowCommand.EntryPointResult !=
                 CustomCodeManager.GetEntryPointResult.Results.OK ) {
                return false;
            }

            try {
                var parameters = new ShouldShowCommandParams( target,
                    ClientContext.ClientSession.CurrentOperator );
                var result =
                    (bool)shouldShowCommand.EntryPoint.Invoke( null, new object[] { parameters, shouldShowCommand.State } );
                return result;
            }
            catch ( Exception e ) {
                Log.WriteException( LogLevel.Debug, e, "Custom Enhancements ShouldShow method error" );
                return false;
            }
        }


        /// <summary>
        /// Runs the optional client-side step first and uses its response to decide on prompting.
        /// It then sends the selection to the server unless the enhancement is marked client-only.
        /// </summary>
        void ExecuteCommand( IEnumerable<DBObject> selection, CustomEnhancementCommand clientSideCommand,
            CustomEnhancement enhancement ) {
            ContextCommandClientResponse response = null;
            if ( clientSideCommand != null &&
                 clientSideCommand.EntryPointResult == CustomCodeManager.GetEntryPointResult.Results.OK ) {
                var commandParams = new ContextCommandParams( selection?.OfType<DBObject>(), "" );
                // The API scope is set on the parameters and disposed as soon as the client-side
                // call returns.
                using ( var api = new ApiScope() ) {
                    commandParams.Api = api;
                    response = clientSideCommand.EntryPoint.Invoke( null, new object[] { commandParams, clientSideCommand.State } ) as
                        ContextCommandClientResponse;
                }
            }

            object params1;
            if ( response != null ) {
                // The editor is shown when the response asks for a prompt, for parameters, or
                // both. A null result means the user cancelled, so nothing is sent to the server.
                if ( response.ShouldShowPrompt || response.ShouldShowParams ) {
                    params1 = PropertyEditorForm.ShowEditor( enhancement.Name,
                        response.ShouldShowPrompt ? response.Prompt : null,
                        response.ShouldShowParams ? (object)response.Params : null, true );
                    if ( params1 == null ) {
                        return;
                    }
                }
                else {
                    params1 = response.Params;
                }
            }
            else {
                // With no client-side response, no parameters are sent.
                params1 = response?.Params;
            }


            if ( enhancement.DontRunInServer ) {
                return;
            }

            // The chosen parameters are serialized through the enhancement's GetExtraOptionsType
            // entry point before the server call.
            var cmdArgsType = CodeProviderHelper.SerializeOptions( enhancement,
                params1, "GetExtraOptionsType" );

            // Each selected object is sent as a pair of its runtime type and its identity.
            var result = ClientContext.ClientSession.Services.UtilityServices
                .ExecuteCustomEnhancementClickCommand( enhancement.ID, selection.Select( target =>
                    new TypedIdentifier( target.GetType(), target.GetIdentity() ) ), cmdArgsType );

            // A dialog appears only when the server returns a non-blank message; its icon shows
            // whether the server reported success or an error.
            if ( !string.IsNullOrWhiteSpace( result.Message ) ) {
                MessageBox.Show( result.Message, result.Title ?? "", MessageBoxButtons.OK,
                    result.Success ? MessageBoxIcon.Information : MessageBoxIcon.Error );
            }
        }


        void OnRefresh() {
            this.RebuildCommands();
        }
    }
}
