/*
 * Turns CSV rows into DBObject records for import, following the column mappings, transformations
 * and failure rules in CSVImportSettings. ProcessRecords reads each row and obtains a record,
 * either a new one or one fetched from the identity source by row number. It then hands the record
 * to MapRecord, which converts each mapped cell and writes it to a property. Mappings with nested
 * columns recurse through PopulateNestedColumns, which looks up an existing child with
 * FindExistingObject, maps it, and asks ShouldSkipAdd whether to attach it. During one call the
 * importer remembers which collection properties were touched and which children each parent
 * received, so that Replace mode can afterwards strip collection elements the CSV did not mention.
 */
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.XML;
using IXLAVO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace App.Mqtt
{
	/// <summary>
	/// Each instance holds per-import state in its fields, and ProcessRecords clears that state at
	/// the start of every call, so calls must not overlap on one instance.
	/// </summary>
	public class CsvDbObjectImporter : DefaultValueProvider
	{
		/// <summary>
		/// Identities of records whose DeleteIf transformation returned true; the set drops
		/// duplicates.
		/// </summary>
		private HashSet<TypedIdentifier> _affectedIdentifiers = new HashSet<TypedIdentifier>();
		/// <summary>
		/// Collection properties that received nested columns, added once per row and per nesting
		/// level, so it holds repeats that ProcessRecords removes with Distinct before the Replace
		/// pass.
		/// </summary>
		private List<DBObjectPropertyDescriptor> _collectionProperties = new List<DBObjectPropertyDescriptor>();
		/// <summary>
		/// Track objects corresponding to a particular parent key that will be inserted in a collection property. We only update collections if they are <b>all</b> the same instance otherwise we'd lose objects within the collection unintentionally.
		/// </summary>
		private Dictionary<object, IList<DBObject>> _parentPreviewObjects = new Dictionary<object, IList<DBObject>>();

		//These are unlikely to be used to search for objects in a different table.
		private List<string> _universalProperties = new List<string>() {
			nameof(Entity.ID), nameof(Entity.Name)
		};

		/// <summary>
		/// Identity source set through SetIdentitySource; when null, each row gets a fresh instance
		/// and CanPopulateProperty limits which mappings apply.
		/// </summary>
		private IDBObjectGetter ObjectGetter { get; set; }

		public CsvDbObjectImporter(CSVImportSettings settings)
		{
			Settings = settings;
		}

		public CSVImportSettings Settings { get; private set; }

		/// <summary>
		/// Reset at the start of each ProcessRecords call; it counts only failed rows under
		/// SkipRecord, while rows failing under any other behaviour that does not abort are dropped
		/// without being counted.
		/// </summary>
		public int NumRecordsSkipped { get; set; }

		public override IEnumerable<DBObject> ProcessRecords(Stream stream)
		{
			Type objectType = ORMTypeInfo.Get(Settings.TypeName).Type;
			DBObjectTypeInfo typeInfo = DBObjectTypeInfo.Get(objectType);

			IList<DBObject> records = new List<DBObject>();
			using (var reader = new StreamReader(stream))
			{
				NumRecordsSkipped = 0;
				// Row counter, 1-based after the increment below; it is the key passed to the
				// identity source and the row number in log and error messages.
				int i = 0;
				using (IDataReader dataReader = Settings.CreateCSVReader(reader))
				{
					// State from an earlier call is discarded here, so ImportAffectedIdentities
					// reflects only the latest import.
					_affectedIdentifiers.Clear();
					_collectionProperties.Clear();
					_parentPreviewObjects.Clear();

					while (dataReader.Read())
					{
						i++;
						TrackProgress();
						try
						{
							DBObject record = ObjectGetter == null ? typeInfo.ORMTypeInfo.CreateInstance() : (DBObject)ObjectGetter.GetObject(typeInfo.Type, i);
							record = MapRecord(i, typeInfo, Settings.ColumnMappings, dataReader, record, out var deleted, out var sufficientFieldSettings);
							// A null record from the identity source makes MapRecord return null,
							// and the row is dropped without counting as skipped.
							if (record == null) continue;

							records.Add(record);
							// A record flagged as deleted is still returned; the deletion shows
							// only through ImportAffectedIdentities.
							if (deleted) _affectedIdentifiers.Add(new TypedIdentifier(objectType, record.GetIdentity()));
						}
						catch (Exception e)
						{
							Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, e, "There was an error reading/importing record {0}: {1}", i, e.Message);
							if (Settings.RecordImportFailureBehaviour == RecordImportFailureBehaviour.SkipRecord)
								NumRecordsSkipped++;

							if(Settings.RecordImportFailureBehaviour == RecordImportFailureBehaviour.AbortImport)
							{
							   throw new Exception(TS.TranslateFS("There was an error reading record {0}, aborting.", i), e);
							}
						}
					}
				}
			}

			try
			{
				// The Replace pass runs after all rows so that each parent's preview list is
				// complete; any exception is logged and swallowed, so the records already mapped
				// are still returned.
				if(Settings.CollectionUpdateMode == CollectionUpdateMode.Replace)
				{
					foreach (var collProp in _collectionProperties.Distinct())
					{
						foreach (var record in records)
						{							
							RemoveElementsNotInPreview(collProp, record);
						}
					}
				}
			}
			catch (Exception e)
			{
                Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, e, "There was an error removing elements not in preview");
            }

			return records;
		}

		public override void SetIdentitySource(IDBObjectGetter getter)
		{
			ObjectGetter = getter;
		}

		public override List<TypedIdentifier> ImportAffectedIdentities
		{
			// Returns a new list each time, so callers cannot change the tracked set.
			get { return _affectedIdentifiers.ToList(); }
		}

		/// <summary>
		/// Populate an existing DatabaseRecord with values from a CSV Data Reader
		/// </summary>
		/// <param name="row"></param>
		/// <param name="typeInfo">Info about the Created Record</param>
		/// <param name="fields"></param>
		/// <param name="reader"></param>
		/// <param name="record"></param>
		/// <param name="deleted"></param>
		/// <returns></returns>
		public DBObject MapRecord(int row, DBObjectTypeInfo typeInfo, IEnumerable<CSVColumnMapping> fields, IDataReader reader, DBObject record, out bool deleted, out bool sufficientFieldSettings)
		{
			// Both flags start false; sufficientFieldSettings becomes true once any mapped
			// property has been written, and PopulateNestedColumns relies on it to ignore children
			// that no column touched.
			deleted = false;
			sufficientFieldSettings = false;
			if (record == null) return null;

			foreach (var field in fields)
			{
				if (CanPopulateProperty(field) == false)
					continue;

				var stringValue = GetString(reader, field);
				if (ShouldSkipBlankValue(stringValue, field))
					continue;

				// A DeleteIf mapping only sets the deleted flag from its transformation's boolean
				// result and is never written to a property; if there are several, the last one
				// wins.
				if (field.Transformation != null && field.Transformation.TransformType == CSVImportTransformationType.DeleteIf)
				{
					deleted = (bool)field.Transformation.TransformValue(stringValue);
					continue;
				}

				// Mappings that name a property the type does not have are silently ignored.
				var propertyDescriptor = typeInfo.GetPropertyDescriptor(field.PropertyName);
				if (propertyDescriptor == null)
					continue;

				// Special case for an empty Enum
				if ("<none>".Equals(stringValue, StringComparison.InvariantCultureIgnoreCase))
				{
					// The literal is replaced by the provider's none value for the target type,
					// which then goes through the normal transformation and conversion below.
					stringValue = DefaultValueProvider.GetEnumNone(propertyDescriptor.TargetType);
				}

				// Mappings with nested columns fill a child object or collection element from the
				// same row, before or instead of the mapping's own column.
				if (field.NestedColumns.Count > 0)
				{
					if (typeof(IList).IsAssignableFrom(propertyDescriptor.PropertyType))
						_collectionProperties.Add(propertyDescriptor);
					PopulateNestedColumns(row, field, reader, record, propertyDescriptor);

					// With no own column and no transformation there is nothing more to write on
					// the parent, so only the nested work applies.
					if (string.IsNullOrWhiteSpace(field.ColumnName) && field.Transformation == null)
						continue;
				}

				var transformedValue = TransformValue(field, stringValue, propertyDescriptor.TargetType);

				// A null result is only passed on for a single reference to a DBObject, which it
				// clears; any other type, and any collection, skips the property.
				if (transformedValue == null && (propertyDescriptor.TargetType.IsSubclassOf(typeof(DBObject)) == false && propertyDescriptor.TargetType != typeof(DBObject) ||
					propertyDescriptor.ORMPropertyInfo != null && propertyDescriptor.ORMPropertyInfo.CollectionType != CollectionType.None))
				{
					continue;
				}

				// Non-collection properties, null references and whole lists are assigned
				// directly; a single element for a List collection is appended to the existing
				// list instead of replacing it.
				if (propertyDescriptor.ORMPropertyInfo == null || propertyDescriptor.ORMPropertyInfo.CollectionType == CollectionType.None || transformedValue == null || transformedValue as IList != null)
				{
					propertyDescriptor.SetValue(record, transformedValue);
				}
				else if (propertyDescriptor.ORMPropertyInfo.CollectionType == CollectionType.List)
				{

					((IList)propertyDescriptor.GetValue(record)).Add(transformedValue);
				}
				sufficientFieldSettings = true;
			}

			if (record is AbstractIntegritiObject integritiObject)
			{
				if (integritiObject.Site == null)
				{
					// A record without a site gets the import's navigation group when that group
					// is a SiteKeyword, and otherwise a placeholder site with ID 1; nested records
					// follow a different rule in PopulateNestedColumns.
					integritiObject.Site =  Settings.NavigationGroup as SiteKeyword ?? NavigationGroup.DummySite<SiteKeyword>(1);
				}
			}

			return record;
		}

		private bool ShouldSkipBlankValue(string stringValue, CSVColumnMapping field)
		{
			if (!Settings.SkipBlankColumns)
				return false;
			else if (!string.IsNullOrWhiteSpace(stringValue) && !"<none>".Equals(stringValue, StringComparison.InvariantCultureIgnoreCase))
				return false;

			// Nested mappings still run, since their values come from other columns.
			if (field.NestedColumns.Count > 0)
				return false;

			// Constant and DeleteIf transformations produce their result without the cell, so a
			// blank cell must not stop them.
			if (field.Transformation != null && (field.Transformation.TransformType == CSVImportTransformationType.ConstantValue || field.Transformation.TransformType == CSVImportTransformationType.DeleteIf))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Applies the mapping's transformation, then converts any string result to the property
		/// type with the XML serializer's string conversion; non-string results pass through
		/// unchanged.
		/// </summary>
		private object TransformValue(CSVColumnMapping field, string stringValue, Type propertyType)
		{
			object val = null;
			try
			{
				if (field.Transformation != null)
				{
					val = field.Transformation.TransformValue(stringValue);
				}
				else
				{
					val = stringValue;
				}

				if (val is string str)
				{
					// Photograph properties are parsed as byte[] first and then wrapped below in a
					// Photograph whose ImageData holds those bytes.
					var propType = propertyType == typeof(Photograph) ? typeof(byte[]) : propertyType;
					val = DBObjectXMLSerializer.ConvertFromString(str, propType);
				}

				if(propertyType == typeof(Photograph) && val is byte[] bytes)
				{
					val = new Photograph { ImageData = bytes };
				}
				
			}
			
			catch (FormatException)
			{
				// A badly formatted value fails the row, which RecordImportFailureBehaviour then
				// skips or aborts on, rather than writing a default over the property.
				Log.Write(LogLevel.WARNING, "Value for row {0} has an invalid format");
				throw;
			}

			return val;
		}

		private string GetString(IDataReader reader, CSVColumnMapping field)
		{
			// A mapping with no column name reads nothing, which callers treat as an absent value.
			if (string.IsNullOrWhiteSpace(field?.ColumnName)) return null;
			if (Settings.IncludeHeaders)
				return reader.GetString(reader.GetOrdinal(field.ColumnName));
			else
			{
				// Without headers the ordinal is built from the digits in the column name, e.g.
				// "Column 12" and "A1B2" both give 12; this path trims the value and turns a null
				// cell into an empty string, unlike the header path.
				var column = Convert.ToInt32(new string(field.ColumnName.Where(char.IsDigit).ToArray()));
				var value = (reader.GetString(column) ?? "").Trim();
				return value;
			}
		}

		/// <summary>
		/// Handle parsing a nested CSV suite of columns into some record.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="field"></param>
		/// <param name="reader"></param>
		/// <param name="recordBeingPopulated"></param>
		/// <param name="propertyDescriptor"></param>
		private void PopulateNestedColumns(int row, CSVColumnMapping field, IDataReader reader, DBObject recordBeingPopulated, DBObjectPropertyDescriptor propertyDescriptor)
		{
			// The child type comes from the mapping's PropertyTypeName, not from the property's
			// declared type.
			var nestedTypeInfo = DBObjectTypeInfo.Get(ORMTypeInfo.Get(field.PropertyTypeName).Type);
			// For a collection property this is the live list, so FindExistingObject can match an
			// element that MapRecord then edits in place; for a single reference it is null.
			var nestedList = propertyDescriptor.GetValue(recordBeingPopulated) as IList;
			var nestedRecord = MapRecord(row, nestedTypeInfo, field.NestedColumns, reader, FindExistingObject(reader, field.NestedColumns, nestedList, nestedTypeInfo), out var deleted, out var sufficientSettings);

			if(nestedRecord is AbstractIntegritiObject integritiObject)
			{
				if(integritiObject.Site == null)
				{
					// Unlike a top-level record, a child with no site keeps none unless the
					// navigation group is a SiteKeyword, in which case it gets a placeholder site
					// carrying that group's ID.
					if(Settings.NavigationGroup is SiteKeyword)
					{
						integritiObject.Site = NavigationGroup.DummySite<SiteKeyword>(Settings.NavigationGroup.ID);
					}
				}
			}

			var id = recordBeingPopulated.GetIdentity();
			// The parent's preview entry is created even when no child was produced; in Replace
			// mode the empty list then makes RemoveElementsNotInPreview remove all of that
			// parent's elements.
			if (!_parentPreviewObjects.ContainsKey(id))
			{
				_parentPreviewObjects[id] = new List<DBObject>();
			}
			if (nestedRecord != null)
			{
				_parentPreviewObjects[id].Add(nestedRecord);
			}

			// A child whose columns wrote nothing is neither added nor assigned; this also covers
			// a null child, for which MapRecord reports false.
			if (!sufficientSettings)
				return;
			var (apply, skipAdd) = ShouldSkipAdd(nestedRecord, field, nestedList, field.NestedColumns);
			if (apply)
			{
				var recordToAdd = skipAdd ? null : nestedRecord;
				// A skipped add matters only for a single reference, where SkipBlankColumns being
				// off clears the parent's property to null; a list is never given a null element.
				if(recordToAdd != null || (nestedList == null && !Settings.SkipBlankColumns))
					AddOrUpdateNestedDBObject(recordBeingPopulated, propertyDescriptor, recordToAdd, nestedList);
			}
		}

		/// <summary>
		/// If the record has no preview entry, the whole collection is cleared; otherwise each
		/// element that is not among the children mapped for that parent is removed. Elements
		/// matched by FindExistingObject are the same instances as those in the preview list, so
		/// they survive, and ToList snapshots the elements so removal does not disturb the
		/// enumeration.
		/// </summary>
		private void RemoveElementsNotInPreview(DBObjectPropertyDescriptor propDesc, DBObject record)
		{
			var collection = propDesc.GetValue(record) as IList;

			if (collection is IEnumerable<DBObject> recordCollection)
			{
				if (!_parentPreviewObjects.TryGetValue(record.GetIdentity(), out var previewCollection))
				{
					collection.Clear();
					return;
				}

				foreach (var obj in recordCollection.ToList())
				{
					if (!previewCollection.Contains(obj))
						collection.Remove(obj);
				}
			}
		}

		/// <summary>
		/// Lookup the record indicated within the preview, if we are updating an existing collection.
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="fields"></param>
		/// <param name="nestedList"></param>
		/// <returns></returns>
		public DBObject FindExistingObject(IDataReader reader, IEnumerable<CSVColumnMapping> fields, IList nestedList, DBObjectTypeInfo nestedDbTypeInfo)
		{
			// List types with a natural key are matched on it first: a user permission by the ID
			// of its What entity, a card by number and card type ID, and an RF remote by fob data
			// and template ID, with null on both sides counting as a match.
			if (nestedList is List<UserPermission> uperms)
			{
				var userPerm = GetValue<IXLAVO.Integriti.DbObjects.Entity>(reader, fields, nameof(UserPermission.What));
				var result = uperms.Find(m =>
				{
					return (m.What == null && userPerm == null) || (m.What != null && userPerm != null) && m.What.ID == userPerm.ID;
				});
				if (result != null)
					return result;
			}
			else if (nestedList is List<Card> cards)
			{
				// E.g. a row with card number 1234 and a card type matches a listed card numbered
				// 1234 whose type has the same ID, but not a card numbered 1234 that has no type.
				var cardNumber = GetValue<string>(reader, fields, nameof(Card.CardNumber));
				var cardTypeId = GetValue<CardTemplate>(reader, fields, nameof(Card.CardType));
				var result = cards.Find(m => m.CardNumber == cardNumber && ((m.CardType == null && cardTypeId == null) || (m.CardType != null && cardTypeId != null && m.CardType.ID == cardTypeId.ID)));
				if (result != null)
					return result;
			}
			else if (nestedList is List<RfRemote> rfrs)
			{
				var fobData = GetValue<string>(reader, fields, nameof(RfRemote.FobDataHex));
            	var fobType = GetValue<FobTemplate>(reader, fields, nameof(RfRemote.Template));
				var result = rfrs.Find(m => m.FobDataHex == fobData && ((m.Template == null && fobType == null) || (m.Template != null && fobType != null && m.Template.ID == fobType.ID)));
                if (result != null)
                    return result;
            }

			// Otherwise the ID column decides: inside a DBObject list it must equal an element's
			// identity as text, or null is returned and the child dropped; without such a list the
			// ID is parsed as a long and an instance is built for the controller type found
			// through that ID's partition or controller part.
			var value = GetValue<string>(reader, fields, nameof(Entity.ID));
			if (value != null)
			{
				var records = nestedList as IEnumerable<DBObject>;
				if(records != null)
				{
					return records.FirstOrDefault(r => r.GetIdentity().ToString() == value);
				}
				else
				{
					var id = long.Parse(value);
					var controllerBase = this.ObjectGetter.GetObject(typeof(ControllerBase), NaturalKey.GetPartitionOrControllerID(id)) as ControllerBase;
					if (controllerBase != null)
					{
						return EntityManager.CreateInstance(id, controllerBase.ControllerType);
					}
				}

				return null;
			}
			else
			{
				// Without an ID value a fresh child is created, which ShouldSkipAdd may later add.
				return nestedDbTypeInfo.ORMTypeInfo.CreateInstance();
			}
		}

		/// <summary>
		/// Yields null when there is no mapping for the property, when the mapping has no column
		/// name, or when the converted result is not a T.
		/// </summary>
		private T GetValue<T>(IDataReader reader, IEnumerable<CSVColumnMapping> fields, string propertyName) where T : class
		{
			return GetValue(reader, fields, propertyName, typeof(T)) as T;
		}

        private object GetValue(IDataReader reader, IEnumerable<CSVColumnMapping> fields, string propertyName, Type type)
        {
            var field = fields.FirstOrDefault(f => f.PropertyName == propertyName);

            var stringValue = GetString(reader, field);
            if (stringValue == null) return null;

            if (field == null)
                return null;

            return TransformValue(field, stringValue, type);
        }

        /// <summary>
        /// Callers pass a null record only for the single-reference case, never for a list.
        /// </summary>
        private void AddOrUpdateNestedDBObject(DBObject recordBeingPopulated, DBObjectPropertyDescriptor propertyDescriptor, DBObject nestedRecord, IList nestedList)
		{
			if (nestedList != null)
			{
				nestedList.Add(nestedRecord);
			}
			else
			{
				propertyDescriptor.SetValue(recordBeingPopulated, nestedRecord);
			}
		}

		/// <summary>
		/// Check if the record indicated should be added or if it is only to be updated, also checks if the user has specified enough values in their CSV for this update or add action.
		/// </summary>
		/// <param name="nestedRecord"></param>
		/// <param name="field"></param>
		/// <param name="nestedList"></param>
		/// <param name="fields"></param>
		/// <returns></returns>
		private (bool apply, bool skipAdd) ShouldSkipAdd(DBObject nestedRecord, CSVColumnMapping field, IList nestedList, IEnumerable<CSVColumnMapping> fields)
		{
			if (nestedRecord == null)
				return (true, true);

			if (nestedList != null)
			{
				// A child already in the list was edited in place by MapRecord, so nothing needs
				// adding.
				if (nestedList.Contains(nestedRecord))
				{
					return (false, false);
				}
			}

			//NOTE - The object is not found and there are no properties other than the identity either.
			if (nestedRecord is Entity entity && NaturalKey.GetNumber(entity.ID) == 0)
			{
				return (false, false);
			}
			else
			{
				// A child with no recorded property changes carries nothing new and is left out.
				if (!(nestedRecord.GetChanges() is EntityChange change) || !change.Changes.Any())
				{
					return (false, false);
				}

				//Note - list of properties that were in the CSV to create this.
				var consideredChanges = field.NestedColumns.Where(f => !string.IsNullOrWhiteSpace(f.ColumnName)).Select(f => f.PropertyName).ToList();
				if(!consideredChanges.Any())
				{
                    // With no column-backed nested mappings, any change counts, so the child is
                    // added.
                    return (true, false);
                }

				//NOTE - Changes were made to properties inside the CSV, so the record is added.
				if(change.Changes.Any(c => consideredChanges.Contains(c.PropertyName)))
				{
					return (true, false);
				}

				return (true, true);
			}
		}

		/// <summary>
		/// A false result makes MapRecord ignore the mapping entirely, including any DeleteIf or
		/// nested columns.
		/// </summary>
		private bool CanPopulateProperty(CSVColumnMapping field)
		{
			//NOTE - Without an object getter, only properties with a key lookup or universal properties are populated.
			if (ObjectGetter == null && !field.KeyLookupSet && !_universalProperties.Contains(field.PropertyName))
				return false;

			//NOTE - No column mapping is present in either the record or any nested properties, and no transformation produces a value.
			if (field.ColumnName == null && field.NestedColumns.Count == 0 && (field.Transformation == null || (field.Transformation.TransformType != CSVImportTransformationType.ConstantValue && field.Transformation.TransformType != CSVImportTransformationType.DeleteIf)))
				return false;

			return true;
		}
	}
}
