/*
 * Groups Unibus query results in three parallel shapes, one each for Inception data, states and
 * integrations. Each shape has two levels: an outer result holds a collection of per-entity
 * results, and each per-entity result holds a collection of the entity records. Every constructor
 * creates its collection and the setters are private, so callers add to the existing collection
 * and never see a null one.
 */
using IXLAVO.Integriti.DbObjects;
using System.Collections.ObjectModel;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    #region Inception Data - Done
    public class UnibusResults_InceptionData
    {
        public UnibusResults_InceptionData()
        {
            // Only the constructor assigns Results, so this instance is the one callers fill and
            // read back.
            Results = new Collection<UnibusEntityResults_InceptionData>();
        }

        public Collection<UnibusEntityResults_InceptionData> Results { get; private set; }
    }

    public class UnibusEntityResults_InceptionData
    {
        public UnibusEntityResults_InceptionData()
        {
            Entities = new Collection<Inception_Data>();
        }

        public Collection<Inception_Data> Entities { get; private set; }
    }
    #endregion

    #region Inception States - Done
    public class UnibusResults_InceptionState
    {
        public UnibusResults_InceptionState()
        {
            Results = new Collection<UnibusEntityResults_InceptionState>();
        }

        public Collection<UnibusEntityResults_InceptionState> Results { get; private set; }
    }

    public class UnibusEntityResults_InceptionState
    {
        public UnibusEntityResults_InceptionState()
        {
            Entities = new Collection<Inception_State>();
        }

        public Collection<Inception_State> Entities { get; private set; }
    }
    #endregion

    #region Inception Integration - Done
    public class UnibusResults_Integration
    {
        public UnibusResults_Integration()
        {
            Results = new Collection<UnibusEntityResults_Integration>();
        }

        public Collection<UnibusEntityResults_Integration> Results { get; private set; }
    }

    public class UnibusEntityResults_Integration
    {
        public UnibusEntityResults_Integration()
        {
            Entities = new Collection<Inception_Integration>();
        }

        public Collection<Inception_Integration> Entities { get; private set; }
    }
    #endregion
}
