/*
 * Holds the stored settings for one CBus lighting automation mapping: the group a command goes to,
 * a ramp threshold, a custom application code, and a command, ramp rate and ramp level for each of
 * the mapped entity's assert and deassert transitions. Each setting is a plain field behind a
 * property marked [Column], so the ORM mapping reads and writes it, while the IR attributes give
 * the name, category and description shown when it is edited. No setter validates or clamps its
 * value, so each byte property accepts 0 to 255.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Quavotra.DbObjects;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[Table]
	[TypeIdAttribute(AutomationPrimitive.AutomationType.CBusLighting)]
	public class CBusLightingAuProgramming : CBusAuProgramming
	{
		public CBusLightingAuProgramming()
		{

		}

		/// <summary>
		/// Returns CBusLighting, the same type named by the TypeIdAttribute on the class, so the
		/// attribute and the runtime Type agree.
		/// </summary>
		public override AutomationPrimitive.AutomationType Type
		{
			get
			{
				return AutomationPrimitive.AutomationType.CBusLighting;
			}
		}

		/// <summary>
		/// Every backing field starts at zero (the enum fields at their zero value) until it is set
		/// or loaded.
		/// </summary>
		byte __LightingGroup;
		[IRDescription("Send the command to this group")]
		[IRCategory("CBus Lighting Options")]
		[IRDisplayName("Group")]
		[Column]
		public byte LightingGroup
		{
			get
			{
				return __LightingGroup;
			}
			set
			{
				__LightingGroup = value;
			}
		}
		byte __RampThreshold;
		[IRDescription("When the CBus group falls below this threshold, the mapped Integriti entity is deasserted")]
		[IRCategory("CBus Lighting Options")]
		[IRDisplayName("Ramp Threshold")]
		[Column]
		public byte RampThreshold
		{
			get
			{
				return __RampThreshold;
			}
			set
			{
				__RampThreshold = value;
			}
		}
		CBusLighting __AssertCommand;
		[IRDescription("The command to perform when the mapped entity is asserted")]
		[IRCategory("CBus Lighting Options")]
		[IRDisplayName("Assert Command")]
		[Column]
		public CBusLighting AssertCommand
		{
			get
			{
				return __AssertCommand;
			}
			set
			{
				__AssertCommand = value;
			}
		}
		/// <summary>
		/// The descriptions tie each rate and level pair to a ramp command, but the code does not
		/// link them, so both values are kept whatever command is selected.
		/// </summary>
		CBusLightingRamp __AssertRampRate;
		[IRDescription("Ramp at this rate when the selected command is ramp")]
		[IRCategory("CBus Lighting Options")]
		[IRDisplayName("Assert Ramp Rate")]
		[Column]
		public CBusLightingRamp AssertRampRate
		{
			get
			{
				return __AssertRampRate;
			}
			set
			{
				__AssertRampRate = value;
			}
		}
		byte __AssertRampLevel;
		[IRDescription("Ramp to this level when the selected command is ramp")]
		[IRCategory("CBus Lighting Options")]
		[IRDisplayName("Assert Ramp Level")]
		[Column]
		public byte AssertRampLevel
		{
			get
			{
				return __AssertRampLevel;
			}
			set
			{
				__AssertRampLevel = value;
			}
		}
		CBusLighting __DeassertCommand;
		[IRDescription("The command to perform when the mapped entity is deasserted")]
		[IRCategory("CBus Lighting Options")]
		[IRDisplayName("Deassert Command")]
		[Column]
		public CBusLighting DeassertCommand
		{
			get
			{
				return __DeassertCommand;
			}
			set
			{
				__DeassertCommand = value;
			}
		}
		CBusLightingRamp __DeassertRampRate;
		[IRDescription("Ramp at this rate when the selected command is ramp")]
		[IRCategory("CBus Lighting Options")]
		[IRDisplayName("Deassert Ramp Rate")]
		[Column]
		public CBusLightingRamp DeassertRampRate
		{
			get
			{
				return __DeassertRampRate;
			}
			set
			{
				__DeassertRampRate = value;
			}
		}
		byte __DeassertRampLevel;
		[IRDescription("Ramp to this level when the selected command is ramp")]
		[IRCategory("CBus Lighting Options")]
		[IRDisplayName("Deassert Ramp Level")]
		[Column]
		public byte DeassertRampLevel
		{
			get
			{
				return __DeassertRampLevel;
			}
			set
			{
				__DeassertRampLevel = value;
			}
		}
		byte __CustomAppCode;
		[IRDisplayName("Custom App Code")]
		[IRCategory("CBus Lighting Options")]
		[Column]
		public byte CustomAppCode
		{
			get
			{
				return __CustomAppCode;
			}
			set
			{
				__CustomAppCode = value;
			}
		}

		/// <summary>
		/// Only calls the base version and adds no setup of its own.
		/// </summary>
		protected override void Preconstructor()
		{
			base.Preconstructor();
		}

	}
}
