/*
 * Names seventeen global states, numbered 0 to 16; this is a plain enum, not flags.
 */
using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
	public enum GlobalState
	{
		None,
		InAlarm,
		Masked,
		Oriented,
		Faulty,
		Range,
		TamperLow,
		TamperHigh,
		Tamper,
		ZstFail,
		LowBattery,
		CryptFailure,
		PollFailure,
		Spare,
		Soaking,
		SoakFailure,
		Isolated,
	}
}
