/*
 * Event data holding a settable challenge response for an operator.
 */
using System;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
	  public class OperatorChallengeEventArgs : EventArgs
	  {
		  public ChallengeResponse Response { get; set; }
	  }
}
