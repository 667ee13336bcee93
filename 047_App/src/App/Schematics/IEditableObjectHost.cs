/*
 * Hosts a set of database objects and offers load, save and reset operations on them.
 */
namespace App.Schematics
{
    using System.Collections.Generic;
    using IXLAVO.ORM;

    public interface IEditableObjectHost
    {
        IEnumerable<DBObject> DbObjects { get; set; }

        void Load();

        void Save();

        void Reset();
    }
}
