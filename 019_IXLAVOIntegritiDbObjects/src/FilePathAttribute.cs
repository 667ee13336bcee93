using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A string property holding a file path (or a folder path when ShowFolderEditor is set), edited with a file dialog using FileTypeFilter.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class FilePathAttribute : Attribute
    {
        public string FileTypeFilter { get; set; }
        public bool ShowFolderEditor { get; set; }
    }
}
