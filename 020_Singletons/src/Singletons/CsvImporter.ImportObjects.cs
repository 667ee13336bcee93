using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class CsvImporter
    {
        /// <summary>
        /// Saves the objects the type's import behaviour lets through (ImportObjectGetter.ShouldImport),
        /// each prepared first (label, user credentials); a credential clash is resolved as the settings
        /// say and the save tried again. Objects refused, or whose clash cannot be resolved, are counted
        /// as skipped.
        /// </summary>
        private void ImportObjects(ISession session, List<DBObject> objects, ImportObjectGetter objectGetter, out int skipped)
        {
            skipped = 0;
            for (int index = 0; index < objects.Count; index++)
            {
                ThrowIfCancelled();
                DBObject dbobject = objects[index];
                if (!objectGetter.ShouldImport(dbobject))
                {
                    skipped++;
                    continue;
                }

                PrepareObject(session, dbobject);
                while (true)
                {
                    try
                    {
                        session.Save(dbobject);
                        ProcessedObjects.Add(dbobject);
                        break;
                    }
                    catch (CredentialClashException ex)
                    {
                        if (!TryResolveClash(session, dbobject, CSVImportSettings.CredentialClashBehaviour, ex))
                        {
                            skipped++;
                            break;
                        }
                    }
                }

                ReportProgress(dbobject.ToString(), index + 1, objects.Count);
            }
        }
    }
}
