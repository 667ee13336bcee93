/*
 * Shows an object in a searchable property grid in a modal dialog; the object is stored first and
 * passed to the grid only once the form is shown.
 */
namespace App.Schematics {
using System.Windows.Forms; using System;

public class ThingEditDialog:DevExpress.XtraEditors.XtraForm
{
private object m_thingToEdit;
private System.ComponentModel.IContainer components;
private DevExpress.XtraEditors.SimpleButton btnOk;
private SearchablePropertyGrid m_propertyGrid;
public ThingEditDialog()
{
InitializeComponent();
}
public object ThingToEdit
{
get
{
return m_thingToEdit;
}
set
{
m_thingToEdit=value;
}
}
public static System.Windows.Forms.DialogResult EditThing( object
thing)
{
// The using block disposes the form as soon as the modal call returns.
using(ThingEditDialog a=new ThingEditDialog())
{
a.ThingToEdit=thing;
return a.ShowDialog();
}
}
private void btnOk_Click(object sender,
EventArgs e)
{
}
private void ThingEditDialog_Shown(object sender, EventArgs
e)
{
// This runs only on Shown, so changing ThingToEdit later does not update the grid.
m_propertyGrid.SelectedObject=ThingToEdit;
}
protected override void Dispose(bool disposing)
{
if(disposing&&(components!=null))
{
components.Dispose();
}
base.Dispose(disposing);
}
private void InitializeComponent()
{
m_propertyGrid=new SearchablePropertyGrid();
btnOk=new DevExpress.XtraEditors.SimpleButton();
SuspendLayout();
m_propertyGrid.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.
Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right;
m_propertyGrid.DisplayMode=IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.
Default;
m_propertyGrid.EnableContextMenu=false;
m_propertyGrid.HighLighting=null;
m_propertyGrid.Location=new System.Drawing.Point(12, 12);
m_propertyGrid.MultiSelectEditMode=false;
m_propertyGrid.Name="m_propertyGrid";
m_propertyGrid.SelectedObject=null;
m_propertyGrid.SelectedObjects=new object[0];
m_propertyGrid.ShowRootCategories=true;
m_propertyGrid.Size=new System.Drawing.Size(511, 403);
m_propertyGrid.TabIndex=14;
btnOk.Anchor=System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.
AnchorStyles.Right;
btnOk.DialogResult=System.Windows.Forms.DialogResult.OK;
btnOk.Image=ImageResources.DBEdit_OK_16x16;
btnOk.Location=new System.Drawing.Point(448, 421);
btnOk.Name="btnOk";
btnOk.Size=new System.Drawing.Size(75, 23);
btnOk.TabIndex=13;
btnOk.Text=IXLAVO.Util.TS.Translate("OK");
btnOk.Click+=new System.EventHandler(btnOk_Click);
AutoScaleDimensions=new System.Drawing.SizeF(6, 13);
AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
ClientSize=new System.Drawing.Size(535, 456);
Controls.Add(m_propertyGrid);
Controls.Add(btnOk);
MaximizeBox=false;
MinimizeBox=false;
Name="frmEditLittleThing";
ShowIcon=false;
ShowInTaskbar=false;
StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
Text=IXLAVO.Util.TS.Translate("Edit");
Shown+=new System.EventHandler(ThingEditDialog_Shown);
this.
ResumeLayout(false);
}
}
}
