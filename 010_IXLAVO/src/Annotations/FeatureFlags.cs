/*
 * Six single-bit feature flags, where Everything (63) is all six bits combined.
 */
using System;

namespace Annotations
{
    [Flags]
    public enum FeatureFlags
    {
        None = 0,
        Alpha = 1,
        Beta = 2,
        Gamma = 4,
        Delta = 8,
        Epsilon = 16,
        Zeta = 32,
        Everything = 63,
    }
}
