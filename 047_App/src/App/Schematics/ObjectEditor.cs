/*
 * Lets a user edit an object of type T in a collapsible property grid and exchange it as text.
 * ServiceData's getter serializes whatever the grid currently holds through SerializeHelper. Its
 * setter deserializes the text into a new object that it hands to the grid. The grid starts
 * hidden, and btnExpand toggles it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.UI;
using IXLAVO.Util;
using static IXLAVO.UI.ctlIRSearchablePropertyGrid;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO;
namespace App.Schematics
{
    /// <summary>
    /// Edits an instance of T in a property grid and round-trips it to text through
    /// ServiceData. T needs a public parameterless constructor, because empty or unreadable
    /// text is replaced by a new default instance.
    /// </summary>
    public class ObjectEditor<T> : UserControl, IEkoTekListenerSettings where T : class
    {
        private System.ComponentModel.IContainer components;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraEditors.SimpleButton btnExpand;
        private DevExpress.XtraEditors.XtraScrollableControl m_xtraScrollableControl;



        public ObjectEditor() : base()
        {
            InitializeComponent();
            // The grid stays hidden until btnExpand is clicked.
            m_propertyGrid.Visible = false;


        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public T EditedObject
        {
            get
            {
                // Returns null when nothing is selected or the selection is not a T, and that null
                // is what ServiceData then serializes.
                return m_propertyGrid.SelectedObject as T;

            }
            set
            {
                m_propertyGrid.SelectedObject = value;
                // Redraws the rows so the grid shows the newly assigned object's values.
                this.m_propertyGrid.RefreshRows();

            }
        }
        public string ServiceData
        {
            get
            {
                return SerializeHelper.SerializeItem<T>(EditedObject);
            }
            set
            {

                // Null, empty or whitespace text such as "   " yields a new default T rather than
                // an empty grid.
                if (string.IsNullOrWhiteSpace(value))
                {
               
                    EditedObject = Activator.CreateInstance<T>();
                    return;
                }
                else
                {
                    // Any exception from DeserializeItem is swallowed, and the previous contents
                    // are replaced by a default instance, so callers get no error for unreadable
                    // text.
                    try
                    {
                        EditedObject = SerializeHelper.DeserializeItem<T>(value);

                    }
                    catch
                    {
                        EditedObject = Activator.CreateInstance<T>();
                    }

                }



            }
        }




        private void btnExpand_Click(object sender, EventArgs e)
        {
            // Each click flips visibility; the object stays selected while the grid is hidden.
            m_propertyGrid.Visible = !m_propertyGrid.Visible;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnExpand = new DevExpress.XtraEditors.SimpleButton();
            this.m_xtraScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.m_xtraScrollableControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExpand
            // 
            this.btnExpand.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnExpand.Location = new System.Drawing.Point(0, 0);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(284, 23);
            this.btnExpand.TabIndex = 1;
            this.btnExpand.Text = IXLAVO.Util.TS.Translate("Show/ Hide Service Data");
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // m_xtraScrollableControl
            // 
            this.m_xtraScrollableControl.AutoScrollMinSize = new System.Drawing.Size(0, 223);
            this.m_xtraScrollableControl.Controls.Add(this.m_propertyGrid);
            this.m_xtraScrollableControl.Controls.Add(this.btnExpand);
            this.m_xtraScrollableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_xtraScrollableControl.Location = new System.Drawing.Point(0, 0);
            this.m_xtraScrollableControl.Name = "m_xtraScrollableControl";
            this.m_xtraScrollableControl.Size = new System.Drawing.Size(284, 384);
            this.m_xtraScrollableControl.TabIndex = 2;
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_propertyGrid.AutoScroll = true;
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 23);
            this.m_propertyGrid.MinimumSize = new System.Drawing.Size(5, 200);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(283, 361);
            this.m_propertyGrid.TabIndex = 0;
            // 
            // ObjectEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_xtraScrollableControl);
            this.Name = "ctlEditBasicSenderServiceData";
            this.Size = new System.Drawing.Size(283, 384);
            this.m_xtraScrollableControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
