/*
 * Carries the entries for editing a typed list: each item is an id, a name and an optional
 * controller id, set only through the constructor. Items go into the public m_Items list, which
 * starts empty.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class TypedListEditData
    {

        public List<Item> m_Items = new List<Item>();
        public class Item
        {
            public long ID { get; private set; }
            public string Name { get; private set; }
            public int? ControllerID { get; private set; }

            public Item(long id, string name, int? controllerID)
            {
                ID = id;
                Name = name;
                ControllerID = controllerID;
            }
        }
    }
}
