/*
 * Tracks the status of registered hosted services and raises StateChanged with an image matching
 * each service's state. Register builds a CacheEntry for each service, indexed both by a
 * service@machine string and by a caller key, with an optional ImageSet derived from a supplied
 * image. StartAll reports the current state of every entry and then starts a polling timer. Each
 * tick refreshes every entry and raises the event only when a status differs from the last one
 * seen. StopAll halts polling without removing registrations.
 */
using DevExpress.Utils.Svg;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using Properties = IXLAVO.Integriti.Client.Properties;

namespace Singletons
{
    public class SvgImageCache : IDisposable
    {
        /// <summary>
        /// Holds four variants of one icon: Running and Stopped carry an overlay group copied from
        /// resources, while Starting and Stopping are unchanged clones.
        /// </summary>
        private class ImageSet
        {
            internal ImageSet(SvgImage source)
            {
                RunningImage = (SvgImage)source.Clone();
                StartingImage = (SvgImage)source.Clone();

                SvgGroup group = new SvgGroup();
                // Offset and scale are relative to the clone's size; for a 32x32 image and a 16x16
                // overlay, the group moves by about 18.3 on each axis and scales by 32/16*1.4 =
                // 2.8.
                group.Transformations.Add(new SvgTranslate(new double[] { RunningImage.Width / 1.75, RunningImage.Height / 1.75 }));
                group.Transformations.Add(new SvgScale(new double[] { RunningImage.Width / Properties.Resources.ServiceRunningOverlay.Width * 1.4, RunningImage.Height / Properties.Resources.ServiceRunningOverlay.Height * 1.4 }));
                foreach (var element in Properties.Resources.ServiceRunningOverlay.Root.Elements)
                {
                    // Elements are deep-copied rather than added directly, so each ImageSet gets
                    // its own overlay elements.
                    group.Elements.Add(element.DeepCopy(null));
                }
                RunningImage.Root.Elements.Add(group);

                StoppedImage = (SvgImage)source.Clone();
                StoppingImage = (SvgImage)source.Clone();

                group = new SvgGroup();
                group.Transformations.Add(new SvgTranslate(new double[] { StoppedImage.Width / 1.75, StoppedImage.Height / 1.75 }));
                group.Transformations.Add(new SvgScale(new double[] { StoppedImage.Width / Properties.Resources.ServiceStoppedOverlay.Width * 1.4, StoppedImage.Height / Properties.Resources.ServiceStoppedOverlay.Height * 1.4 }));
                foreach (var element in Properties.Resources.ServiceStoppedOverlay.Root.Elements)
                {
                    group.Elements.Add(element.DeepCopy(null));
                }
                StoppedImage.Root.Elements.Add(group);
            }

            public SvgImage RunningImage { get; private set; }
            public SvgImage StoppedImage { get; private set; }
            public SvgImage StartingImage { get; private set; }
            public SvgImage StoppingImage { get; private set; }

            /// <summary>
            /// Paused and every pending state except StartPending map to the Stopping image;
            /// NotFound and any unlisted state yield null.
            /// </summary>
            public SvgImage GetImage(HostedService.ServiceState _tCurrentStatus)
            {
                switch (_tCurrentStatus)
                {
                    case HostedService.ServiceState.NotFound:
                        return null;
                    case HostedService.ServiceState.Stopped:
                        return StoppedImage;
                    case HostedService.ServiceState.StartPending:
                        return StartingImage;
                    case HostedService.ServiceState.StopPending:
                    case HostedService.ServiceState.ContinuePending:
                    case HostedService.ServiceState.PausePending:
                    case HostedService.ServiceState.Paused:
                        return StoppingImage;
                    case HostedService.ServiceState.Running:
                        return RunningImage;
                }
                return null;
            }
        }

        private class CacheEntry
        {
            private HostedService.ServiceState mLastKnownStatus;

            internal CacheEntry(ImageSet _tImages, HostedService _tService, object _tTag)
            {
                Images = _tImages;
                Service = _tService;
                Tag = _tTag;

                // Seeding with the current status means a non-forced refresh raises nothing unless
                // the status has changed since registration.
                mLastKnownStatus = Service.Status;
            }

            internal ImageSet Images { get; private set; }
            internal HostedService Service { get; private set; }
            internal object Tag { get; private set; }

            internal void Refresh(SvgImageCache _tParent, bool _bForceNotification)
            {
                var _tNewStatus = Service.Status;
                // Forced refreshes notify even when the status is unchanged; Images is null when
                // no override image was registered, so the event then carries a null image.
                if ((_tNewStatus != mLastKnownStatus) || _bForceNotification)
                {
                    _tParent.OnStateChanged(
                        new ServiceStatusEventArgs(
                            Service.ServiceName, Service.DisplayName,
                            _tNewStatus, 
                            Images?.GetImage(_tNewStatus), 
                            Tag
                    ));
                    // Updated only after raising, so if a handler throws, the old status is kept
                    // and the change is reported again on the next refresh.
                    mLastKnownStatus = _tNewStatus;
                }
            }
        }

        public event EventHandler<ServiceStatusEventArgs> StateChanged;

        private NonReEntrantTimer mTimer = null;
        private Dictionary<String, CacheEntry> mRecords = new Dictionary<string, CacheEntry>();
        /// <summary>
        /// Maps the caller's key to the same entry stored in mRecords; StartService and StopService
        /// look services up here.
        /// </summary>
        private Dictionary<Object, CacheEntry> mKeyLookup = new Dictionary<object, CacheEntry>();

        public SvgImageCache()
        {
            // Created with an infinite due time, so no polling happens until StartAll.
            mTimer = new NonReEntrantTimer(TimerFunc, nameof(SvgImageCache), null, System.Threading.Timeout.Infinite);
        }

        private void OnStateChanged(ServiceStatusEventArgs _tArgs)
        {
            StateChanged?.Invoke(this, _tArgs);
        }

        public void Register(
            String _sServiceName, 
            String _sServiceMachineName, 
            SvgImage _tOverrideImage, 
            Object _tKey)
        {
            String _sNameLookup = String.Format("{0}@{1}", _sServiceName, _sServiceMachineName);
            var _tService = new HostedService(_sServiceName, _sServiceMachineName);
            var _tIR = new CacheEntry(_tOverrideImage != null ? new ImageSet(_tOverrideImage) : null, _tService, _tKey);
            // Dictionary.Add throws ArgumentException for a repeated service@machine name or a
            // repeated key.
            mRecords.Add(_sNameLookup, _tIR);
            mKeyLookup.Add(_tKey, _tIR);
        }

        public void StopService(Object _tKey)
        {
            // An unknown key throws KeyNotFoundException.
            mKeyLookup[_tKey].Service.Stop();
        }

        public void StartService(Object _tKey)
        {
            mKeyLookup[_tKey].Service.Start();
        }

        public void StartAll()
        {
            foreach (var _tIR in mRecords.Values)
            {
                _tIR.Refresh(this, true);
            }
            // The forced refresh above gives listeners an initial state for every entry; polling
            // then begins after 1000 ms and repeats every DefaultServiceStatusRefreshMsecs.
            mTimer.Change(1000, Properties.Resources.DefaultServiceStatusRefreshMsecs);
        }
        public void StopAll()
        {
            // Only disables the timer; entries keep their last known status, and a later StartAll
            // notifies all of them again.
            mTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        private void TimerFunc(Object _tState)
        {
            {
                foreach (CacheEntry _tIR in mRecords.Values)
                {
                    _tIR.Refresh(this, false);
                }
            }
        }

        public void Dispose()
        {
            mTimer?.Dispose();
        }
    }
}
