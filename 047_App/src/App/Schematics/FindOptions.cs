/*
 * Holds the settings for a find: a mode set by the constructor and changeable afterwards, and a
 * SuppressErrors flag that stays false until set.
 */
namespace App.Schematics
{
    public class FindOptions
    {
        private ActionType2 findMode;
        private bool suppressErrors;
        public FindOptions(ActionType2 mode)
        {
            FindMode = mode;
        }
        public ActionType2 FindMode
        {
            get { return findMode; }
            set { findMode = value; }
        }
        public bool SuppressErrors
        {
            get { return suppressErrors; }
            set { suppressErrors = value; }
        }
    }
}
