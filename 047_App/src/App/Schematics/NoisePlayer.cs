/*
 * Plays stored media sounds on a dedicated background thread fed by a single pending request.
 * PlaySound, PlayMediaAsync and Stop write the requested media and repetition under _syncObj, set
 * _shouldUpdate and pulse. Consume waits for that flag, copies the request and plays it. Only the
 * latest request is kept, so calls made before the thread wakes overwrite earlier ones. Media
 * fetched by id is cached for the life of the instance.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using System.IO;
using System.Media;
using System.Threading;

namespace App.Schematics
{
    public class NoisePlayer : IDisposable
    {
        readonly SoundPlayer _player;
        readonly Thread _thread;
        volatile bool _threadShouldQuit;

        readonly object _syncObj;
        /// <summary>
        /// Set by every request and cleared by Consume once it takes the request; also checked
        /// between repetitions so a newer request can end a run.
        /// </summary>
        bool _shouldUpdate;
        bool _asyncRequested;

        MediaFileData mediaFileData;
        RepetitionType repetitionType;

        readonly Dictionary<Guid, MediaFileData> _cachedMedia;

        public NoisePlayer()
        {
            _cachedMedia = new Dictionary<Guid, MediaFileData>();
            _player = new SoundPlayer();
            _syncObj = new object();
            _thread = new Thread(Consume);
            _thread.IsBackground = true;
            _thread.Start();
        }

        public void PlaySound(Guid mediaId, RepetitionType repetitionType)
        {
            var mediaFileData = GetMediaFileData(mediaId);
            // An id that resolves to no media is ignored, and whatever is already playing
            // continues.
            if (mediaFileData == null) return;

            lock (_syncObj)
            {
                _shouldUpdate = true;
                _asyncRequested = false;
                this.mediaFileData = mediaFileData;
                this.repetitionType = repetitionType;

                Monitor.Pulse(_syncObj);
            }
        }

        public void PlayMediaAsync(MediaFileData mediaFileData)
        {
            if (mediaFileData == null) return;

            lock (_syncObj)
            {
                _shouldUpdate = true;
                _asyncRequested = true;
                this.mediaFileData = mediaFileData;
                this.repetitionType = RepetitionType.Once;

                Monitor.Pulse(_syncObj);
            }
        }

        public void Stop()
        {
            lock (_syncObj)
            {
                _shouldUpdate = true;
                // Null media is the signal for Consume to stop the player.
                mediaFileData = null;

                Monitor.Pulse(_syncObj);
            }
        }
        
        MediaFileData GetMediaFileData(Guid mediaId)
        {
            if (!_cachedMedia.TryGetValue(mediaId, out var mediaFileData))
            {
                mediaFileData = ClientContext.ClientSession.DataServices.GetObjectById<MediaFileData>(mediaId);
                // A missing result is not cached, so the same id is fetched again on the next
                // request.
                if (mediaFileData == null) return null;
                _cachedMedia.Add(mediaId, mediaFileData);
            }

            return mediaFileData;
        }

        void Consume()
        {
            while (!_threadShouldQuit)
            {
                try
                {
                    MediaFileData mediaFileDataRef;
                    RepetitionType repetitionTypeRef;

                    lock (_syncObj)
                    {
                        // The wait runs in a loop on the flag rather than on the pulse alone, so a
                        // request made before the thread starts waiting is not lost.
                        while (!_shouldUpdate)
                        {
                            Monitor.Wait(_syncObj);
                        }

                        mediaFileDataRef = this.mediaFileData;
                        repetitionTypeRef = this.repetitionType;
                        _shouldUpdate = false;
                    }

                    if (mediaFileDataRef == null)
                    {
                        _player.Stop();
                        continue;
                    }

                    using (var ms = new MemoryStream(mediaFileDataRef.FileData))
                    {
                        _player.Stream = ms;
                        _player.Load();
                    }

                    // Continuous playback loops until a later request or Stop makes Consume call
                    // the player again.
                    if (repetitionTypeRef == RepetitionType.Continuously) //Infinite
                    {
                        _player.PlayLooping();
                    }
                    else
                    {
                        // Plays (int)repetitionTypeRef + 1 times: a value of 2 runs i = 0, 1, 2.
                        // With PlaySync each pass blocks until the clip ends, and the check below
                        // then lets a newer request end the run.
                        for (var i = 0; i <= (int) repetitionTypeRef; i++) //0 based index;
                        {
                            if (_asyncRequested)
                            {
                                _player.Play();
                            }
                            else
                            {
                                _player.PlaySync();
                            }

                            lock (_syncObj)
                            {
                                if (_shouldUpdate) break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop continues, so one bad media file does not end
                    // the thread.
                    Log.WriteException(LogLevel.ERROR, ex, "Error in NoiseManager thread");
                }
            }
        }

        public void Dispose()
        {
            // The flag is set before Stop pulses, so the waiting thread wakes, stops playback and
            // then leaves the loop on its next check.
            _threadShouldQuit = true;
            Stop();
            _player.Dispose();
        }
    }
}
