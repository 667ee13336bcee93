/*
 * Extends the shared database object transfer type with a name and a creation timestamp.
 */
using Newtonsoft.Json;
using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public class AbstractIntegritiObjectDto : DBObjectDto
    {
        public string Name { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
