/*
 * Holds the event-data columns of a review record: an entity link, two untyped object columns, raw
 * controller bytes with a hex view, the transition category and an analog value. X, Y and Z
 * positions are read from Object_2 when it is a string that starts with GpsMarker followed by
 * comma-separated numbers. Transition drives the access and direction flags and the
 * CreateIfMatching filter. Description combines the controller serial, record number and text into
 * one summary string.
 */
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class ReviewBase : DBObject, ILocationProvider
    {
        /// <summary>
        /// Identifier of an entity associated with this Review.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column]
        public Int64 Entity_5_ID { get; set; }

        [IRCategory("Entities")]
        [IRDisplayName("Object_1")]
        [Visibility(VisLevel.InPropertyGrid)]
        [IXLAVO.ORM.Mapping.Column(FieldType = System.Data.DbType.Object)]
        [System.ComponentModel.ReadOnly(true)]
        public object Object_1 { get; set; }
        [IRCategory("Entities")]
        [IRDisplayName("Object_2")]
        [Visibility(VisLevel.InPropertyGrid)]
        [IXLAVO.ORM.Mapping.Column(FieldType = System.Data.DbType.Object)]
        [System.ComponentModel.ReadOnly(true)]
        public object Object_2 { get; set; }

        /// <summary>
        /// The setters discard any value assigned, so the coordinates always come from Object_2.
        /// </summary>
        public double XPosition { get => ParsePositionComponent(0); set { } }
        public double YPosition { get => ParsePositionComponent(1); set { } }
        public double ZPosition { get => ParsePositionComponent(2); set { } }

        /// <summary>
        /// Returns 0.0 when Object_2 is not a string, lacks the marker, has too few components or
        /// holds an unparsable number. For example, GpsMarker followed by "1.5,2,3" gives 2 for
        /// index 1. Parsing follows the current culture's number format.
        /// </summary>
        double ParsePositionComponent(int index)
        {
            string data3 = Object_2 as string;
            if(data3 == null || !data3.StartsWith(GpsMarker))
                return 0.0;

            var parts = data3.Substring(GpsMarker.Length).Split(',');

            // With only "1,2" after the marker there are two parts, so ZPosition (index 2) returns
            // 0.0.
            if(parts.Length <= index)
                return 0.0;

            if(!double.TryParse(parts[index], out var val))
                return 0.0;

            return val;
        }

        /// <summary>
        /// Data received from the controller.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(FieldType = System.Data.DbType.Binary)]
        public byte[] Data { get; set; }

        /// <summary>
        /// Textual representation of the raw data received from the controller (if applicable).
        /// </summary>
        [IRCategory("Other Details")]
        [IRDescription("The raw data received from the controller (If applicable).")]
        [IRDisplayName("Data")]
        [ReadOnly(true)]
        public string RawData { get => Data != null ? HexConverter.ToHexEx(Data, HexConverter.HexFormat.SpaceSeparatedBlocksof4) : ""; }

        /// <summary>
        /// A categorisation/discriminator for different Review events.
        /// </summary>
        [IRDescription("A highly selective categorisation discriminator for different review events.\r\nThis property is indexed, so should always be specified in filters on Review.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Key Details")]
        [IXLAVO.ORM.Mapping.Column()]
        [IRDisplayName("Category")]
        [ReadOnly(true)]
        public Transitions Transition { get; set; }

        /// <summary>
        /// An analog value associated with the <see cref="Review"/> record generated.
        /// </summary>
        [IRCategory("Other Details")]
        [IRDescription("An analog value associated with the 'Review' record generated.")]
        [IXLAVO.ORM.Mapping.Column()]
        [IRDisplayName("Analog Value")]
        [ReadOnly(true)]
        public double AnalogValue { get; set; }

        #region Transition helpers
        /// <summary>
        /// Each flag tests whether the current Transition is a member of the matching collection.
        /// </summary>
        public bool IsAccessGranted => GrantedTransitions.Contains(Transition);
        public bool IsAccessDenied => DeniedTransitions.Contains(Transition);

        public bool IsEntering => EnteringTransitions.Contains(Transition);
        public bool IsExiting => ExitingTransitions.Contains(Transition);
        #endregion

        /// <summary>
        /// Returns null unless the identity's runtime type exactly equals that of a fresh T's
        /// default identity, and either the transition list or the review-type list contains this
        /// review's value. Either list may be null, and a match in one of them is enough.
        /// </summary>
        internal T CreateIfMatching<T>(object identity, IEnumerable<Transitions> transitions, IEnumerable<ReviewTypes> types) where T : AbstractIntegritiObject, new()
        {
            var ret = new T();

            if(identity?.GetType() != ret.GetIdentity().GetType())
                return null; // Not a location of the right type to generate a helper object.
            if(!(transitions?.Contains(Transition) == true || types?.Contains(Type) == true))
                return null;

            ret.SetIdentity(identity);
            // Name is computed from T's ToString only after SetIdentity has run.
            ret.Name = ret.ToString();

            return ret;
        }

        /// <summary>
        /// With ControllerSN "A1", Record 12 and Text "Door", this gives "Source A1 Record
        /// 12\nDoor". With a null serial and Record 0, it gives "Source System " followed by a
        /// newline and the text.
        /// </summary>
        public string Description() => $"Source {(ControllerSN ?? "System")} {(Record > 0 ? "Record " + Record.ToString() : "")}\n{Text ?? ""}";
    }
}
