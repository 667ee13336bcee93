/*
 * Registers ReviewParameterRecord as the PostgreSQL composite type "driverreview" on Npgsql's
 * global mapper, guarded by a static flag so repeated calls map it once. A nested translator keeps
 * member names unchanged and gives every type the lowercased name it was constructed with.
 */
using static IXLAVO.ORM.Driver.PostgreSQL.ParameterManager;
using System;
using Npgsql.TypeMapping;
using Npgsql;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon
{
    static class RegisterReviewParameterObject
    {
        /// <summary>
        /// Set only after mapping returns, so if MapComposite throws, a later call tries again.
        /// </summary>
        static bool _registered;

        [Obsolete]
        public static void register()
        {
            if (_registered)
                return;

            NpgsqlConnection.GlobalTypeMapper.MapComposite<ReviewParameterRecord>("driverreview", new NpgsqlReviewParameterObjectTranslator("driverreview"));

            _registered = true;
        }

        public class NpgsqlReviewParameterObjectTranslator : INpgsqlNameTranslator
        {
            public string CustomTypeName { get; private set; }

            public NpgsqlReviewParameterObjectTranslator(string className)
            {
                // Lowercased once here, e.g. "DriverReview" becomes "driverreview".
                CustomTypeName = className.ToLower();
            }

            public string TranslateMemberName(string clrName)
            {
                // Names pass through unchanged, so ReviewId is looked up as "ReviewId".
                return clrName;
            }

            public string TranslateTypeName(string clrName)
            {
                return CustomTypeName;
            }
        }
    }
}
