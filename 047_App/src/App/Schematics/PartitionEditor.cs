/*
 * Edits a Partition site and its SiteProperties record in one control: the left column binds the
 * site's name and short name and the properties' card format, card template and notes, while the
 * property grid shows the same SiteProperties object. Assigning DataSource loads or creates both
 * objects and points the binding sources and grid at them. The host then calls RefreshNested to
 * check the short name, GetLayoutOptions to learn whether anything changed, and GetMarginOptions
 * to save the site before its properties.
 */
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace App.Schematics
{
    public partial class PartitionEditor : global::DevExpress.XtraEditors.XtraUserControl, global::App.Schematics.IDataBoundEditor, global::App.Schematics.IHighlightable
    {
        private global::App.Schematics.LayoutBinder validation;
        private Partition site;
        private SiteProperties siteProperties;
        private global::App.Schematics.IControlHighlighter m_highLighting;

        public PartitionEditor()
        {
            // InitializeComponent must run first, because the binder is given the layout, grid and
            // binding source that it creates.
            this.InitializeComponent();
            this.validation = new global::App.Schematics.LayoutBinder(this.m_layout, this.m_propertyGrid, this.sitePropertiesBindingSource);
        }

        public object DataSource
        {
            get
            {
                return this.site;
            }

            set
            {
                // Only a Partition is accepted; any other type throws on the cast before anything
                // is loaded.
                this.site = (Partition)value;
                this.LoadPartition();
            }
        }

        protected virtual void LoadPartition()
        {
            if (this.HighLighting != null)
            {
                this.HighLighting.ApplyToControls(this.m_layout.Controls.Cast<Control>());
                this.m_propertyGrid.HighLighting = this.HighLighting;
            }

            // A new site gets no SiteProperties lookup. Its properties are created below and are
            // saved only later, by GetMarginOptions.
            if (this.site.IsNew())
            {
                if (string.IsNullOrWhiteSpace(this.site.Name))
                {
                    this.site.Name = this.GetDefaultNewSiteName();
                }

                this.siteProperties = null;
            }
            else
            {
                this.siteProperties = global::ClientContext.ClientSession.DataServices.GetObjectById<SiteProperties>(this.site.ID);
            }

            // This runs after a default name may have been set, so a new site's short name can be
            // derived from that name.
            this.SetShortName(this.site.Name);

            if (this.siteProperties == null)
            {
                this.siteProperties = new SiteProperties(this.site.ID);

                // For an existing site with no stored properties, a record is saved and read back,
                // so the controls edit the stored copy.
                if (!this.site.IsNew())
                {
                    // create the object and then pull it out again
                    global::ClientContext.ClientSession.DataServices.SaveEntity(this.siteProperties);
                    this.siteProperties = global::ClientContext.ClientSession.DataServices.GetObjectById<SiteProperties>(this.site.ID);
                }
            }

            // The binding sources and grid are assigned only after both objects are final, so no
            // control is bound to an object that is then replaced.
            this.siteBindingSource.DataSource = this.site;
            this.sitePropertiesBindingSource.DataSource = this.siteProperties;
            this.m_propertyGrid.SelectedObject = this.siteProperties;

            if (!this.site.IsNew())
            {
                this.SetInheritedDefaultStrings();
            }
        }

        /// <summary>
        /// When no card format or card template is chosen, the editor's empty text shows the
        /// inherited value and the site it comes from, for example "Standard (from Head Office)".
        /// </summary>
        private void SetInheritedDefaultStrings()
        {
            SiteDefaults siteDefaults = global::ClientContext.ClientSession.Services.UtilityServices.DefaultsForSite(this.site.ID);

            if (siteDefaults.CardFormat.InherritedValue != null)
            {
                this.m_CardFormat.Properties.NullText = TS.TranslateFS("{0} (from {1})", siteDefaults.CardFormat.InherritedValue.Name, siteDefaults.CardFormat.InherritedValueSource.Name);
            }

            if (siteDefaults.CardTemplate.InherritedValue != null)
            {
                this.m_CardTemplate.Properties.NullText = TS.TranslateFS("{0} (from {1})", siteDefaults.CardTemplate.InherritedValue.Name, siteDefaults.CardTemplate.InherritedValueSource.Name);
            }
        }


        private string GetDefaultNewSiteName()
        {
            IList<Partition> partitions = global::ClientContext.ClientSession.DataServices.ListAll<Partition>().ToList();

            // The number is the current count plus one: with 3 partitions, the default name is
            // "Partition 4".
            int i = partitions.Count();

            return TS.TranslateFS("Partition {0}", i + 1);
        }

        public global::App.Schematics.IControlHighlighter HighLighting
        {
            get
            {
                return this.m_highLighting;
            }

            set
            {
                this.m_highLighting = value;
            }
        }

        public void RefreshBindings()
        {
            this.siteBindingSource.ResetBindings(false);
            this.sitePropertiesBindingSource.ResetBindings(false);
        }

        private void txtName_Validated(object sender, EventArgs e)
        {
            SetShortName(this.txtSiteName.Text);
        }

        private void SetShortName(string value)
        {
            // An existing short name is never overwritten, and a blank name derives nothing.
            if (!string.IsNullOrEmpty(this.site.ShortName) || string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            this.site.SetShortNameFromName();
            // The short name is set on the object directly, so the bindings are reset to show it
            // in txtShortName.
            this.siteBindingSource.ResetBindings(false);
        }

        public void RefreshNested()
        {
            if (this.site == null)
            {
                return;
            }

            // The name text is copied first in case the editor has not yet pushed it to the site.
            this.site.Name = this.txtSiteName.Text;

            // Only other partitions count: matching on ID lets an existing site keep its own short
            // name.
            Partition existingPartition = global::ClientContext.ClientSession.DataServices.ListAll<Partition>().FirstOrDefault(p => p.ShortName == this.site.ShortName && p.ID != this.site.ID);

            if (existingPartition != null)
            {
                throw new Exception(TS.TranslateFS("Unable to save Partition: Specified Short Name ('{0}') is already taken by Partition '{1}'. Change the specified short name and try again", this.site.ShortName, existingPartition.Name));
            }
        }

        public global::App.Schematics.ValidationOutcome GetLayoutOptions()
        {
            // NoChanges is returned only when neither the site nor its properties report changes;
            // any change in either gives Dirty.
            if (!this.siteProperties.GetChanges().HasChanges && !this.site.GetChanges().HasChanges)
            {
                return global::App.Schematics.ValidationOutcome.NoChanges;
            }

            return global::App.Schematics.ValidationOutcome.Dirty;
        }

        public global::App.Schematics.SaveResult GetMarginOptions()
        {
            global::ClientContext.ClientSession.DataServices.SaveEntity(this.site);

            // PartitionID is set from the site's ID only after the first save, and a second save
            // stores that value.
            this.site.PartitionID = this.site.ID;
            global::ClientContext.ClientSession.DataServices.SaveEntity(this.site);

            // The SiteProperties must carry the ID of the saved site before they are saved.
            if (this.siteProperties.ID != this.site.ID)
            {
                this.siteProperties.ID = this.site.ID;
            }

            global::ClientContext.ClientSession.DataServices.SaveEntity(this.siteProperties);

            // accept the current values of both objects
            this.siteProperties.AcceptChanges();
            // Accepting changes on both objects makes a later GetLayoutOptions call return
            // NoChanges until something is edited again.
            this.site.AcceptChanges();

            return global::App.Schematics.SaveResult.Saved;
        }

        public global::App.Schematics.SaveResult GetPaddingOptions()
        {
            return global::App.Schematics.SaveResult.Completed;
        }
    }
}
