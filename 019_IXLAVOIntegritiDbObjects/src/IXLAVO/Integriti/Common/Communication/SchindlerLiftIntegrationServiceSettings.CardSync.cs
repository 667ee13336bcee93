// Settings the Schindler user sync (020 SchindlerLiftCardSync) reads that have no counterpart among
// the SDLdb_/SDLPort_ members: the position and note user fields it sends, and whether cards are
// sent as DesFire numbers.
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace IXLAVO.Integriti.Common.Communication
{
    public partial class SchindlerLiftIntegrationServiceSettings
    {
        [IRCategory("Schindler Custom Fields"), IRDisplayName("Position Field")]
        [IRDescription("(Not required) Select a user text custom field or create a new one.")]
        [CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Position", DefaultCategory = "Schindler HLI")]
        public string PositionValueName { get; set; }

        [IRCategory("Schindler Custom Fields"), IRDisplayName("Note Field")]
        [IRDescription("(Not required) Select a user text custom field or create a new one.")]
        [CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Note", DefaultCategory = "Schindler HLI")]
        public string NoteValueName { get; set; }

        [IRCategory("Schindler User Synchronization Settings"), IRDisplayName("DesFire Cards")]
        [IRDescription("Send the last 16 characters of each card number instead of the card data.")]
        public bool SDLdb_DesFireCards { get; set; }

        public bool ForDesFire() => SDLdb_DesFireCards;
    }
}
