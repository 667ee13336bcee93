/*
 * Counts users by where they are placed and appends a one-line occupancy summary, as text, to the
 * given XML element. The placed count comes from every user state or only from the allowedIds
 * locations. The muster and unaccounted counts depend on afterId: when it is zero they come from
 * the total user count, otherwise from muster-point membership and from afterId itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;

namespace Singletons
{
	internal partial class DeviceRequestHandler
	{
		private void WriteUserCounts(XElement rootElement)
		{
			using (ISession session = new OperatorSession(this.connectionSettings.GetConnection(), this.currentOperator))
			{
				int num = 0;
				int num2 = 0;
				int num3 = 0;
				// With no allowed IDs, each user state whose area or location has a nonzero ID
				// counts as placed.
				if (this.allowedIds.Count == 0)
				{
					QueryableORMData<UserState> source = session.CreateLinqQuery<UserState>();
					num = (from r in source
					where r.AreaOrLocation != null && r.AreaOrLocation.ID != 0L
					select r).Count<UserState>();
				}
				else
				{
					QueryableORMData<LocationList> source2 = session.CreateLinqQuery<LocationList>();
					List<LocationList> locationsInMusterArea = (from r in source2
					where this.allowedIds.Contains(r.ID)
					select r).ToList<LocationList>();
					num = CountUsersInLocations(session, locationsInMusterArea);
				}
				// Here num3 becomes the total user count and num2 the remainder, e.g. 50 users
				// with 42 placed gives 8.
				if (this.afterId == 0L)
				{
					QueryableORMData<User> source3 = session.CreateLinqQuery<User>();
					num3 = source3.Count<User>();
					num2 = num3 - num;
				}
				else
				{
					QueryableORMData<Area> queryableORMData = session.CreateLinqQuery<Area>();
					List<Area> list = (from c in queryableORMData
					where c.MusterPoint
					select c).ToList<Area>();
					// The muster IDs are pulled into local lists so the next query can test
					// membership with Contains.
					List<long> musterAreaIds = (from c in list
					select c.ID).ToList<long>();
					QueryableORMData<Location> queryableORMData2 = session.CreateLinqQuery<Location>();
					List<Location> list2 = (from c in queryableORMData2
					where c.MusterPoint
					select c).ToList<Location>();
					List<long> musterLocationIds = (from c in list2
					select c.ID).ToList<long>();
					QueryableORMData<UserState> source4 = session.CreateLinqQuery<UserState>();
					num3 = (from r in source4
					where r.AreaOrLocation != null && (musterAreaIds.Contains(r.AreaOrLocation.ID) || musterLocationIds.Contains(r.AreaOrLocation.ID))
					select r).Count<UserState>();
					// num2 counts only users whose current area or location ID equals afterId.
					QueryableORMData<UserState> source5 = session.CreateLinqQuery<UserState>();
					num2 = (from r in source5
					where r.AreaOrLocation != null && r.AreaOrLocation.ID == this.afterId
					select r).Count<UserState>();
				}
				// The three pieces fill the template in order: muster, unaccounted, enrolled.
				rootElement.Add(string.Format(Resources.AccessControl_TotalOccupants, new object[]
				{
					string.Format(Resources.AccessControl_InMusterArea, num3),
					string.Format(Resources.AccessControl_Unaccounted, num2),
					string.Format(Resources.AccessControl_TotalEnrolled, num)
				}));
			}
		}
	}
}
