/*
 * Defines a set of numeric status codes whose names repeat their own values, grouped in blocks
 * starting at 100000, 300000 and 400000, plus a lone 999999.
 */
namespace Singletons
{
    #pragma warning disable 1591

    /// <summary>
    /// Every member has an explicit value, so reordering or inserting members never shifts existing
    /// numbers; a cast from any int still compiles even when no member matches it.
    /// </summary>
    public enum StatusCode : int
    {
        /// <summary>
        /// Enum.IsDefined tells whether an incoming int equals one of these members.
        /// </summary>
        Code100000 = 100000,
        Code100001 = 100001,
        Code100002 = 100002,
        Code100003 = 100003,
        Code100004 = 100004,
        Code100005 = 100005,
        Code100006 = 100006,
        Code100007 = 100007,
        Code100008 = 100008,
        Code100009 = 100009,
        Code300000 = 300000,
        Code300001 = 300001,
        Code300002 = 300002,
        Code300003 = 300003,
        Code300004 = 300004,
        Code300005 = 300005,
        Code300006 = 300006,
        Code300007 = 300007,
        Code300008 = 300008,
        Code300009 = 300009,
        Code400000 = 400000,
        Code400001 = 400001,
        Code400002 = 400002,
        Code400003 = 400003,
        Code400004 = 400004,
        Code400005 = 400005,
        Code400007 = 400007,
        Code400008 = 400008,
        Code400009 = 400009,
        Code400010 = 400010,
        Code400011 = 400011,
        Code400012 = 400012,
        Code400013 = 400013,
        Code400014 = 400014,
        Code400015 = 400015,
        Code400016 = 400016,
        Code400017 = 400017,
        Code400018 = 400018,
        Code400019 = 400019,
        Code400020 = 400020,
        Code400021 = 400021,
        Code400022 = 400022,
        Code400023 = 400023,
        Code400024 = 400024,
        Code400025 = 400025,
        Code400026 = 400026,
        Code400027 = 400027,
        /// <summary>
        /// 999999 is the largest member and fits well within the int range.
        /// </summary>
        Code999999 = 999999,
    }

    #pragma warning restore 1591
}
