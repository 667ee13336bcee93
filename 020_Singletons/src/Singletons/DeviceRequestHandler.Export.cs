/*
 * Builds one XML document for an export and passes it to SendXmlResponse. The document's children
 * come in this order: the three numeric settings, an optional options element, one serialised
 * element per entity, and, for scheduled exports only, a block naming the machine and time.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using System.Xml.Linq;

namespace Singletons
{
	internal partial class DeviceRequestHandler
	{
		/// <summary>
		/// entities is enumerated once. An empty sequence still sends a header carrying the
		/// settings.
		/// </summary>
		private void ExportObjects(ISession session, IEnumerable<DBObject> entities, int importFirmware, int importTemplates, int sort, string exportOptions, bool scheduled = false)
		{
			// Create header
			XElement xml = new XElement(ResourceStrings.FromMilliseconds(148891));

			// Add general properties
			xml.SetElementValue(ResourceStrings.FromMilliseconds(149527), importFirmware);
			xml.SetElementValue(ResourceStrings.FromMilliseconds(149538), importTemplates);
			xml.SetElementValue(ResourceStrings.FromMilliseconds(149559), sort);

			// A null or empty exportOptions adds no element at all.
			if (!string.IsNullOrEmpty(exportOptions))
			{
				XElement options = new XElement(ResourceStrings.FromMilliseconds(150968));
				options.Value = exportOptions;
				xml.Add(options);
			}

			// One serializer bound to the session is reused for every entity.
			DbObjectXmlReader serializer = new DbObjectXmlReader(session);

			// Export entities
			foreach (DBObject entity in entities)
			{
				xml.Add(serializer.SerialiseToXml(entity, false));
			}

			// Add machine and time details for scheduled exports
			if (scheduled)
			{
				// DateTime.Now.ToString() writes local time in the current culture's format.
				xml.Add(new XElement(ResourceStrings.FromMilliseconds(148668),
					new XElement(ResourceStrings.FromMilliseconds(148689), MachineSettings.RegistryKey),
					new XElement(ResourceStrings.FromMilliseconds(148698), Environment.MachineName),
					new XElement(ResourceStrings.FromMilliseconds(148730), DateTime.Now.ToString())));
			}

			SendXmlResponse(xml);
		}
	}
}
