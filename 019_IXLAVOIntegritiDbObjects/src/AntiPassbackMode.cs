namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// An anti-pass back setting that determines whether you can swipe back
	/// in or out without first detecting a door contact
	/// </summary>
	public enum AntiPassbackMode
	{
		/// <summary>
		/// Anti-Passback disabled.
		/// </summary>
		None = 0,

		/// <summary>
		/// One card entry in before same card must go out (no effect without Area Counting enabled).
		/// </summary>
		Soft = 1,

		/// <summary>
		/// One card entry in before same card must go out (no effect without Area Counting enabled).
		/// Card holder must swipe out at the same reader they swiped on - card can only be on one reader at a time.
		/// </summary>
		Hard = 2,

		/// <summary>
		/// One card entry in before same card must go out (no effect without Area Counting enabled).  
		/// Card holder must swipe out at the same reader they swiped on - can't be on multiple readers.
		/// Manual reset of anti-pass back required after violation.
		/// </summary>
		Harder = 3,

		/// <summary>
		/// Anti-pass back is only enabled for a limited time after card swipe
		/// </summary>
		Timed = 4,
	}
}
