/*
 * Rewrites ORM filter and sort criteria whose property path starts with the segment "Site" by
 * prefixing "Controller.", so "Site.Name" becomes "Controller.Site.Name". Both methods return null
 * for other properties.
 */
using System;
using IXLAVO.ORM.Criteria;
using static IXLAVO.ORM.Engine.CriteriaTransformer;
using System.Collections.Generic;

namespace Integriti.Aspects { 
class SiteCriteriaRewriter : ICriteriaInterceptor 
{   
    public SiteCriteriaRewriter()
    {
        
    }

    public IXLAVO.ORM.Criteria.FilterExpression TransformFilterExpression(CriteriaTransformerContext context, IXLAVO.ORM.Criteria.PropertyExpression propertyExpression)
    {
        // Only the first dot-separated segment must equal "Site" exactly, so "Site" matches but
        // "SiteId" does not.
        if (propertyExpression.PropertyName.Split('.')[0] == "Site")
        {
            // The operator and arguments carry over unchanged.
            return new IXLAVO.ORM.Criteria.PropertyExpression("Controller." + propertyExpression.PropertyName, propertyExpression.OperatorType, (System.Collections.IEnumerable)propertyExpression.Args);
        }

        return null;
    }

    public SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
    {
        // Sort elements that are not PropertySort are never rewritten.
        var sortProperty = sortElement as PropertySort;
        if (sortProperty == null)
        {
            return null;
        }

        if (sortProperty.PropertyName.Split('.')[0] == "Site")
        {
            return new PropertySort("Controller." + sortProperty.PropertyName, sortProperty.SortOrder);
        }

        return null;
    }
} }
