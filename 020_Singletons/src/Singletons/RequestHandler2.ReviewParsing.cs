/*
 * Turns request payloads into database objects or server actions. GetDbObject reads review XML: an
 * enrolment recommendation that targets an alert is built field by field in ParseReview, and
 * anything else goes through the generic XML deserializer, after which a Review gets its type from
 * ReviewStatus and a default transition. ApplyFilter deserializes a filter expression and lists a
 * page of the request's type with it. SendActionMessage builds an invoke-action message inside an
 * operator session, waits for the result and sends it back. Each of the three entry points checks
 * a license feature before it opens a session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.WebInterface;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.XML;
using IXLAVO.Util;
using Action = IXLAVO.Integriti.DbObjects.Action;

namespace Singletons
{
    internal partial class RequestHandler2
    {
        private DBObject GetDbObject (string reviewData)
        {
            var xmlDoc = XmlHelper.CreateDoc();
            xmlDoc.LoadXml(reviewData);
            // Both tests match the element text against the enum's integer value through XPath
            // text(), so the text must equal those digits exactly.
            if (xmlDoc.ChildNodes.Count != 0 && xmlDoc.SelectNodes("Review/TargetType[text()='"+(int)ReviewBase.ReviewTargetTypes.Alert+"']").Count != 0)
            {
                if (xmlDoc.SelectNodes("Review/ReviewType[text()='" + (int) ReviewBase.ReviewTypes.EnrolmentRecommendation + "']").Count != 0)
                {
                    // Either feature is enough; the exception is thrown only when both are
                    // missing.
                    if(!LicenseManager2.Instance.HasFeature(FeatureType.ENROLMENT_MANAGEMENT))
                    {
                        if (!LicenseManager2.Instance.HasFeature(FeatureType.ENROLMENT_MANAGEMENT_ASYNC))
                        {
                            throw new UnauthorizedAccessException($"Missing license feature {FeatureType.ENROLMENT_MANAGEMENT_ASYNC} or {FeatureType.ENROLMENT_MANAGEMENT}");
                        }
                    }
                    return ParseReview(xmlDoc);
                }
            }
            // Reached for every other target type and for alert reviews of other review types,
            // which need ENROLMENT_MANAGEMENT_ASYNC specifically.
            LicenseManager2.Instance.RequireFeature(FeatureType.ENROLMENT_MANAGEMENT_ASYNC);
            DBObject review = null;
            using (var session = serverConnection.GetSession())
            {
                review = new DbObjectXmlReader(session).Deserialize(reviewData);
            }

            if (review is Review)
            {
                Review review1 = review as Review;
                // Indexing an empty node list gives null here, which selects Unknown; Enum.Parse
                // accepts a member name or a numeric string.
                XmlNode reviewStatusNode = xmlDoc.SelectNodes("Review/ReviewStatus")[0];
                review1.Type = (reviewStatusNode != null ? (ReviewBase.ReviewTypes)Enum.Parse(typeof(ReviewBase.ReviewTypes), reviewStatusNode.InnerText) : ReviewBase.ReviewTypes.Unknown);
                List<ReviewBase.Transitions> transitions = TransitionMetadataOracle.GetTransitionsFromType(review1.Type).ToList();
                // A transition already set by the deserializer is kept; only None is replaced by
                // the first transition listed for the type.
                if (transitions.Any() && review1.Transition == ReviewBase.Transitions.None)
                {
                    review1.Transition = transitions.First();
                }
            }
            return review;

        }

        private void ApplyFilter(string filterQuery, RequestHandler request)
        {
            LicenseManager2.Instance.RequireFeature(FeatureType.CUSTOM_CODING_SDK);
            FilterExpression filter =
                SerializeHelper.DeserializeItem<FilterExpression>(filterQuery);
            DBObjectTypeInfo dbType = DBObjectTypeInfo.Get(request.Type);
            ListPage(request, dbType, filter);

        }

        private void SendActionMessage(string actionGuid, TimeSpan timeout)
        {
            LicenseManager2.Instance.RequireFeature(FeatureType.INVOKE_ACTIONS);
            InvokeActionMessage msg;
            XElement dataXml;
            // The message is built while the session is open; the wait below runs after it is
            // disposed.
            using (var session = new OperatorSession(serverConnection.GetSession(), currentOperator))
            {
                Guid guid = Guid.NewGuid();
                DBObjectXMLSerializer serialiser = new DbObjectXmlReader(session);
                var action = (Action)serialiser.Deserialize(actionGuid);
                string actionData = actionGuid;
                // Without a current operator the message carries a null operator reference.
                string objDbTypeGuid = currentOperator == null ? null : serialiser.SerializeRef(currentOperator);
                msg = new InvokeActionMessage(guid, actionData, objDbTypeGuid, ActionEdgeType.None);
            }
            // The Result element is handed to SendXmlActionAndWait to fill and is then sent as the
            // response body.
            dataXml = new XElement("Result");
            bool success = ActionCommands.SendXmlActionAndWait(serverConnection, msg, timeout, dataXml, msg.ToString());
            SendResponse(HttpStatusCode.OK, dataXml);
        }

        private Review ParseReview(XmlDocument xmlDoc)
        {
            // Expects a Review element with a Data child; a missing Data node makes the lookups
            // below throw.
            XmlNode dataNode = xmlDoc.SelectNodes("Review")[0].SelectSingleNode("Data");
            DateTime timestamp = default;
            XmlNode dateNode = dataNode.SelectSingleNode("Date");
            // A missing or unparseable Date falls back to the local current time before conversion
            // to an offset.
            if (dateNode == null || !DateTime.TryParse(dateNode.InnerText, out timestamp))
            {
                timestamp = DateTime.Now;
            }
            DateTimeOffset reviewTime = new DateTimeOffset(timestamp);
            // Fields read here are compared with -1 below as the value for an absent element.
            int transitionValue = ReadInt(dataNode.SelectSingleNode("Transition"));
            int reviewTypeValue = ReadInt(dataNode.SelectSingleNode("ReviewType"));
            int levelValue = ReadInt(dataNode.SelectSingleNode("Level"));
            Review review;
            using (var session = serverConnection.GetSession())
            {
                Actor actor = LoadById<Actor>(dataNode.SelectSingleNode("Actor"), session);
                XmlNode descriptionNode = dataNode.SelectSingleNode("Description");
                Controller controller = LoadById<Controller>(dataNode.SelectSingleNode("Controller"), session);
                ReviewBase.Transitions transition;
                // If Transition holds no defined value, the first transition listed for ReviewType
                // is used, and Unknown if ReviewType is not defined or lists none.
                if (Enum.IsDefined(typeof(ReviewBase.Transitions), transitionValue))
                {
                    transition = (ReviewBase.Transitions)transitionValue;
                }
                else
                {
                    List<ReviewBase.Transitions> transitions = Enum.IsDefined(typeof(ReviewBase.ReviewTypes), reviewTypeValue)
                        ? TransitionMetadataOracle.GetTransitionsFromType((ReviewBase.ReviewTypes)reviewTypeValue).ToList()
                        : new List<ReviewBase.Transitions>();
                    transition = transitions.Any() ? transitions.First() : ReviewBase.Transitions.Unknown;
                }
                // A missing level becomes Medium; other values are cast through byte, so 258
                // becomes 2.
                ReviewBase.Levels level = levelValue == -1 ? ReviewBase.Levels.Medium : (ReviewBase.Levels)(byte)levelValue;
                // Without a Description element the text is built from the transition, e.g.
                // "Review: " followed by its name.
                string description = descriptionNode != null ? descriptionNode.InnerText : string.Format("Review: {0}", transition);
                review = new Review(reviewTime, actor, transition, level, description, controller);
                int classification = ReadInt(dataNode.SelectSingleNode("ClassificationFlags"));
                // Without ClassificationFlags the Review keeps whatever classification its
                // constructor set.
                if (classification != -1)
                {
                    review.Classification = (ReviewBase.ClassificationFlags)classification;
                }
                // References are resolved in the same session that loaded the actor and
                // controller.
                AssignReviewReferences(review, dataNode, session);
            }
            return review;
        }
    }
}
