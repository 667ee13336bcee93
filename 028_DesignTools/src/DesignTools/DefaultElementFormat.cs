/*
 * Gives a concrete element format that adds nothing to ElementFormat's inherited behavior.
 */
using IXLAVO.Integriti.VectorGraphics;

namespace DesignTools
{
    public class DefaultElementFormat : ElementFormat
    {
    }
}
