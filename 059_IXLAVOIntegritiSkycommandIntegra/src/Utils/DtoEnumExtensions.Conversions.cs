using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IXLAVO.Integriti.DbObjectDtos.Dto;
using IXLAVO.Integriti.DbObjectDtos.Messages.Dto;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using AsyncOperationState = IXLAVO.Integriti.DbObjects.Messages.AsyncOperationState;
using AsyncOperationStateDto = IXLAVO.Integriti.DbObjectDtos.Messages.Dto.AsyncOperationState;
using ChangeType = IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs.ChangeType;
using ContractChangeType = IXLAVO.ORM.ChangeType;
using Dto = IXLAVO.Integriti.DbObjectDtos.Dto;
using Db = IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils
{
    public static partial class DtoEnumExtensions
    {
        static DtoEnumExtensions()
        {
            var converters = new Dictionary<Type, Func<object, object>>();
            converters.RegisterEnums<AsyncOperationState, AsyncOperationStateDto>();
            converters.RegisterEnums<InvokeActionStatusMessage.ActionErrors, InvokeActionStatusMessageDto.ActionErrors>();
            converters.RegisterEnums<InvokeActionStatusMessage.ResponseDetail, InvokeActionStatusMessageDto.ResponseDetail>();
            RegisterEnumPair(InvokeActionStatusMessage.ResponseDetail.Access, InvokeActionStatusMessageDto.ResponseDetail.UserAccessGranted, converters);
            RegisterEnumPair(InvokeActionStatusMessage.ResponseDetail.AccessFail, InvokeActionStatusMessageDto.ResponseDetail.UserAccessDenied, converters);
            RegisterEnumPair(InvokeActionStatusMessage.ResponseDetail.Request, InvokeActionStatusMessageDto.ResponseDetail.UserAccessProcessing, converters);
            converters.RegisterEnums<Services.SkycommandActionStatusMessage.Results, SkycommandActionStatusMessageDto.Results>();
            converters.RegisterEnums<ReviewBase.ClassificationFlags, ReviewBaseDto.ClassificationFlags>();
            converters.RegisterEnums<ReviewBase.Levels, ReviewBaseDto.Levels>();
            converters.RegisterEnums<ReviewBase.Priorities, ReviewBaseDto.Priorities>();
            converters.RegisterEnums<ReviewBase.ReviewTypes, ReviewBaseDto.ReviewTypes>();
            converters.RegisterEnums<ReviewBase.Transitions, ReviewBaseDto.Transitions>();
            converters.RegisterEnums<ContractChangeType, ChangeType>();
            converters.RegisterEnums<Db.ActionType, Dto.ActionType>();
            converters.RegisterEnums<Db.ActionEdgeType, Dto.ActionEdgeType>();
            converters.RegisterEnums<Db.ActionPredicate, Dto.ActionPredicate>();
            converters.RegisterEnums<Db.DoorActionGenre, Dto.DoorActionGenre>();
            converters.RegisterEnums<Db.AreaActionTypes, Dto.AreaActionTypes>();
            converterByType = new ReadOnlyDictionary<Type, Func<object, object>>(converters);
        }

        /// <summary>Mirrors (same underlying type and values) convert by cast; other pairs by member name.</summary>
        private static void RegisterEnums<T1, T2>(this Dictionary<Type, Func<object, object>> converters)
            where T1 : Enum
            where T2 : Enum
        {
            var values1 = Enum.GetValues(typeof(T1)).Cast<T1>().Select(val => Convert.ToUInt64(val));
            var values2 = Enum.GetValues(typeof(T2)).Cast<T2>().Select(val => Convert.ToUInt64(val));
            if (Enum.GetUnderlyingType(typeof(T1)) == Enum.GetUnderlyingType(typeof(T2)) && values1.SequenceEqual(values2))
            {
                converters.RegisterEnumConverters<T1, T2>();
                return;
            }

            // A value with several names (aliases) is paired once, by its first shared name.
            var seen1 = new HashSet<T1>();
            var seen2 = new HashSet<T2>();
            foreach (var name in Enum.GetNames(typeof(T1)).Intersect(Enum.GetNames(typeof(T2))))
            {
                T1 val1 = (T1)Enum.Parse(typeof(T1), name);
                T2 val2 = (T2)Enum.Parse(typeof(T2), name);
                if (seen1.Contains(val1) || seen2.Contains(val2)) continue;
                seen1.Add(val1);
                seen2.Add(val2);
                RegisterEnumPair(val1, val2, converters);
            }
        }

        /// <summary>Attempts to convert a DTO enum to store enum.</summary>
        /// <typeparam name="TFROM">The DTO enum type.</typeparam>
        /// <typeparam name="TTO">The store enum type.</typeparam>
        /// <param name="val">  The DTO enum.</param>
        /// <param name="converted">[Out] The converted store enum.</param>
        public static bool TryConvert<TFROM, TTO>(TFROM val, out TTO converted)
            where TFROM : Enum
            where TTO : Enum
        {
            // Set before the lookup so that a false return still leaves the caller with the zero
            // value of TTO.
            converted = default(TTO);

            // The lookup is keyed on the source type only, so each enum type can be registered
            // against a single counterpart. TTO is never checked against that counterpart; the
            // cast is what enforces it.
            if (!converterByType.TryGetValue(typeof(TFROM), out Func<object, object> convertFunc))
                return false;

            converted = (TTO)convertFunc(val);
            return true;
        }

        /// <summary>Attempts to convert a type to a different type.</summary>
        /// <param name="t1">        The first type.</param>
        /// <param name="t2">        The second type.</param>
        /// <param name="val1">      The first value.</param>
        /// <param name="val2">      [Out] The second value.</param>
        public static bool TryConvert(Type t1, Type t2, object val1, out object val2)
        {
            // Assigned before the lookup so the out value holds a zero instance of t2 when t1 has
            // no converter.
            val2 = Activator.CreateInstance(t2);
            if (!converterByType.TryGetValue(t1, out Func<object, object> convertFunc))
                return false;

            // The converter already yields a value of the counterpart type; ChangeType then brings
            // it to t2.
            var temp = convertFunc(val1);
            val2 = Convert.ChangeType(temp, t2);

            return true;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static AsyncOperationStateDto ToDto(this AsyncOperationState val)
        {
            // The bool result is ignored here and in every ToDto/FromDto below. An unregistered
            // enum type, or a value with no registered pair, quietly becomes the zero value of the
            // target enum.
            TryConvert(val, out AsyncOperationStateDto ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static AsyncOperationState FromDto(this AsyncOperationStateDto val)
        {
            TryConvert(val, out AsyncOperationState ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static InvokeActionStatusMessageDto.ActionErrors ToDto(
            this InvokeActionStatusMessage.ActionErrors val)
        {
            TryConvert(val, out InvokeActionStatusMessageDto.ActionErrors ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static InvokeActionStatusMessage.ActionErrors FromDto(
            this InvokeActionStatusMessageDto.ActionErrors val)
        {
            TryConvert(val, out InvokeActionStatusMessage.ActionErrors ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static InvokeActionStatusMessageDto.ResponseDetail ToDto(
            this InvokeActionStatusMessage.ResponseDetail val)
        {
            TryConvert(val, out InvokeActionStatusMessageDto.ResponseDetail ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static InvokeActionStatusMessage.ResponseDetail FromDto(
            this InvokeActionStatusMessageDto.ResponseDetail val)
        {
            TryConvert(val, out InvokeActionStatusMessage.ResponseDetail ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static SkycommandActionStatusMessageDto.Results ToDto(
            this Services.SkycommandActionStatusMessage.Results val)
        {
            TryConvert(val, out SkycommandActionStatusMessageDto.Results ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static Services.SkycommandActionStatusMessage.Results FromDto(
            this SkycommandActionStatusMessageDto.Results val)
        {
            TryConvert(val, out Services.SkycommandActionStatusMessage.Results ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBaseDto.ClassificationFlags ToDto(this ReviewBase.ClassificationFlags val)
        {
            TryConvert(val, out ReviewBaseDto.ClassificationFlags ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBase.ClassificationFlags FromDto(this ReviewBaseDto.ClassificationFlags val)
        {
            TryConvert(val, out ReviewBase.ClassificationFlags ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBaseDto.Levels ToDto(this ReviewBase.Levels val)
        {
            TryConvert(val, out ReviewBaseDto.Levels ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBase.Levels FromDto(this ReviewBaseDto.Levels val)
        {
            TryConvert(val, out ReviewBase.Levels ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBaseDto.Priorities ToDto(this ReviewBase.Priorities val)
        {
            TryConvert(val, out ReviewBaseDto.Priorities ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBase.Priorities FromDto(this ReviewBaseDto.Priorities val)
        {
            TryConvert(val, out ReviewBase.Priorities ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBaseDto.ReviewTypes ToDto(this ReviewBase.ReviewTypes val)
        {
            TryConvert(val, out ReviewBaseDto.ReviewTypes ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBase.ReviewTypes FromDto(this ReviewBaseDto.ReviewTypes val)
        {
            TryConvert(val, out ReviewBase.ReviewTypes ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBaseDto.Transitions ToDto(this ReviewBase.Transitions val)
        {
            TryConvert(val, out ReviewBaseDto.Transitions ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ReviewBase.Transitions FromDto(this ReviewBaseDto.Transitions val)
        {
            TryConvert(val, out ReviewBase.Transitions ret);
            return ret;
        }

        /// <summary>Converts this object to a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static Db.ActionType FromDto(this Dto.ActionType val)
        {
            TryConvert(val, out Db.ActionType ret);
            return ret;
        }

        public static Db.ActionEdgeType FromDto(this Dto.ActionEdgeType val)
        {
            TryConvert(val, out Db.ActionEdgeType ret);
            return ret;
        }

        public static Db.ActionPredicate FromDto(this Dto.ActionPredicate val)
        {
            TryConvert(val, out Db.ActionPredicate ret);
            return ret;
        }

        public static Db.DoorActionGenre FromDto(this Dto.DoorActionGenre val)
        {
            TryConvert(val, out Db.DoorActionGenre ret);
            return ret;
        }

        public static Db.AreaActionTypes FromDto(this Dto.AreaActionTypes val)
        {
            TryConvert(val, out Db.AreaActionTypes ret);
            return ret;
        }

        public static ChangeType ToDto(this ContractChangeType val)
        {
            TryConvert(val, out ChangeType ret);
            return ret;
        }

        /// <summary>Converts this object from a data transfer object.</summary>
        /// <param name="val">The val to act on.</param>
        public static ContractChangeType FromDto(this ChangeType val)
        {
            TryConvert(val, out ContractChangeType ret);
            return ret;
        }

        /// <summary>Maps the values of one enum to the values of another enum.</summary>
        /// <typeparam name="T1">The first enum type.</typeparam>
        /// <typeparam name="T2">The second enum type.</typeparam>
        private static class EnumPairMap<T1, T2>
        {
            /// <summary>The registered value pairs.</summary>
            private static readonly Dictionary<T1, T2> pairs = new Dictionary<T1, T2>();

            /// <summary>Register that values are the same in both enums.</summary>
            /// <param name="val1">The first value.</param>
            /// <param name="val2">The second value.</param>
            public static void AddPair(T1 val1, T2 val2)
            {
                // Throws ArgumentException if val1 is already registered for this T1/T2
                // combination.
                pairs.Add(val1, val2);
            }

            /// <summary>Converts the given value.</summary>
            /// <param name="val">The value.</param>
            /// <returns>The converted value, or the default value when no pair is registered.</returns>
            public static T2 GetMapped(T1 val)
            {
                // Values never passed to AddPair map to the zero value of T2, whether or not T2
                // defines a member for zero.
                return pairs.TryGetValue(val, out T2 converted) ? converted : default(T2);
            }
        }

        /// <summary>Registers cast converters between two enums that have the same underlying type and the same values.</summary>
        /// <typeparam name="T1">The first enum type.</typeparam>
        /// <typeparam name="T2">The second enum type.</typeparam>
        /// <param name="converters">The conversion handlers dictionary.</param>
        private static void RegisterEnumConverters<T1, T2>(this Dictionary<Type, Func<object, object>> converters)
            where T1 : Enum
            where T2 : Enum
        {
            // Casting between mirrored enums depends on identical underlying types; an int enum
            // against a byte enum is rejected here.
            if (Enum.GetUnderlyingType(typeof(T1)) != Enum.GetUnderlyingType(typeof(T2)))
                throw new ArgumentException("The passed enums are mirrors but don't have the same underlying types.");

            // GetValues returns values sorted by magnitude, so mirrors must hold the same set of
            // numeric values. Names and declaration order may differ. For example, {0,1,2} matches
            // {2,0,1} but not {0,1,3}.
            var enums1 = Enum.GetValues(typeof(T1)).Cast<T1>().ToList().ConvertAll(val => Convert.ToUInt64(val));
            var enums2 = Enum.GetValues(typeof(T2)).Cast<T2>().ToList().ConvertAll(val => Convert.ToUInt64(val));

            // Fails fast while the static table is being built, so a mismatch surfaces as a type
            // initialization error on first use rather than as a wrong conversion later.
            if (enums1.Count != enums2.Count || !enums1.SequenceEqual(enums2))
                throw new ArgumentException("The passed enums are not mirrors.");

            // Unboxing a boxed enum to a different enum type works when both share an underlying
            // type, which the check above guarantees. Dictionary.Add throws if either type was
            // already registered, so an enum can appear in only one registration.
            converters.Add(typeof(T1), val => (T2)val);
            converters.Add(typeof(T2), val => (T1)val);
        }

        /// <summary>Registers that two values of different enums correspond to each other.</summary>
        /// <typeparam name="T1">The first enum type.</typeparam>
        /// <typeparam name="T2">The second enum type.</typeparam>
        /// <param name="val1">The first value.</param>
        /// <param name="val2">The second value.</param>
        /// <param name="converters">The conversion handlers dictionary.</param>
        private static void RegisterEnumPair<T1, T2>(T1 val1, T2 val2, Dictionary<Type, Func<object, object>> converters)
            where T1 : Enum
            where T2 : Enum
        {
            // Both directions are stored, and Dictionary.Add throws on a duplicate key. A value
            // may therefore be paired only once per side. Pairing A1->B1 and then A2->B1 fails on
            // the reverse add for B1, so many-to-one mappings cannot be registered.
            EnumPairMap<T1, T2>.AddPair(val1, val2);
            EnumPairMap<T2, T1>.AddPair(val2, val1);

            // The converter delegate is created only for the first pair of a type. Later pairs
            // reach it through the shared EnumPairMap, which reads its dictionary at call time.
            if (!converters.ContainsKey(typeof(T1)))
                converters[typeof(T1)] = val => EnumPairMap<T1, T2>.GetMapped((T1)val);
            if (!converters.ContainsKey(typeof(T2)))
                converters[typeof(T2)] = val => EnumPairMap<T2, T1>.GetMapped((T2)val);
        }
    }
}
