/*
 * Holds a site's default settings, each wrapped so it can carry both a value set on the site
 * itself and one taken from another site. The constructor creates every wrapper, so reading a
 * setting never meets a null wrapper. A wrapper reads its direct value first and falls back to the
 * inherited one, and SetInheritedIfNotSet keeps the first non-null inherited value offered, so
 * callers offering candidates in order get the first one found.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public partial class SiteDefaults
    {
        public SiteKeyword Site { get; set; }
        public InherritableProperty<CardFormat> CardFormat { get; set; }
        public InherritableProperty<CardTemplate> CardTemplate { get; set; }
        public InherritableProperty<TimeSpan?> ReviewPlaybackBuffer { get; set; }
        public InherritableProperty<DateTime?> SiteStartTime { get; set; }
        public InherritableProperty<DateTime?> SiteEndTime { get; set; }
        public InherritableProperty<CommunicationService> DefaultCloudCredentialCommsService { get; set; }
        public InherritableProperty<string> DefaultCloudCredentialPoolId { get; set; }

        public SiteDefaults() {
            CardFormat = new InherritableProperty<CardFormat>();
            CardTemplate = new InherritableProperty<CardTemplate>();
            ReviewPlaybackBuffer = new InherritableProperty<TimeSpan?>();
            SiteStartTime = new InherritableProperty<DateTime?>();
            SiteEndTime = new InherritableProperty<DateTime?>();
            DefaultCloudCredentialCommsService = new InherritableProperty<CommunicationService>();
            DefaultCloudCredentialPoolId = new InherritableProperty<string>();
        }
    }

    public class InherritableProperty<T>
    {
        /// <summary>
        /// Converting to T reads Value, so a direct value wins over an inherited one; a null
        /// wrapper throws, since the operator dereferences it.
        /// </summary>
        public static implicit operator T(InherritableProperty<T> val)
        {
            return val.Value;
        }

        /// <summary>
        /// Converting from T gives a wrapper with only the direct value set, with no inherited
        /// value or source.
        /// </summary>
        public static implicit operator InherritableProperty<T>(T val)
        {
            return new InherritableProperty<T>() { DirectValue = val };
        }

        public T Value
        {
            get
            {
                // A null direct value means not set here; for a nullable type such as DateTime? an
                // unset site falls through to the inherited value, which may itself be null.
                if (DirectValue != null)
                    return DirectValue;
                else
                    return InherritedValue;
            }
        }

        public T DirectValue { get; set; }

        public T InherritedValue { get;  set; }
        public SiteKeyword InherritedValueSource { get; set; }

        public void SetInheritedIfNotSet(T value, SiteKeyword site)
        {
            // An existing inherited value is kept, so the value and its source site always come
            // from the same call.
            if (InherritedValue != null)
                return;

            InherritedValue = value;
            InherritedValueSource = site;
        }
    }
}
