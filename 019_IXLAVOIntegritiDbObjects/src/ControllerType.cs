/*
 * Controller kinds, IntegritiController 0 to Veldadex1KController 5, plus two values outside that
 * run and one alias.
 */
using System;
using System.ComponentModel;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ControllerType
	{
		[IRDescriptionAttribute("Integriti Controller")]
		IntegritiController = 0,

		[IRDescriptionAttribute("Salto Controller")]
		SaltoController = 1,

		[IRDescriptionAttribute("Dormakaba Controller")]
		DormakabaController = 2,

		[IRDescriptionAttribute("Inception Controller")]
		InceptionController = 3,

		[IRDescriptionAttribute("Schindler PORT Controller")]
		SchindlerController = 4,

		[IRDescriptionAttribute("Veldadex 1K Controller")]
		Veldadex1KController = 5,

		/// <summary>
		/// UnknownThirdPartyController is UInt16.MaxValue, 65535, which still fits a ushort. None
		/// below is -1 and does not fit one.
		/// </summary>
		[IRDescriptionAttribute("Unknown Third Party Controller")]
		UnknownThirdPartyController = UInt16.MaxValue,

		/// <summary>No controller; skipped where every controller type is walked.</summary>
		None = -1,
		/// <summary>
		/// Integriti shares 0 with IntegritiController, so ToString on 0 may give either name.
		/// </summary>
		Integriti = IntegritiController
	}
}
