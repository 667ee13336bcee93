using Singletons;

namespace Holders
{
    /// <summary>The controllers' review source: the data store and the translator of controller review records.</summary>
    public sealed class ControllerReviewSource
    {
        public ControllerReviewSource(DatabaseManager databaseManager, ACVReviewTranslator translator)
        {
            DatabaseManager = databaseManager;
            Translator = translator;
        }

        public DatabaseManager DatabaseManager { get; private set; }

        public ACVReviewTranslator Translator { get; private set; }
    }
}
