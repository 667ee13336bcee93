#region

using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

#endregion

namespace Holders
{
    public sealed partial class DataCache : IDisposable
    {
        /// <summary>
        /// Caches are keyed by database id. All four share one session provider and are released
        /// together in Dispose.
        /// </summary>
        private readonly App.Mqtt.EntityCache<long, CardTemplate> _cardTemplateCache;
        private readonly ISessionProvider _connection;
        private readonly App.Mqtt.EntityCache<long, Door> _doorCache;
        private readonly App.Mqtt.EntityCache<long, LANModuleBase> _lanModuleCache;


        public DataCache(ISessionProvider connection)
        {
            _connection = connection;
            _doorCache = new App.Mqtt.EntityCache<long, Door>(connection);
            _cardTemplateCache = new App.Mqtt.EntityCache<long, CardTemplate>(connection);
            // The card format cache is built and disposed alongside the other caches, and
            // GetCardFormat reads through it.
            _cardFormatCache = new App.Mqtt.EntityCache<long, CardFormat>(connection);
            _lanModuleCache = new App.Mqtt.EntityCache<long, LANModuleBase>(connection);
        }

        static DataCache()
        {
            // Runs once per type before first use. FindCardFormatByTotalBits passes this value on
            // every call.
            _cardFormatsByTotalBits = DelegateCache.c6d42727a81d8ac7743b18d76d716f596();
        }


        #region IDisposable Members

        public void Dispose()
        {
            _doorCache.Dispose();
            _cardTemplateCache.Dispose();
            _cardFormatCache.Dispose();
            _lanModuleCache.Dispose();
        }

        #endregion

        internal Door GetDoor(long id)
        {
            return _doorCache.GetEntity(id);
        }

        internal CardFormat GetCardFormat(long id)
        {
            // The callback reads CustomEnhancement.Name while the format is being loaded, so the
            // related enhancement is touched then. The string itself is thrown away.
            return _cardFormatCache.GetEntity(id,
                cardFormat =>
                {
                    if (cardFormat.SoftwareCodecSrc != null)
                    {
                        var s = cardFormat.SoftwareCodecSrc.Name;
                    }
                });
        }

        internal CardTemplate GetCardTemplate(long id)
        {
            var template = _cardTemplateCache.GetEntity(id);

            // A missing template, or one without a format, is returned as is with FormatLink left
            // unset.
            if (template != null &&
                template.Format != null)
            {
                // FormatLink is resolved through the format cache, so it gets the format that
                // GetCardFormat returns for that id.
                template.Format = GetCardFormat(template.Format.ID);
            }

            return template;
        }

        public ISession OpenSession()
        {
            return _connection.GetSession();
        }

        internal LANModuleBase GetLanModule(long id)
        {
            return _lanModuleCache.GetEntity(id);
        }


        ///<summary>
        ///     Returns the matching CardFormat for the specified bit length.
        ///     If lookup for the specified bit length fails (either multiple matches or no match),
        ///     null is returned
        ///</summary>
        internal CardFormat FindCardFormatByTotalBits(byte desiredBits)
        {
            return QueryInvoker.cb0e0a2ef5edde80d05008e5d2bce0aad(_cardFormatsByTotalBits, desiredBits, new Func<int, CardFormat>(bits =>
            {
                // The lambda's bits argument is not used. The query filters on the captured
                // desiredBits.
                using (var s = OpenSession())
                {
                    var templates = from c in s.CreateLinqQuery<CardTemplate>()
                        where c.Format.TotalBits == desiredBits
                        select c.Format;

                    // The query is materialised inside the using block so it runs while the
                    // session is still open.
                    var formats = templates.ToList();

                    // Each matching template yields its format, so one format shared by many
                    // templates appears many times. For example, templates using format ids 4, 4,
                    // 4 give one group and format 4 is returned. Ids 4 and 9 give two groups and
                    // null. No rows give zero groups and null.
                    var matchingFormats = formats.GroupBy(f => f.ID);

                    bool onlyOneFormat = matchingFormats.Count() == 1;

                    return onlyOneFormat ? matchingFormats.First().First<CardFormat>() : null;
                }
            }));
        }
    }
}
