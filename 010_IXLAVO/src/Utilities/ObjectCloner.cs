/*
 * Deep-copies object graphs through reflection. Clone starts DeepCopy with a fresh ReferenceMap.
 * DeepCopy dispatches to array, Dictionary and class copiers, which recurse back into it for each
 * element or field. Each copier registers its new object in the map before filling it, so shared
 * or cyclic references end up pointing to a single copy. CopyFields is separate: it copies field
 * values one level deep between two existing objects of the same type.
 */
namespace Utilities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    public static class ObjectCloner
    {
        /// <summary>
        /// The cast throws if T is a non-nullable value type and source is null.
        /// </summary>
        public static T Clone<T>(T source)
        {
            return (T)Clone((object)source);
        }

        public static object Clone(object source)
        {
            return DeepCopy(source, new ReferenceMap());
        }

        /// <summary>
        /// Assigns every instance field, including private fields of base classes, from source to
        /// target. Referenced objects are shared, not copied. Throws ArgumentException when the
        /// runtime types differ.
        /// </summary>
        public static void CopyFields(object source, object target)
        {
            var srcType = source.GetType();
            if (!srcType.Equals(target.GetType()))
                throw new ArgumentException(ErrorMessages.Resolve(9234));
            // DeclaredOnly with a walk up BaseType reaches private fields declared in ancestors,
            // which a single GetFields call on the derived type would miss.
            while ((Type)null != srcType)
            {
                var fis = srcType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (var fi in fis)
                {
                    var fii = FieldAccessorCache.Instance.GetAccessor(fi);
                    fii.SetValue(target, fii.GetValue(source));
                }

                srcType = srcType.BaseType;
            }
        }



        private static object DeepCopy(object source, ReferenceMap srcTargetDic)
        {
            if (source is null)
                return null;
            var srcType = source.GetType();
            // Value types, strings and Type objects are returned as they are. A struct's
            // reference-type fields are therefore not deep-copied.
            if (srcType.IsValueType || srcType == typeof(string) || typeof(Type).IsAssignableFrom(srcType))
                return source;

            if (srcType.IsArray)
                return Copy(source, srcTargetDic);

            // Matches only Dictionary<,> itself, since the open generic definition is compared.
            // Other IDictionary types fall through to CopyClass.
            if (srcType.IsGenericType && typeof(Dictionary<,>).IsAssignableFrom(srcType.GetGenericTypeDefinition()))
                return CopyGenericDictionary(source, srcTargetDic);

            if (srcType.IsClass)
                return CopyClass(source, srcTargetDic);

            throw new ArgumentException(ErrorMessages.Resolve(9303));
        }

        /// <summary>
        /// The new array is registered before its elements are copied, so an element that refers
        /// back to the array gets the copy.
        /// </summary>
        private static object Copy(object source, ObjectCloner.ReferenceMap srcTargetDic)
        {
            // find in dictionary
            if (srcTargetDic.Contains(source))
                return srcTargetDic.Get(source);

            // copy
            var srcType = source.GetType();
            var srcElementType = srcType.GetElementType();

            var srcArr = source as Array;
            var targetArr = Array.CreateInstance(srcElementType, srcArr.Length);
            srcTargetDic.Register(source, targetArr);
            for (int i = 0; i < srcArr.Length; i++)
            {
                var srcElem = srcArr.GetValue(i);
                targetArr.SetValue(DeepCopyForElementInArray(srcTargetDic, srcElem), i);
            }
            return Convert.ChangeType(targetArr, srcType);
        }

        /// <summary>
        /// Checks the map before recursing. A null element goes to DeepCopy and comes back as null.
        /// </summary>
        private static object DeepCopyForElementInArray(ObjectCloner.ReferenceMap srcTargetDic, object srcElem)
        {
            object target = null;
            if (srcElem != null && srcTargetDic.Contains(srcElem))
            {
                target = srcTargetDic.Get(srcElem);
            }
            else
            {
                target = DeepCopy(srcElem, srcTargetDic);
            }
            return target;
        }

        private static object CopyGenericDictionary(object source, ObjectCloner.ReferenceMap srcTargetDic)
        {
            // find in dictionary
            if (srcTargetDic.Contains(source))
                return srcTargetDic.Get(source);

            // copy
            var srcType = source.GetType();

            var srcDic = source as IDictionary;
            // Builds the same closed Dictionary type through its comparer constructor, so the copy
            // hashes keys the same way. Keys are deep-copied as well as values.
            var targetDic = Activator.CreateInstance(srcType, srcType.GetProperty("Comparer").GetValue(source, null)) as IDictionary;
            srcTargetDic.Register(source, targetDic);
            foreach (DictionaryEntry item in srcDic)
            {
                var srcKey = item.Key;
                var srcValue = item.Value;

                var targetKey = DeepCopyForElementInArray(srcTargetDic, srcKey);
                var targetValue = DeepCopyForElementInArray(srcTargetDic, srcValue);
                targetDic.Add(targetKey, targetValue);
            }
            return Convert.ChangeType(targetDic, srcType);
        }

        private static object CopyClass(object source, ObjectCloner.ReferenceMap srcTargetDic)
        {
            // find in dictionary
            if (srcTargetDic.Contains(source))
                return srcTargetDic.Get(source);

            // copy, without executing the constructor	
            var srcType = source.GetType();
            // Constructors and field initializers never run. Every field value comes from the copy
            // loop below.
            var target = FormatterServices.GetUninitializedObject(srcType);
            // Registered before the fields are copied, so a field that points back to source
            // resolves to target.
            srcTargetDic.Register(source, target);

            while ((Type)null != srcType)
            {
                var fis = srcType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (var fi in fis)
                {
                    var srcValue = fi.GetValue(source);
                    if (srcValue is null)
                    {
                        fi.SetValue(target, null);
                    }
                    else
                    {
                        var targetValue = srcTargetDic.Contains(srcValue) ? srcTargetDic.Get(srcValue) : DeepCopy(srcValue, srcTargetDic);
                        fi.SetValue(target, targetValue);
                    }
                }
                srcType = srcType.BaseType;
            }
            return target;
        }

        /// <summary>
        /// Maps each source object to its copy for one Clone call, so every source object is copied
        /// at most once.
        /// </summary>
        class ReferenceMap
        {
            Dictionary<object, object> srcTargetDic = new Dictionary<object, object>(new IdentityComparer());

            /// <summary>
            /// Uses reference identity and RuntimeHelpers.GetHashCode, so types that override
            /// Equals or GetHashCode cannot make two distinct objects share one copy.
            /// </summary>
            private sealed class IdentityComparer : IEqualityComparer<object>
            {
                public new bool Equals(object x, object y)
                {
                    return ReferenceEquals(x, y);
                }

                public int GetHashCode(object obj)
                {
                    return RuntimeHelpers.GetHashCode(obj);
                }
            }

            public void Register(object key, object value)
            {
                srcTargetDic[key] = value;
            }

            public bool Contains(object key)
            {
                return srcTargetDic.ContainsKey(key);
            }

            public object Get(object key)
            {
                return srcTargetDic[key];
            }
        }
    }

}
