/*
 * Reports the outcome of an action. It pairs AsyncOperationState and the error and detail enums
 * nested in InvokeActionStatusMessageDto with its own Results code.
 */
using IXLAVO.Integriti.DbObjectDtos.Dto;
using IXLAVO.Integriti.DbObjectDtos.Messages.Dto;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
	public class SkycommandActionStatusMessageDto : MessageDto
	{
		public enum Results
		{
			/// <summary>
			/// OK is 0, so an unset Result reads as success.
			/// </summary>
			OK,
			Fail_UnknownReason,
			Fail_No_Permission,
			Fail_Arm_UnsealedInputs,
		}

		public AsyncOperationState State { get; set; }
		public int ControllerId { get; set; }
		public InvokeActionStatusMessageDto.ActionErrors Error { get; set; }
		public InvokeActionStatusMessageDto.ResponseDetail Detail { get; set; }
		public Results Result { get; set; }
		public Guid OriginatorID { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// This starts as an empty list, so lines can be added to a new instance without a null
		/// check.
		/// </summary>
		public List<string> Details { get; set; } = new List<string>();
	}
}
