/*
 * Adapts Web API output for database objects: a CORS provider opens every path that starts with
 * "/api" to any origin, header and method, and two Json.NET contract resolvers reshape the JSON
 * contract of each DBObject type. DbObjectContractResolver drops properties that lack a
 * DisplayNameAttribute, attaches converters for IDs, references, keywords and lists, and makes
 * custom fields writable. TypedContractResolver serializes only the properties that a given type
 * also declares. Both resolvers add custom fields through CustomFieldValueProvider and end each
 * contract with a read-only "jsonclassname" property from TypeNameValueProvider.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web.Http;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Filter = IXLAVO.ORM.Filter;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using System.Threading;
using System.Web.Http.Cors;
using System.Web.Cors;
using Newtonsoft.Json.Linq;
using System.Web;

namespace ActionCommands
{
    public class PathCorsPolicyProvider : ICorsPolicyProvider
    {
        public Task<CorsPolicy> GetCorsPolicyAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            CorsPolicy policy = new CorsPolicy();

            // This is a case-sensitive prefix test on path and query, so "/api/tasks" and "/apiX"
            // both match. Any other path gets a new CorsPolicy with no origins, headers or methods
            // set.
            if (request.RequestUri.PathAndQuery.StartsWith("/api"))
            {
                policy.AllowAnyHeader = true;
                policy.AllowAnyMethod = true;
                policy.AllowAnyOrigin = true;
            }

            // The policy is built synchronously, so it is returned as an already completed task.
            var taskCompletionSource = new TaskCompletionSource<CorsPolicy>();
            taskCompletionSource.SetResult(policy);
            return taskCompletionSource.Task;
        }


    }

    public class DbObjectContractResolver : DefaultContractResolver
    {
        private bool ignoreListAttributes;
        /// <summary>
        /// Json.NET caches each contract in the resolver instance, so these public fields must be
        /// set before that instance first resolves a type.
        /// </summary>
        public bool KeepNavigationGroupProperties;
        public ISession Session;
        public DbObjectContractResolver(bool ignoreListAttributes = false)
        {
            this.ignoreListAttributes = ignoreListAttributes;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {

            var contract = base.CreateObjectContract(objectType);

            if (!typeof(DBObject).IsAssignableFrom(objectType))
            {
                return contract;
            }

            var type = DBObjectTypeInfo.Get(objectType);
            foreach (var p in contract.Properties)
            {
                var each = type.GetPropertyDescriptor(p.PropertyName);

                // A property is hidden when it has no descriptor or no DisplayNameAttribute. With
                // ignoreListAttributes set, generic list properties are hidden as well. Some of
                // the branches below set Ignored back to false.
                if ((each == null) || (!each.Attributes.OfType<DisplayNameAttribute>().Any()
                    || (ignoreListAttributes && (each.PropertyType.IsGenericList()))))
                {
                    p.Ignored = true;
                }
                // This check is skipped for properties without a descriptor.
                if (each != null && (each.ComponentType.Name == "WorkHoursList" && each.Name =="GroupID" || each.Name == "SchTask" || each.Name == "Summary"))
                {
                   
                    p.Writable = false;
                }
                                           
                // The ID runs before every other branch and is always shown, as a read-only string
                // even when no descriptor exists.
                if (p.PropertyName == "ID")
                {
                    p.Converter = new ToStringJsonConverter();
                    p.PropertyType = typeof(string);
                    p.Writable = false;
                    p.Ignored = false;
                    continue;
                }

                if (KeepNavigationGroupProperties)
                    if (typeof(NavigationGroup).IsAssignableFrom(objectType))
                        if (p.PropertyName == "Data")
                        {
                            p.Ignored = false;
                            continue;
                        }


                // A trailing "___" marks a time-span property. Every "___" in the name becomes
                // ".", so "Duration___" is exposed as "Duration.", and its value is a string
                // handled by TimeSpanJsonConverter.
                if (p.PropertyName.EndsWith("___"))
                {
                    p.PropertyName = p.PropertyName.Replace("___", ".");
                    p.Converter = new TimeSpanJsonConverter();
                    p.PropertyType = typeof(string);
                    continue;
                }

                if (objectType.Name == "Task")
                {
                    if (p.PropertyName == "CreatedBySite")
                    {
                        p.Converter = new EntityJsonConverter();
                        continue;
                    }
                }

                if (objectType.Name == "Task")
                {
                    if (p.PropertyName == "StartTime" || p.PropertyName == "ReminderTime")
                    {
                        p.Ignored = false;
                        p.ValueProvider = new MaskedPropertyValueProvider(each);
                        continue;
                    }
                }
                // The branches below read the descriptor, so a property without one keeps its
                // default handling.
                if (each == null)
                {
                    continue;
                }
                // Lists of DBObject are split three ways: compositions get DbObjectListConverter,
                // Components and WorkHoursList on Task get CardListJsonConverter with the current
                // Session, and every other list gets UpdateListConverter.
                if (each.PropertyType.IsGenericList() && typeof(DBObject).IsAssignableFrom(each.PropertyType.GetGenericArguments()[0]))
                {
                    if (each.ORMPropertyInfo != null && each.ORMPropertyInfo.IsComposition)
                    {
                        p.Converter = new DbObjectListConverter();
                        continue;
                    }
                    if (objectType.Name == "Task")
                    {
                        if (each.Name == "Components" || each.Name == "WorkHoursList")
                        {
                            p.Converter = new CardListJsonConverter(Session);
                            continue;
                        }
                    }
                    p.Converter = new UpdateListConverter();
                    continue;
                }

                // This is tested before the general DBObject test, so a SiteKeyword property gets
                // SiteKeywordConverter even if its type would also pass that test.
                if (typeof(SiteKeyword).IsAssignableFrom(each.PropertyType))
                {
                    p.Converter = new SiteKeywordConverter();
                    continue;
                }

                if (typeof(DBObject).IsAssignableFrom(each.PropertyType))
                {
                    p.Converter = new EntityJsonConverter();
                    continue;
                }
            }

            // Custom fields are added after the loop, so they skip the ignore rules.
            // GetNullableType widens value types so that an unset field can be null.
            foreach (var p in DBObjectTypeInfo.Get(objectType).Properties.OfType<CustomFieldPropertyDescriptor>())
            {
                contract.Properties.AddProperty(new JsonProperty()
                {
                    PropertyName = p.Name,
                    ValueProvider = new CustomFieldValueProvider(p),
                    Readable = true,
                    Writable = true,
                    DeclaringType = objectType,
                    PropertyType = GetNullableType(p.PropertyType),
                });
            }
            // The loop runs backwards so that RemoveAt does not shift entries it has not yet
            // visited.
            for (int i = contract.Properties.Count - 1; i >= 0; i -= 1)
            {
                if (contract.Properties[i].Ignored)
                {
                    contract.Properties.RemoveAt(i);
                }
            }

            // This is added after the removal step and has no Writable setting. It only emits the
            // runtime type name.
            contract.Properties.AddProperty(new JsonProperty()
            {
                PropertyName = "jsonclassname",
                ValueProvider = new TypeNameValueProvider(),
                Readable = true,
                PropertyType = typeof(string),
            });

            return contract;
        }
        /// <summary>
        /// Only a value type that is not already nullable is wrapped: int becomes int?, int? stays
        /// int?, and string stays string.
        /// </summary>
        public static Type GetNullableType(Type type)
        {
            if (Nullable.GetUnderlyingType(type) == null && type.IsValueType)
            {
                type = typeof(Nullable<>).MakeGenericType(type);
            }

            return type;
        }

    }

    /// <summary>
    /// namedType limits serialization to the property names that type declares. For example, a
    /// projection type with only ID and Name lets just those two through, plus custom fields and
    /// jsonclassname.
    /// </summary>
    public class TypedContractResolver : DefaultContractResolver
    {
        private Type namedType;
        public TypedContractResolver(Type objectType)
        {
            namedType = objectType;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {

            var contract = base.CreateObjectContract(objectType);

            if (!typeof(DBObject).IsAssignableFrom(objectType))
            {
                return contract;
            }

            var type = DBObjectTypeInfo.Get(objectType);
            foreach (var p in contract.Properties)
            {
                var each = type.GetPropertyDescriptor(p.PropertyName);
                if (each == null || p.PropertyName == "ExcludedProperty" || namedType.GetProperty(p.PropertyName) == null)
                {
                    // ShouldSerialize hides the property only on output. Unlike Ignored, the
                    // property stays in the contract.
                    p.ShouldSerialize = obj => false;
                }

                if (p.PropertyName == "ID")
                {
                    // Only a long ID is switched to a string. An ID of another type keeps its
                    // default handling.
                    if (p.PropertyType == typeof(long))
                    {
                        p.Converter = new ToStringJsonConverter();
                        p.PropertyType = typeof(string);
                    }
                }
                // The descriptor is only examined when one was found.
                if (p.PropertyName == "___ID" || (each != null && typeof(DBObject).IsAssignableFrom(each.PropertyType) && (each.ORMPropertyInfo != null) && !(each.ORMPropertyInfo.IsComposition)))
                {
                    p.Converter = new ToStringJsonConverter();
                    p.PropertyType = typeof(string);
                }
            }
            // These are added unconditionally, so the namedType filter above does not apply to
            // them. They are readable only and keep the descriptor's own type.
            foreach (var p in DBObjectTypeInfo.Get(objectType).Properties.OfType<CustomFieldPropertyDescriptor>())
            {
                contract.Properties.AddProperty(new JsonProperty()
                {
                    PropertyName = p.Name,
                    ValueProvider = new CustomFieldValueProvider(p),
                    Readable = true,
                    PropertyType = p.PropertyType,
                });
            }

            contract.Properties.AddProperty(new JsonProperty()
            {
                PropertyName = "jsonclassname",
                ValueProvider = new TypeNameValueProvider(),
                Readable = true,
                PropertyType = typeof(string),
            });

            return contract;
        }
    }

    public class CustomFieldValueProvider : IValueProvider
    {
        /// <summary>
        /// Holds the descriptor whose Name is the key into the entity's CustomFieldAccessor and
        /// whose PropertyType is the target type for reads.
        /// </summary>
        CustomFieldPropertyDescriptor _memberInfo;
        public CustomFieldValueProvider(CustomFieldPropertyDescriptor memberInfo)
        {
            _memberInfo = memberInfo;
        }
        /// <summary>
        /// Null gives null. An IConvertible value goes through Convert.ChangeType, so a long 5 read
        /// as int becomes 5. A value already assignable to t is returned as is. Anything else, or a
        /// conversion that throws, gives null, and the exception is logged with the field name.
        /// </summary>
        private object SafeConvert(object value, Type t)
        {
            try
            {
                if (value == null)
                {
                    return default(object);
                }
                else if (value is IConvertible)
                {
                    return Convert.ChangeType(value, t);
                }
                else if (t.IsAssignableFrom(value.GetType()))
                {
                    return value;
                }
            }
            catch (Exception ex)
            {
                // value is not null here, because null returns before the try body can throw.
                Log.WriteException(LogLevel.Error, ex, "Unable to convert {0} ({1}) to {2} for '{3}'", value.ToString(), value.GetType().Name, t.Name, _memberInfo.Name);
            }
            return default(object);

        }

        /// <summary>
        /// The stored raw value is converted to the descriptor's type on every read.
        /// </summary>
        public object GetValue(object target)
        {
            var value = (target as Entity).CustomFieldAccessor.GetValue(_memberInfo.Name);
            return SafeConvert(value, _memberInfo.PropertyType);
        }

        public void SetValue(object target, object value)
        {
            var e = (target as Entity);
            // Null, DateTimeOffset.MinValue and DateTime.MinValue all clear the field. Any of
            // them, for example an empty date sent as MinValue, is stored as null, and every write
            // uses FieldType.Basic.
            if (value == null || (Misc.IsDateTimeOffsetType(value.GetType()) && ((DateTimeOffset)value).Equals(DateTimeOffset.MinValue)) || (Misc.IsDateTimeType(value.GetType()) && ((DateTime)value).Equals(DateTime.MinValue)))
            {
                e.CustomFieldAccessor.SetValue(_memberInfo.Name, null, FieldType.Basic);
            }
            else
            {
                e.CustomFieldAccessor.SetValue(_memberInfo.Name, value, FieldType.Basic);
            }
        }
    }

    public class TypeNameValueProvider : IValueProvider
    {
        /// <summary>
        /// Returns the runtime type's short name, so a Task entity gets "Task" in jsonclassname.
        /// </summary>
        public object GetValue(object target)
        {
            return target.GetType().Name;
        }

        /// <summary>
        /// Left empty so that an incoming "jsonclassname" value is ignored.
        /// </summary>
        public void SetValue(object target, object value)
        {
        }
    }
}
