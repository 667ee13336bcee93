using System;
using IXLAVO.ORM.Entity;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using PostSharp.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Storage of the properties whose accessors in ReviewBase.InterceptedProperties.cs were woven by PostSharp: one field, one binding
    /// (the path from the interception arguments to the field) and one ORM interception aspect per property.
    /// </summary>
    public abstract partial class ReviewBase
    {
        private System.DateTime localTimeGenerated;
        private System.DateTime utcTimeGenerated;
        private System.DateTime utcTimeInserted;
        private ClassificationFlags classification;
        private Levels level;
        private Priorities priority;
        private ReviewTypes type;
        private long entity1Id;
        private long entity2Id;
        private long entity3Id;
        private long entity4Id;

        private sealed class FieldBinding<T> : LocationBinding<T>
        {
            private readonly LocationInfo m_location;
            private readonly Func<ReviewBase, T> m_get;
            private readonly Action<ReviewBase, T> m_set;

            public FieldBinding(LocationInfo location, Func<ReviewBase, T> get, Action<ReviewBase, T> set)
            {
                m_location = location;
                m_get = get;
                m_set = set;
            }

            public override LocationInfo LocationInfo => m_location;

            public override T GetValue(ref object instance, Arguments index, object aspectArgs) => m_get((ReviewBase)instance);

            public override void SetValue(ref object instance, Arguments index, T value, object aspectArgs) => m_set((ReviewBase)instance, value);
        }

        private static class LocalTimeBinding { public static readonly LocationBinding<System.DateTime> Instance = new FieldBinding<System.DateTime>(ReviewBaseInterceptors.LocalTimeGeneratedLocation, r => r.localTimeGenerated, (r, v) => r.localTimeGenerated = v); }
        private static class UtcTimeBinding { public static readonly LocationBinding<System.DateTime> Instance = new FieldBinding<System.DateTime>(ReviewBaseInterceptors.UtcTimeGeneratedLocation, r => r.utcTimeGenerated, (r, v) => r.utcTimeGenerated = v); }
        private static class UtcInsertedBinding { public static readonly LocationBinding<System.DateTime> Instance = new FieldBinding<System.DateTime>(ReviewBaseInterceptors.UtcTimeInsertedLocation, r => r.utcTimeInserted, (r, v) => r.utcTimeInserted = v); }
        private static class ClassificationBinding { public static readonly LocationBinding<ClassificationFlags> Instance = new FieldBinding<ClassificationFlags>(ReviewBaseInterceptors.ClassificationLocation, r => r.classification, (r, v) => r.classification = v); }
        private static class LevelBinding { public static readonly LocationBinding<Levels> Instance = new FieldBinding<Levels>(ReviewBaseInterceptors.LevelLocation, r => r.level, (r, v) => r.level = v); }
        private static class PriorityBinding { public static readonly LocationBinding<Priorities> Instance = new FieldBinding<Priorities>(ReviewBaseInterceptors.PriorityLocation, r => r.priority, (r, v) => r.priority = v); }
        private static class TypeBinding { public static readonly LocationBinding<ReviewTypes> Instance = new FieldBinding<ReviewTypes>(ReviewBaseInterceptors.TypeLocation, r => r.type, (r, v) => r.type = v); }
        private static class Entity1IdBinding { public static readonly LocationBinding<long> Instance = new FieldBinding<long>(ReviewBaseInterceptors.Entity1IdLocation, r => r.entity1Id, (r, v) => r.entity1Id = v); }
        private static class Entity2IdBinding { public static readonly LocationBinding<long> Instance = new FieldBinding<long>(ReviewBaseInterceptors.Entity2IdLocation, r => r.entity2Id, (r, v) => r.entity2Id = v); }
        private static class Entity3IdBinding { public static readonly LocationBinding<long> Instance = new FieldBinding<long>(ReviewBaseInterceptors.Entity3IdLocation, r => r.entity3Id, (r, v) => r.entity3Id = v); }
        private static class Entity4IdBinding { public static readonly LocationBinding<long> Instance = new FieldBinding<long>(ReviewBaseInterceptors.Entity4IdLocation, r => r.entity4Id, (r, v) => r.entity4Id = v); }

        private static class ReviewBaseInterceptors
        {
            public static readonly LocationInfo LocalTimeGeneratedLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.LocalTimeGenerated)));
            public static readonly LocationInfo UtcTimeGeneratedLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.UTCTimeGenerated)));
            public static readonly LocationInfo UtcTimeInsertedLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.UTCTimeInserted)));
            public static readonly LocationInfo ClassificationLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.Classification)));
            public static readonly LocationInfo LevelLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.Level)));
            public static readonly LocationInfo PriorityLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.Priority)));
            public static readonly LocationInfo TypeLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.Type)));
            public static readonly LocationInfo Entity1IdLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.Entity_1_ID)));
            public static readonly LocationInfo Entity2IdLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.Entity_2_ID)));
            public static readonly LocationInfo Entity3IdLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.Entity_3_ID)));
            public static readonly LocationInfo Entity4IdLocation = new LocationInfo(typeof(ReviewBase).GetProperty(nameof(ReviewBase.Entity_4_ID)));

            public static readonly ORMInterceptPropertyAspect LocalTimeGeneratedAspect = CreateAspect(LocalTimeGeneratedLocation);
            public static readonly ORMInterceptPropertyAspect UtcTimeGeneratedAspect = CreateAspect(UtcTimeGeneratedLocation);
            public static readonly ORMInterceptPropertyAspect UtcTimeInsertedAspect = CreateAspect(UtcTimeInsertedLocation);
            public static readonly ORMInterceptPropertyAspect ClassificationAspect = CreateAspect(ClassificationLocation);
            public static readonly ORMInterceptPropertyAspect LevelAspect = CreateAspect(LevelLocation);
            public static readonly ORMInterceptPropertyAspect PriorityAspect = CreateAspect(PriorityLocation);
            public static readonly ORMInterceptPropertyAspect TypeAspect = CreateAspect(TypeLocation);
            public static readonly ORMInterceptPropertyAspect Entity1IdAspect = CreateAspect(Entity1IdLocation);
            public static readonly ORMInterceptPropertyAspect Entity2IdAspect = CreateAspect(Entity2IdLocation);
            public static readonly ORMInterceptPropertyAspect Entity3IdAspect = CreateAspect(Entity3IdLocation);
            public static readonly ORMInterceptPropertyAspect Entity4IdAspect = CreateAspect(Entity4IdLocation);

            private static ORMInterceptPropertyAspect CreateAspect(LocationInfo location)
            {
                var aspect = new ORMInterceptPropertyAspect();
                aspect.RuntimeInitialize(location);
                return aspect;
            }
        }
    }
}
