/*
 * Parses a serialised XML change record once and turns it into highlight colours. A root attribute
 * Create="True" selects green shades, otherwise gold ones, with lighter tints for modified or
 * last-modified entries. Data-bound controls are coloured when a binding field names a child
 * element of the record. Permission changes are read lazily from the Permissions child and mapped
 * to colour pairs for additions, changes and removals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace App.Schematics
{
    internal class ChangeHighlighter : IControlHighlighter
    {
        private readonly XElement Changes;

        private XElement Permissions;
        private bool? ApplyPermissionHighlights;
        private bool HasPermissionChanges
        {
            // Caches on first access whether a Permissions element exists; the nullable flag
            // separates "not yet checked" from "absent".
            get { return (ApplyPermissionHighlights ?? (ApplyPermissionHighlights = PermissionChanges != null)).Value; }
        }
        private XElement PermissionChanges => Permissions ?? (Permissions = Changes.Element("Permissions"));

        public ChangeHighlighter(string serialisedChanges)
        {
            Changes = XElement.Parse(serialisedChanges);
        }

        public Color? GetColor(string change, string key)
        {
            var created = Changes.Attribute("Create");
            var newChangeColor = created != null && created.Value == "True" ? Color.LightSeaGreen : Color.Goldenrod;
            var modifiedChangeColor = created != null && created.Value == "True" ? Color.PaleGreen : Color.Cornsilk;

            // A change with no child element of that name gets no colour; keys starting "Last
            // Modified" get the lighter shade.
            return Changes.Element(change) == null 
                   ? default(Color?) 
                   : (key.StartsWith("Last Modified") ? modifiedChangeColor : newChangeColor);
        }

        public void ApplyToControls(IEnumerable<Control> controls)
        {
            var created = Changes.Attribute("Create");
            Color newChangeColor = created != null && created.Value == "True" ? Color.LightSeaGreen : Color.Goldenrod;
            Color modifiedChangeColor = created != null && created.Value == "True" ? Color.PaleGreen : Color.Cornsilk;

            var changeAwareFields = Changes.Elements().ToDictionary(element => element.Name.LocalName, element => element);
            foreach (var control in controls)
            {
                // Only the first binding whose field matches a changed element decides the
                // control's colour.
                var propertyReference = control.DataBindings.Cast<Binding>()
                    .Where(binding => changeAwareFields.ContainsKey(binding.BindingMemberInfo.BindingField))
                    .Select(binding => binding.BindingMemberInfo.BindingField)
                    .FirstOrDefault();

                if (propertyReference != null)
                {
                    control.BackColor = propertyReference.StartsWith("Modified") ? modifiedChangeColor : newChangeColor;
                }
                else
                {
                    // Controls without a matching binding go back to their default colour,
                    // clearing any earlier highlight.
                    control.ResetBackColor();
                }
            }
        }

        public Tuple<Color, Color> GetColorPair(string change)
        {
            if (!HasPermissionChanges) return null;

            // Checked in order Add, Change, Remove, so a reference named in several sections gets
            // the Add colours.
            if (FindPermissionChange(change, "Add")) return new Tuple<Color, Color>(Color.Green, Color.MediumTurquoise);
            if (FindPermissionChange(change, "Change")) return new Tuple<Color, Color>(Color.Goldenrod, Color.Gold);
            if (FindPermissionChange(change, "Remove")) return new Tuple<Color, Color>(Color.DarkRed, Color.Red);

            return null;
        }

        private bool FindPermissionChange(string change, string permissionType)
        {
            // Matches when any What element in a section of this type has a ReferenceChange child
            // whose Name equals the change; a missing ReferenceChange counts as no match.
            return PermissionChanges.Descendants(permissionType).Any(e => e.Descendants("What").Any(w => w.Element("ReferenceChange")?.Attributes("Name").Any(n => n.Value == change) ?? false));
        }
    }
}
