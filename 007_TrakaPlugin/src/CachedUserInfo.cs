/*
 * Caches one user's Traka ID together with its card template and permission group IDs; the
 * constructor starts both ID lists empty.
 */
using System.Collections.Generic;

namespace TrakaPlugin;

public class CachedUserInfo
{
    public CachedUserInfo()
    {
        CardTemplateIDs = new List<long>();
        PermissionGroupIDs = new List<long>();
    }
    
    public string TrakaID { get; set; }
    
    public List<long> CardTemplateIDs { get; set; }
    
    public List<long> PermissionGroupIDs { get; set; }
}
