/*
 * Carries a ClearCurrentView flag alongside the find mode, set by the constructor and changeable
 * afterwards.
 */
namespace App.Schematics
{
    public class ClearViewFindOptions : FindOptions
    {
        private bool clearCurrentView;
        public ClearViewFindOptions(ActionType2 mode, bool clearView) : base(mode)
        {
            ClearCurrentView = clearView;
        }
        public bool ClearCurrentView { get {return clearCurrentView;} set { clearCurrentView = value; }}
    }
}
