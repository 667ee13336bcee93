namespace Holders;

using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.ORM;

#region Source Code

/// <summary>
/// Holds every user qualification loaded in one query, so lookups during a write need no further
/// database round trips.
/// </summary>
public sealed class QualificationCache
{
    #region Fields

    public List<UserQualification> UserQualifications { get; private set; }


    /// <summary>
    /// This dictionary maps the controller key to information it can see. If a translator does not contain
    /// an item it means that this translator is not interested in tracking this controller
    /// The value is the set of entity keys that this controller can see
    /// </summary>
    public Dictionary<int, HashSet<long>> ControllerToEntitiesMap { get; set; }

    #endregion Fields

    #region Constructors

    public QualificationCache(ISession PersistenceManager)
    {
        // The whole table is materialised at construction; later changes in the session are not
        // reflected in this list.
        UserQualifications = PersistenceManager.CreateQuery<UserQualification>().List();
    }

    #endregion Constructors
}

#endregion Source Code
