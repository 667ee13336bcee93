/*
 * Carries an edit value and a settable image index, which an event handler can change for that
 * value.
 */
using System;

namespace App.Schematics
{ 
    public class ImageIndexEventArgs : EventArgs {
        private int imageIndex;

        /// <summary>
        /// The repository item passes -1 here, so a handler that sets nothing leaves the value with
        /// no image.
        /// </summary>
        public ImageIndexEventArgs(object value, int index) {
            Value = value;
            ImageIndex = index;
        }

        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; } }

        private object itemValue;

        public object Value { get { return itemValue; } private set { itemValue = value; } }
    }
}
