/*
 * Keeps a registry of per-type definitions that let PostgreSQL receive a list of values as one
 * array parameter of a schema-level composite type. AddArrayType picks a Definition subclass from
 * the DbType and files it under its DbType, under its CLR type and in an ordered list.
 * AddRowVersion adds one extra definition to that list only. GenerateCreateScript emits a guarded
 * CREATE TYPE block for every listed definition, GenerateUpdateScript does so only for types the
 * schema lacks, and AddComposites maps each composite into the Npgsql global type mapper. At query
 * time, Get and CanUseTableValuedParameter choose a definition, and its ToParameterArray turns the
 * values into the object that gets bound.
 */
using Npgsql;
using NpgsqlTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace IXLAVO.ORM.Driver.PostgreSQL
{
    /// <summary>
    /// Definitions must be added before the script and composite methods are called, since those
    /// methods only walk what the list holds at that moment.
    /// </summary>
    public class TableValuedParametersManager
    {
        
        #region Props and field

        /// <summary>
        /// Created by RowVersionDefinition's script in the same schema as the row-version type.
        /// </summary>
        internal const string RowVersionSequenceName = "row_version_seq";

        /// <summary>
        /// Lookup by CLR type; when several DbTypes share one CLR type, the first one added keeps
        /// the entry.
        /// </summary>
        private Dictionary<System.Type, Definition> _definitionsByType = new Dictionary<Type, Definition>();
        /// <summary>
        /// Lookup by DbType; each DbType may be added only once, because Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        private Dictionary<DbType, Definition> _definitionsByDbType = new Dictionary<DbType, Definition>();
        /// <summary>
        /// Every definition in insertion order, including the row-version one, which is in neither
        /// dictionary; scripts and composite mapping are driven from this list.
        /// </summary>
        private List<Definition> _definitions = new List<Definition>();

        #endregion Props and field

        #region CTor

        /// <summary>
        /// Starts empty; no type is supported until AddArrayType or AddRowVersion fills the
        /// collections.
        /// </summary>
        public TableValuedParametersManager()
        {            
        }

        #endregion CTor

        #region Definition

        /// <summary>
        /// Returns null, not an exception, when the DbType was never added through AddArrayType.
        /// </summary>
        public Definition Get(System.Data.DbType dbType)
        {
            Definition result = null;
            _definitionsByDbType.TryGetValue(dbType, out result);
            return result;
        }

        /// <summary>
        /// Returns null when the CLR type was never added; the row-version definition is never
        /// found here because AddRowVersion skips the dictionaries.
        /// </summary>
        public Definition Get(System.Type clrType)
        {
            Definition result = null;
            _definitionsByType.TryGetValue(clrType, out result);
            return result;
        }

        #endregion Definition

        /// <summary>
        /// Decides whether a list should be bound as one array parameter. Example: an added int
        /// type with 499 elements returns false and with 500 returns true, while an added string
        /// type returns true for any count, including zero.
        /// </summary>
        public bool CanUseTableValuedParameter(Type clrType, int nElementCount)
        {
            if (!_definitionsByType.ContainsKey(clrType))
            {
                // Not supported -> not use it
                return false;
            }

            // The 500-element threshold applies to every type except string, so string lists
            // always take the array path once their type is added.
            if(!typeof(string).IsAssignableFrom(clrType) && nElementCount < 500)
            {
                // Small list if faster with "=" or "in" operator ?
                return false;
            }

            return true;
        }

        /// <summary>
        /// Describes one list type: its CLR and database types, the column type used in the
        /// composite, and PostgreSQL type names derived from DbType. The base class builds the
        /// create script, throws from ToParameterArray and maps nothing; subclasses supply the
        /// conversion and the composite mapping.
        /// </summary>
        public class Definition
        {
            #region Props and field

            public Type ClrType { get; set; }
            public DbType DbType { get; set; }     
            public SqlDbType SQLDbType { get; set; }
            /// <summary>
            /// Column type text placed as-is into the generated CREATE TYPE statement, after the
            /// field name n.
            /// </summary>
            public string DDLType { get; set; }

            /// <summary>
            /// Derived from DbType in lower case, so DbType.Int32 gives "int32_list_tbltype". The
            /// existence check, the create statement and GenerateUpdateScript's comparison all use
            /// this name.
            /// </summary>
            public virtual string CustomTypeName
            {
                get { return $"{DbType.ToString().ToLower()}_list_tbltype"; }
            }

            /// <summary>
            /// Same name with a leading underscore, which is how PostgreSQL names the array type of
            /// a type, e.g. "_int32_list_tbltype".
            /// </summary>
            public virtual string CustomListTypeName
            {
                get { return $"_{DbType.ToString().ToLower()}_list_tbltype"; }
            }

            #endregion Props and field

            #region CTor

            public Definition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType)
            {
                ClrType = clrType;
                DbType = dbType;
                SQLDbType = sqlDbType;
                DDLType = ddlType;
            }


            #endregion CTor

            /// <summary>
            /// Produces an anonymous DO block that creates the composite type only when
            /// information_schema shows no user-defined type of that name in the schema, so running
            /// it again leaves an existing type alone. Schema name and type name are formatted into
            /// the text directly.
            /// </summary>
            internal virtual String BuildCreateTypeScript(string sSchemaName)
            {
                StringBuilder result = new StringBuilder();
                result.AppendLine("DO $$");
                result.AppendLine("BEGIN");
                // LOWER is applied because PostgreSQL folds the unquoted identifiers in the CREATE
                // TYPE below to lower case, so the catalog holds the lower-case form.
                result.AppendFormat("if not (SELECT EXISTS (SELECT 1 FROM information_schema.user_defined_types WHERE user_defined_type_name = LOWER('{0}') AND user_defined_type_schema = LOWER('{1}')))", CustomTypeName, sSchemaName);
                result.AppendLine();
                result.AppendLine("THEN");
                // The object type gets one column per supported value kind plus the tag column t;
                // every other type gets a single column n of DDLType.
                if (DbType == DbType.Object)
                {
                    // Column names must match the fields of ParameterManager.ParameterObject,
                    // because the name translator passes CLR member names through unchanged.
                    result.AppendFormat("    CREATE TYPE {0}.{1} AS (t int, n int, bn bigint, s text, ui uuid, d timestamp, i bytea, f decimal);", sSchemaName, CustomTypeName);
                }
                else
                {
                    result.AppendFormat("    CREATE TYPE {0}.{1} AS (n {2});", sSchemaName, CustomTypeName, DDLType);
                }
                result.AppendLine();
                result.AppendLine("END IF; ");
                result.AppendLine("END");
                result.AppendLine("$$");
                return result.ToString();
            }

            /// <summary>
            /// Has no conversion of its own; any definition that does not override it throws here
            /// when asked for parameter values.
            /// </summary>
            internal virtual Object ToParameterArray(IEnumerable elements)
            {
                throw new Exception("cannot buid array of definition parent objects");
            }
            /// <summary>
            /// No-op by default; subclasses map their composite once per subclass.
            /// </summary>
            internal virtual void RegisterComposite()
            { }
        }

        /// <summary>
        /// Definition for mixed-type lists: each value becomes a ParameterManager.ParameterObject
        /// whose t field records which typed column holds the value.
        /// </summary>
        public class ObjectDefinition : Definition
        {
            #region Props and field

            /// <summary>
            /// Static, so it is shared by every ObjectDefinition instance: the first
            /// RegisterComposite call maps the type and all later calls do nothing.
            /// </summary>
            static bool _IsInitialized = false;

            #endregion Props and field

            #region CTor

            public ObjectDefinition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            /// <summary>
            /// Parameterless form fixed to typeof(object), DbType.Object and SqlDbType.Udt.
            /// </summary>
            public ObjectDefinition() : base(typeof(object), DbType.Object, SqlDbType.Udt, "object_list_tbltype")
            { }

            #endregion CTor

            /// <summary>
            /// Example: {5, "a"} gives two objects, the first with t = 1 and n = 5, the second with
            /// t = 3 and s = "a". A value of any other type, or null, still yields an object, but
            /// none of its fields is set here.
            /// </summary>
            internal override object ToParameterArray(IEnumerable elements)
            {
                List<ParameterManager.ParameterObject> parameters = new List<ParameterManager.ParameterObject>();
                foreach (object element in elements)
                {
                    ParameterManager.ParameterObject parameter = new ParameterManager.ParameterObject();
                    // Type tests run in order and the first matching branch sets the tag; the
                    // codes 1 to 7 are what the database side sees in column t.
                    if(element is int)
                    {
                        parameter.t = 1;
                        parameter.n = (int)element;
                    }
                    else if (element is long)
                    {
                        parameter.t = 2;
                        parameter.bn = (long)element;
                    }
                    else if (element is string)
                    {
                        parameter.t = 3;
                        parameter.s = (string)element;
                    }
                    else if (element is String)
                    {
                        parameter.t = 3;
                        parameter.s = (string)element;
                    }
                    else if (element is Guid)
                    {
                        parameter.t = 4;
                        parameter.ui = (Guid)element;
                    }
                    else if (element is DateTime)
                    {
                        parameter.t = 5;
                        parameter.d = (DateTime)element;
                    }
                    else if (element is Byte[])
                    {
                        parameter.t = 6;
                        parameter.i = (byte[])element;
                    }
                    else if (element is decimal)
                    {
                        parameter.t = 7;
                        parameter.f = (Decimal)element;
                    }
                    // Added unconditionally, so the result has one entry per input element, in
                    // input order.
                    parameters.Add(parameter);
                }

                return parameters.ToArray();
            }

            /// <summary>
            /// Maps ParameterObject to the composite type in Npgsql's global type mapper, using the
            /// translator below so member names and the type name stay exactly as given.
            /// </summary>
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    // Passing CustomTypeName both as the PostgreSQL name and to the translator
                    // keeps the two consistent.
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterObject>(CustomTypeName, new NpgsqlParameterObjectTranslator(CustomTypeName));
                }
            }

            /// <summary>
            /// Name translator that leaves member names untouched and answers every type-name
            /// request with the one name it was built with.
            /// </summary>
            public class NpgsqlParameterObjectTranslator : INpgsqlNameTranslator
            {
                public NpgsqlParameterObjectTranslator(string claasName)
                {
                    CustomTypeName = claasName;
                }

                public string CustomTypeName { get; private set; }

                /// <summary>
                /// Identity mapping, so the CLR fields t, n, bn, s, ui, d, i and f must carry the
                /// same names as the composite columns.
                /// </summary>
                public string TranslateMemberName(string clrName)
                {
                    return clrName;
                }

                /// <summary>
                /// Ignores clrName, so any CLR type translated through this instance gets the same
                /// PostgreSQL name.
                /// </summary>
                public string TranslateTypeName(string clrName)
                {
                    return CustomTypeName;
                }
            }

        }

        /// <summary>
        /// Handles long lists: ToParameterArray produces a plain long array, while
        /// RegisterComposite maps ParameterManager.ParameterInt64 under the int64 type name.
        /// </summary>
        internal sealed class Int64Definition : Definition
        {
            #region Props and field

            /// <summary>
            /// Static per subclass, as in the other definitions: only the first instance of this
            /// class to register maps the composite.
            /// </summary>
            static bool _IsInitialized = false;

            #endregion Props and field

            public Int64Definition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            /// <summary>
            /// Each element must be a boxed long; unboxing a boxed int or any other type throws
            /// InvalidCastException, and a null element throws NullReferenceException.
            /// </summary>
            internal override object ToParameterArray(IEnumerable elements)
            {
                List<long> parameters = new List<long>();
                foreach (object element in elements)
                {
                    parameters.Add((long)element);
                }
                return parameters.ToArray();
            }

            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterInt64>(CustomTypeName);
                }
            }
        }

        /// <summary>
        /// int counterpart; elements must be boxed int, so a boxed long or short makes the cast
        /// throw.
        /// </summary>
        internal sealed class Int32Definition : Definition
        {
            #region Props and field

            static bool _IsInitialized = false;

            #endregion Props and field

            public Int32Definition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            internal override object ToParameterArray(IEnumerable elements)
            {
                List<int> parameters = new List<int>();
                foreach (object element in elements)
                {
                    parameters.Add((int)element);
                }
                return parameters.ToArray();
            }
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterInt32>(CustomTypeName);
                }
            }
        }

        /// <summary>
        /// short counterpart of the integer definitions, with the same exact-unboxing rule for each
        /// element.
        /// </summary>
        internal sealed class Int16Definition : Definition
        {
            #region Props and field

            static bool _IsInitialized = false;

            #endregion Props and field

            public Int16Definition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            internal override object ToParameterArray(IEnumerable elements)
            {
                List<short> parameters = new List<short>();
                foreach (object element in elements)
                {
                    parameters.Add((short)element);
                }
                return parameters.ToArray();
            }
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterInt16>(CustomTypeName);
                }
            }
        }

        /// <summary>
        /// ulong counterpart; elements must be boxed ulong, so the cast rejects a boxed long.
        /// </summary>
        internal sealed class UInt64Definition : Definition
        {
            #region Props and field

            static bool _IsInitialized = false;

            #endregion Props and field

            public UInt64Definition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            internal override object ToParameterArray(IEnumerable elements)
            {
                List<ulong> parameters = new List<ulong>();
                foreach (object element in elements)
                {
                    parameters.Add((ulong)element);
                }
                return parameters.ToArray();
            }
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterUInt64>(CustomTypeName);
                }
            }
        }

        /// <summary>
        /// uint counterpart; elements must be boxed uint.
        /// </summary>
        internal sealed class UInt32Definition : Definition
        {
            #region Props and field

            static bool _IsInitialized = false;

            #endregion Props and field

            public UInt32Definition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            internal override object ToParameterArray(IEnumerable elements)
            {
                List<uint> parameters = new List<uint>();
                foreach (object element in elements)
                {
                    parameters.Add((uint)element);
                }
                return parameters.ToArray();
            }
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterUInt32>(CustomTypeName);
                }
            }
        }
        /// <summary>
        /// ushort counterpart; elements must be boxed ushort.
        /// </summary>
        internal sealed class UInt16Definition : Definition
        {
            #region Props and field

            static bool _IsInitialized = false;

            #endregion Props and field

            public UInt16Definition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            internal override object ToParameterArray(IEnumerable elements)
            {
                List<ushort> parameters = new List<ushort>();
                foreach (object element in elements)
                {
                    parameters.Add((ushort)element);
                }
                return parameters.ToArray();
            }
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterUInt16>(CustomTypeName);
                }
            }
        }

        /// <summary>
        /// byte counterpart; elements must be boxed byte.
        /// </summary>
        internal sealed class ByteDefinition : Definition
        {
            #region Props and field

            static bool _IsInitialized = false;

            #endregion Props and field

            public ByteDefinition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            internal override object ToParameterArray(IEnumerable elements)
            {
                List<byte> parameters = new List<byte>();
                foreach (object element in elements)
                {
                    parameters.Add((byte)element);
                }
                return parameters.ToArray();
            }
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterByte>(CustomTypeName);
                }
            }
        }

        /// <summary>
        /// Used for both DbType.String and DbType.AnsiString. Because the flag is static, whichever
        /// of the two registers first maps ParameterString under its own type name, and the other
        /// skips mapping.
        /// </summary>
        internal sealed class StringDefinition : Definition
        {
            #region Props and field

            static bool _IsInitialized = false;

            #endregion Props and field

            public StringDefinition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            internal override object ToParameterArray(IEnumerable elements)
            {
                List<string> parameters = new List<string>();
                foreach (object element in elements)
                {
                    // Reference cast: null elements pass through as null entries, while a
                    // non-string element throws InvalidCastException.
                    parameters.Add((string)element);
                }
                return parameters.ToArray();
            }
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterString>(CustomTypeName);
                }
            }
        }

        /// <summary>
        /// Guid counterpart; elements must be boxed Guid values.
        /// </summary>
        internal sealed class GuidDefinition : Definition
        {
            #region Props and field

            static bool _IsInitialized = false;

            #endregion Props and field

            public GuidDefinition(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType) : base(clrType, dbType, sqlDbType, ddlType)
            { }

            internal override object ToParameterArray(IEnumerable elements)
            {
                List<Guid> parameters = new List<Guid>();
                foreach (object element in elements)
                {
                    parameters.Add((Guid)element);
                }
                return parameters.ToArray();
            }
            internal override void RegisterComposite()
            {
                if (!_IsInitialized)
                {
                    _IsInitialized = true;
                    NpgsqlConnection.GlobalTypeMapper.MapComposite<ParameterManager.ParameterGuid>(CustomTypeName);
                }
            }
        }


        /// <summary>
        /// Fixed definition for row versions: long values, a BIGINT column, fixed type names
        /// instead of ones derived from DbType, and a script that also creates a sequence. It keeps
        /// the base RegisterComposite, so AddComposites maps nothing for it.
        /// </summary>
        internal sealed class RowVersionDefinition : Definition
        {
            #region CTor

            public RowVersionDefinition() : base(typeof(Int64), DbType.Int64, SqlDbType.BigInt, "BIGINT")
            { }

            #endregion CTor

            #region Props and field

            /// <summary>
            /// Replaces the derived "int64_list_tbltype", so it does not collide with an Int64 list
            /// definition added through AddArrayType.
            /// </summary>
            public override string CustomTypeName
            {
                get { return $"rowversion_type"; }
            }

            public override string CustomListTypeName
            {
                get { return $"_rowversion_type"; }
            }

            #endregion Props and field

            /// <summary>
            /// Wraps each long in a ParameterManager.ParameterInt64 with n set; unlike the other
            /// definitions, it returns the List itself rather than an array. Elements must be boxed
            /// longs.
            /// </summary>
            internal override object ToParameterArray(IEnumerable elements)
            {

                List<ParameterManager.ParameterInt64> parameters = new List<ParameterManager.ParameterInt64>();
                foreach (object element in elements)
                {
                    ParameterManager.ParameterInt64 parameter = new ParameterManager.ParameterInt64()
                    {
                        n = (Int64)element
                    };

                    parameters.Add(parameter);
                }

                return parameters;
            }

            /// <summary>
            /// Same guarded DO block as the base script with a BIGINT n column, plus the
            /// row_version_seq sequence starting at 1.
            /// </summary>
            internal override string BuildCreateTypeScript(string sSchemaName)
            {
                StringBuilder result = new StringBuilder();
                result.AppendLine("DO $$");
                result.AppendLine("BEGIN");
                result.AppendFormat("if not (SELECT EXISTS (SELECT 1 FROM information_schema.user_defined_types WHERE user_defined_type_name = LOWER('{0}') AND user_defined_type_schema = LOWER('{1}')))", CustomTypeName, sSchemaName);
                result.AppendLine();
                result.AppendLine("THEN");
                result.AppendFormat("    CREATE TYPE {0}.{1} AS (n {2});", sSchemaName, CustomTypeName, DDLType);
                result.AppendLine();
                // Inside the IF, so the sequence is only considered when the type is missing; IF
                // NOT EXISTS then skips it if a sequence of that name already exists.
                result.AppendFormat("    CREATE SEQUENCE IF NOT EXISTS {0}.{1} as {2} start 1;", sSchemaName, RowVersionSequenceName, DDLType);
                result.AppendLine("END IF; ");
                result.AppendLine("END");
                result.AppendLine("$$");
                return result.ToString();
            }
        }

        #region Add Data types

        /// <summary>
        /// Creates the Definition subclass matching dbType and registers it under its DbType, under
        /// its CLR type and in the list. The CLR type and SqlDbType are stored as given, so one CLR
        /// type can be added under several DbTypes.
        /// </summary>
        public void AddArrayType(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType)
        {
            Definition tblDefinition = null;
            // Only the DbTypes listed here are accepted; any other value leaves tblDefinition null
            // and throws below.
            switch (dbType)
            {
                case DbType.Object:
                    tblDefinition = new ObjectDefinition(clrType, dbType, sqlDbType, ddlType);
                    break;

                case DbType.Int64:
                    tblDefinition = new Int64Definition(clrType, dbType, sqlDbType, ddlType);
                    break;

                case DbType.Int32:
                    tblDefinition = new Int32Definition(clrType, dbType, sqlDbType, ddlType);
                    break;

                case DbType.Int16:
                    tblDefinition = new Int16Definition(clrType, dbType, sqlDbType, ddlType);
                    break;

                case DbType.UInt64:
                    tblDefinition = new UInt64Definition(clrType, dbType, sqlDbType, ddlType);
                    break;

                case DbType.UInt32:
                    tblDefinition = new UInt32Definition(clrType, dbType, sqlDbType, ddlType);
                    break;

                case DbType.UInt16:
                    tblDefinition = new UInt16Definition(clrType, dbType, sqlDbType, ddlType);
                    break;

                case DbType.Byte:
                    tblDefinition = new ByteDefinition(clrType, dbType, sqlDbType, ddlType);
                    break;

                // Both string DbTypes share StringDefinition, but each call creates its own
                // instance.
                case DbType.String:
                case DbType.AnsiString:
                    tblDefinition = new StringDefinition(clrType, dbType, sqlDbType, ddlType);
                    break;

                case DbType.Guid:
                    tblDefinition = new GuidDefinition(clrType, dbType, sqlDbType, ddlType);
                    break;
            }

            if (tblDefinition == null)
            {
                throw new Exception("Special type does not exist");
            }

            // Throws ArgumentException if this DbType was added before; nothing has been stored
            // yet at that point, so the collections stay consistent.
            _definitionsByDbType.Add(dbType, tblDefinition);
            // A CLR type added a second time keeps pointing at its first definition; the new one
            // is still stored by DbType and in the list.
            if(!_definitionsByType.ContainsKey(clrType))
            {
                _definitionsByType.Add(clrType, tblDefinition);
            }

            _definitions.Add(tblDefinition);
        }

        /// <summary>
        /// Adds the row-version definition to the list only, so it gets a create script but Get and
        /// CanUseTableValuedParameter never see it. Calling this twice adds two entries and two
        /// identical scripts.
        /// </summary>
        public void AddRowVersion()
        {
            Definition tblDefinition = new RowVersionDefinition();
            _definitions.Add(tblDefinition);
        }

        #endregion Add Data types

        #region Schemas

        /// <summary>
        /// Returns create scripts only for definitions whose type name the schema query does not
        /// report. Example: with int32 and string definitions and only "int32_list_tbltype" in the
        /// schema, one script is returned, for the string type.
        /// </summary>
        public List<string> GenerateUpdateScript(IDbConnection connection, string sSchemaName)
        {
            // Works on a copy, so removing existing types does not shrink the registered list.
            List<Definition> definitions = new List<Definition>(this._definitions);
            using (IDataReader reader = App.Persistence.PostgresSchemaCommands.GetUserDefinedTypesCommand(connection, sSchemaName).ExecuteReader())
            {
                while (reader.Read())
                {
                    string sTypeName = reader.GetString(reader.GetOrdinal("user_defined_type_name"));
                    // Matches case-insensitively, and RemoveAll drops every definition sharing
                    // that name.
                    definitions.RemoveAll(_ => _.CustomTypeName.Equals(sTypeName, StringComparison.OrdinalIgnoreCase));
                }
            }
            
            return definitions.Select(item => item.BuildCreateTypeScript(sSchemaName)).ToList();
        }

        /// <summary>
        /// Builds scripts for every definition in insertion order without checking the database;
        /// the guarded blocks still skip types that already exist.
        /// </summary>
        public List<string> GenerateCreateScript(string sSchemaName)
        {
            return _definitions.Select(item => item.BuildCreateTypeScript(sSchemaName)).ToList();
        }

        /// <summary>
        /// Registers each definition's composite with Npgsql; repeated calls map nothing new,
        /// because each subclass maps only on its first call.
        /// </summary>
        public void AddComposites()
        {
            foreach (Definition definition in _definitions)
            {
                definition.RegisterComposite();
            }
        }

        #endregion Schemas
    }
}
