/*
 * Looks up a colour by category and name (nullable, so a lookup can yield no colour), returns a
 * pair of colours for a name, and applies highlighting to a set of Windows Forms controls.
 */
namespace App.Schematics
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Media;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.SharedTypes;
    using Brushes = System.Windows.Media.Brushes;
    using Size = System.Drawing.Size;
    using Color = System.Drawing.Color;

    public interface IControlHighlighter
    {
        Nullable<System.Drawing.Color> GetColor(string category, string name);

        void ApplyToControls(IEnumerable<Control> controls);

        Tuple<Color, Color> GetColorPair(string name);
    }
}
