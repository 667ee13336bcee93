/*
 * Declares the contract for building API documentation content and a sample XML element, with each
 * call receiving the DbObjectXmlReader to use.
 */
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
using System;
using System.Xml.Linq;

namespace Singletons
{
    internal interface IDocDescriptionProvider
    {
        DocContent GenerateDescription(String description, DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer);
        /// <summary>
        /// Returns an XElement built from the supplied serializer.
        /// </summary>
        XElement GetSampleXmlDoc(DbObjectXmlReader serializer);
    }
}
