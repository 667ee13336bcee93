using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects.CustomFieldDescriptors
{
    /// <summary>
    /// Reads and writes an entity's custom field values by field definition ID, in the provider's
    /// CustomFieldValues list.
    /// </summary>
    public class CustomValueAccessor
    {
        private readonly ICustomFieldProvidor m_provider;

        public CustomValueAccessor(ICustomFieldProvidor provider)
        {
            m_provider = provider;
        }

        private CustomFieldValue Find(int fieldDefinitionId)
        {
            return m_provider.CustomFieldValues?.FirstOrDefault(v => v.FieldDefinitionID == fieldDefinitionId);
        }

        /// <summary>
        /// The stored value of the field, or null when the entity has none.
        /// </summary>
        public object GetValue(int fieldDefinitionId)
        {
            return Find(fieldDefinitionId)?.Value;
        }

        /// <summary>The field named by its definition ID in text form (as settings hold it) or by its key.</summary>
        public object GetValue(string fieldDefinitionId)
        {
            return DBObjectTypeInfo.TryGetCustomFieldId(fieldDefinitionId, out int id) ? GetValue(id) : null;
        }

        /// <summary>The field named by its definition ID in text form or by its key, as GetValue.</summary>
        public object this[string fieldDefinitionId] => GetValue(fieldDefinitionId);

        /// <summary>
        /// Sets the field's value, adding a value of the given kind when the entity has none yet.
        /// </summary>
        public void SetValue(int fieldDefinitionId, object value, FieldType type = FieldType.Basic)
        {
            CustomFieldValue fieldValue = Find(fieldDefinitionId);
            if (fieldValue == null)
            {
                if (m_provider.CustomFieldValues == null)
                    m_provider.CustomFieldValues = new List<CustomFieldValue>();
                fieldValue = CustomFieldValue.CreateForFieldType(type, fieldDefinitionId);
                m_provider.CustomFieldValues.Add(fieldValue);
            }
            fieldValue.Value = value;
        }

        /// <summary>The field named by its definition ID in text form or by its key; an unknown name sets nothing.</summary>
        public void SetValue(string fieldDefinitionId, object value, FieldType type = FieldType.Basic)
        {
            if (DBObjectTypeInfo.TryGetCustomFieldId(fieldDefinitionId, out int id))
                SetValue(id, value, type);
        }

        /// <summary>The field named by an ID as a settings reference holds it (a number or its text).</summary>
        public object GetValue(object fieldDefinitionId)
        {
            return fieldDefinitionId is int id ? GetValue(id) : GetValue(System.Convert.ToString(fieldDefinitionId));
        }

        public void SetValue(object fieldDefinitionId, object value, FieldType type = FieldType.Basic)
        {
            if (fieldDefinitionId is int id) SetValue(id, value, type);
            else SetValue(System.Convert.ToString(fieldDefinitionId), value, type);
        }

        public void ResetValue(int fieldDefinitionId)
        {
            CustomFieldValue fieldValue = Find(fieldDefinitionId);
            if (fieldValue != null)
                m_provider.CustomFieldValues.Remove(fieldValue);
        }
    }
}
