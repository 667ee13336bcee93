namespace Utilities
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;

    // Класс-расширение для 2 проблемных функций GetSerializableMembers и GetObjectData, которые возвращают неупорядоченные данные или порядодоченные
    // в произвольном порядке. Сделано для того, чтобы результат сериализации не зависел от версии .Net
    public class MemberCache
    {
        /// <summary>
        /// Словарь хранит сериализуемые поля типа, включая поля базовых классов, отсортированные по метаданным.
        /// </summary>
        private System.Collections.Generic.Dictionary<Type, IFieldAccessor[]> fieldsCache = new System.Collections.Generic.Dictionary<Type, IFieldAccessor[]>();
        private System.Collections.Generic.Dictionary<Type, ConstructorInfo> constructorsCache = new System.Collections.Generic.Dictionary<Type, ConstructorInfo>();
        /// <summary>
        /// Static, so field accessors are shared across every MemberCache instance.
        /// </summary>
        private static FieldAccessorCache accessorCache = new FieldAccessorCache();

        /// <summary>
        /// Order: the most derived type's fields come first, then each base type's, with each level
        /// sorted by metadata token. Object's own fields are never reached. The result is cached
        /// per type, so later calls return the same array.
        /// </summary>
        public IFieldAccessor[] GetSerializableFields(Type type)
        {
            CheckSerializable(type);

            // Так как гарантии относительно одинакового порядка полей класса и базовых не существует, попробуем создать для начала список отсортированных метаданных токенов
            if (!fieldsCache.TryGetValue(type, out var fields))
            {
                System.Collections.Generic.List<IFieldAccessor> list = new System.Collections.Generic.List<IFieldAccessor>();
                Type current = type;
                while (current != null && !current.IsAssignableFrom(typeof(object)))
                {
                    foreach (var member in System.Linq.Enumerable.OrderBy(current.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), field => field.MetadataToken))
                    {
                        // Fields marked NonSerialized or OptionalField are left out of the layout
                        // entirely.
                        if ((FieldAttributes.NotSerialized & (FieldAttributes)member.Attributes) != 0 || System.Attribute.IsDefined(member, typeof(OptionalFieldAttribute)))
                        {
                            continue;
                        }

                        list.Add(accessorCache.GetAccessor(member));
                    }

                    current = current.BaseType;
                }

                // Заносим информацию об мемберах объекта в кэш
                fields = list.ToArray();
                fieldsCache.Add(type, fields);
            }

            return fields;
        }

        /// <summary>
        /// The constructor runs on the existing instance obj. It must take exactly
        /// (SerializationInfo, StreamingContext), but it may be non-public.
        /// </summary>
        public object InvokeSerializationConstructor(Type type, object obj, SerializationInfo info, StreamingContext context)
        {
            // Поиск конструктора
            if (!constructorsCache.TryGetValue(type, out var constructor))
            {
                constructor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);
                if (null == constructor)
                {
                    throw new SerializationException(string.Format("Constructor for {0} class, accepting SerializationInfo and StreamingContext as parameters is not found", type.Name));
                }

                constructorsCache.Add(type, constructor);
            }

            return constructor.Invoke(obj, new object[] { info, context });
        }

        private void CheckSerializable(Type type)
        {
            _ = (TypeAttributes.Serializable & type.Attributes) != 0;
        }
    }
}
