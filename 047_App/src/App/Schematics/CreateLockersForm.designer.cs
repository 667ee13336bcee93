using System.Linq;

namespace App.Schematics
{
    public class CreateLockersForm : DevExpress.XtraEditors.XtraForm
    {
        private IXLAVO.Integriti.DbObjects.LockerBank lockerBank;
        private System.Windows.Forms.Binding bankBinding;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblPermissionGroup;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hypAux;
        private DevExpress.XtraEditors.CheckEdit chkAssignReader;
        private DevExpress.XtraEditors.SimpleButton btnGo;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hypReaderModule;
        private DevExpress.XtraEditors.CheckEdit chkRepurpose;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit spnNumToCreate;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hypBank;
        private DevExpress.XtraEditors.LabelControl lblOutput;

        public CreateLockersForm(IXLAVO.Integriti.DbObjects.LockerBank bank)
        {
            InitializeComponent();
            LockerBank = bank;

            IXLAVO.Integriti.DbObjects.Locker templateLocker =
                new IXLAVO.Integriti.DbObjects.Locker(LockerBank.Controller, 0) { Bank = LockerBank };

            var readerAssociation =
                new IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation(new IXLAVO.Integriti.DbObjects.Door(LockerBank.Controller, 0));

            bankBinding = new System.Windows.Forms.Binding(
                "EditValue", templateLocker, "Bank", true,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            hypAux.DataBindings.Add(new System.Windows.Forms.Binding(
                "EditValue", templateLocker, "LockAux", true,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            hypBank.DataBindings.Add(bankBinding);
            hypReaderModule.DataBindings.Add(new System.Windows.Forms.Binding(
                "EditValue", readerAssociation, "Module", true,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            hypBank.EditValue = LockerBank;
        }

        public static void ShowForBank(IXLAVO.Integriti.DbObjects.LockerBank bank)
        {
            CreateLockersForm form = new CreateLockersForm(bank);
            form.ShowDialog();
        }

        private IXLAVO.Integriti.DbObjects.LockerBank LockerBank
        {
            get { return lockerBank; }
            set { lockerBank = value; }
        }

        private void btnGo_Click(object sender, System.EventArgs e)
        {
            lblOutput.Text = "";

            using (WaitFormScope waitForm =
                new WaitFormScope(IXLAVO.Util.TS.Translate("Creating Lockers..."), ""))
            {
                try
                {
                    IXLAVO.Integriti.DbObjects.Auxiliary startAux = GetStartAux();
                    IXLAVO.Integriti.DbObjects.IDoorAccessModule readerModule = GetReaderModule(startAux);
                    System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Auxiliary> auxiliaries;

                    System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Entity> entities =
                        new System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Entity>();

                    if (readerModule != null)
                    {
                        entities.Add(readerModule as
                                     IXLAVO.Integriti.DbObjects.LANModuleBase);
                    }

                    // start address
                    int lockerNumber = ClientContext.ClientSession.DataServices
                                                    .Query<IXLAVO.Integriti.DbObjects.Locker>()
                                                    .Where(l => l.Bank.ID == LockerBank.ID)
                                                    .ToList()
                                                    .Count();

                    auxiliaries = ClientContext.ClientSession.DataServices
                                               .Query<IXLAVO.Integriti.DbObjects.Auxiliary>()
                                               .Where(a => a.ID >= startAux.ID).OrderBy(a => a.ID)
                                               .Take((int)spnNumToCreate.Value).ToList();

                    System.Collections.Generic.List<IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber> availableReaders = null;
                    if (readerModule != null)
                    {
                        availableReaders = IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.GetAvailableReaders(readerModule);
                    }

                    int readerIndex = 0;
                    foreach (IXLAVO.Integriti.DbObjects.Auxiliary aux in auxiliaries)
                    {
                        IXLAVO.Integriti.DbObjects.Locker locker =
                            new IXLAVO.Integriti.DbObjects.Locker(LockerBank.Controller, 0);

                        locker.Bank = LockerBank;
                        locker.LockAux = aux;
                        entities.Add(locker);
                        entities.Add(aux);


                        ActionHelpers.ApplyLockerName(LockerBank, locker, aux, ++lockerNumber);
                        aux.DontAlterOnReset = true;

                        if (chkAssignReader.Checked)
                        {
                            if (readerIndex >= readerModule.NumReaders ||
                                (!chkRepurpose.Checked && readerIndex > availableReaders.Count))
                            {
                                throw new System.Exception(string.Format("Not enough readers.  The selected module has {0} readers, {1} are available",
                                                                         readerModule.NumReaders, availableReaders.Count));
                            }
                            if (chkRepurpose.Checked == false)
                            {
                                // ReSharper disable once UnusedVariable
                                var reader = availableReaders[readerIndex];
                            }
                            readerIndex++;
                        }
                    }

                    waitForm.SetDescription(IXLAVO.Util.TS.Translate("Saving Lockers..."));

                    foreach (IXLAVO.Integriti.DbObjects.Entity entity in entities)
                    {
                        if (entity is IXLAVO.Integriti.DbObjects.IDoorAccessModule == false)
                        {
                            // save these now
                            var controllerEntity = entity as
                                                   IXLAVO.Integriti.DbObjects.ControllerEntity;
                            if (controllerEntity != null &&
                                controllerEntity.Number == 0)
                            {
                                IXLAVO.ORM.ORMUtilities.SetEntityIdentity(entity,
                                                                      ClientContext.ClientSession.DataServices.GetObjectByKey(
                                                                          (ushort)controllerEntity.Controller.ID, entity.GetType()));
                            }
                            ClientContext.ClientSession.DataServices.SaveEntity(entity);
                        }
                    }


                    if (chkAssignReader.Checked)
                    {
                        waitForm.SetDescription(IXLAVO.Util.TS.Translate("Updating readers..."));

                        readerIndex = 0;
                        foreach (IXLAVO.Integriti.DbObjects.Locker locker in entities.OfType<IXLAVO.Integriti.DbObjects.Locker>())
                        {
                            int readerNumber = chkRepurpose.Checked
                                                   ? readerIndex
                                                   : (int)availableReaders[readerIndex] - 1;
                            readerIndex++;

                            IXLAVO.Integriti.DbObjects.Reader reader = readerModule.Readers[readerNumber];
                            reader.ReaderPurpose = IXLAVO.Integriti.DbObjects.Reader.Purpose.AccessLocker;
                            reader.LockerOrBank = locker;

                            if (reader is IXLAVO.Integriti.DbObjects.SiferReader)
                            {
                                ((IXLAVO.Integriti.DbObjects.SiferReader)reader).FeedbackMode = IXLAVO.Integriti.DbObjects.ReaderFeedbackMode.LockerState;
                            }

                            readerModule.SetReader(readerNumber, reader);
                        }

                        waitForm.SetDescription(IXLAVO.Util.TS.Translate("Saving Entities..."));

                        // all entities
                        foreach (IXLAVO.Integriti.DbObjects.Entity entity in entities)
                        {
                            if (entity is IXLAVO.Integriti.DbObjects.IDoorAccessModule)
                            {
                                // save these now
                                var controllerEntity = entity as
                                                       IXLAVO.Integriti.DbObjects.ControllerEntity;
                                if (controllerEntity != null &&
                                    controllerEntity.Number == 0)
                                {
                                    IXLAVO.ORM.ORMUtilities.SetEntityIdentity(entity,
                                                                          ClientContext.ClientSession.DataServices.GetObjectByKey(
                                                                              (ushort)controllerEntity.Controller.ID,
                                                                              entity.GetType()));
                                }
                                ClientContext.ClientSession.DataServices.SaveEntity(entity);
                            }
                        }
                    }


                    lblOutput.Text = string.Format("{0} Lockers created.",
                                                   auxiliaries.Count);

                    hypAux.EditValue = ClientContext.ClientSession.DataServices.Query<IXLAVO.Integriti.DbObjects.Auxiliary>()
                                                    .Where(a => a.ID > auxiliaries.Last().ID).OrderBy(o => o.ID).FirstOrDefault();

                    if (chkAssignReader.Checked)
                    {
                        hypReaderModule.EditValue = ClientContext.ClientSession.DataServices.Query<IXLAVO.Integriti.DbObjects.LANModuleBase>()
                                                             .Where(o => o.ID > ((IXLAVO.Integriti.DbObjects.LANModuleBase)readerModule).ID)
                                                             .OrderBy(o => o.ID).FirstOrDefault();
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(
                        IXLAVO.Util.TS.TranslateFS("Error Adding Lockers\r\n\r\n{0}", ex.Message),
                        IXLAVO.Util.TS.Translate("Failed"));
                }
            }
        }

        private IXLAVO.Integriti.DbObjects.Auxiliary GetStartAux()
        {
            var startAux = hypAux.EditValue as IXLAVO.Integriti.DbObjects.Auxiliary;
            if (startAux == null)
            {
                throw new System.Exception(IXLAVO.Util.TS.Translate("A starting Auxiliary must be specified"));
            }
            if (startAux.Controller.ID != LockerBank.Controller.ID)
            {
                throw new System.Exception(IXLAVO.Util.TS.TranslateFS("The selected AUX must be on the same controller as the Locker Bank"));
            }
            return startAux;
        }


        private IXLAVO.Integriti.DbObjects.IDoorAccessModule GetReaderModule(IXLAVO.Integriti.DbObjects.Auxiliary startAux)
        {
            if (chkAssignReader.Checked==false)
            {
                return null;
            }

            if (hypReaderModule.EditValue is IXLAVO.Integriti.DbObjects.LANModuleBase == false)
            {
                var auxModule = startAux.LANModule as
                                IXLAVO.Integriti.DbObjects.IDoorAccessModule;
                if (auxModule == null)
                {
                    throw new System.Exception(IXLAVO.Util.TS.TranslateFS("If you don't specify a reader module, the Aux must be on a module with readers"));
                }
                return auxModule;
            }

            var readerModule = hypReaderModule.EditValue as
                               IXLAVO.Integriti.DbObjects.IDoorAccessModule;
            if (readerModule == null)
            {
                throw new System.Exception(IXLAVO.Util.TS.TranslateFS("The chosen module must have readers"));
            }
            if (LockerBank.Controller.ID != ((IXLAVO.Integriti.DbObjects.ControllerEntity)readerModule).Controller.ID)
            {
                throw new System.Exception(IXLAVO.Util.TS.TranslateFS("The selected reader module must be on the same controller as the Locker Bank"));
            }
            return readerModule;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.lblPermissionGroup = new DevExpress.XtraEditors.LabelControl();
            this.chkAssignReader = new DevExpress.XtraEditors.CheckEdit();
            this.btnGo = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkRepurpose = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.spnNumToCreate = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.lblOutput = new DevExpress.XtraEditors.LabelControl();
            this.hypBank = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.hypReaderModule = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.hypAux = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAssignReader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRepurpose.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnNumToCreate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypBank.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypReaderModule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypAux.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPermissionGroup
            // 
            this.lblPermissionGroup.Location = new System.Drawing.Point(10, 39);
            this.lblPermissionGroup.Name = "lblPermissionGroup";
            this.lblPermissionGroup.Size = new System.Drawing.Size(82, 13);
            this.lblPermissionGroup.TabIndex = 14;
            this.lblPermissionGroup.Text = IXLAVO.Util.TS.Translate("Starting Auxiliary");
            // 
            // chkAssignReader
            // 
            this.chkAssignReader.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
                                          | System.Windows.Forms.AnchorStyles.Top;
            this.chkAssignReader.EditValue = true;
            this.chkAssignReader.Location = new System.Drawing.Point(12, 106);
            this.chkAssignReader.Name = "chkAssignReader";
            this.chkAssignReader.Properties.Caption = IXLAVO.Util.TS.Translate("Assign a Reader to each locker");
            this.chkAssignReader.Size = new System.Drawing.Size(488, 19);
            this.chkAssignReader.TabIndex = 12;
            // 
            // btnGo
            // 
            this.btnGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGo.Location = new System.Drawing.Point(393, 235);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(109, 23);
            this.btnGo.TabIndex = 11;
            this.btnGo.Text = IXLAVO.Util.TS.Translate("Create Lockers");
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(45, 131);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(314, 13);
            this.labelControl1.TabIndex = 16;
            this.labelControl1.Text = IXLAVO.Util.TS.Translate("Reader Module (leave blank to use readers from the AUX module)");
            // 
            // chkRepurpose
            // 
            this.chkRepurpose.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Top;
            this.chkRepurpose.Location = new System.Drawing.Point(43, 176);
            this.chkRepurpose.Name = "chkRepurpose";
            this.chkRepurpose.Properties.Caption = IXLAVO.Util.TS.Translate("Re-purpose existing readers (may break existing functionality)");
            this.chkRepurpose.Size = new System.Drawing.Size(455, 19);
            this.chkRepurpose.TabIndex = 17;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(10, 65);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(50, 13);
            this.labelControl2.TabIndex = 18;
            this.labelControl2.Text = IXLAVO.Util.TS.Translate("How Many");
            // 
            // spnNumToCreate
            // 
            this.spnNumToCreate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                         | System.Windows.Forms.AnchorStyles.Right)));
            this.spnNumToCreate.EditValue = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.spnNumToCreate.Location = new System.Drawing.Point(123, 62);
            this.spnNumToCreate.Name = "spnNumToCreate";
            this.spnNumToCreate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnNumToCreate.Properties.Mask.EditMask = "n0";
            this.spnNumToCreate.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.spnNumToCreate.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spnNumToCreate.Size = new System.Drawing.Size(379, 20);
            this.spnNumToCreate.TabIndex = 19;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(10, 13);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(57, 13);
            this.labelControl3.TabIndex = 21;
            this.labelControl3.Text = IXLAVO.Util.TS.Translate("Locker Bank");
            // 
            // lblOutput
            // 
            this.lblOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                    | System.Windows.Forms.AnchorStyles.Left)
                                    | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOutput.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOutput.Location = new System.Drawing.Point(12, 219);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(363, 39);
            this.lblOutput.TabIndex = 22;
            // 
            // hypBank
            // 
            this.hypBank.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
                                  | System.Windows.Forms.AnchorStyles.Top;
            this.hypBank.Location = new System.Drawing.Point(123, 10);
            this.hypBank.Name = "hypBank";
            this.hypBank.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", null, null, true)});
            this.hypBank.Properties.ReadOnly = true;
            this.hypBank.Size = new System.Drawing.Size(379, 20);
            this.hypBank.TabIndex = 20;
            // 
            // hypReaderModule
            // 
            this.hypReaderModule.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
                                          | System.Windows.Forms.AnchorStyles.Top;
            this.hypReaderModule.Location = new System.Drawing.Point(43, 150);
            this.hypReaderModule.Name = "hypReaderModule";
            this.hypReaderModule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.hypReaderModule.Properties.ReadOnly = false;
            this.hypReaderModule.Size = new System.Drawing.Size(457, 20);
            this.hypReaderModule.TabIndex = 15;
            // 
            // hypAux
            // 
            this.hypAux.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
                                 | System.Windows.Forms.AnchorStyles.Top;
            this.hypAux.Location = new System.Drawing.Point(123, 36);
            this.hypAux.Name = "hypAux";
            this.hypAux.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.hypAux.Properties.ReadOnly = false;
            this.hypAux.Size = new System.Drawing.Size(379, 20);
            this.hypAux.TabIndex = 13;
            // 
            // frmCreateLockers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 270);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.hypBank);
            this.Controls.Add(this.spnNumToCreate);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.chkRepurpose);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.hypReaderModule);
            this.Controls.Add(this.lblPermissionGroup);
            this.Controls.Add(this.hypAux);
            this.Controls.Add(this.chkAssignReader);
            this.Controls.Add(this.btnGo);
            this.Name = "frmCreateLockers";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Create Lockers");
            ((System.ComponentModel.ISupportInitialize)(this.chkAssignReader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRepurpose.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnNumToCreate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypBank.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypReaderModule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypAux.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
