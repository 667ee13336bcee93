/*
 * Holds fixed presets that fill CardFormat and LiftType objects, plus small helper types nested in
 * AccessSetup. Each Apply method in CacheSlots takes an existing object and passes literal values
 * to the cb0e0a2ef5edde80d05008e5d2bce0aad method of a series of property objects, one call per
 * property, without branching or returning a value. ChangedPropertyLog gathers property names from
 * PropertyChanged events into a list the caller must supply. The remaining types are plain data
 * holders, a generic delegate over DBObject and a two-value enum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class AccessSetup
    {
        [Serializable]
        private sealed partial class CacheSlots
        {
            /// <summary>
            /// Along with ApplyLegacyFormat, this is one of two presets that also pass
            /// CardLengthProperty and CardFlagProperty values, here 17 and 4, after the type,
            /// algorithm, bit count, issue level, site, option and field calls.
            /// </summary>
            internal void ApplyDefaultFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)3);
                CardAlgorithmProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardFormatAlgorithms)0);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 36);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 21);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 12);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 1);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 16);
                CardLengthProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 17);
                CardFlagProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 4);
            }
            /// <summary>
            /// Makes no call for CardLengthProperty or CardFlagProperty, so this method leaves
            /// whatever format holds for those alone.
            /// </summary>
            internal void ApplyShortFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)3);
                CardAlgorithmProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardFormatAlgorithms)0);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 37);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 0);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 0);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 1);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 35);
            }
            /// <summary>
            /// Shares type 3, algorithm 0, bit count 37 and issue level 1 with ApplyExtendedFormat;
            /// the two differ only in site, option and field, 16, 17 and 19 here against 19, 20 and
            /// 16 there.
            /// </summary>
            internal void ApplyAltFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)3);
                CardAlgorithmProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardFormatAlgorithms)0);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 37);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 1);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 16);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 17);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 19);
            }
            internal void ApplyExtendedFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)3);
                CardAlgorithmProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardFormatAlgorithms)0);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 37);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 1);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 19);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 20);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 16);
            }
            /// <summary>
            /// Same call sequence as the other type-3 presets, but with bit count 38 and issue
            /// level 24.
            /// </summary>
            internal void ApplyPinFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)3);
                CardAlgorithmProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardFormatAlgorithms)0);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 38);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 24);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 13);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 1);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 19);
            }
            /// <summary>
            /// Passes the largest bit count of these presets, 40.
            /// </summary>
            internal void ApplyWideFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)3);
                CardAlgorithmProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardFormatAlgorithms)0);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 40);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 4);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 12);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 16);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 16);
            }
            /// <summary>
            /// Passes only a card type value, 8, with no algorithm or layout calls;
            /// ApplyMinimalFormat and ApplyCompactFormat follow the same one-call pattern with 6
            /// and 9.
            /// </summary>
            internal void ApplyBasicFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)8);
            }
            /// <summary>
            /// The only preset with a card type other than 3 that also passes algorithm and layout
            /// values, including length 22 and flag 2.
            /// </summary>
            internal void ApplyLegacyFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)7);
                CardAlgorithmProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardFormatAlgorithms)0);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 24);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 6);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 10);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 16);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 6);
                CardLengthProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 22);
                CardFlagProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 2);
            }
            internal void ApplyMinimalFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)6);
            }
            internal void ApplyCompactFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)9);
            }
            internal void ApplyCustomFormat(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardTypes)3);
                CardAlgorithmProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, (CardFormatAlgorithms)0);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 27);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 0);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 11);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 11);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 16);
                // The facility code is computed at each call: the result of
                // ResourceStrings.FromMilliseconds(280571) goes through
                // NumericConverter.c6d42727a81d8ac7743b18d76d716f596, and that result is passed
                // on. If either call throws, the seven earlier calls have already been made on
                // format.
                CardFacilityCodeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, NumericConverter.c6d42727a81d8ac7743b18d76d716f596(ResourceStrings.FromMilliseconds(280571)));
            }
            /// <summary>
            /// Passes mode 1 to both button properties and mode 3 to both credential properties, so
            /// the primary and secondary values match.
            /// </summary>
            internal void ApplyLiftModes(LiftType liftType)
            {
                LiftButtonModeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(liftType, (ButtonModes)1);
                LiftSecondaryButtonProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(liftType, (ButtonModes)1);
                LiftCredentialModeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(liftType, (CredentialModes)3);
                LiftSecondaryCredentialProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(liftType, (CredentialModes)3);
            }
        }
        /// <summary>
        /// Two public fields and no constructor, so both are null until assigned.
        /// </summary>
        private sealed class StringPair
        {
            public string FirstText;
            public string SecondText;
        }
        /// <summary>
        /// TEntity must derive from GlobalEntity and have a public parameterless constructor; the
        /// class body stores only Text.
        /// </summary>
        private sealed class EntityLabel<TEntity> where TEntity : GlobalEntity, new()
        {
            public string Text;
        }
        private sealed class ChangedPropertyLog
        {
            /// <summary>
            /// Must be assigned before either handler runs, because both call Add on it and a null
            /// list throws NullReferenceException.
            /// </summary>
            public List<string> ChangedProperties;
            /// <summary>
            /// Matches the PropertyChangedEventHandler signature and ignores sender. Each event
            /// appends one entry, so repeated changes to the same property leave duplicates in
            /// order of arrival. The stored name is the result of AccessSetup.TrimAtMarker, not the
            /// raw name.
            /// </summary>
            internal void RecordPropertyName(object sender, PropertyChangedEventArgs e)
            {
                ChangedProperties.Add(AccessSetup.TrimAtMarker(e.PropertyName));
            }
            /// <summary>
            /// Differs from RecordPropertyName only in storing PropertyName unchanged; a null name
            /// is added as null.
            /// </summary>
            internal void RecordRawPropertyName(object sender, PropertyChangedEventArgs e)
            {
                ChangedProperties.Add(e.PropertyName);
            }
        }
        /// <summary>
        /// Takes one object constrained to DBObject and returns nothing.
        /// </summary>
        private delegate void DbObjectAction<TObject>(TObject instance) where TObject : DBObject;
        /// <summary>
        /// With no explicit values, Off is 0 and On is 1.
        /// </summary>
        private enum MenuLevel
        {
            Off,
            On
        }
    }
}
