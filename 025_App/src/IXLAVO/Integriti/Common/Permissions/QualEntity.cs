namespace IXLAVO.Integriti.Common.Permissions
{
    /// <summary>
    /// Pairs a test entity with an inversion flag to describe a qualification.
    /// </summary>
    public partial class QualEntity
    {
        public IXLAVO.Integriti.DbObjects.Entity m_testEntity;
        public bool m_bInvert;

        public QualEntity(IXLAVO.Integriti.DbObjects.Entity e, bool bInvert)
        {
            m_testEntity = e;
            m_bInvert = bInvert;
        }

        /// <summary>
        /// the types of qualifier that are supported.
        /// </summary>
        public enum QualTypes { Variable, Always, Never };
        public QualTypes QualType
        {
            get
            {
                // A test entity makes the result vary. Without one, the inversion flag alone picks
                // Always (false) or Never (true).
                if (m_testEntity != null) { return QualTypes.Variable; };

                if (m_bInvert == false) { return QualTypes.Always; };
                
                return QualTypes.Never;
            }
        }

        /// <summary>
        /// Check two qualifications are equal in the sense that they will produce the same result
        /// given the same Finder.
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        public bool IsEquivilent(QualEntity test)
        {
            // Entities are compared by ID only, with a null entity counted as ID 0. So an entity
            // whose ID is 0 matches a null one. Throws if test is null.
            if (m_bInvert != test.m_bInvert) { return false; }

            if ((m_testEntity == null ? 0 : m_testEntity.ID)
                == (test.m_testEntity == null ? 0 : test.m_testEntity.ID))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
