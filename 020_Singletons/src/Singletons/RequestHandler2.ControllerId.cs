/*
 * Turns a request's query-string values into a numeric ID using the ORM session. It tries a door
 * name first, then a plain number, then a controller looked up by ID or by name, and stops at the
 * first match.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common;
using IXLAVO.Integriti;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Skytunnel.Client;
using IXLAVO.Skytunnel.Common;

namespace Singletons
{ 
	internal partial class RequestHandler2
	{
		static long ResolveControllerId(RequestHandler request, IXLAVO.ORM.ISession session)
		{
			var doorQuery = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Door>();
			string label;
			label = request.QueryString["dpid"];
			
			if(label != null)
			{
				// FirstOrDefault gives 0 when no door has this name, so 0 means "not found" and
				// the later checks run.
				var doorId = (from door in doorQuery where door.Name == label select door.ID).FirstOrDefault();
				if (doorId != 0)
					return doorId;
			}

			string value;
			long id;
			string camera;
			camera = request.QueryString["camera"];
			if (camera == null)
			{
				// When camera is absent, dpid is tried again, this time as a number or as the
				// trigger for a controller lookup.
				camera = request.QueryString["dpid"];
			}
			value = camera;
			if (value == null)
				return 0;

			

				// A numeric value such as camera=42 returns 42 straight away, with no database
				// lookup.
				if (long.TryParse(value, out id))
					return id;
			

			IXLAVO.Integriti.DbObjects.ControllerBase controllerBase;
			controllerBase = null;
				if(controllerBase == null && request.QueryString["controllerddid"] != null)
				{
					var controllerQuery = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.ControllerBase>();
					// Int32.Parse throws a FormatException when controllerddid is not numeric.
					controllerBase = (from controller in controllerQuery where controller.ID == Int32.Parse(request.QueryString["controllerddid"]) select controller).FirstOrDefault();

				}

				if(controllerBase == null)
				{
					if (request.QueryString["controller"] != null)
					{
						var controllerQuery = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.ControllerBase>();
						controllerBase = (from controller in controllerQuery where controller.Name == request.QueryString["controller"] select controller).FirstOrDefault();
					}

				}
					

				if(controllerBase == null)
					throw new Exception("Device OR Controller DDID cannot be found");

				// Both branches cast the ID to ushort, so an ID of 70000 comes back as 4464.
				if (controllerBase is Controller)
					return (ushort)(controllerBase as Controller).ID;
				else
					return (ushort)controllerBase.ID;
			

		}
	}
}
