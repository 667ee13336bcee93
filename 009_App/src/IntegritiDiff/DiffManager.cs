using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using App.Differencing;
using IXLAVO.Integriti.DbObjects;
using Newtonsoft.Json;

namespace IntegritiDiff
{
    /// <summary>
    /// Runs the comparison of the left and right export files on a worker thread and reports
    /// progress, the grouped results or the failure through its events. It also keeps the
    /// inclusion/exclusion rules and reads and writes them as JSON.
    /// </summary>
    public sealed class DiffManager
    {
        /// <summary>
        /// Key of the rules that apply to every class.
        /// </summary>
        public const string AllGrp = "All";

        public enum InclusionType
        {
            eNotSelected,
            eDescendant,
            eClassBased,
            ePropertyBased,
            eAll
        }

        /// <summary>
        /// One rule: a property (or, class based, a whole class) is included or excluded.
        /// </summary>
        public sealed class PropertyInclusionExceptions
        {
            public PropertyInclusionExceptions(string className, string propertyName, bool included, InclusionType inclusionType)
            {
                ClassName = className;
                PropertyName = propertyName;
                Included = included;
                InclusionType = inclusionType;
            }

            public string ClassName { get; private set; }
            public string PropertyName { get; private set; }
            public bool Included { get; set; }
            public InclusionType InclusionType { get; set; }
        }

        public event EventHandler<ErrorEventArgs> OnError;
        public event EventHandler<ResultsEventArgs> OnSuccess;
        public event EventHandler<ProgressState> OnProcessing;

        public DiffManager(ExportLoader.MatchMode matchOn)
        {
            MatchOn = matchOn;
        }

        public ExportLoader.MatchMode MatchOn { get; set; }
        public string LeftFileName { get; set; }
        public string RightFileName { get; set; }
        public ConcurrentDictionary<string, List<PropertyInclusionExceptions>> ExceptionList { get; set; } = new ConcurrentDictionary<string, List<PropertyInclusionExceptions>>();

        public void RaiseProgress(ProgressState state)
        {
            OnProcessing?.Invoke(this, state);
        }

        private readonly object runLock = new object();

        /// <summary>
        /// Does nothing until both files are chosen. Then both files are loaded and compared on a
        /// worker thread, which ends with OnSuccess or OnError. Runs do not overlap: a second run
        /// waits for the one before it.
        /// </summary>
        public void Process()
        {
            if (string.IsNullOrEmpty(LeftFileName) || string.IsNullOrEmpty(RightFileName))
                return;
            string left = LeftFileName, right = RightFileName;
            new Thread(() => Run(left, right)) { IsBackground = true }.Start();
        }

        private void Run(string leftFile, string rightFile)
        {
            lock (runLock)
            {
                try
                {
                    ExportLoader left = new ExportLoader(leftFile, this);
                    ExportLoader right = new ExportLoader(rightFile, this);
                    List<DiffItemBase> differences = left.BuildDifferences(right);
                    OnSuccess?.Invoke(this, new ResultsEventArgs(GroupResults(differences, left, right)));
                }
                catch (Exception ex)
                {
                    OnError?.Invoke(this, new ErrorEventArgs(ex.Message));
                }
            }
        }

        /// <summary>
        /// Items that differ are grouped by container (globals 0, a controller by its ID, and -1
        /// for whole controllers found on one side only) and within it by type name.
        /// </summary>
        private static Dictionary<int, SourceContainer> GroupResults(List<DiffItemBase> differences, ExportLoader left, ExportLoader right)
        {
            Dictionary<int, SourceContainer> results = new Dictionary<int, SourceContainer>();
            foreach (DiffItemBase item in differences)
            {
                List<DiffResult> itemResults = item.GetDiffResults();
                if (itemResults.Count == 0)
                    continue;
                EntityKey key = item.LeftItem ?? item.RightItem;
                int id = -1;
                string name = "Controllers";
                string typeName = item.Name;
                if (key != null)
                {
                    typeName = key.Entity.GetType().Name;
                    id = key.Entity is IControllerEntity controllerEntity ? controllerEntity.ControllerID : 0;
                    if (id == 0)
                        name = "Globals";
                    else if (!left.ControllerNames.TryGetValue(id, out name) && !right.ControllerNames.TryGetValue(id, out name))
                        name = id.ToString();
                }
                if (!results.TryGetValue(id, out SourceContainer container))
                {
                    container = new SourceContainer(id, name);
                    results[id] = container;
                }
                if (!container.Groups.TryGetValue(typeName, out List<TypeGroup> groups))
                {
                    groups = new List<TypeGroup>();
                    container.Groups[typeName] = groups;
                }
                groups.Add(new TypeGroup(item.Name, itemResults));
            }
            return results;
        }

        public void LoadExclusuions(string path, out ConcurrentDictionary<string, List<PropertyInclusionExceptions>> data)
        {
            data = JsonConvert.DeserializeObject<ConcurrentDictionary<string, List<PropertyInclusionExceptions>>>(System.IO.File.ReadAllText(path))
                ?? new ConcurrentDictionary<string, List<PropertyInclusionExceptions>>();
        }

        public void SaveExclusuions(string path, ConcurrentDictionary<string, List<PropertyInclusionExceptions>> data)
        {
            System.IO.File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
        }
    }
}
