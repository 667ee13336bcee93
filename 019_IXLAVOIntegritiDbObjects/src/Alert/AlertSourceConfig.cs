/*
 * Defines persisted alert source configurations: an abstract mapped base holding a version, a
 * message format and a finalize-validation flag, whose subclasses report their kind through
 * SourceType. CreateInstance turns an enum value into the matching concrete subclass, and ToString
 * shows that kind's description. Review-based sources default their message format to "{Text}"
 * and, when the flag is set, refuse to finalize an alert that still has outstanding activations.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using System.ComponentModel;
using System.Runtime.InteropServices;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Alert
{
	[Table]
	public abstract class AlertSourceConfig : DBObject
	{
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum AlertSourceType
		{
			/// <summary>
			/// Values are explicit, so each kind keeps its number if members are reordered.
			/// </summary>
			[IRDescription("Intruder Events")]
			IntruderEvents=0,

			[IRDescription("Review Filter")]
			ReviewFilter =1,

			[IRDescription("Hardware Offline")]
			ModuleOffline=2,

			[IRDescription("Custom Item Changed")]
			CustomItemChanged=3,

			[IRDescription("Integration")]
			Integration=4
		};

		#region columns

		/// <summary>
		/// The key value comes from a database auto-number.
		/// </summary>
		[PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
		private long ID { get; set; }

		[Column]
		public int Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
		/// <summary>
		/// Newly constructed objects start at version 2.
		/// </summary>
		int _version = 2;

		[Column]
		public bool RequireFinalizeValidation
		{
			get
			{
				return _requireFinalizeValidation;
			}
			set
			{
				_requireFinalizeValidation = value;
			}
		}
		bool _requireFinalizeValidation =false;

		/// <summary>
		/// Read-only view of SourceType, which the mapping leaves out of the select and projects
		/// from the TypeID column in raw SQL.
		/// </summary>
		[IRCategory("Device Details")]
		[ProjectedColumn(NotInSelect = true, RawSQL = "AlertSourceConfig.TypeID")]
		[IRDisplayName("Source Type")]
		[ReadOnly(true)]
		public AlertSourceType Type { get { return this.SourceType; } }

		[Column]
		public string MessageFormat
		{
			get
			{
				return _messageFormat;
			}
			set
			{
				_messageFormat = value;
			}
		}
		string _messageFormat;

		#endregion
		#region extended columns

		#endregion
		#region FKColumns

		#endregion
		#region Fk reverse lookup
		#endregion
		#region working set fields, not persisted

		#endregion
		#region public interface

		#endregion
		#region overridden methods

		#endregion
		#region protected methods

		#endregion
		#region abstract methods

		/// <summary>
		/// Each subclass returns its fixed kind; Type and ToString both read it.
		/// </summary>
		public abstract AlertSourceType SourceType { get; }

		#endregion
		#region static instance generator

		public static AlertSourceConfig CreateInstance(AlertSourceType sourceType)
		{
			switch (sourceType)
			{
				case AlertSourceType.IntruderEvents:
					return new IntruderEventAlertSource();

				case AlertSourceType.ReviewFilter:
					return new CustomReviewFilterAlertSource();

				case AlertSourceType.ModuleOffline:
					return new HardwareOfflineAlertSource();

				case AlertSourceType.CustomItemChanged:
					return new CustomItemChangedAlertSourceConfig();

				case AlertSourceType.Integration:
					return new IntegrationAlertSourceConfig();
			}

			// Reached only for values outside the five named members, such as a cast of 7.
			throw new InvalidOperationException(string.Format("Unknown AlertSourceType {0}", sourceType));
		}

		#endregion

		public override string ToString()
		{
			return SourceType.Description();
		}
	}

	public abstract class ReviewAlertSourceConfig : AlertSourceConfig, IValidatesFinalization
	{
		public ReviewAlertSourceConfig()
		{
			// The escaped braces make the default format "{Text}".
			this.MessageFormat = string.Format("{{{0}}}", "Text");
		}

		public void ValidateFinalization(Alert alert)
		{
			// With the flag off (the base default), finalization is always allowed.
			if (RequireFinalizeValidation == false)
				return;
			// Any positive count blocks finalizing, for example 1, while zero passes.
			if (alert.OutstandingActivations > 0)
				throw new System.ComponentModel.DataAnnotations.ValidationException(TS.Translate("Cannot finalize, this Alert must be restored before finalizing"));
		}
	}
}
