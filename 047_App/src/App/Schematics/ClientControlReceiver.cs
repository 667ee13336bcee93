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
    /// <summary>
    /// Receives remote control messages for this workstation, filters them by connection, host name
    /// and operator, then carries out the requested actions on the UI thread.
    /// </summary>
    public class ClientControlReceiver : IDisposable
    {
        readonly ClientControlHandlerBase _parent;
        readonly ISynchronizeInvoke _synchronizeInvoke;
        
        /// <summary>
        /// Rapid repeated show requests within 500 ms collapse into one, so a burst of messages
        /// does not open many single-tab or TD windows. Each open mode has its own throttle.
        /// </summary>
        readonly ThrottledAction _debounceActionTabSheet = new ThrottledAction(TimeSpan.FromMilliseconds(500));
        readonly ThrottledAction _debounceActionTdForm = new ThrottledAction(TimeSpan.FromMilliseconds(500));
        
        readonly NoisePlayer _noiseMaker;

        public ClientControlReceiver(ClientControlHandlerBase parent, ISynchronizeInvoke synchronizeInvoke)
        {
            _parent = parent;
            _synchronizeInvoke = synchronizeInvoke;
            
            _noiseMaker = new NoisePlayer();

            // When the feature is off, nothing is subscribed, but the sound player still exists so
            // StopSound and Dispose keep working.
            if (!EntityInfo.ClientControlFeatureEnabled) return;

            ClientContext.ClientSession.Services.NotificationServices.ClientControlMessageReceived += NotificationServices_ClientControlMessageReceived;
        }

        public void StopSound()
        {
            _noiseMaker.Stop();
        }
        
        /// <summary>
        /// Filters run in order: connection id, then host name, then operator. An empty list at any
        /// stage means the message is not restricted at that stage.
        /// </summary>
        void NotificationServices_ClientControlMessageReceived(object sender, PuppetMasterEventArgs e)
        {
            //Check if this message is for this workstation
            if (e.Message.ClientIds.Any() && !e.Message.ClientIds.Contains(ClientContext.ClientSession.ClientConnectionId)) return;

            //Check if this workstation is meant to receive this
            if (e.Message.Workstations.Any())
            {
                //If there is a list of workstations, but this workstation is not included in that list, then...
                if (!e.Message.Workstations.Any(workstation => workstation.Equals(Util.GetHostName(), StringComparison.InvariantCultureIgnoreCase))) return;
            }

            //Enter LockDown Mode
            if (e.Message.EnterLockDownMode)
            {
                // Lockdown is applied before the operator filter, so it affects every matching
                // workstation, whoever is logged on.
                InactivityTimeoutManager.RestartForLockout(Util.GetHostName());
            }

            //Check if this operator is meant to receive this
            bool applyToAll = e.Message.OperatorIDs.Any() && e.Message.OperatorIDs.Contains(ClientContext.ClientSession.CurrentOperator.ID);
            // An operator without an OperatorType can only be matched by operator id.
            bool applyToRole = e.Message.OperatorTypeIDs.Any() && ClientContext.ClientSession.CurrentOperator.OperatorType != null && e.Message.OperatorTypeIDs.Contains(ClientContext.ClientSession.CurrentOperator.OperatorType.ID);

            // The operator filter applies only if either list is given. A match on id or on role
            // is enough.
            if (e.Message.OperatorIDs.Any() || e.Message.OperatorTypeIDs.Any())
            {
                if (!applyToAll && !applyToRole) return;
            }

            //Move this to the main UI thread
            if (_synchronizeInvoke.InvokeRequired)
            {
                // Handlers touch forms, so they must run on the UI thread. BeginInvoke queues the
                // work without blocking the notification thread.
                _synchronizeInvoke.BeginInvoke(new Action<PuppetMasterEventArgs>(ProcessNotification), new object[] { e });
                return;
            }

            ProcessNotification(e);
        }

        /// <summary>
        /// Each action has its own try/catch so that one failing action does not stop the rest of
        /// the message. Failures are only logged.
        /// </summary>
        void ProcessNotification(PuppetMasterEventArgs e)
        {
            try
            {
                if (e.Message.SystemLayoutID != Guid.Empty) _parent.SetLayoutById(e.Message.SystemLayoutID, false);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Restore Window Layout");
            }

            try
            {
                if (e.Message.MaximizeWindow) _parent.MainForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Maximize Window");
            }

            try
            {
                //Control the sound files
                if (e.Message.PlaySoundMediaID != Guid.Empty)
                {
                    // A play request takes priority. StopPlayingSound is ignored when a sound id
                    // is also set.
                    _noiseMaker.PlaySound(e.Message.PlaySoundMediaID, e.Message.PlaySoundRepetition);
                }
                else if (e.Message.StopPlayingSound)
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
                if ((e.Message.ItemSelectMode != ClientControlItemSelectMode.None) && e.Message.EntitysToShow != null && e.Message.EntitysToShow.Any())
                {
                    switch (e.Message.WindowOpenMode)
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
                if (!string.IsNullOrWhiteSpace(e.Message.UrlToShow))
                {
                    _parent.OpenWebBrowserPanel(false, e.Message.UrlToShow);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Show Web Browser");
            }

            try
            {
                // Start takes priority over stop when both flags are set.
                if(e.Message.StartSlideshow)
                {
                    _parent.OnLoadStarted();
                }
                else if (e.Message.StopSlideshow)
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
                if (e.Message.SchematicMapZoomMode != ClientControlSchematicMapZoomMode.None)
                {
                    _parent.ResetSchematicMapZoom(e.Message.SchematicMapZoomMode);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Control Workstation Error: Failed to Reset Schematic Map Zoom");
            }
        }

        /// <summary>
        /// Unsubscribes so the session's event no longer holds this instance, then shuts down the
        /// sound thread.
        /// </summary>
        public void Dispose()
        {
            ClientContext.ClientSession.Services.NotificationServices.ClientControlMessageReceived -= NotificationServices_ClientControlMessageReceived;
            _noiseMaker.Dispose();
        }
    }
}
