/*
 * Animates multi-frame images. AddImage wraps an image in an AnimationState that reads its frame
 * count and per-frame delays, stores it in a dictionary keyed by the image, and starts one
 * background thread on first use. That thread advances frame indexes and raises each image's
 * FrameChanged handler. The real SelectActiveFrame call waits until a caller invokes
 * ApplyActiveFrames or ApplyActiveFrame. The dictionary is shared with that thread and guarded by
 * one ReaderWriterLockSlim, and each Image object is also used as a monitor around frame access.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;

namespace DesignTools
{
    /// <summary>
    ///     Singleton design pattern.  Use the Instance property to access the AnimatedImageCache
    /// </summary>
    public sealed class AnimatedImageCache
    {
        static AnimatedImageCache _AnimatedImageCache;
        /// <summary>
        /// Created by the first AddImage that stores an animated image, and never replaced or
        /// stopped afterwards.
        /// </summary>
        Thread _animationThread;
        //bool for drawing animation frames
        bool _animationFrameDirty;

        //need to lock when using this dictionary
        Dictionary<Image, AnimationState> _imageInformations;

        Quadrant _samplingAlgorithm;
        
        //lock for controlling data operations
        ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        //delay for animation thread checking
        int _animationDelay = 1000 / 20;

        AnimatedImageCache()
        {
        }

        /// <summary>
        ///     Instance of the AnimatedImageCache
        /// </summary>
        public static AnimatedImageCache Instance
        {
            get
            {
                if (_AnimatedImageCache == null)
                {
                    _AnimatedImageCache = new AnimatedImageCache();
                }

                return _AnimatedImageCache;
            }
        }

        /// <summary>
        ///     Adds an image to be managed by the AnimatedImageCache
        /// </summary>
        /// <param name="image">Image to animate.</param>
        /// <param name="frameChangedHandler">Eventhandler that is fired when a new frame is to be invalidated</param>
        public void AddImage(Image image, EventHandler frameChangedHandler, bool loop)
        {
            if (image != null)
            {
                // The state is built under the image's monitor because its constructor reads
                // frames and properties from the image; IsAnimated locks the same image again,
                // which monitors allow since they are reentrant.
                AnimationState animatedInfo = null;
                lock (image)
                {
                    animatedInfo = new AnimationState(image, loop);
                }

                // Drops any earlier entry for this image first, so re-adding replaces its state
                // instead of making Dictionary.Add throw on a duplicate key.
                RemoveImage(image, frameChangedHandler);

                _lock.EnterWriteLock();
                try
                {
                    // Single-frame images are not stored, so they get no handler calls and
                    // ApplyActiveFrame ignores them.
                    if (animatedInfo.IsAnimated)
                    {
                        if (_imageInformations == null)
                        {
                            _imageInformations = new Dictionary<Image, AnimationState>();
                        }

                        animatedInfo.FrameChanged = frameChangedHandler;
                        _imageInformations.Add(image, animatedInfo);

                        // One thread serves every image; as a background thread it does not keep
                        // the process alive.
                        if (_animationThread == null)
                        {
                            _animationThread = new Thread(new ThreadStart(AnimationThread));
                            _animationThread.Name = typeof(AnimatedImageCache).Name;
                            _animationThread.IsBackground = true;
                            _animationThread.Start();
                        }
                    }
                }
                finally
                {
                    _lock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        ///     Sets the delay of the animation thread from a speed factor.
        ///     The delay never goes below 50 milliseconds.
        /// </summary>
        /// <param name="percent">The speed factor</param>
        public void SetSpeedFactor(double percent)
        {
            // The 50 ms base tick is divided by the factor and floored at 50: 0.5 gives 100 ms,
            // 1.0 gives 50 ms, and 2.0 computes 25, which is raised to 50, so the factor can only
            // slow the tick.
            _animationDelay = System.Math.Max(50, (int)(50.0 / percent));

        }

        public Quadrant SamplingAlgorithm
        {
            get
            {
                return _samplingAlgorithm;
            }
            private set
            {
                _samplingAlgorithm = value;
            }
        }

        /// <summary>
        /// Each pass adds 5 to every active state's elapsed counter and, once it reaches that
        /// frame's stored delay, resets it and changes frame; a stored delay of 10 changes the
        /// frame every second pass. FrameChanged handlers fire here with the read lock held, so a
        /// handler calling AddImage or RemoveImage would try to take the write lock inside a read
        /// lock, which ReaderWriterLockSlim rejects with an exception.
        /// </summary>
        void AnimationThread()
        {
            DateTime time = DateTime.Now;

            while (true)
            {
                _lock.EnterReadLock();
                try
                {
                    foreach (AnimationState info in _imageInformations.Values)
                    {
                        if (info.KeepAnimating)
                        {
                            info.ElapsedDelay += 5;

                            if (info.ElapsedDelay >= info.GetFrameDelay(info.FrameIndex))
                            {
                                info.ElapsedDelay = 0;

                                if (info.FrameIndex + 1 < info.FrameCount)
                                {
                                    info.FrameIndex++;
                                }
                                else if (info.IsLooping)
                                {
                                    info.KeepAnimating = false;
                                }
                                else
                                {
                                    info.FrameIndex = 0;
                                }

                                // The FrameIndex setter marks a changed state dirty, and this
                                // shared flag tells ApplyActiveFrames there is work to do.
                                if (info.IsFrameDirty)
                                {
                                    _animationFrameDirty = true;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    _lock.ExitReadLock();
                }

                // Subtracts the pass's own work time so passes start about one tick apart: with a
                // 50 ms tick and 12 ms of work it sleeps 38 ms, and work longer than the tick
                // gives a zero sleep.
                TimeSpan workTimeSpan = DateTime.Now - time;
                double workTime = workTimeSpan.TotalMilliseconds;

                Thread.Sleep(System.Math.Max(0, _animationDelay - (int)workTime));
                time = DateTime.Now;
            }
        }

        //returns if the image has multi-frames
        public bool IsAnimated(Image image)
        {
            if (image != null)
            {
                lock (image)
                {
                    // Only the Time dimension is checked, so images whose frames lie in another
                    // dimension, or that have one time frame, report false.
                    foreach (Guid guid in image.FrameDimensionsList)
                    {
                        FrameDimension dimension = new FrameDimension(guid);

                        if (dimension.Equals(FrameDimension.Time))
                        {
                            return image.GetFrameCount(FrameDimension.Time) > 1;
                        }
                    }
                }
            }

            return false;
        }
        
        public void RemoveImage(Image image, EventHandler frameChangedHandler)
        {
            if (image != null && _imageInformations != null)
            {
                _lock.EnterWriteLock();
                try
                {
                    _imageInformations.Remove(image);
                }
                finally
                {
                    _lock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        ///     Updates all managed images, use this when you wish to animate all images in one draw call
        /// </summary>
        public void ApplyActiveFrames()
        {
            // Lets calls return without locking when no frame has changed since the last full
            // apply.
            if (_imageInformations == null || !_animationFrameDirty)
            {
                return;
            }

            _lock.EnterReadLock();
            try
            {
                foreach (AnimationState info in _imageInformations.Values)
                {
                    info.ApplyActiveFrame();
                }

                // Cleared after every state has applied its frame, so later calls do nothing until
                // the thread changes a frame again.
                _animationFrameDirty = false;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Updates a single image.  Calling this with a non-managed image does nothing.
        /// </summary>
        /// <param name="image">Image to update.</param>
        public void ApplyActiveFrame(Image image)
        {
            // Unlike ApplyActiveFrames, this leaves the shared flag set, so a later full apply
            // still visits the other images.
            if (_imageInformations == null || !_animationFrameDirty)
            {
                return;
            }
            _lock.EnterReadLock();
            try
            {
                AnimationState info = null;
                // Images never added, or not animated, are not found and are left untouched.
                if (_imageInformations.TryGetValue(image, out info))
                {
                    info.ApplyActiveFrame();
                }
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Per-image animation data, including a dirty bit that records a frame change not yet
        /// applied to the image.
        /// </summary>
        class AnimationState
        {
            bool _animatedImage;
            int _frameIndex = 0;
            int _frameCount = 0;

            int[] _frameDelay;
            bool _dirtyFrame;
            int _elapsedDelay;

            const int PropertyTagFrameDelay = 0x5100;

            Image _image;
            EventHandler _frameChangedHandler = null;
            
            bool _loop;

            public AnimationState(Image image, bool loop)
            {
                _loop = loop;
                _image = image;
                _animatedImage = AnimatedImageCache.Instance.IsAnimated(image);

                //Get the times stored in the gif.
                if (_animatedImage)
                {
                    _frameCount = image.GetFrameCount(FrameDimension.Time);

                    PropertyItem frameDelayItem = image.GetPropertyItem(PropertyTagFrameDelay);

                    if (frameDelayItem != null)
                    {
                        byte[] values = frameDelayItem.Value;

                        _frameDelay = new int[_frameCount];

                        for (int i = 0; i < _frameCount; ++i)
                        {
                            // Each delay is a 4-byte little-endian integer at offset i*4: bytes
                            // 10,0,0,0 give 10, and bytes 0,1,0,0 give 256.
                            _frameDelay[i] = values[i * 4] + 256 * values[i * 4 + 1] + 256 * 256 * values[i * 4 + 2] + 256 * 256 * 256 * values[i * 4 + 3];
                        }
                    }

                    // Only animated states start active; the thread skips states whose
                    // KeepAnimating is false.
                    KeepAnimating = true;
                }
                else
                {
                    _frameCount = 1;
                }

                // With no delay data, every delay stays 0, so the first tick meets it and the
                // frame changes on every pass; a non-animated image gets a one-element array, so
                // GetFrameDelay(0) still works.
                if (_frameDelay == null)
                {
                    _frameDelay = new int[_frameCount];
                }
            }

            public int GetFrameDelay(int frame)
            {
                return _frameDelay[frame];
            }

            protected void OnFrameChanged(EventArgs e)
            {
                if (_frameChangedHandler != null)
                {
                    _frameChangedHandler(_image, e);
                }
            }

            /// <summary>
            /// The image monitor keeps the frame switch from overlapping other code that locks the
            /// same image.
            /// </summary>
            internal void ApplyActiveFrame()
            {
                if (_dirtyFrame)
                {
                    lock (_image)
                    {
                        _image.SelectActiveFrame(FrameDimension.Time, this._frameIndex);
                        _dirtyFrame = false;
                    }
                }
            }

            public bool KeepAnimating
            {
                get;
                set;
            }

            public bool IsLooping
            {
                get
                {
                    return this._loop;
                }
            }

            public bool IsAnimated
            {
                get
                {
                    return _animatedImage;
                }
            }

            public int FrameIndex
            {
                get
                {
                    return _frameIndex;
                }

                set
                {
                    // Setting the current value does nothing, out-of-range values throw
                    // ArgumentException, and a non-animated state ignores in-range values.
                    if (_frameIndex != value)
                    {
                        if (value < 0 || value >= _frameCount)
                        {
                            throw new ArgumentException("InvalidFrame", "value");
                        }
                        if (IsAnimated)
                        {
                            _frameIndex = value;
                            _dirtyFrame = true;
                            // Raised on the animation thread before the image's active frame
                            // really changes, which happens only in ApplyActiveFrame.
                            this.OnFrameChanged(EventArgs.Empty);
                        }
                    }
                }
            }

            public EventHandler FrameChanged
            {
                get
                {
                    return _frameChangedHandler;
                }

                set
                {
                    _frameChangedHandler = value;
                }
            }

            public int FrameCount
            {
                get
                {
                    return _frameCount;
                }
            }

            public bool IsFrameDirty
            {
                get
                {
                    return _dirtyFrame;
                }
            }

            internal int ElapsedDelay
            {
                get
                {
                    return _elapsedDelay;
                }
                set
                {
                    _elapsedDelay = value;
                }
            }

            internal Image SourceImage
            {
                get
                {
                    return _image;
                }
            }
        }
    }
}
