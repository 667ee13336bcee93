/*
 * Converts database records into their DTO counterparts by reflection. A record type maps to the
 * DTO type of the same name plus "Dto", searched in the DTO assembly and cached per type. The
 * entity and state overloads create that DTO and hand it to CopyPropertiesToDto, which copies
 * plain values, converts enum properties and recursively builds DTOs for nested records. Each call
 * into CopyPropertiesToDto from this class starts with a fresh reference map, so DTOs are shared
 * only within one conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjectDtos.Dto;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using ActionEdgeType = IXLAVO.Integriti.DbObjects.ActionEdgeType;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils
{
    public static class DtoExtensions
    {
        /// <summary>
        /// Keyed by record type, shared by all callers and locked on itself.
        /// </summary>
        private static readonly Dictionary<Type, Type> mDtoTypeCache = new Dictionary<Type, Type>();

        /// <summary>
        /// After the flat copy, State, Error, Detail and Result are set from their own ToDto
        /// overloads, overriding whatever the flat copy left there.
        /// </summary>
        public static SkycommandActionStatusMessageDto ToDto(this SkycommandActionStatusMessage skycommandActionStatusMessage)
        {
            var dto = PropertyCopy<SkycommandActionStatusMessageDto>.CopyFrom(skycommandActionStatusMessage);
            dto.State = skycommandActionStatusMessage.State.ToDto();
            dto.Error = skycommandActionStatusMessage.Error.ToDto();
            dto.Detail = skycommandActionStatusMessage.Detail.ToDto();
            dto.Result = skycommandActionStatusMessage.Result.ToDto();
            return dto;
        }

        /// <summary>
        /// Same pattern as the status message: a flat copy, then each nested value converted
        /// through its own ToDto overload.
        /// </summary>
        public static ReviewDto ToDto(this Review r)
        {
            var retVal = PropertyCopy<ReviewDto>.CopyFrom(r);
            retVal.Classification = r.Classification.ToDto();
            retVal.Level = r.Level.ToDto();
            retVal.Priority = r.Priority.ToDto();
            retVal.Type = r.Type.ToDto();
            retVal.Transition = r.Transition.ToDto();
            return retVal;
        }

        public static NavigationGroupDto ToDto(this NavigationGroup navigationGroup)
        {
            // Unlike the entity overloads, this skips the enum and nested-record handling of
            // CopyPropertiesToDto.
            var retVal = Activator.CreateInstance(typeof(NavigationGroupDto)) as NavigationGroupDto;
            PropertyCopy.CopyAnonymous(navigationGroup, retVal);
            return retVal;
        }

        /// <summary>
        /// NamedAction gets its own path so the assert and deassert display texts can be filled
        /// from the predicates of the action's type, using the action taken on each edge.
        /// </summary>
        public static NamedActionDto ToDto(this NamedAction namedAction)
        {
            var retVal = new NamedActionDto();
            CopyPropertiesToDto(new Dictionary<DBObject, DBObjectDto>(), namedAction, retVal);

            var predicates = ActionInfo.GetActionPredicates(namedAction.Action.ActionType);
            retVal.AssertDisplayText = predicates.GetStateName(namedAction.Action.GetActionToTake(ActionEdgeType.Assert));
            retVal.DeassertDisplayText = predicates.GetStateName(namedAction.Action.GetActionToTake(ActionEdgeType.DeAssert));
            
            // Copy the entity state
            var es = namedAction.SenseEntity1?.State;
            if (es != null)
            {
                // The state DTO type is found by name alone, e.g. a state class named X maps to
                // XDto in the assembly of EntityDto, with no base-type fallback as in
                // TryGetDtoType.
                var typeName = es.GetType().Name + "Dto";
                var dtoType = typeof(EntityDto).Assembly.GetTypes().FirstOrDefault(e => e.Name == typeName);
                var dtoEs = Activator.CreateInstance(dtoType) as EntityStateDto;
                CopyPropertiesToDto(new Dictionary<DBObject, DBObjectDto>(), es, dtoEs);
                dtoEs.ID = retVal.ID;
                dtoEs.Entity = retVal;
            }
            
            return retVal;
        }
        public static EntityDto ToDto(this Entity entity)
        {
            // Returns null for null input, for a record with no matching DTO type, and after
            // logging any exception thrown during conversion.
            if (entity == null) return null;

            try
            {
                if (entity is NamedAction namedAction)
                {
                    return namedAction.ToDto();
                }

                if (!entity.TryGetDtoType(out var dtoType))
                {
                    return null;
                }

                var dto = Activator.CreateInstance(dtoType) as EntityDto;
                // PropertyCopy.Copy runs first; CopyPropertiesToDto then copies again with
                // CopyAnonymous and fills enum and nested record properties.
                PropertyCopy.Copy(entity, dto);

                CopyPropertiesToDto(new Dictionary<DBObject, DBObjectDto>(), entity, dto);
                return dto;
            }
            catch (Exception ex)
            {
                Log.WriteExceptionNamed(LogLevel.Error, Misc.LoggingCategory, ex, "Error converting " + entity.GetType().Name);
            }

            return null;
        }
        /// <summary>
        /// Walks up the base types until a same-named "Dto" type is found, so a record type with no
        /// DTO of its own falls back to its base type's DTO.
        /// </summary>
        private static bool TryGetDtoType(this DBObject dbObject, out Type type)
        {
            var dboType = dbObject.GetType();
            // The lock is released before the slow assembly scan, so two threads may scan for the
            // same type; the indexer write below accepts a repeated key.
            lock (mDtoTypeCache)
            {
                if (mDtoTypeCache.TryGetValue(dboType, out type))
                {
                    return true;
                }
            }

            // We need to find the equivalent DTO for this DBO, so get all the types
            type = typeof(DBObjectDto).Assembly.GetTypes().FirstOrDefault(t => t.Name == dboType.Name + "Dto");
            while (dboType != null && type == null)
            {
                dboType = dboType.BaseType;
                type = typeof(DBObjectDto).Assembly.GetTypes().FirstOrDefault(t => t.Name == dboType.Name + "Dto");
            }

            if (type != null)
            {
                lock (mDtoTypeCache)
                {
                    mDtoTypeCache[dboType] = type;
                }
            }

            return type != null;
        }

        /// <summary>
        /// TryGetDtoType runs outside the try, so only creation and copy failures become null, and
        /// unlike the entity overload nothing is logged.
        /// </summary>
        public static EntityStateDto ToDto(this EntityState entityState)
        {
            if (!entityState.TryGetDtoType(out var dtoType))
            {
                return null;
            }

            try
            {
                var dto = Activator.CreateInstance(dtoType) as EntityStateDto;
                PropertyCopy.Copy(entityState, dto);
                CopyPropertiesToDto(new Dictionary<DBObject, DBObjectDto>(), entityState, dto);
                return dto;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies each public enum property to the same-named DTO property, converting the value
        /// because the two properties can have different enum types.
        /// </summary>
        public static void CopyEnumFieldsToDto<TDbo, TDto>(TDbo dbo, TDto dto)
            where TDbo : DBObject
            where TDto : DBObjectDto
        {
            const string cFieldsDtoPropertyName = "Fields";
            // Records whose own declared public Fields method returns a DBObject are left
            // untouched, the same guard as in CopyPropertiesToDto.
            var fieldsDboProperty = dbo.GetType().GetMethod(cFieldsDtoPropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (fieldsDboProperty != null)
            {
                if (typeof(DBObject).IsAssignableFrom(fieldsDboProperty.ReturnType))
                {
                    return;
                }
            }
            var enumOnlyPropertiesInObject = dbo.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.PropertyType.IsEnum).ToList();
            foreach (var enumPropertyInObject in enumOnlyPropertiesInObject)
            {
                // try get the relevant property in the dto
                var propertyInDto = dto.GetType().GetProperty(enumPropertyInObject.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    ?? dto.GetType().GetProperty(enumPropertyInObject.Name, BindingFlags.Instance | BindingFlags.Public);
                // The declared-only lookup takes precedence, so a property redeclared on the DTO
                // type wins over an inherited one; properties with no counterpart are skipped.
                if (propertyInDto == null) continue;

                // if we found the correct mapped property check that the Enum implementation (i.e. underlying type) matches
                var underlyingTypeInObject = Enum.GetUnderlyingType(enumPropertyInObject.PropertyType);
                var underlyingTypeInDto = Enum.GetUnderlyingType(propertyInDto.PropertyType);
                // Enums backed by different integer types are skipped, not converted.
                if (underlyingTypeInObject != underlyingTypeInDto) continue;

                // if there is a known case where the logic for conversion is different, then convert:
                var valueInObject = enumPropertyInObject.GetValue(dbo);
                if (!DtoEnumExtensions.TryConvert(enumPropertyInObject.PropertyType, propertyInDto.PropertyType, valueInObject, out var convertedObject))
                {
                    // otherwise map the value from one Enum to the other through the shared underlying type
                    var convertedObjectToCorrectUnderlying = Convert.ChangeType(valueInObject, underlyingTypeInObject);
                    // For example, a record value whose underlying number is 3 becomes the DTO
                    // enum member with value 3, whatever its name.
                    convertedObject = Enum.ToObject(propertyInDto.PropertyType, convertedObjectToCorrectUnderlying);
                }
                propertyInDto.SetValue(dto,Convert.ChangeType(convertedObject, propertyInDto.PropertyType));
            }
        }

        /// <summary>
        /// Copies flat values and enums, then creates a DTO for each public DBObject-typed property
        /// and fills it by a recursive call. referenceLoopMap holds every record already expanded
        /// in this walk with its DTO, so a record reached twice shares one DTO and cycles stop.
        /// </summary>
        public static void CopyPropertiesToDto<TDbo, TDto>(Dictionary<DBObject, DBObjectDto> referenceLoopMap, TDbo dbo, TDto dto)
            where TDbo : DBObject
            where TDto : DBObjectDto
        {
            const string cFieldsDtoPropertyName = "Fields";

            // If the dbo has a Fields method returning a DBObject, it is not copied
            var fieldsDboProperty = dbo.GetType().GetMethod(cFieldsDtoPropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

            if (fieldsDboProperty != null)
            {
                if (typeof(DBObject).IsAssignableFrom(fieldsDboProperty.ReturnType))
                {
                    return;
                }
            }

            PropertyCopy.CopyAnonymous(dbo, dto);
            CopyEnumFieldsToDto(dbo, dto);

            var reflectedPropertiesInObject = dbo.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => typeof(DBObject).IsAssignableFrom(p.PropertyType)).ToList();
            foreach (var reflectedPropertyInObject in reflectedPropertiesInObject)
            {
                var reflectedPropertyInDto = dto.GetType().GetProperty(reflectedPropertyInObject.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    ?? dto.GetType().GetProperty(reflectedPropertyInObject.Name, BindingFlags.Instance | BindingFlags.Public);

                if (reflectedPropertyInDto == null) continue;

                // If the types match there is nothing to map
                if (reflectedPropertyInObject.PropertyType == reflectedPropertyInDto.PropertyType) continue;

                var reflectedValue = reflectedPropertyInObject.GetValue(dbo) as DBObject;
                if (reflectedValue == null) continue;

                // The nested DTO type comes from the record's runtime type name plus "Dto" in the
                // DTO property's assembly, falling back to the declared property type, so a
                // derived record gets its derived DTO when one exists.
                var newReflectedDto = Activator.CreateInstance(reflectedPropertyInDto.PropertyType.Assembly.GetTypes().FirstOrDefault(t => t.Name == reflectedValue.GetType().Name + "Dto") ?? reflectedPropertyInDto.PropertyType) as DBObjectDto;
                if (newReflectedDto == null) continue;

                // In the case of reference loops, return the expanded result earlier (do not continue) in order to prevent stack overflows
                if (referenceLoopMap.TryGetValue(reflectedValue, out var expandedDto))
                {
                    if (expandedDto != null)
                    {
                        // A mapped DTO that does not fit this property's type is logged at develop
                        // level and the property is left as it was.
                        if (!reflectedPropertyInDto.PropertyType.IsAssignableFrom(expandedDto.GetType()))
                        {
                            Log.Write(LogLevel.DEVELOP, $"{dbo.GetType().Name} -> {reflectedPropertyInObject.Name} Failed to set expanded to {dto.GetType().Name} -> {reflectedPropertyInDto.Name}");
                            continue;
                        }
                    }

                    reflectedPropertyInDto.SetValue(dto, expandedDto);
                    continue;
                }

                // The record is added before recursing, so any back reference met during the
                // recursion reuses this DTO. The starting record is never added: converting A in a
                // loop A -> B -> A, B's reference to A yields a second A DTO, whose reference to B
                // then reuses B's DTO and ends the loop.
                referenceLoopMap.Add(reflectedValue, newReflectedDto);

                reflectedPropertyInDto.SetValue(dto, newReflectedDto);
                CopyPropertiesToDto(referenceLoopMap, reflectedValue, newReflectedDto);
            }
        }
    }
}
