/*
 * Turns the raw review record held in a ReviewContext into a Review for a controller. Translate
 * decodes the record's type, level, timestamp and other fields onto a new review. A
 * ReviewProcessor chosen by ReviewProcessor.CreateHandler then supplies the transitions and runs.
 * When Sentinel0533 yields a value for the context, Translate rewrites that value through
 * AppendReturnCodeNames. The DataCache created in the constructor is shared by every Translate
 * call until Release hands it to SingletonHolder402 and clears it.
 */
using PacketCodec = IXLAVO.Integriti.WELLEVIO.PacketCodec;
using MatrixCommonCodebase;
using System.Data;
using System.Reflection;
using System.Text;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;

namespace Holders
{
    public sealed class ACVReviewTranslator
    {
        /// <summary>
        /// After Release this is null, and Translate would then hand a null cache to CreateHandler.
        /// </summary>
        internal DataCache dataCache;

        public ACVReviewTranslator(ISessionProvider sessionProvider)
        {
            dataCache = new DataCache(sessionProvider);
        }

        public void Release()
        {
            SingletonHolder402.Invoke(dataCache);
            dataCache = null;
        }

        public Review Translate(ReviewContext context, Controller controller)
        {
            ReviewBase.ReviewTypes rType;
            // A code with no mapping is not rejected: the raw number is cast straight to the enum,
            // so unknown types and levels pass through unchanged.
            if (!EnumMapper.TryConvertEnum(context.Record.m_rtype, out rType))
            {
                rType = (ReviewBase.ReviewTypes)context.Record.m_rtype;
            }
            ReviewBase.Levels rLevel;
            if (!EnumMapper.TryConvertEnum(context.Record.m_rlevel, out rLevel))
            {
                rLevel = (ReviewBase.Levels)context.Record.m_rlevel;
            }
            // The review starts with Transitions.None, and the processor's transitions are set
            // over it below.
            Review review = Sentinel076.Call(PacketCodec.ReadTimestamp(context.Record.m_tstamp), Marker035.Invoke(controller), ReviewBase.Transitions.None, rLevel, Sentinel0533.Invoke(context), controller);
            InstanceHolder0599.Invoke(review, rType);
            StaticHolder1193.Invoke(review, context.Record.m_sequence);
            InstanceHolder0673.Invoke(review, SelfHolder028.Invoke(controller));
            SelfHolder95.Invoke(review, (ReviewBase.ClassificationFlags)Sentinel55.Call(ref context.Record.m_rclassify));
            // Unlike type and level, priority has no raw-cast fallback and goes only through the
            // strict conversion.
            InstanceHolder14211.Invoke(review, EnumMapper.ConvertEnumStrict<ReviewBase.Priorities>(context.Record.m_rpriority_OBSOLETE_V_4_2_1));
            // The processor works against the shared dataCache; its Transitions are read before
            // Execute runs, and Reset follows Execute.
            ReviewProcessor transStrategyGet = ReviewProcessor.CreateHandler(review, controller, context, dataCache);
            SelfHolder18.Invoke(review, transStrategyGet.Transitions);
            transStrategyGet.Execute();
            transStrategyGet.Reset();
            if (Sentinel0533.Invoke(context) != null)
            {
                AppendReturnCodeNames(context, review);
            }
            // The whole source record is attached to the review as bytes.
            InstanceHolder13510.Invoke(review, CommonCodebase.ToBytes(context.Record));
            return review;
        }

        private static void AppendReturnCodeNames(ReviewContext context, Review review)
        {
            // An index of 0 is handled like not found, so a marker at the very start leaves the
            // value untouched.
            int markerIndex = ProtectedSingleton095.Invoke(Sentinel0533.Invoke(context), ResourceStrings.GetString(14972));
            if (markerIndex > 0)
            {
                // Two 4-wide fields sit at markerIndex + 6 and markerIndex + 10, and this check
                // requires both to fit; for example, a marker at 20 needs a length of at least 34.
                if (StaticSelfHolder139.Invoke(Sentinel0533.Invoke(context)) >= markerIndex + 6 + 8)
                {
                    string text = "";
                    uint returnGroup = (uint)StaticHolder046.Call(SingletonHolder0853.Invoke(Sentinel0533.Invoke(context), markerIndex + 6, 4));
                    // Collects the names of public static IR_Defines fields that pass the name
                    // test and hold a uint whose upper 16 bits equal the group, separated by the
                    // 14994 resource string; a value of 0x00030012 matches group 3.
                    foreach (FieldInfo field in StaticHolder099.Invoke(Sentinel1404.Call(typeof(IR_Defines).TypeHandle), BindingFlags.Static | BindingFlags.Public))
                    {
                        if (InstanceHolder0106.Invoke(SelfHolder011.Invoke(field), ResourceStrings.GetString(14985)))
                        {
                            object obj = InstanceHolder0747.Invoke(field, null);
                            if (InstanceHolder11311.Call(SingletonHolder8.Invoke(obj), Sentinel1404.Call(typeof(uint).TypeHandle)) && (uint)obj >> 16 == returnGroup)
                            {
                                text = InstanceHolder1444.Call(text, ResourceStrings.GetString(14994), SelfHolder011.Invoke(field), ResourceStrings.GetString(14994));
                            }
                        }
                    }
                    // The second field becomes the return code, shown by its GEN_RET_T name, or by
                    // its number when no name matches.
                    GEN_RET_T returnCode = (GEN_RET_T)(int)(uint)StaticHolder046.Call(SingletonHolder0853.Invoke(Sentinel0533.Invoke(context), markerIndex + 10, 4));
                    text = InstanceHolder1444.Call(text, ResourceStrings.GetString(14994), returnCode.ToString(), ResourceStrings.GetString(14994));
                    // The head up to markerIndex + 6 is followed by a separator, the names,
                    // another separator and the rest from markerIndex + 6, so the names land just
                    // before the two fields.
                    Sentinel61.Invoke(review, InstanceHolder0847.Call(new string[]
                    {
                        SingletonHolder0853.Invoke(Sentinel0533.Invoke(context), 0, markerIndex + 6),
                        ResourceStrings.GetString(14994),
                        text,
                        ResourceStrings.GetString(14994),
                        SingletonHolder0023.Invoke(Sentinel0533.Invoke(context), markerIndex + 6)
                    }));
                }
            }
            // Runs whether or not the marker and fields were found.
            SingletonHolder1344.Invoke(review);
        }
    }
}
