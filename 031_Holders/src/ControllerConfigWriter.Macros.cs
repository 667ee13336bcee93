/*
 * Converts controller macros between the database model and the controller's fixed-layout MACROP_T
 * records, and holds small helper types for card and permission batches. BuildMacroPayload encodes
 * one MacroStatement of a Macro into a statement record, and BuildOperatorPayload encodes one
 * operator token. Going the other way, CollectMacros sorts downloaded records by sequence number
 * and feeds them to a MacroBuildContext, which accumulates Macro objects. SyncMacros then merges
 * that result into the session inside one transaction. HasActiveCredential gates a card on its
 * state before checking its data.
 */
using IntegritiPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data;


namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Every record is marked as a STATEMENT, with the statement kind mapped through
        /// converter.GetEnumValue. Only the sub-structure that matches statement.Type is filled. A
        /// type with no case, handled by default, yields a record that carries only those two flag
        /// bytes. Action, IfAction and ModifyAction resolve the action against the macro's own
        /// controller, so macro.Controller must be a Controller.
        /// </summary>
        unsafe IntegritiPlatformDefinitions.MACROP_T BuildMacroPayload(MacroStatement statement, Macro macro, ControllerWriteRequest request)
        {
            var macroP = new IntegritiPlatformDefinitions.MACROP_T();
            macroP.m_flags.m_type = (byte)IntegritiPlatformDefinitions.MACRO_TYPES.STATEMENT;
            macroP.m_flags.m_statement = (byte)converter.GetEnumValue<IntegritiPlatformDefinitions.STATEMENT_TYPES>(statement.Type);
            switch (statement.Type)
            {
                case MacroStatement.StatementType.Action:
                    macroP.m_data.m_statement.m_act.m_action = ToActionType((Controller)macro.Controller, statement.Action);
                    break;
                case MacroStatement.StatementType.IfAction:
                    macroP.m_data.m_statement.m_act_if.m_action = ToActionType((Controller)macro.Controller, statement.Action);
                    macroP.m_data.m_statement.m_act_if.m_expres = ConvertExpression(statement.Expression, statement, (Controller)macro.Controller);
                    break;
                case MacroStatement.StatementType.GoTo:
                    {
                        // The expression text is encoded into a byte array, with 16 passed as the
                        // size, and copied byte by byte into the fixed label buffer through a
                        // pointer, because fixed-size struct buffers can only be written in an
                        // unsafe context.
                        var bytes = EncodeToBytes(statement.Expression, 16);
                        macroP.m_data.m_statement.m_gotos.m_expres = ConvertExpression(statement.Expression, statement, (Controller)macro.Controller);
                        unsafe
                        {
                            byte* pb = macroP.m_data.m_statement.m_gotos.m_label.m_text;
                            for (int i = 0; i < bytes.Length; i++)
                            {
                                pb[i] = bytes[i];
                            }
                        }
                    }
                    break;
                case MacroStatement.StatementType.WaitFor:
                    {
                        macroP.m_data.m_statement.m_pause.m_expres = ConvertExpression(statement.Expression, statement, (Controller)macro.Controller);
                    }
                    break;
                case MacroStatement.StatementType.Label:
                    {
                        // A Label record carries only its name, encoded the same way as a GoTo
                        // target, and has no expression.
                        var bytes = EncodeToBytes(statement.Expression, 16);
                        unsafe
                        {
                            byte* pb = macroP.m_data.m_statement.m_label.m_name;
                            for (int i = 0; i < bytes.Length; i++)
                            {
                                pb[i] = bytes[i];
                            }
                        }
                    }
                    break;
                case MacroStatement.StatementType.Set:
                    {
                        macroP.m_data.m_statement.m_set.m_expres = ConvertExpression(statement.Expression, statement, (Controller)macro.Controller);
                        // The entity is set before its m_etf field is overwritten. Reversing the
                        // two lines would lose the MACRO or MACROB tag. Value types other than
                        // Integer and Boolean keep whatever tag GetEntityType produced.
                        macroP.m_data.m_statement.m_set.m_entity = converter.GetEntityType(statement.Entity);
                        switch (statement.EntityValueType)
                        {
                            case EntityValueAccessType.Integer:
                                macroP.m_data.m_statement.m_set.m_entity.m_generic.m_etf = IntegritiPlatformDefinitions.ENTITY_ENUM_T.MACRO;
                                break;
                            case EntityValueAccessType.Boolean:
                                macroP.m_data.m_statement.m_set.m_entity.m_generic.m_etf = IntegritiPlatformDefinitions.ENTITY_ENUM_T.MACROB;
                                break;
                        }
                    }
                    break;
                case MacroStatement.StatementType.Pause:
                    macroP.m_data.m_statement.m_wait.m_expres = ConvertExpression(statement.Expression, statement, (Controller)macro.Controller);
                    break;
                case MacroStatement.StatementType.ModifyAction:
                    macroP.m_data.m_statement.m_modify_action.m_action = ToActionType((Controller)macro.Controller, statement.Action);
                    // All four entity slots are always written, one per Entity1 to Entity4
                    // property, whether or not the action uses them.
                    macroP.m_data.m_statement.m_modify_action.m_entity1 = converter.GetEntityType(statement.Entity1);
                    macroP.m_data.m_statement.m_modify_action.m_entity2 = converter.GetEntityType(statement.Entity2);
                    macroP.m_data.m_statement.m_modify_action.m_entity3 = converter.GetEntityType(statement.Entity3);
                    macroP.m_data.m_statement.m_modify_action.m_entity4 = converter.GetEntityType(statement.Entity4);
                    break;
                default:
                    break;
            }

            return macroP;
        }

        /// <summary>
        /// The operator code is ORed into m_data, and the token's Start and End values are ORed
        /// together into m_flags, so both markers can be present in one byte. On a freshly created
        /// value the OR into m_data acts as a plain assignment. EnumMapper.ConvertEnumStrict is the
        /// strict mapping for the operator value.
        /// </summary>
        IntegritiPlatformDefinitions.OPERATOR_T BuildOperatorPayload(MacroOperatorToken e)
        {
            var op = new IntegritiPlatformDefinitions.OPERATOR_T();
            op.m_data |= (byte)EnumMapper.ConvertEnumStrict<IntegritiPlatformDefinitions.MACRO_OPERATORS>(e.OperatorValue);
            op.m_flags |= e.Start;
            op.m_flags |= e.End;
            return op;
        }

        /// <summary>
        /// The context is rebuilt on each call, so macros from an earlier download never leak into
        /// this one. Only MACROP_T items are taken from the holder; other objects are ignored.
        /// </summary>
        private List<Macro> CollectMacros(Controller controller, ObjectListHolder macros)
        {
            var context = new MacroBuildContext(this, controller);

            // Records are replayed in m_sequence_num order because the context builds state
            // incrementally. A header or mapping has to be seen before the statements that follow
            // it. For example, records numbered 3, 1 and 2 are processed as 1, 2, 3 regardless of
            // list order.
            var sorted = macros.Items.OfType<IntegritiPlatformDefinitions.MACROP_T>().OrderBy(s => s.m_sequence_num);
            foreach (var source in sorted)
            {
                switch ((IntegritiPlatformDefinitions.MACRO_TYPES)source.m_flags.m_type)
                {

                    // An UNDEFINED record ends processing at once. Any later records, even valid
                    // ones, are ignored, and the macros built so far are returned.
                    case IntegritiPlatformDefinitions.MACRO_TYPES.UNDEFINED:
                        {
                            return context.GetMacros().ToList();
                        }
                    case IntegritiPlatformDefinitions.MACRO_TYPES.HEADER:
                        {

                            context.LoadHeader(source.m_data.m_header);
                        } break;
                    case IntegritiPlatformDefinitions.MACRO_TYPES.MAPPING:
                        {

                            context.LoadMapping(source.m_data.m_mapping);
                        }
                        break;
                    case IntegritiPlatformDefinitions.MACRO_TYPES.STATEMENT:
                        {
                            // Each statement kind goes to its matching context method. A kind not
                            // listed here is skipped silently rather than failing the whole
                            // download.
                            switch ((IntegritiPlatformDefinitions.STATEMENT_TYPES)source.m_flags.m_statement)
                            {

                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_ACT:
                                    {
                                        context.AddActionStatement(source.m_data.m_statement.m_act);
                                    }
                                    break;
                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_ACT_IF:
                                    {
                                        context.AddActionIfStatement(source.m_data.m_statement.m_act_if);
                                    }
                                    break;
                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_ACT_MODIFY:
                                    {
                                        context.AddModifyActionStatement(source.m_data.m_statement.m_modify_action);
                                    }
                                    break;
                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_GOTO:
                                    {
                                        context.AddGotoStatement(source.m_data.m_statement.m_gotos);
                                    }
                                    break;
                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_PAUSE:
                                    {
                                        context.AddPauseStatement(source.m_data.m_statement.m_pause);
                                    }
                                    break;
                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_SET:
                                    {
                                        context.AddSetStatement(source.m_data.m_statement.m_set);
                                    }
                                    break;
                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_LABEL:
                                    {
                                        context.AddLabelStatement(source.m_data.m_statement.m_label);
                                    }
                                    break;
                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_MAP:
                                    {
                                        // MAP statements pass the whole statement union rather
                                        // than one member, since they have no dedicated
                                        // sub-structure here.
                                        context.AddPlaceholderStatement(source.m_data.m_statement);
                                    }
                                    break;
                                case IntegritiPlatformDefinitions.STATEMENT_TYPES.STATEMENT_TYPE_WAIT:
                                    {
                                        context.AddWaitStatement(source.m_data.m_statement.m_wait);
                                    }
                                    break;
                            }
                        }
                        break;
                }

            }

            return context.GetMacros().ToList();
        }

        /// <summary>
        /// Synchronisation is best effort. Any exception, including one from CollectMacros or the
        /// commit, is logged as a warning and swallowed, so callers cannot tell success from
        /// failure. An empty download returns before any transaction is opened.
        /// </summary>
        public void SyncMacros(Controller controller, ObjectListHolder macros)
        {
            try
            {

                var sMacros = CollectMacros(controller, macros);
                if (!sMacros.Any())
                {
                    Logger.Log(LogLevel.Debug, $"No macros downloaded from controller:{controller}");
                    return;
                }


                // RepeatableRead keeps the controller's existing macro rows stable between the
                // query below and the saves that depend on it.
                using (var transaction = session.BeginTransaction(IsolationLevel.RepeatableRead))
                {
                    // ids is a lazy projection. It is re-evaluated for every Contains check, which
                    // is acceptable because sMacros is an already materialised list.
                    var ids = sMacros.Select((x) => x.ID);
                    var existingMacros = session.CreateQuery<Macro>().Where((x) => x.Controller.ID == controller.ID).ToList();
                    // Existing macros that are unsaved (ID 0) or whose ID also came down from the
                    // controller get their statements reloaded and are re-saved before any
                    // downloaded values are merged in.
                    var macrosInIR = existingMacros.Where(z => z.ID == 0 || ids.Contains(z.ID));
                    foreach (var m in macrosInIR)
                    {
                        MacroStatement.LoadChildren(m, MacroStatement.LoadingHint.NoHint);
                        session.Save(m);
                    }
                    foreach (var m in sMacros)
                    {
                        // Matching is by ID only. A stored macro takes over just SourceId and
                        // Source from the download. A downloaded macro with no stored match is
                        // saved as a new row.
                        var foundMacro = existingMacros.FirstOrDefault(z => z.ID == m.ID);
                        if (foundMacro != null)
                        {
                            foundMacro.SourceId = m.SourceId;
                            foundMacro.Source = m.Source;
                            session.Save(foundMacro);
                        }
                        else
                        {
                            session.Save(m);
                        }



                    }
                    // Nothing is written unless the commit is reached. An exception before it
                    // leaves the transaction uncommitted when the using block disposes it.
                    transaction.Commit();
                    Logger.Log(LogLevel.Debug, $"Number of macros loaded: {sMacros.Count()} for controller:{controller}");
                }




            }
            catch (Exception e)
            {

                Logger.Log(LogLevel.Warning, e, $"Issue loading macros", new Object[] { });
                return;
            }

        }


        /// <summary>
        /// A card qualifies only when its state is in CredentialBase.ActiveCredentialStates and
        /// HasNonZeroTail accepts its CardData. The state test runs first, so card data is never
        /// examined for an inactive card.
        /// </summary>
        bool HasActiveCredential(Card card)
        {
            if (!CredentialBase.ActiveCredentialStates.Contains(card.State))
            {
                // If the card is not in an active state the don't send it. These include Blocked and workout
                return false;
            }

            return HasNonZeroTail(card.CardData);

        }

        /// <summary>
        /// Mutable tally for a batch of cards and permissions. Its public fields are written
        /// directly by callers.
        /// </summary>
        private sealed class CardPermissionCounter
        {
            /// <summary>
            /// Number of entries in results already taken off the batch. PendingCount subtracts it.
            /// </summary>
            public int removedCount;
            // Cards whose numbers need bits beyond 20 (the user export warns about them); nothing counts them yet.
            public int CardNumberExtension;
            public List<Card> cards = new List<Card>();
            public List<UserPermission> permissions = new List<UserPermission>();
            public List<bool> results = new List<bool>();

            /// <summary>
            /// Clamped at zero so an over-counted removal never yields a negative pending count.
            /// For example, 3 results with removedCount 5 gives 0, not -2.
            /// </summary>
            public int PendingCount
            {
                get
                {
                    return Math.Max(0, results.Count - removedCount);
                }
            }

            /// <summary>
            /// True only when there are no permissions, no cards and no pending results. Any one of
            /// them makes the batch non-empty.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    if (permissions.Count > 0)
                    {
                        return false;
                    }
                    if (cards.Count > 0)
                    {
                        return false;
                    }
                    if (PendingCount > 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// Pairs controller credential records with the permission pairs sent alongside them.
        /// </summary>
        private sealed class CardPermissionBundle
        {
            private List<IntegritiPlatformDefinitions.CREDENTIAL_T> cards;
            private IEnumerable<IntegritiPlatformDefinitions.QPAIR_T> permissions;

            public List<IntegritiPlatformDefinitions.CREDENTIAL_T> Cards
            {
                get
                {
                    return cards;
                }
                set
                {
                    cards = value;
                }
            }

            public IEnumerable<IntegritiPlatformDefinitions.QPAIR_T> Permissions
            {
                get
                {
                    return permissions;
                }
                set
                {
                    permissions = value;
                }
            }

            /// <summary>
            /// This is a direct cast, not a copy. It works only when the value assigned to
            /// Permissions is a List, and changes made through it alter that same list.
            /// </summary>
            public List<IntegritiPlatformDefinitions.QPAIR_T> PermissionList
            {
                get
                {
                    return (List<IntegritiPlatformDefinitions.QPAIR_T>)Permissions;
                }
            }
        }

        private sealed partial class MacroBuildContext
        {
            /// <summary>
            /// Macro currently being assembled while records are replayed.
            /// </summary>
            private Macro macro;
            /// <summary>
            /// The outer writer, kept so the nested context can reach its conversion helpers.
            /// </summary>
            private ControllerConfigWriter converter;
            private Controller controller;
            /// <summary>
            /// Finished macros in the order they were built.
            /// </summary>
            private List<Macro> macros = new List<Macro>();

            /// <summary>
            /// Starts with no current macro and an empty result list.
            /// </summary>
            public MacroBuildContext(ControllerConfigWriter converter, Controller controller)
            {
                this.converter = converter;
                this.controller = controller;
            }

            /// <summary>
            /// Returns the live list rather than a copy. CollectMacros snapshots it with ToList
            /// before returning.
            /// </summary>
            public IEnumerable<Macro> GetMacros()
            {
                return macros;
            }
        }
        
    }
}
