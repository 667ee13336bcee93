using IXLAVO.Logging;
using IXLAVO.Integriti.DbObjects;
using App.Schematics;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.SharedTypes;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.Integration.Common.DTO;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    /// <summary>
    /// Defines a widget item which can display live and playback footage from CCTV.
    /// </summary>
    public class CCTVItem : WidgetItem
    {

        #region Default Mode Enum

        /// <summary>
        /// Defines the visibility settings of the playback controls.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum PlaybackControlVisibilityMode
        {
            /// <summary>
            /// Start playback control minimised
            /// </summary>
            [IRDescription("Start Minimised")]
            Minimised,
            /// <summary>
            /// Display playback control visible
            /// </summary>
            [IRDescription("Start Visible")]
            Visible,
            /// <summary>
            /// Hide playback control completely
            /// </summary>
            [IRDescription("Hidden (No Playback Control)")]
            Hidden
        }

        /// <summary>
        /// Defines the mode of play back.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CCTVPlayMode
        {
            /// <summary>
            /// This is the default mode, which does not playback just the live footage.
            /// </summary>
            [IRDescription("Live")]
            Live,
            /// <summary>
            /// This setting should always play back the video that is associated with the FIRST trigger that occurred on a specific context.
            /// </summary>
            [IRDescription("Playback (First Triggered)")]
            PlaybackFirstTriggered,
            /// <summary>
            /// This setting should always play back the video that is associated with the LAST trigger that occurred on a specific context.
            /// </summary>
            [IRDescription("Playback (Last Triggered)")]
            PlaybackLastTriggered
        }

        #endregion

        #region Members

        private CctvViewerCollection m_cctvFrame;

        #endregion

        #region Private Fields

        /// <summary>
        /// Associated objects of the last handled context, used to skip reloading video when a new
        /// context refers to the same items.
        /// </summary>
        private List<DBObject> m_referenceCCTVItems = new List<DBObject>();

        #endregion

        /// <summary>
        /// Initializes a new instance of the CCTVItem class.
        /// </summary>
        public CCTVItem()
            : base()
        {

        }

        #region Properties

        /// <summary>
        /// Controls the videos displayed in playback mode.
        /// </summary>
        [IRDisplayName("Play Mode")]
        [IRCategory("Settings")]
        [IRDescription("Select the initial play mode when loading video streams on this CCTV Item.")]
        public CCTVPlayMode PlayMode { get; set; }

        /// <summary>
        /// Sets the playback visibility setting for this CCTV Item.
        /// </summary>
        [IRDisplayName("Playback Control Visibility")]
        [IRDescription("Select the visibility of the playback controls for this CCTV Item. If Hidden is selected, playback control will not be available for this CCTV Item.")]
        [IRCategory("Settings")]
        public PlaybackControlVisibilityMode PlaybackControlVisibility { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create the control for this item
        /// </summary>
        public override System.Windows.Forms.Control CreateControl()
        {
            if (String.IsNullOrEmpty(DisplayText))
            {
                DisplayText = TS.Translate("CCTV View");
            }

            m_cctvFrame = new CctvViewerCollection();

            // Visible needs no setting here; the other two modes adjust the viewer panel before it
            // is shown.
            switch (PlaybackControlVisibility)
            {
                case PlaybackControlVisibilityMode.Minimised:
                    m_cctvFrame.IsPanelCollapsed = true;
                    break;
                case PlaybackControlVisibilityMode.Hidden:
                    m_cctvFrame.IsPanelVisible = true;
                    break;
            }


            m_cctvFrame.Show();
            
            this.m_cctvFrame.Name = string.Format("Control_{0}", this.UniqueNameId);

            return m_cctvFrame;
        }

        #endregion

        /// <inheritdoc />
        protected override void OnBoundContextChanged()
        {
            base.OnBoundContextChanged();

            // Assumes a current context is set whenever the bound context changes.
            var associatedObjects = ContextCache.CurrentContext.ExtractAssociatedItems();

            // Both lists are sorted by identity first, so the same items in a different order
            // count as unchanged and the viewers keep playing.
            var haveSameItems = m_referenceCCTVItems.OrderBy(item => item.GetIdentity()).SequenceEqual(associatedObjects.OrderBy(item => item.GetIdentity()));

            if (haveSameItems)
            {
                return;
            }

            // Only objects that have associated integrated devices produce video; with none,
            // existing viewers are cleared rather than left showing earlier footage.
            var associatedDevices = IXLAVO.Integriti.Integration.Client.Util.GetAssociatedDevices(associatedObjects);

            if (associatedDevices.Any())
            {
                ShowCCTVFootage(associatedDevices, ContextCache.CurrentContext);
            }
            else
            {
                m_cctvFrame.ClearViewers();
            }

            // Recorded after the viewers are updated, so an unchanged set is skipped next time
            // even when it had no devices.
            m_referenceCCTVItems = associatedObjects;
        }

        private void ShowCCTVFootage(List<IntegratedDeviceWithAssociation> toShow, WidgetContextBase context)
        {
            toShow.ForEach(
                deviceWithAssociation =>
                {
                    // Each device is saved through the default persistence context before its
                    // viewer is added.
                    Singletons.RemotePersistenceContext.ResolveReferences(new Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext), deviceWithAssociation.Device, false);
                }
            );
            m_cctvFrame.AddDevices(toShow, true);

            switch (PlayMode)
            {
                case CCTVPlayMode.PlaybackFirstTriggered:
                    // Playback begins the pre-event buffer of the endpoints before the first
                    // trigger time; a null trigger time gives a null start.
                    DateTimeOffset? dateTimeOffset = context.ExtractCCTVPlaybackTime(false) - IXLAVO.Integriti.Integration.Client.Util.ExtractPreEventVideoPlayBackTimeBuffer(toShow.Select(deviceWithAssociation => deviceWithAssociation.Device).OfType<IntegratedDeviceEndpoint>().ToList());
                    m_cctvFrame.PlayAt(dateTimeOffset);
                    break;
                case CCTVPlayMode.PlaybackLastTriggered:
                    // Same as above, measured from the last trigger instead of the first.
                    DateTimeOffset? dateTimeOffset2 = context.ExtractCCTVPlaybackTime(true) - IXLAVO.Integriti.Integration.Client.Util.ExtractPreEventVideoPlayBackTimeBuffer(toShow.Select(deviceWithAssociation => deviceWithAssociation.Device).OfType<IntegratedDeviceEndpoint>().ToList());
                    m_cctvFrame.PlayAt(dateTimeOffset2);
                    break;
                case CCTVPlayMode.Live:
                    // A null time means live footage.
                    m_cctvFrame.PlayAt(null);
                    break;
            }
            
        }

        /// <inheritdoc />
        public override void OnWidgetClosing()
        {
            base.OnWidgetClosing();
            // Viewers are cleared when the widget closes so streams do not keep running.
            m_cctvFrame.ClearViewers();
        }
    }
}
