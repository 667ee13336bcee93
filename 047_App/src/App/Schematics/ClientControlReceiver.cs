/*
 * Reacts to client-control messages pushed by the notification service. Each message is first
 * checked against this client's connection id, host name and current operator or role. It is then
 * marshalled onto the UI thread and applied as a series of independent actions on the parent
 * handler: layout, maximize, sound, opening items, web page, slideshow and schematic zoom. A
 * lockdown request is acted on before the operator check, so it takes effect on a matching
 * workstation whichever operator is signed in. Sound goes through a NoisePlayer owned by this
 * instance, which Dispose releases together with the event subscription.
 */
using System;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;

namespace App.Schematics
{
    public class ClientControlReceiver : IDisposable
    {
        readonly ClientControlHandlerBase _parent;
        readonly ISynchronizeInvoke _synchronizeInvoke;
        
        /// <summary>
        /// Separate 500 ms throttles for the single-tab and TD-window open modes, so a burst of
        /// messages in one mode is throttled independently of the other.
        /// </summary>
        readonly ThrottledAction _debounceActionTabSheet = new ThrottledAction(TimeSpan.FromMilliseconds(500));
        readonly ThrottledAction _debounceActionTdForm = new ThrottledAction(TimeSpan.FromMilliseconds(500));
        
        readonly NoisePlayer _noiseMaker;

        public ClientControlReceiver(ClientControlHandlerBase parent, ISynchronizeInvoke synchronizeInvoke)
        {
            _parent = parent;
            _synchronizeInvoke = synchronizeInvoke;
            
            // The player is created even when the feature is off, so StopSound and Dispose can
            // always use it.
            _noiseMaker = new NoisePlayer();

            // With the feature off no handler is attached and no message is ever processed;
            // Dispose still runs its unsubscribe either way.
            if (!EntityInfo.ClientControlFeatureEnabled) return;

            ClientContext.ClientSession.Services.NotificationServices.ClientControlMessageReceived += NotificationServices_ClientControlMessageReceived;
        }

        public void StopSound()
        {
            _noiseMaker.Stop();
        }
        
        /// <summary>
        /// Each check returns early on a mismatch, and an empty target list means no restriction at
        /// that level.
        /// </summary>
        void NotificationServices_ClientControlMessageReceived(object sender, PuppetMasterEventArgs e)
        {
            //Check if this message is for this workstation
            if (e.Message.ActionClientUidsToShowOn.Any() && !e.Message.ActionClientUidsToShowOn.Contains(ClientContext.ClientSession.ClientConnectionId)) return;

            //Check if this workstation is meant to receive this
            if (e.Message.ActionWorkstationsToShowOn.Any())
            {
                //If there is a list of workstations, but this workstation is not included in that list, then...
                if (!e.Message.ActionWorkstationsToShowOn.Any(workstation => workstation.Equals(Util.GetHostName(), StringComparison.InvariantCultureIgnoreCase))) return;
            }

            //Enter LockDown Mode
            if (e.Message.EnterLockDownMode)
            {
                // This runs before the operator check, so a lockdown reaches the workstation even
                // when the signed-in operator is not targeted.
                InactivityTimeoutManager.RestartForLockout(Util.GetHostName());
            }

            //Check if this operator is meant to receive this
            bool applyToAll = e.Message.ActionOperatorsToShowOn.Any() && e.Message.ActionOperatorsToShowOn.Contains(ClientContext.ClientSession.CurrentOperator.ID);
            // An operator without an operator type can only match through the operator id list.
            bool applyToRole = e.Message.ActionOperatorRolesToShowOn.Any() && ClientContext.ClientSession.CurrentOperator.OperatorType != null && e.Message.ActionOperatorRolesToShowOn.Contains(ClientContext.ClientSession.CurrentOperator.OperatorType.ID);

            // The operator check applies only when at least one list is non-empty, and then a
            // match in either list is enough. For example, with operators [A] and roles [R],
            // operator B holding role R passes through the role check, while B with no operator
            // type is rejected.
            if (e.Message.ActionOperatorsToShowOn.Any() || e.Message.ActionOperatorRolesToShowOn.Any())
            {
                if (!applyToAll && !applyToRole) return;
            }

            //Move this to the main UI thread
            if (_synchronizeInvoke.InvokeRequired)
            {
                // BeginInvoke queues the work and returns at once, so the notification thread is
                // not held while the UI acts on the message.
                _synchronizeInvoke.BeginInvoke(new Action<PuppetMasterEventArgs>(ProcessNotification), new object[] { e });
                return;
            }

            ProcessNotification(e);
        }

        void ProcessNotification(PuppetMasterEventArgs e)
        {
            // Each action has its own try/catch, so a logged failure in one step does not prevent
            // the later steps from running.
            try
            {
                // Guid.Empty means no layout change was requested.
                if (e.Message.ControlWorkstationSystemLayoutID != Guid.Empty) _parent.SetLayoutById(e.Message.ControlWorkstationSystemLayoutID, false);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Restore Window Layout");
            }

            try
            {
                if (!e.Message.ControlWorkstationNoMaximize) _parent.MainForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Maximize Window");
            }

            try
            {
                //Control the sound files
                if (e.Message.ControlWorkstationPlaySound != Guid.Empty)
                {
                    _noiseMaker.PlaySound(e.Message.ControlWorkstationPlaySound, (RepetitionType)e.Message.ControlWorkstationPlaySoundRepetition);
                }
                else if (e.Message.ControlWorkstationStopPlayingSound)
                {
                    _noiseMaker.Stop();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Control Sound");
            }

            try
            {
                //Show the entity
                if (((ClientControlItemSelectMode)e.Message.ActionItemsSelectMode != ClientControlItemSelectMode.None) && e.Message.ActionItemsToShow != null && e.Message.ActionItemsToShow.Any())
                {
                    switch ((ClientControlWindowOpenMode)e.Message.ActionWindowOpenMode)
                    {
                        case ClientControlWindowOpenMode.ModelessSingleTab:
                            _debounceActionTabSheet.Debounce(() => _parent.HandlePuppetMasterMessage(e.Message));
                            break;
                        case ClientControlWindowOpenMode.ModelessTdWindow:
                            _debounceActionTdForm.Debounce(() => _parent.HandlePuppetMasterMessage(e.Message));
                            break;
                        case ClientControlWindowOpenMode.ModelessMultiTab:
                        default:
                            _parent.HandlePuppetMasterMessage(e.Message);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Show Entities");
            }

            try
            {
                //Show the web browser
                if (!string.IsNullOrWhiteSpace(e.Message.ActionUrlToShow))
                {
                    _parent.OpenWebBrowserPanel(false, e.Message.ActionUrlToShow);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Show Web Browser");
            }

            try
            {
                // If both slideshow flags are set, only the start is applied.
                if(e.Message.ControlSlideshowStart)
                {
                    _parent.OnLoadStarted();
                }
                else if (e.Message.ControlSlideshowStop)
                {
                    _parent.OnLoadCompleted();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Control Slideshow");
            }

            try
            {
                //Reset Schematic Map Zoom
                if ((ClientControlSchematicMapZoomMode)e.Message.ActionSchematicMapZoomMode != ClientControlSchematicMapZoomMode.None)
                {
                    _parent.ResetSchematicMapZoom((ClientControlSchematicMapZoomMode)e.Message.ActionSchematicMapZoomMode);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Reset Schematic Map Zoom");
            }
        }

        public void Dispose()
        {
            // The handler is detached before the player is disposed, so that any later message
            // does not reach a disposed player.
            ClientContext.ClientSession.Services.NotificationServices.ClientControlMessageReceived -= NotificationServices_ClientControlMessageReceived;
            _noiseMaker.Dispose();
        }
    }
}
