/*
 * Describes the request body for badging a card at a door, reader or controller, and builds the
 * help page for that request. The constructor zeroes the numeric IDs, sets an empty card GUID and
 * no badge side, and leaves the strings null. GenerateDescription writes an introduction, then
 * overwrites this instance's properties with sample values. It then renders the same instance
 * several times through DocBuilder.BuildPropertiesXml, each time with a different header list, and
 * adds each piece of HTML to one DocContent in order. GetSampleXmlDoc throws instead of producing
 * a sample.
 */
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    /// <summary>
    /// This call will badge a Card at the specified Door (optionally on a certain side).
    /// </summary>
    public class BadgeCardOptions : IDocDescriptionProvider
    {
        /// <summary>
        /// None is the first member, so it is also the default value of any BadgeSides field, and
        /// it is what the constructor sets.
        /// </summary>
        public enum BadgeSides
        {
            None,
            Inside,
            Outside,
        }

        /// <summary>
        /// CardData, LPR, DoorName, DoorAddress and ControllerName are not assigned and stay null,
        /// and CardBitLength stays at zero.
        /// </summary>
        public BadgeCardOptions()
        {
            CardID = Guid.Empty;
            DoorID = 0;
            ReaderModuleID = 0;
            ControllerID = 0;
            ReaderNumber = 0;
            BadgeSide = BadgeSides.None;
        }

        [IRDescription("The ID of the Card to Badge.")]
        public Guid CardID { get; set; }

        [IRDescription("The Data of the Card to Badge.")]
        public string CardData { get; set; }

        [IRDescription("The Card Data Bit Length (optional)")]
        public int CardBitLength { get; set; }

        [IRDescription("The License Plate Recognition Data.")]
        public string LPR { get; set; }

        [IRDescription("The ID of the Door to Badge.")]
        public long DoorID { get; set; }

        [IRDescription("The Name of the Door to Badge.")]
        public string DoorName { get; set; }

        [IRDescription("The Address of the Door to Badge.")]
        public string DoorAddress { get; set; }

        [IRDescription("The ID of the Controller.")]
        public int ControllerID { get; set; }

        [IRDescription("The Name of the Controller.")]
        public string ControllerName { get; set; }

        [IRDescription("The ID of the Reader Module.")]
        public long ReaderModuleID { get; set; }

        [IRDescription("The Reader Number.")]
        public int ReaderNumber { get; set; }

        [IRDescription("The Side to Badge at.")]
        public BadgeSides BadgeSide { get; set; }

        /// <summary>
        /// Calling this replaces every property of the instance with sample data, so any request
        /// values the object held are lost. The HtmlContent blocks appear on the page in the order
        /// they are added here, so moving a step reorders the page.
        /// </summary>
        public ContentGenerator.DocContent GenerateDescription(string description, Controllers.DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            var docResult = new ContentGenerator.DocContent();


            // One StringBuilder serves every text block in this method: it is cleared before each
            // new block, and its text is wrapped into HtmlContent right after the block is built.
            var builderREST = new System.Text.StringBuilder(ResourceStrings.GetResource(222805));
            // MakeHelpLink is given this type, so the introduction links to the help page for
            // BadgeCardOptions, placed between two resource text fragments.
            builderREST.Append(ResourceStrings.GetResource(222920) + docController.MakeHelpLink(typeof(BadgeCardOptions), null, true) + ResourceStrings.GetResource(223064));

            // Append returns the same StringBuilder, so builderXML is only another reference to
            // builderREST. The appended text ends up in the same HtmlContent as the introduction.
            var builderXML = builderREST.Append(ResourceStrings.GetResource(223115));
            docResult.AddContent(new ContentGenerator.HtmlContent(builderREST.ToString()));

            // These sample values make the following BuildPropertiesXml calls, which all read this
            // instance, show filled-in fields instead of the constructor's zeros and nulls. Every
            // property is set here.
            BadgeSide = BadgeSides.Inside;
            CardBitLength = 32;
            CardData = ResourceStrings.GetResource(223285);
            // The Guid constructor throws FormatException if the resource text is not in a valid
            // GUID format, which would abort the whole page.
            CardID = new Guid(ResourceStrings.GetResource(223334));
            ControllerID = 1622;
            ControllerName = ResourceStrings.GetResource(223407);
            DoorAddress = ResourceStrings.GetResource(223436);
            DoorID = 5066553875759108;
            DoorName = ResourceStrings.GetResource(223441);
            ReaderModuleID = 77687097867108353;
            ReaderNumber = 3;
            LPR = ResourceStrings.GetResource(223454);


            // Clearing does not affect the introduction, which was already copied into docResult
            // as a string. builderJSON again aliases the same builder.
            builderREST.Clear();
            var builderJSON = builderREST.Append(ResourceStrings.GetResource(223475));


            docResult.AddContent(new ContentGenerator.HtmlContent(builderREST.ToString()));
            // Each BuildPropertiesXml call renders the same sample-filled object and differs only
            // in its list of header strings. Each result becomes its own HtmlContent block.
            var header = new List<string>();
            header.Add(ResourceStrings.GetResource(147337));
            var q = DocBuilder.BuildPropertiesXml(this, header, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));

            var headerInner = new List<string>();
            headerInner.Add(ResourceStrings.GetResource(26479));
            headerInner.Add(ResourceStrings.GetResource(147310));

            q = DocBuilder.BuildPropertiesXml(this, headerInner, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));

            var headerHeaders = new List<string>();
            headerHeaders.Add(ResourceStrings.GetResource(147492));
            q = DocBuilder.BuildPropertiesXml(this, headerHeaders, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));

            // builderXML is reassigned here but still refers to the one shared builder. This text
            // block separates the first three renderings from the next group.
            builderREST.Clear();
            builderXML = builderREST.Append(ResourceStrings.GetResource(223647));
            docResult.AddContent(new ContentGenerator.HtmlContent(builderREST.ToString()));

            var headerRestBody = new List<string>();
            headerRestBody.Add(ResourceStrings.GetResource(146382));
            headerRestBody.Add(ResourceStrings.GetResource(146411));

            q = DocBuilder.BuildPropertiesXml(this, headerRestBody, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));

            headerInner = new List<string>();
            headerInner.Add(ResourceStrings.GetResource(147188));
            headerInner.Add(ResourceStrings.GetResource(223835));
            q = DocBuilder.BuildPropertiesXml(this, headerInner, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));

            headerRestBody = new List<string>();
            headerRestBody.Add(ResourceStrings.GetResource(147171));
            headerRestBody.Add(ResourceStrings.GetResource(223835));
            q = DocBuilder.BuildPropertiesXml(this, headerRestBody, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));

            // This three-entry list and the next one share their first and last entries and differ
            // only in the middle entry.
            headerRestBody = new List<string>();
            headerRestBody.Add(ResourceStrings.GetResource(223854));
            headerRestBody.Add(ResourceStrings.GetResource(147201));
            headerRestBody.Add(ResourceStrings.GetResource(223835));
            q = DocBuilder.BuildPropertiesXml(this, headerRestBody, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));


            headerRestBody = new List<string>();
            headerRestBody.Add(ResourceStrings.GetResource(223854));
            headerRestBody.Add(ResourceStrings.GetResource(147226));
            headerRestBody.Add(ResourceStrings.GetResource(223835));
            q = DocBuilder.BuildPropertiesXml(this, headerRestBody, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));

            // A plain resource block is inserted between the request renderings above and the ones
            // that follow.
            docResult.AddContent(new ContentGenerator.HtmlContent(ResourceStrings.GetResource(223877)));

            var headerRestResponse = new List<string>();
            headerRestResponse.Add(ResourceStrings.GetResource(147337));
            headerRestResponse.Add(ResourceStrings.GetResource(146382));
            headerRestResponse.Add(ResourceStrings.GetResource(146411));
            q = DocBuilder.BuildPropertiesXml(this, headerRestResponse, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));


            docResult.AddContent(new ContentGenerator.HtmlContent(ResourceStrings.GetResource(223902)));

            // This last rendering uses four header entries, the longest list in the method.
            headerRestResponse = new List<string>();
            headerRestResponse.Add(ResourceStrings.GetResource(26479));
            headerRestResponse.Add(ResourceStrings.GetResource(147310));
            headerRestResponse.Add(ResourceStrings.GetResource(147188));
            headerRestResponse.Add(ResourceStrings.GetResource(223835));
            q = DocBuilder.BuildPropertiesXml(this, headerRestResponse, serializer);
            docResult.AddContent(new ContentGenerator.HtmlContent(q.ToString()));

            // docResult now holds fifteen HTML blocks, ten of them from BuildPropertiesXml.
            return docResult;
        }



        /// <summary>
        /// Always throws NotSupportedException, so no caller can obtain a sample XML element from
        /// this type.
        /// </summary>
        public System.Xml.Linq.XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }
}
