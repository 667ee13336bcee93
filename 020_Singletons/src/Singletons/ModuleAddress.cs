/*
 * Identifies a module by a controller number plus a LAN designator and an optional entity
 * designator. It is built either from one colon-separated string or from separate parts, and
 * equality uses the controller number and the joined designator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons;

public class ModuleAddress : IEquatable<ModuleAddress>
{
    public long ControllerID { get; private set; }
    public string LANModuleDesignator { get; private set; }
    public string EntityModuleDesignator { get; private set; }
    public string FullDesignator
    {
        get
        {
            // A null or empty entity part yields the LAN designator alone, so ("A") and ("A",
            // null) compare equal.
            if (string.IsNullOrEmpty(EntityModuleDesignator))
                return LANModuleDesignator;
            return string.Join(ResourceStrings.FromMilliseconds(158974), new string[] { LANModuleDesignator, EntityModuleDesignator });
        }
    }
    public override string ToString() => FullDesignator;
    bool System.IEquatable<ModuleAddress>.Equals(ModuleAddress other)
    {
        return ControllerID == other.ControllerID && FullDesignator == other.FullDesignator;
    }

    public class ModuleAddressComparer : IEqualityComparer<ModuleAddress>
    {
        public bool Equals(ModuleAddress x, ModuleAddress y)
        {
            return x.ControllerID == y.ControllerID && x.FullDesignator == y.FullDesignator;
        }

        /// <summary>
        /// Hashes the same two values that Equals compares, so equal addresses share a hash.
        /// </summary>
        public int GetHashCode(ModuleAddress obj) => Tuple.Create(obj.ControllerID, obj.FullDesignator).GetHashCode();
    }
    public ModuleAddress(long ControllerID, string ControllerID_Complex)
    {
        this.ControllerID = ControllerID;
        // Only the first two colon-separated parts are kept, so "A:B:C" gives LAN "A" and entity
        // "B". Unlike the other constructor, this one does not trim the parts.
        var mods = ControllerID_Complex.Split(':');
        this.LANModuleDesignator = mods[0];
        if (mods.Length > 1)
            this.EntityModuleDesignator = mods[1];
        else
            this.EntityModuleDesignator = string.Empty;
    }
    public ModuleAddress(long ControllerID, string LANModuleDesignator, string EntityModuleDesignator)
    {
        this.ControllerID = ControllerID;
        this.LANModuleDesignator = LANModuleDesignator?.Trim();
        this.EntityModuleDesignator = EntityModuleDesignator?.Trim();
    }
}
