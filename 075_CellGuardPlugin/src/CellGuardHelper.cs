using System.Text.RegularExpressions;

namespace CellGuardPlugin
{
    public static class CellGuardHelper
    {
        /// <summary>
        /// Returns null when the node holds no parsable number; for "Node 12" the result is "H12".
        /// </summary>
        public static string GetHandsetIdentifierFromNode(string node)
        {
            var nodeInt = GetIntegerValueFromNode(node);

            if(nodeInt == -1)
            {
                return null;
            }

            return $"H{nodeInt}";
        }

        public static string GetNodeIdentifierFromHandset(string node)
        {
            var nodeInt = GetIntegerValueFromNode(node);

            if (nodeInt == -1)
            {
                return null;
            }

            // For "H7" the result is "CGIrNO7", the handset number carried over to the node form.
            return $"CGIrNO{nodeInt}";
        }

        public static string GetConsoleLockCtlFromNode(string node)
        {
            var nodeInt = GetIntegerValueFromNode(node);

            if (nodeInt == -1)
            {
                return null;
            }

            return $"CL{nodeInt}";
        }

        /// <summary>
        /// Returns the first run of digits, or -1 if none is found.
        /// For "Door 3A" it returns 3; a run too long for an int also yields -1.
        /// </summary>
        private static int GetIntegerValueFromNode(string node)
        {
            if(string.IsNullOrWhiteSpace(node))
            {
                return -1;
            }

            Regex rx = new Regex(@"(([\d]+))");
            var mc = rx.Match(node);
            if (!mc.Success || mc.Groups.Count == 0)
            {
                return -1;
            }
            
            // Group 0 holds the whole match and comes first, so it supplies the value.
            foreach(Group m in mc.Groups)
            {
                int i = -1;

                if (int.TryParse(m.Value, out i))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
