/*
 * Turns a web request into an action invocation that is ready to run. It first looks up the target
 * entity by id. A named action is cloned with a fresh id and the request's timer. For any other
 * entity, an action is created from the requested type and filled in from the request. Area
 * actions that would turn on first check the area's inputs, and may return a fail or an
 * isolate-and-arm invocation in place of the plain one.
 */
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Integriti.DbObjectDtos;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using DtosApp = IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using Action = IXLAVO.Integriti.DbObjects.Action;
using ActionEdgeType = IXLAVO.Integriti.DbObjectDtos.Dto.ActionEdgeType;
using ActionPredicate = IXLAVO.Integriti.DbObjectDtos.Dto.ActionPredicate;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public class ActionInvokingService : IActionInvokingService
    {
        private ISessionProvider _dbmanager;

        public ActionInvokingService(ISessionProvider dbmanager)
        {
            this._dbmanager = dbmanager;
        }

        /// <summary>
        /// The caller supplies the session, and all lookups here go through it.
        /// </summary>
        public ActionInvocation BuildActionInvocationFromRequest(DtosApp.InvokeActionRequest webRequest, ISession session)
        {
            //find the entity
            var entity = session.GetObject<Entity>(webRequest.EntityId);

            // Edge and originator are set before branching, so the named-action path and the
            // plain-action path both carry them.
            var actionInvocation = new GeneralActionInvocation()
            {
                Edge = webRequest.ActionEdgeType.FromDto(),
                OriginatorID = webRequest.OriginatorId
            };
            // A missing entity becomes a 404 before any action is created or looked up.
            if (entity is null)
            {

                throw new SkycommandshipResponseException(HttpStatusCode.NotFound, $"Specified entity wasn't not found");
            }

            // The stored action is copied, not used directly, so the stored definition is never
            // changed; the copy gets a new Guid and the request's timer.
            if (entity is NamedAction namedAction)
            {
                var t = namedAction.Action.GetType();
                // This creates an instance of the stored action's exact runtime type, which needs
                // a parameterless constructor.
                var action = Activator.CreateInstance(t) as Action;

                PropertyCopy.CopyAnonymous(namedAction.Action, action);
                action.ID = Guid.NewGuid();
                action.SetPrimaryTimeParameter(TimeSpan.FromMilliseconds(webRequest.TimerMs));

                actionInvocation.DboAction = action;
                return actionInvocation;
            }
            else
            {

                var actionType = webRequest.ActionType.FromDto();

                // If the requested type cannot be created, a 400 is returned naming the action
                // type's description and the entity.
                var action = Action.CreateAction(actionType);
                if (action == null)
                {
                    throw new SkycommandshipResponseException(HttpStatusCode.BadRequest, $"Failed to instantiate specified action, " + $"{EnumDescriptionTypeConverter.GetEnumDescription(actionType)} for {entity.Name}");
                }

                // Only entity actions take the looked-up entity as their affected object; other
                // actions ignore it.
                if (action is EntityAction)
                {
                    action.SetAffectedObject(entity);
                }
                // The qualifier is matched by GID, and with no match it stays null.
                action.Qualifier = session.CreateLinqQuery<Entity>().Where(x => x.GID == webRequest.QualifierGID).FirstOrDefault();
                action.InvertQualifier = webRequest.InvertQualifier;
                action.OnAssert = webRequest.OnAssert.FromDto();
                action.OnDeAssert = webRequest.OnDeAssert.FromDto();

                // Door actions also take the genre and the primary timer from the request.
                if (action is DoorActionBase doorActionBase)
                {
                    doorActionBase.Genre = webRequest.Genre.FromDto();
                    doorActionBase.SetPrimaryTimeParameter(TimeSpan.FromMilliseconds(webRequest.TimerMs));
                }

                if (action is AreaActionBase areaActionBase)
                {
                    areaActionBase.AreaActionType = webRequest.AreaActionType.FromDto();
                    // Because && binds tighter than ||, this is true when the firing edge's
                    // predicate is TurnOn: Assert with OnAssert TurnOn, or DeAssert with
                    // OnDeAssert TurnOn.
                    if (webRequest.ActionEdgeType == ActionEdgeType.Assert && webRequest.OnAssert == ActionPredicate.TurnOn
                        || webRequest.ActionEdgeType == ActionEdgeType.DeAssert && webRequest.OnDeAssert == ActionPredicate.TurnOn)
                    {

                        // The entity is cast to Area here; an input counts if any state-mask flag
                        // is set or it is sticky-isolated.
                        var stickys = (entity as Area).Inputs.Where(x =>
                        {
                            if(((InputState)x.Input.State).StateMask.State1) return true;
                            if(((InputState)x.Input.State).StateMask.State2) return true;
                            if(((InputState)x.Input.State).StateMask.State3) return true;
                            if(((InputState)x.Input.State).StateMask.State4) return true;
                            if(((InputState)x.Input.State).StateMask.State5) return true;
                            if(((InputState)x.Input.State).StateMask.State6) return true;
                            if(((InputState)x.Input.State).StateMask.State7) return true;
                            if(((InputState)x.Input.State).StateMask.State8) return true;
                            if(((InputState)x.Input.State).StateMask.State9) return true;
                            if(((InputState)x.Input.State).StateMask.State10) return true;
                            if(((InputState)x.Input.State).StateMask.State11) return true;
                            if(((InputState)x.Input.State).StateMask.State12) return true;
                            if(((InputState)x.Input.State).StateMask.Spare) return true;
                            if(((InputState)x.Input.State).StateMask.State14) return true;
                            if(((InputState)x.Input.State).StateMask.State15) return true;
                            if(((InputState)x.Input.State).StateMask.State16) return true;
                            return ((InputState)x.Input.State).StickyIsolate;
                        });
                        // Unsealed inputs are the counted ones without State16 set, and the area
                        // action type decides the outcome only when at least one exists.
                        var unsealedStickys = stickys.Where(x => !((InputState)x.Input.State).StateMask.State16);
                        if (unsealedStickys.Count() > 0)
                        {
                            if (areaActionBase.AreaActionType == AreaActionTypes.FailArmUnsealed)
                            {
                                // The details list every counted input with its state summary, not
                                // only the unsealed ones.
                                return new ActionInvocation_FailOnUnsealedInputs()
                                {
                                    Result = SkycommandActionStatusMessage.Results.Fail_Arm_UnsealedInputs,
                                    Details = stickys.Select(x => $"{x.Input.Name}: {x.Input.State.Summary}").ToList(),
                                     OriginatorID = webRequest.OriginatorId
                                };
                            }
                            else if (areaActionBase.AreaActionType == AreaActionTypes.IsolateAndArm)
                            {
                                // All counted inputs are handed over for isolation, together with
                                // the area action to run after them.
                                return new ActionInvocation_IsolateAndArm()
                                {
                                    ArmAction = areaActionBase,
                                    InputsToIsolate = stickys.Select(x => x.Input).ToList(),
                                    OriginatorID = webRequest.OriginatorId
                                };

                            }
                        }        
                    }
                }

                // Other area action types, and areas with no unsealed inputs, fall through to the
                // plain invocation.
                actionInvocation.DboAction = action;

            

                return actionInvocation;
            }
        }

    }
}
