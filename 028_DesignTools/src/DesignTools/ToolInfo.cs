/*
 * Bundles a tool's name, help text, two icons and type, all fixed at construction, with equality
 * that ignores the icons.
 */
using System;
using System.Drawing;

namespace DesignTools
{
    public class ToolInfo
    {
        public ToolInfo(string name, string helpText, Image icon16, Image icon32, Type toolType)
        {
            Name = name;
            HelpText = helpText;
            Icon16 = icon16;
            Icon32 = icon32;
            ToolType = toolType;
        }

        public string Name { get; private set; }
        public string HelpText { get; private set; }
        public Image Icon16 { get; private set; }
        public Image Icon32 { get; private set; }
        public Type ToolType { get; private set; }

        public override bool Equals(object obj)
        {
            ToolInfo toolInfo = obj as ToolInfo;
            if (toolInfo == null)
                return false;
            // Icons are left out, so two instances that differ only in their images compare equal.
            return Name == toolInfo.Name && HelpText == toolInfo.HelpText && ToolType == toolInfo.ToolType;
        }

        public override int GetHashCode()
        {
            // Hashing the name alone stays consistent with Equals, because Equals requires equal
            // names.
            return Name.GetHashCode();
        }
    }
}
