/*
 * Runs the user-facing export and import of entity data through Windows Forms file dialogs. Export
 * paths first get a set of entities, either from a navigation-group or controller filter or from
 * an explicit list. They then ask for a target file and serialize the entities with EntityExporter
 * under a wait form, writing one zipped file. Import paths ask for a file and either analyse it
 * with DataImporter before showing ImportEntitiesForm, or open CsvImportForm; ImportAnyFile picks
 * between them by file extension.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Quavotra.DbObjects;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    public static class EntityTransfer
    {
        public static void ExportNavigationGroup(int navigationGroupId)
        {
            // The group is loaded first because the filter depends on its type and its child tree,
            // and its Name becomes the default file name.
            var navigationGroup = ClientContext.ClientSession.DataServices.GetObjectById<NavigationGroup>(navigationGroupId);

            var siteFilter = CreateFilterForNavigationGroup(navigationGroup);
            ExportEntities(navigationGroup.Name, siteFilter);
        }

        public static void ExportControllerEntities(int controllerId)
        {
            var controller = ClientContext.ClientSession.DataServices.GetObjectById<ControllerBase>(controllerId);

            // Selects entities whose controller ID equals the given id.
            var siteFilter = Filter.Equal("^Entity.Controller_ID", controllerId);
            ExportEntities(controller.Name, siteFilter);
        }

        private static FilterExpression CreateFilterForNavigationGroup(NavigationGroup navigationGroup)
        {
            switch (navigationGroup.NavigationGroupType)
            {
                case NavigationGroup.Types.Site:
                case NavigationGroup.Types.Partition:
                    // Site and Partition groups match entities whose Site is the group itself or
                    // any descendant. For example, group 5 with descendants 7 and 9 gives AnyOf
                    // Site in {5, 7, 9}.
                    return Filter.AnyOf(nameof(Entity.Site), new[] { navigationGroup.ID }.Concat(navigationGroup.TraverseAllChildren().Select(i => i.ID)));

                case NavigationGroup.Types.Label:
                    // Label groups match on the Keywords collection instead of Site, using the
                    // same ID set of the group plus its descendants.
                    return Filter.CollectionContains(nameof(Entity.Keywords), new[] { navigationGroup.ID }.Concat(navigationGroup.TraverseAllChildren().Select(i => i.ID)));
            }
            // Any group type not listed above throws instead of exporting with no filter.
            throw new InvalidOperationException("Unknown Navigation Group Type");
        }

        private static void ExportEntities(string sitename, FilterExpression siteFilter)
        {
            using (var sfd = CreateSaveFileDialog<SaveFileDialog>(sitename))
            {
                // Cancelling returns before any query runs or any file is written.
                if (DialogResult.OK != sfd.ShowDialog())
                    return;

                var exporter = new EntityExporter(Guid.Empty);

                using (var entitySummaryUi = new WaitFormScope(ClientMetadataHolder.Instance.MainForm, typeof(EntityDialogOwner), true, true, TS.TranslateFS("Exporting Entities from {0}", sitename), TS.Translate("Loading Entities from Server"), false, false))
                {
                    // The query runs only after a file has been chosen, inside the wait form.
                    // Sorting by ID ascending gives the export a stable order.
                    var entities = ClientContext.ClientSession.DataServices.CreateQuery<Entity>().Where(siteFilter).OrderBy("ID", IXLAVO.ORM.SortOrder.Ascending).List();

                    entitySummaryUi.SetDescription(TS.Translate("Saving Entities to File"));
                    // Serialize must run before ExportFinalZipped; the target file is written only
                    // by the second call.
                    exporter.Serialize(entities);
                    exporter.ExportFinalZipped(sfd.FileName);
                }
            }
        }

        /// <summary>
        /// Generic so one set of .irentities settings serves both SaveFileDialog and
        /// OpenFileDialog. For example, "Site A" becomes "Site A.irentities", and an empty name
        /// becomes just ".irentities".
        /// </summary>
        private static TDialog CreateSaveFileDialog<TDialog>(string defaultFilename) where TDialog : FileDialog, new()
        {
            var sfd = new TDialog
            {
                FileName = defaultFilename + ".irentities",
                DefaultExt = "*.irentities",
                AddExtension = true,
                Filter = "Quavotra Entities (*.irentities)|*.irentities|XML Files (*.xml)|*.xml|All Files (*.*)|*.*"
            };
            return sfd;
        }

        /// <summary>
        /// The CSV dialog accepts both .csv and .ircsv files.
        /// </summary>
        public static TDialog CreateCsvDialog<TDialog>(string defaultFilename) where TDialog : FileDialog, new()
        {
            var sfd = new TDialog
            {
                FileName = defaultFilename,
                DefaultExt = "*.csv;*.ircsv",
                AddExtension = true,
                Filter = "CSV Files (*.csv;*.ircsv)|*.csv;*.ircsv|All Files (*.*)|*.*"
            };
            return sfd;
        }

        public static TDialog CreateImportDialog<TDialog>(string defaultFilename) where TDialog : FileDialog, new()
        {
            // The first filter entry combines every importable extension, so the dialog opens
            // showing all of them.
            var sfd = new TDialog
            {
                FileName = defaultFilename,
                DefaultExt = "*.irentities;*.xml;*.csv",
                AddExtension = true,
                Filter = "Import Data (*.irentities;*.xml;*.csv;*.ircsv)|*.irentities;*.xml;*.csv;*.ircsv|Quavotra Entities (*.irentities)|*.irentities|XML Files (*.xml)|*.xml|CSV Files (*.csv;*.ircsv)|*.csv;*.ircsv|All Files (*.*)|*.*"
            };
            return sfd;
        }

        internal static void ExportEntityList(IEnumerable<DBObject> items)
        {
            using (var sfd = CreateSaveFileDialog<SaveFileDialog>(GetDialogNameFromInputs(items, "Entities")))
            {
                if (DialogResult.OK != sfd.ShowDialog())
                    return;

                var exporter = new EntityExporter(Guid.Empty);

                using (new WaitFormScope(ClientMetadataHolder.Instance.MainForm, typeof(EntityDialogOwner), true, true, TS.TranslateFS("Exporting Entities"), TS.Translate("Saving Entities to File"), false, false))
                {
                    // Controller references are built only when the list holds a GlobalEntity.
                    // When they are needed, every controller is loaded from the server.
                    if (items.OfType<GlobalEntity>().Any())
                        exporter.BuildControllerReferences(ClientContext.ClientSession.DataServices.ListAll<ControllerBase>().ToList());

                    exporter.Serialize(items);
                    exporter.ExportFinalZipped(sfd.FileName);
                }
            }
        }

        /// <summary>
        /// Builds the default file name from the items. A single item gives
        /// "DisplayName-ToString()", several items of one type give PluralName, and mixed types
        /// keep defaultFilename. The display attribute always comes from the first item's type.
        /// </summary>
        private static string GetDialogNameFromInputs(IEnumerable<DBObject> coll, string defaultFilename)
        {
            var dbobject = coll.FirstOrDefault();
            // An empty collection or a type without EntityDisplayNameAttribute returns
            // defaultFilename unchanged, and the character stripping below is skipped.
            if (dbobject == null)
                return defaultFilename;

            var disAttr = AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(dbobject.GetType(), false);
            if (disAttr == null)
                return defaultFilename;

            var cfn = defaultFilename;

            if (coll.Count() == 1)
                cfn = disAttr.DisplayName + "-" + dbobject.ToString();
            else if (dbobject != null && coll.All(entity => entity.GetType() == dbobject.GetType()))
                cfn = disAttr.PluralName;

            // strip invalid characters
            foreach (var c in Path.GetInvalidFileNameChars())
                cfn = cfn.Replace(c.ToString(), "");

            return cfn;
        }

        public static void ImportEntitiesFromFile()
        {
            // The entity-file dialog is reused here as an OpenFileDialog with an empty default
            // name.
            using (var ofd = CreateSaveFileDialog<OpenFileDialog>(string.Empty))
            {
                if (DialogResult.OK != ofd.ShowDialog())
                    return;

                ImportFile(ofd.FileName);
            }
        }

        private static void ImportFile(string fileName)
        {
            // FilePath is set before Initialise is given the stream.
            var importer = new DataImporter { Settings = { FilePath = fileName } };

            using (new WaitFormScope(ClientMetadataHolder.Instance.MainForm, typeof(EntityDialogOwner), true, true, TS.TranslateFS("Importing Entities"), TS.Translate("Analysing Import File"), false, false))
            {
                // The file is opened read-only and shared for reading. It is closed once analysis
                // ends, before the review form opens.
                using (var f = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    importer.Initialise(f);
                }
            }

            // The import form is modal and is disposed when it closes.
            using (var eig = new ImportEntitiesForm(importer))
                eig.ShowDialog();
        }

        public static void ImportCsvFile()
        {
            using (var ofd = CreateCsvDialog<OpenFileDialog>(string.Empty))
            {
                if (DialogResult.OK != ofd.ShowDialog())
                    return;
                ShowCsvImport(ofd.FileName);
            }
        }

        private static void ShowCsvImport(string fileName)
        {
            // The CSV form is modeless and owned by the main form, so this method returns at once
            // without disposing it.
            new CsvImportForm(fileName).Show(ClientMetadataHolder.Instance.MainForm);
        }

        public static void ImportAnyFile()
        {
            using (var ofd = CreateImportDialog<OpenFileDialog>(string.Empty))
            {
                if (DialogResult.OK != ofd.ShowDialog())
                    return;

                // The extension is lowercased so ".XML" matches too. Any other extension,
                // including none, goes to CSV import.
                var ext = System.IO.Path.GetExtension(ofd.FileName).ToLower();
                if (ext.Equals(".xml") || ext.Equals(".irentities"))
                    ImportFile(ofd.FileName);
                else
                    ShowCsvImport(ofd.FileName);
            }
        }
    }
}
