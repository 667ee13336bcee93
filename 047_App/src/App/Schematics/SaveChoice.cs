/*
 * Lists save and connection states; Exit shares Discard's value, 4.
 */
namespace App.Schematics
{
    public enum SaveChoice
    {
        Initial = 0,

        Connecting = 1,

        Connected = 2,

        Save = 3,

        Discard = 4,

        Cancel = 5,

        Exit = Discard,
    }
}
