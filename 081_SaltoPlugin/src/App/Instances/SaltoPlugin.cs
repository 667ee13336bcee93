/*
 * Plain data holders describing custom fields: each descriptor pairs a name with a Salto field
 * name, field kind, entity type and editor type, and carries its own long-keyed table of Salto
 * entities plus a loose attribute bag. The holder class only wraps a list of descriptors.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.ORM;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;
using System.Xml;

namespace App.Instances
{
    internal class EntityCollectionHolder
    {
        public List<CustomFieldDescriptor> Entities = new List<CustomFieldDescriptor>();
        public EntityCollectionHolder(List<CustomFieldDescriptor> list)
        {
            // The passed list replaces the one from the field initializer, so the holder shares
            // the caller's list rather than copying it, and a null argument is stored as is.
            this.Entities = list;
        }
    }

    internal class CustomFieldDescriptor
    {
        private string name;
        private string saltoFieldName;
        private string customFieldKeyname;
        private FieldKind fieldType;
        private SaltoPlugin.SaltoEntityType entityType;
        private DeleteStyle deleteStyle;
        private CustomFieldEditorType editorType;

        /// <summary>
        /// Each descriptor starts with its own empty table, so entries never leak between
        /// descriptors.
        /// </summary>
        public SaltoPlugin.XmlDictionary<long, SaltoPlugin.SaltoEntity> Entries = new SaltoPlugin.XmlDictionary<long, SaltoPlugin.SaltoEntity>();
        public Dictionary<string, object> Attributes = new Dictionary<string, object>();

        /// <summary>
        /// CustomFieldKeyname and DeleteStyle are not set here, so they stay null and the enum
        /// default until assigned.
        /// </summary>
        public CustomFieldDescriptor(string Name, string SaltoFieldName, FieldKind fieldType, SaltoPlugin.SaltoEntityType entityType, CustomFieldEditorType editorType)
        {
            this.Name = Name;
            this.SaltoFieldName = SaltoFieldName;
            this.FieldType = fieldType;
            this.EntityType = entityType;
            this.EditorType = editorType;
        }

        public string Name { get => name; set => name = value; }
        public string SaltoFieldName { get => saltoFieldName; set => saltoFieldName = value; }
        public string CustomFieldKeyname { get => customFieldKeyname; set => customFieldKeyname = value; }
        public FieldKind FieldType { get => fieldType; set => fieldType = value; }
        public SaltoPlugin.SaltoEntityType EntityType { get => entityType; set => entityType = value; }
        public DeleteStyle DeleteStyle { get => deleteStyle; set => deleteStyle = value; }
        public CustomFieldEditorType EditorType { get => editorType; set => editorType = value; }
    }
}
