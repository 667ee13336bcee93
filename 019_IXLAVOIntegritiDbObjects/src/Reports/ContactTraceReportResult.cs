/*
 * Holds one contact found between a subject user and another user: its kind, when it began, how
 * long it lasted, and the area, location or door where it took place. The four-argument
 * constructor sets the kind, both users and the time. ContactDuration and ContactEntity keep their
 * defaults until they are assigned through their properties. The translation attributes give each
 * member a display name and description. ContactDurationText is never stored and is derived from
 * ContactDuration.
 */
using IXLAVO.Util;
using System;
using System.ComponentModel;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Reports {
    public class ContactTraceReportResult {

		/// <summary>
		/// Leaves every member at its default: ContactKind is InSameRoom (value 0), both users and
		/// ContactEntity are null, and ContactDuration is zero.
		/// </summary>
		public ContactTraceReportResult() {

		}

		/// <summary>
		/// The duration stays TimeSpan.Zero and the entity stays null unless they are set
		/// afterwards.
		/// </summary>
		public ContactTraceReportResult(ContactTraceKind kind, User subject, User contactedUser, DateTimeOffset contactTime) {
			ContactKind = kind;
			SubjectUser = subject;
			ContactedUser = contactedUser;
			ContactTime = contactTime;
		}

		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum ContactTraceKind {
            [Translation.IRDescription("In Same Room")]
			InSameRoom,

			[Translation.IRDescription("Used Same Door")]
			UsedSameDoor,

			[Translation.IRDescription("Subject Stay")]
			SubjectStay,

            // Names the server's contact tracers use.
            Access = UsedSameDoor,
            /// <summary>
            /// Each alias takes the value of the member it names, so StayOverlap equals InSameRoom
            /// and StayOnArea equals SubjectStay. A value produced under either name compares equal
            /// to the other.
            /// </summary>
            StayOverlap = InSameRoom,
            StayOnArea = SubjectStay
		}

		private ContactTraceKind _ContactKind;
		[Translation.IRDisplayName("Contact Kind")]
		public ContactTraceKind ContactKind {
			get { return this._ContactKind; }
			set { this._ContactKind = value; }
		}

		private User _SubjectUser;
		[Translation.IRDescription("The Subject of this report.")]
		[Translation.IRDisplayName("Subject User")]
		public User SubjectUser {
			get { return this._SubjectUser; }
			set { this._SubjectUser = value; }
		}

		private User _ContactedUser;
		[Translation.IRDescription("This User has had some contact with the 'Subject User'.")]
		[Translation.IRDisplayName("Contacted User")]
		public User ContactedUser {
			get { return this._ContactedUser; }
			set { this._ContactedUser = value; }
		}

		private DateTimeOffset _ContactTime;
		[Translation.IRDisplayName("Contact Time")]
		[Translation.IRDescription("The time the contact occurred. \nFor a 'Same Room' this is the start of the contact. \nFor a 'Same Door' this is the time the 'Contacted User' used the door.")]
		public DateTimeOffset ContactTime {
			get { return this._ContactTime; }
			set { this._ContactTime = value; }
		}

		private TimeSpan _ContactDuration;
		[Translation.IRDisplayName("Contact Duration")]
		[Translation.IRDescription("The duration of the contact. \nFor a 'Same Room' this is how long they were in the same room. \nFor a 'Same Door' this is amount of time between the access events.")]
		public TimeSpan ContactDuration {
			get { return this._ContactDuration; }
			set { this._ContactDuration = value; }
		}

		[Translation.IRDisplayName("Contact Duration Text")]
		[Translation.IRDescription("The duration of the contact. \nFor a 'Same Room' this is how long they were in the same room. \nFor a 'Same Door' this is amount of time between the access events.")]
		public String ContactDurationText {
			// Formatted again on every read, so it always follows the current ContactDuration and
			// cannot be set on its own.
			get { return Misc.formatTimeSpan(ContactDuration); }
		}

		private Entity _ContactEntity;
		[Translation.IRDescription("This is the Area / Location for a 'Same Room' contact, or the Door for a 'Same Door' contact.")]
		[Translation.IRDisplayName("Contact Entity")]
		public Entity ContactEntity {
			get { return this._ContactEntity; }
			set { this._ContactEntity = value; }
		}
	}
}
