namespace Singletons
{
    using IXLAVO.Integriti.DbObjects;

    /// <summary>Call proxy: a lift floor's Area.</summary>
    internal static class SingletonHolder11710
    {
        internal static Area Call(LiftFloor floor) => floor.Area;
        internal static Area Get(LiftFloor floor) => floor.Area;
    }

    /// <summary>Call proxy: Nullable&lt;long&gt;.GetValueOrDefault.</summary>
    internal static class NullableValueGetter
    {
        internal static long Call(ref long? value) => value.GetValueOrDefault();
        internal static long Get(ref long? value) => value.GetValueOrDefault();
    }

    /// <summary>Call proxy: ReviewBuilder.Entity_3_ID setter (the floor of a lift review).</summary>
    internal static class SingletonHolder0848
    {
        internal static void Invoke(ReviewBuilder builder, long id) => builder.Entity_3_ID = id;
        internal static void Set(ReviewBuilder builder, long id) => builder.Entity_3_ID = id;
    }

    /// <summary>Call proxy: ReviewBuilder.Entity_4_ID setter (floor or car of a lift review).</summary>
    internal static class InstanceHolder1397
    {
        internal static void Invoke(ReviewBuilder builder, long id) => builder.Entity_4_ID = id;
        internal static void Set(ReviewBuilder builder, long id) => builder.Entity_4_ID = id;
    }

    /// <summary>Call proxy: ReviewBuilder.Entity_4_ID setter (the lift car).</summary>
    internal static class SingletonHolder404
    {
        internal static void Set(ReviewBuilder builder, long id) => builder.Entity_4_ID = id;
    }

    /// <summary>Call proxy: ReviewBuilder.Entity_5_ID setter (the alternate lift car).</summary>
    internal static class StateHolder053
    {
        internal static void Set(ReviewBuilder builder, long id) => builder.Entity_5_ID = id;
    }

    /// <summary>Call proxy: ReviewBuilder.ContainsUserStateChange setter.</summary>
    internal static class SentinelHolder084
    {
        internal static void Invoke(ReviewBuilder builder, bool value) => builder.ContainsUserStateChange = value;
        internal static void Set(ReviewBuilder builder, bool value) => builder.ContainsUserStateChange = value;
    }
}
