using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// The singular and plural names are the labels shown to the operator for this entity.
	/// </summary>
	[EntityDisplayName("Analog Calibration", "Analog Calibrations")]
	[Table]
	[TypeId(EntityType.Calibration)]
	public partial class Calibration : GlobalEntity
	{
		
		/// <summary>
		/// Parameterless constructor, needed where the entity is created before its fields are
		/// filled in.
		/// </summary>
		public Calibration() { }

		/// <summary>
		/// Sets only the Number; every offset, gain and shift stays zero, so the equation is empty
		/// until they are set.
		/// </summary>
		public Calibration(int number) : this()
		{
			Number = number;
		}

		/// <summary>
		/// Matches the TypeId attribute on the class, so both report the same entity type.
		/// </summary>
		protected override EntityType EntityType
		{
			get { return EntityType.Calibration; }
		}

		//=============================================================================================
		// Properties
		//=============================================================================================
		//---------------------------------------------------------------------------------------------
		//Calibration
		//---------------------------------------------------------------------------------------------
		/// <summary>
		/// Offset to add to Raw multiplied to Gain.
		/// </summary>
		[IRDisplayName("Offset")]
		[IRCategory("Calibration")]
		[Column(ColumnName = "CalibrationOffset")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRDescription("Offset to add to Raw multiplied to Gain.")]
		public Int32 Offset { get; set; }

		/// <summary>
		/// The entire result will be divided by 2 to the power {this value}
		/// </summary>
		[IRCategory("Calibration")]
		[Column]
		[IRDescription("The entire result will be divided by 2 to the power *this value*")]
		[IRDisplayName("Overall Shift")]
		public Byte OverallShift { get; set; }

		//---------------------------------------------------------------------------------------------
		//Calibration Linear Component
		//---------------------------------------------------------------------------------------------
		/// <summary>
		/// Factor by which the Raw value is multiplied.
		/// </summary>
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRCategory("Calibration Linear Component")]
		[IRDescription("Factor by which the Raw value is multiplied.")]
		[IRDisplayName("Gain")]
		[Column]
		public Int16 Gain { get; set; }
		
		/// <summary>
		/// Denominator (as a power of 2) for the Gain / Offset calculation.
		/// </summary>
		[IRCategory("Calibration Linear Component")]
		[IRDisplayName("Shift")]
		[IRDescription("Denominator (as a power of 2) for the Gain / Offset calculation.")]
		[Column]
		public Byte Shift { get; set; }

		/// <summary>
		/// The gain that would achieve the same result (without the shift).
		/// </summary>
		[IRCategory("Calibration Linear Component")]
		[IRDisplayName("Linear Effective Gain")]
		[IRDescription("The gain that would achieve the same result (without the shift).")]
		[ReadOnly(true)]
		public String EffectiveGain { get { return string.Format("{0:0.0####}", (Double)Gain / (1 << Shift)); } }
		
		//---------------------------------------------------------------------------------------------
		//Calibration Quadratic Component
		//---------------------------------------------------------------------------------------------
		/// <summary>
		/// Factor by which the Raw value is multiplied.
		/// </summary>
		[Column]
		[IRCategory("Calibration Quadratic Component")]
		[IRDisplayName("Quadratic Gain")]
		[IRDescription("Factor by which the Raw value is multiplied.")]
		public Int16 QuadGain { get; set; }

		/// <summary>
		/// Denominator (as a power of 2) for the Gain / Offset calculation.
		/// </summary>
		[Column]
		[IRCategory("Calibration Quadratic Component")]
		[IRDisplayName("Quadratic Shift")]
		[IRDescription("Denominator (as a power of 2) for the Gain / Offset calculation.")]
		public Byte QuadShift { get; set; }
		
		/// <summary>
		/// The gain that would achieve the same result (without the shift).
		/// </summary>
		[IRCategory("Calibration Quadratic Component")]
		[IRDisplayName("Quadratic Effective Gain")]
		[IRDescription("The gain that would achieve the same result (without the shift).")]
		[ReadOnly(true)]
		public String QuadEffectiveGain { get { return string.Format("{0:0.0####}", (Double)QuadGain / (1 << QuadShift)); } }
		
		//---------------------------------------------------------------------------------------------
		//Calibration Cubic Component
		//---------------------------------------------------------------------------------------------
		/// <summary>
		/// Factor by which the Raw value is multiplied.
		/// </summary>
		[Column]
		[IRCategory("Calibration Cubic Component")]
		[IRDisplayName("Cubic Gain")]
		[IRDescription("Factor by which the Raw value is multiplied.")]
		public Int16 CubicGain { get; set; }
		
		/// <summary>
		/// Denominator (as a power of 2) for the Gain / Offset calculation.
		/// </summary>
		[Column]
		[IRCategory("Calibration Cubic Component")]
		[IRDisplayName("Cubic Shift")]
		[IRDescription("Denominator (as a power of 2) for the Gain / Offset calculation.")]
		public Byte CubicShift { get; set; }
		
		/// <summary>
		/// The gain that would achieve the same result (without the shift).
		/// </summary>
		[IRCategory("Calibration Cubic Component")]
		[IRDisplayName("Cubic Effective Gain")]
		[IRDescription("The gain that would achieve the same result (without the shift).")]
		[ReadOnly(true)]
		public String CubicEffectiveGain { get { return string.Format("{0:0.0####}", (Double)CubicGain / (1 << CubicShift)); } }
		
		//---------------------------------------------------------------------------------------------
		//Display
		//---------------------------------------------------------------------------------------------
		/// <summary>
		/// This is the calculation that will be used in this Calibration where 'R' is the raw value. 
		/// This equation is derived from the parameters programmed in the options above.
		/// </summary>
		[IRDisplayName("Calibrate Calculation")]
		[IRCategory("Calibration")]
		[IRDescription("This is the calculation that will be used in this Calibration where 'R' is the raw value. \r\n" +
		"This equation is derived from the parameters programmed in the options above.")]
		[ReadOnly(true)]
		public String CalibrateCalculation
		{
			// Built from the stored factors on every read and never stored itself, so it always
			// matches the current Offset, gains and shifts.
			get
			{
				// Starts empty so the first term added gets no separator in front of it.
				String calculation = "";

				List<String> parts = new List<String>();
				// Each term is added as an empty string when its factor is zero, so the list
				// always holds four entries in the order offset, linear, quadratic, cubic, and the
				// filter below drops the zero terms without changing that order.
				parts.Add(Offset == 0 ? "" : string.Format("{0}", Offset));
				// Gain / 2^Shift, e.g. Gain 300 with Shift 8 is 300 / 256 = 1.171875, shown as
				// 1.172 here (three decimals at most) but as 1.17188 by EffectiveGain (five), so
				// the equation and the effective gain fields can differ in their last digits.
				parts.Add(Gain == 0 ? "" : string.Format("(R x {0:0.0##})", (Double)Gain / (1 << Shift)));
				// QuadGain / 2^QuadShift, e.g. QuadGain 1 with QuadShift 10 is shown as 0.001
				// (1/1024 rounded to three decimals), while QuadEffectiveGain shows 0.00098.
				parts.Add(QuadGain == 0 ? "" : string.Format("(R² x {0:0.0##})", (Double)QuadGain / (1 << QuadShift)));
				// CubicGain / 2^CubicShift; a gain too small for three decimals is shown as 0.0
				// although the term is still listed because the raw factor is non-zero.
				parts.Add(CubicGain == 0 ? "" : string.Format("(R³ x {0:0.0##})", (Double)CubicGain / (1 << CubicShift)));

				// IsNullOrWhiteSpace removes the empty placeholders, so a calibration with every
				// factor zero yields an empty equation, or "() / (n)" if OverallShift is set.
				foreach (var part in parts.Where(p => !string.IsNullOrWhiteSpace(p)))
				{
					// The separator is only added once text exists, so a zero offset does not
					// leave a leading " + ".
					calculation += (calculation.Length > 0 ? " + " : "") + part;
				}

				// The divisor is shown as 2^OverallShift, e.g. OverallShift 4 appends ") /
				// (16.0)"; a shift of zero means divide by one, so the brackets are left off.
				if (OverallShift != 0)
					calculation = "(" + calculation + string.Format(") / ({0:0.0##})", (Double)(1 << OverallShift));

				// An empty result means no offset or gain is set.
				return calculation;
			}
		}

		//=============================================================================================
		// Display Properties
		//=============================================================================================
		/// <summary>
		/// Used to determine how the analogue value is to be displayed.
		/// It includes the scaling, sign if required and text for the desired units.
		/// eg. units = COMMON_UNIT_MILLIKELVIN and want to display between -30.0 and +10.0 degrees C
		/// -30C = 243000, 0C = 273000, +10C = 283000
		/// format_string = "K3 Z273000 S2.1 DegC"
		/// (K3 indicates scale is 3 decimal places, Z273000 indicates the sign transition is 
		///  273000 COMMON_UNIT_MILLIKELVIN, ,S means display sign, 2.1 indicates the format
		///  and "DegC" is displayed as is.
		///				
		/// eg units = COMMON_UNIT_MILLIVOLTS, and want to display between 00.00 and 99.99 volts
		/// format_string = "K3 F2.2 Volts"
		/// </summary>
		[IRCategory("Display")]
		[IRDisplayName("Format / Scale")]
		[Column]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRDescription("Used to determine how the analogue value is to be displayed.\r\n" +
			"It includes the scaling, sign if required and text for the desired units.\r\n" +
			"eg. units = COMMON_UNIT_MILLIKELVIN and want to display between -30.0 and +10.0 degrees C\r\n" +
			"-30C = 243000, 0C = 273000, +10C = 283000\r\n" +
			"format_string = \"K3 Z273000 S2.1 DegC\"\r\n" +
			"(K3 indicates scale is 3 decimal places, Z273000 indicates the sign transition is " +
			"273000 COMMON_UNIT_MILLIKELVIN, ,S means display sign, 2.1 indicates the format " +
			"and \"DegC\" is displayed as is.\r\n" +
			"\r\n" +
			"eg units = COMMON_UNIT_MILLIVOLTS, and want to display between 00.00 and 99.99 volts\r\n" +
			"format_string = \"K3 F2.2 Volts\"")]
		public String ScaleString { get; set; }

		/// <summary>
		/// Units or gauge ID text to display
		/// </summary>
		[IRDescription("Units or gauge ID text to display")]
		[IRDisplayName("Display String")]
		[Column]
		[IRCategory("Display")]
		public String DisplayString { get; set; }

		/// <summary>
		/// Minimum value in XXX.YYY format, matching scale_string
		/// </summary>
		[IRDisplayName("Minimum String")]
		[Column]
		[IRDescription("Minimum value in XXX.YYY format, matching scale_string")]
		[IRCategory("Display")]
		public String MinString { get; set; }

		/// <summary>
		/// Maximum value in XXX.YYY format, matching scale_string
		/// </summary>
		[IRDisplayName("Maximum String")]
		[Column]
		[IRCategory("Display")]
		[IRDescription("Maximum value in XXX.YYY format, matching scale_string")]
		public String MaxString { get; set; }
	}
}
