/*
 * Converts controller macro records into Macro objects and readable expression text. A header
 * record starts a Macro on the controller and adds it to the macro list. Each later statement
 * record appends a MacroStatement to that current macro. Statement expressions arrive as a flat
 * list of entity operands plus operators with a packed firing schedule; ParseExpression rebuilds
 * them as a tree on a stack, and ExpressionTextVisitor renders the tree using entity names
 * resolved on the controller. DelegateCache holds a shared instance whose small predicates and
 * selectors over cards, remotes, modules and mappings match its static delegate fields.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util.ExpressionParser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        private sealed partial class MacroBuildContext
        {
            /// <summary>
            /// Starts a new current macro that every later Add*Statement call appends to, so the
            /// header record must be loaded before its statements.
            /// </summary>
            internal void LoadHeader(HEADER_MACRO_T e)
            {
                // A header with empty flags creates no macro and leaves this.macro as it was, so
                // any following statements go to the previously started macro.
                bool flag = e.m_flags.IsEmpty;
                if (flag)
                {
                    return;
                }

                // The procedure number from the record becomes the macro's number on this
                // controller.
                this.macro = new Macro(this.controller, (int)e.m_procedure.m_num);
                this.macros.Add(this.macro);
                this.macro.FailOnConditionCheck = e.m_flags.TryCheck;
                // The name is a fixed 24-byte ASCII field; TrimEnd(new char[1]) strips only the
                // trailing '\0' padding.
                this.macro.Name = Encoding.ASCII.GetString(e.GetName(0, 24)).TrimEnd(new char[1]);
            }

            internal void LoadMapping(MAPPING_MACRO_T e)
            {
                // Any mapping record ends the load with NotSupportedException.
                throw new NotSupportedException();
            }

            /// <summary>
            /// Appends a statement of the given type to the current macro and numbers it by its
            /// zero-based position; for example, the third statement added gets LineNumber 2.
            /// </summary>
            private MacroStatement CreateStatement(MacroStatement.StatementType f)
            {
                MacroStatement macroStatement = new MacroStatement();
                macroStatement.Type = f;
                this.macro.Statements.Add(macroStatement);
                macroStatement.LineNumber = this.macro.Statements.Count - 1;
                return macroStatement;
            }

            internal void AddActionStatement(ACTION_STATE_T e)
            {
                MacroStatement macroStatement = this.CreateStatement(MacroStatement.StatementType.Action);
                // The new statement's current Action is handed to the converter, and the returned
                // action replaces it.
                macroStatement.Action = this.converter.ToAction(e.m_action, this.controller, ResourceStrings.GetString(15455), macroStatement.Action);
            }

            internal void AddActionIfStatement(ACTION_IF_STATE_T e)
            {
                MacroStatement macroStatement = this.CreateStatement(MacroStatement.StatementType.ActionIf);
                macroStatement.Action = this.converter.ToAction(e.m_action, this.controller, ResourceStrings.GetString(15455), macroStatement.Action);
                // The condition is stored as rendered text, not as an expression tree.
                macroStatement.Expression = ParseExpression(e.m_expres);
            }

            internal void AddModifyActionStatement(MODIFY_ACTION_STATE_T e)
            {
                MacroStatement macroStatement = this.CreateStatement(MacroStatement.StatementType.ModifyAction);
                macroStatement.Action = this.converter.ToAction(e.m_action, this.controller, ResourceStrings.GetString(15455), macroStatement.Action);
                // Each of the four entity slots is converted separately through the inner
                // converter against this controller.
                macroStatement.Entity1 = this.converter.converter.CreateEntity(this.controller, e.m_entity1);
                macroStatement.Entity2 = this.converter.converter.CreateEntity(this.controller, e.m_entity2);
                macroStatement.Entity3 = this.converter.converter.CreateEntity(this.controller, e.m_entity3);
                macroStatement.Entity4 = this.converter.converter.CreateEntity(this.controller, e.m_entity4);
            }

            internal void AddGotoStatement(GOTO_STATE_T e)
            {
                MacroStatement macroStatement = this.CreateStatement(MacroStatement.StatementType.Goto);
                // The goto target is a 16-byte NUL-padded ASCII label, matched by text against the
                // labels of Label statements.
                macroStatement.Label = Encoding.ASCII.GetString(e.m_label.GetBytes(0, 16)).TrimEnd(new char[1]);
                macroStatement.Expression = ParseExpression(e.m_expres);
            }

            internal void AddPauseStatement(PAUSE_STATE_T e)
            {
                MacroStatement macroStatement = this.CreateStatement(MacroStatement.StatementType.Pause);
                macroStatement.Action = this.converter.ToAction(e.m_action, this.controller, ResourceStrings.GetString(15455), macroStatement.Action);
                macroStatement.Expression = ParseExpression(e.m_expres);
            }

            internal void AddSetStatement(SET_STATE_T e)
            {
                MacroStatement macroStatement = this.CreateStatement(MacroStatement.StatementType.Set);
                macroStatement.Entity = this.converter.converter.CreateEntity(this.controller, e.m_entity);
                macroStatement.Expression = ParseExpression(e.m_expres);
            }

            internal void AddLabelStatement(LABEL_STATE_T e)
            {
                MacroStatement macroStatement = this.CreateStatement(MacroStatement.StatementType.Label);
                macroStatement.Label = Encoding.ASCII.GetString(e.GetLabel(0, 16)).TrimEnd(new char[1]);
                // The label takes 16 bytes and the comment 44 bytes, both NUL-padded.
                macroStatement.Comment = Encoding.ASCII.GetString(e.GetComment(0, 44)).TrimEnd(new char[1]);
            }

            internal void AddPlaceholderStatement(STATEMENT_MACRO_T e)
            {
                // Placeholder records still take a line number, so later statements keep their
                // positions.
                this.CreateStatement(MacroStatement.StatementType.Placeholder);
            }

            internal void AddWaitStatement(WAIT_STATE_T e)
            {
                this.CreateStatement(MacroStatement.StatementType.Wait).Expression = ParseExpression(e.m_expres);
            }

            /// <summary>
            /// Rebuilds a postfix expression on a stack: operands are pushed in record order, and
            /// after each one BuildOperators applies any operators scheduled for that index; the
            /// remaining top of the stack is rendered as text.
            /// </summary>
            private string ParseExpression(EXPRESSION_T e)
            {
                Stack<AbstractExpression> stack = new Stack<AbstractExpression>();
                if (e.m_flags.IsValue)
                {
                    // A literal-value expression has no entities or operators and renders as the
                    // single number.
                    stack.Push(new ValueExpression(new NumericValueToken((long)e.m_edata.m_value)));
                }
                else
                {
                    for (byte b = 0; b < e.m_edata.m_ent.Count; b++)
                    {
                        ENTITY_T entity_T = e.m_edata.m_ent[b];
                        // Database-number entities become plain numbers rather than entity
                        // references, so they render as digits instead of names.
                        if (entity_T.m_generic.m_etf.Value == ENTITY_ENUM_T.ENTITY_DATABASE_NUMBER)
                        {
                            NumericValueToken value = new NumericValueToken((long)new EntityKey(entity_T).DatabaseNumber);
                            stack.Push(new ValueExpression(value));
                        }
                        else if (entity_T.m_generic.m_etf.Value != ENTITY_ENUM_T.ENTITY_NONE)
                        {
                            EntityValueToken value2 = new EntityValueToken(entity_T);
                            stack.Push(new ValueExpression(value2));
                        }

                        // Runs even when the slot held ENTITY_NONE, so operators scheduled at that
                        // index still fire on what is already on the stack.
                        this.BuildOperators(stack, ref e, b);
                    }
                }

                // No operands pushed, for example a list of only ENTITY_NONE slots, gives an empty
                // string.
                if (stack.Count == 0)
                {
                    return "";
                }

                // A fresh visitor is needed per expression because it accumulates into one
                // StringBuilder; Visit returns that builder, so ToString yields the whole text.
                return stack.Pop().Accept(new ExpressionTextVisitor(this.controller)).ToString();
            }

            /// <summary>
            /// Operator scheduling is packed as 4-bit slots, two per byte across 4 bytes, so up to
            /// 8 operators. Operator b is applied after operand index g when its nibble equals g.
            /// For example, with byte 0 = 0x21, operator 0 fires after operand 1 and operator 1
            /// after operand 2.
            /// </summary>
            private void BuildOperators(Stack<AbstractExpression> e, ref EXPRESSION_T f, byte g)
            {
                // At index 0 only one operand can be on the stack, so no binary operator can fire;
                // a nibble of 0 therefore never matches.
                if (g == 0)
                {
                    return;
                }

                byte[] array = f.GetOperatorOrder(0, 4);
                for (byte b = 0; b < f.m_oper.Count; b++)
                {
                    // Even operator indexes read the low nibble (mask 15) of byte b/2, odd ones
                    // the high nibble (mask 240, shifted right 4).
                    int num = b / 2;
                    bool flag = b % 2 == 0;
                    byte b2 = (byte)(flag ? 15 : 240);
                    // Several operators may share an index; they then fire in ascending operator
                    // order, each consuming the previous result.
                    if ((byte)((array[num] & b2) >> (flag ? 0 : 4)) == g)
                    {
                        OPERATOR_T op = f.m_oper[b];
                        byte operId = op.OperatorId;
                        // The first pop is the most recent operand, the second the one before it;
                        // Stack.Pop throws InvalidOperationException if fewer than two are
                        // present.
                        AbstractExpression operand = e.Pop();
                        AbstractExpression operand2 = e.Pop();
                        if (op.NegateLeft)
                        {
                            operand2 = new UnaryOperatorExpression(new UnaryOperator(Convert.ToInt32(MacroExpressionOperator.Not)), operand2);
                        }

                        if (op.NegateRight)
                        {
                            operand = new UnaryOperatorExpression(new UnaryOperator(Convert.ToInt32(MacroExpressionOperator.Not)), operand);
                        }

                        // The raw operator id is mapped to MacroExpressionOperator; the most
                        // recently pushed operand is passed to the constructor first.
                        BinaryOperatorExpression item = new BinaryOperatorExpression(new BinaryOperator(Convert.ToInt32(EnumMapper.ConvertEnumStrict<MacroExpressionOperator>((MACRO_OPERATORS)operId))), operand, operand2);
                        e.Push(item);
                    }
                }
            }
        }

        /// <summary>
        /// Renders an expression tree into one shared StringBuilder by recursive Accept calls,
        /// resolving entity references against the controller.
        /// </summary>
        private sealed class ExpressionTextVisitor : IExpressionVisitor
        {
            private Controller controller;

            public StringBuilder Text = new StringBuilder();

            public ExpressionTextVisitor(Controller controller)
            {
                this.controller = controller;
            }

            public object Visit(ValueExpression exprValue)
            {
                EntityValueToken token = exprValue.Value as EntityValueToken;
                if (token != null)
                {
                    EntityKey address = new EntityKey(token.Entity);
                    Entity entity = EntityAddressing.ResolveEntity(address, controller);
                    string prefix = "";
                    // Only doors and lift floors get a type prefix; every other entity type shows
                    // its name alone.
                    switch (address.EntityType)
                    {
                        case ENTITY_ENUM_T.ENTITY_DOOR:
                            prefix = ResourceStrings.GetString(15486);
                            break;
                        case ENTITY_ENUM_T.ENTITY_LIFT_FLOOR:
                            prefix = ResourceStrings.GetString(15489);
                            break;
                    }

                    Text.Append(string.Concat(prefix, entity.Name));
                }
                else
                {
                    // Numeric tokens, including database numbers, are written with their own
                    // ToString.
                    Text.Append(exprValue.Value.ToString());
                }

                return Text;
            }

            public object Visit(UnaryOperatorExpression exprOperator)
            {
                // A unary node writes no operator text, only the opening and closing resource
                // strings around its operand.
                Text.Append(ResourceStrings.GetString(15492));
                exprOperator.Operand.Accept(this);
                Text.Append(ResourceStrings.GetString(15497));
                return Text;
            }

            public object Visit(BinaryOperatorExpression exprOperator)
            {
                Text.Append(ResourceStrings.GetString(15500));
                exprOperator.LHS.Accept(this);
                // The operator is written as its numeric id, not as a symbol.
                Text.Append(exprOperator.Operator.Id.ToString());
                exprOperator.RHS.Accept(this);
                Text.Append(ResourceStrings.GetString(15497));
                return Text;
            }
        }

        [Serializable]
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// These static delegates have the same signatures as the instance methods below on
            /// Instance.
            /// </summary>
            public static Predicate<IntercomLiftDoorMapping> AlwaysTrueIntercomMapping;

            public static Func<LANModuleBase, bool> HasLanModule;

            public static Func<Input, bool> HasInput;

            public static Func<Auxiliary, bool> HasAuxiliary;

            public static Func<EMSFloorMapping, bool> HasFloorMapping;

            public static Func<RfRemote, bool> HasActiveRfRemote;

            public static Func<byte[], int> ByteArrayLength;

            public static Func<Card, Guid> CardGuidSelector;

            public static Predicate<Card> CardCredentialFilter;

            public static Predicate<Card> CardEnabledFilter;

            public static Func<UserQualification, int> GetQualificationOrder;

            public static Predicate<bool> IsTrue;

            public static Func<Entity, bool> HasEntity;

            public static Func<MacroStatement, int> GetStatementIndex;

            public static Func<MACROP_T, uint> GetMacroOperatorValue;

            public static Func<Macro, long> GetMacroId;

            /// <summary>
            /// Single shared instance on which the predicate and selector methods are called.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();

            internal bool AcceptIntercomLiftDoor(IntercomLiftDoorMapping mapping)
            {
                return true;
            }

            internal bool IsLanModulePresent(LANModuleBase module)
            {
                return module != null;
            }

            internal bool IsInputPresent(Input input)
            {
                return input != null;
            }

            internal bool IsAuxiliaryPresent(Auxiliary auxiliary)
            {
                return auxiliary != null;
            }

            /// <summary>
            /// Checks the mapping's LiftFloor, not the mapping itself.
            /// </summary>
            internal bool IsFloorMappingPresent(EMSFloorMapping mapping)
            {
                return mapping.LiftFloor != null;
            }

            /// <summary>
            /// A remote counts as active only when it has a user and its state is in
            /// ActiveCredentialStates; a remote without a user is inactive whatever its state.
            /// </summary>
            internal bool IsRfRemoteActive(RfRemote remote)
            {
                if (remote.User != null)
                {
                    return CredentialBase.ActiveCredentialStates.Contains(remote.State);
                }

                return false;
            }

            internal int GetByteArrayLength(byte[] bytes)
            {
                return bytes.Length;
            }

            internal Guid GetCardGuid(Card card)
            {
                return card.ID;
            }

            /// <summary>
            /// Same rule as for RF remotes: a card needs both a user and a state in
            /// ActiveCredentialStates.
            /// </summary>
            internal bool IsCardActive(Card card)
            {
                if (card.User != null)
                {
                    return CredentialBase.ActiveCredentialStates.Contains(card.State);
                }

                return false;
            }
        }
    }
}
