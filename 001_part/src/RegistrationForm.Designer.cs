using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class RegistrationForm : BaseForm
{ 
    private System.ComponentModel.IContainer components = null;//Required by designer
    private DevExpress.XtraEditors.LabelControl labelEdit1;
    private DevExpress.XtraEditors.TextEdit UIDt;
    private DevExpress.XtraEditors.TextEdit PWDt;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.TextEdit MOBILEt;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.TextEdit NICKNAMEt;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.TextEdit UNITt;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.TextEdit CERTINOt;
    private DevExpress.XtraEditors.LabelControl labelControl9;
    private DevExpress.XtraEditors.TextEdit NAMEt;
    private DevExpress.XtraEditors.LabelControl labelControl8;
    private DevExpress.XtraEditors.TextEdit EMAILt;
    private DevExpress.XtraEditors.LabelControl labelControl10;
    private DevExpress.XtraEditors.TextEdit PHONEt;
    private DevExpress.XtraEditors.LabelControl labelControl14;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private DevExpress.XtraEditors.DateEdit LastLogin;
    private DevExpress.XtraEditors.SimpleButton okBtn;
    private DevExpress.XtraEditors.SimpleButton cancelBtn;
    private WelreTro.CustomTextEdit PWD0t;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private WelreTro.CustomTextEdit PWD1t;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.PictureEdit SIGNPHOTO;
    private DevExpress.XtraEditors.TextEdit UserLevelT;
    private DevExpress.XtraEditors.SimpleButton simpleButton1;
    private DevExpress.XtraEditors.LabelControl labelControl11;
    private DevExpress.XtraEditors.LabelControl labelControl12;
    private DevExpress.XtraEditors.LabelControl labelControl13;
    private DevExpress.XtraEditors.TextEdit FromNetIPT;
    private DevExpress.XtraEditors.TextEdit FromMachineIPT; 
    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing && components != null )
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    } 
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationForm));
        this.labelEdit1 = new DevExpress.XtraEditors.LabelControl();
        this.UIDt = new DevExpress.XtraEditors.TextEdit();
        this.PWDt = new DevExpress.XtraEditors.TextEdit();
        this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
        this.MOBILEt = new DevExpress.XtraEditors.TextEdit();
        this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
        this.NICKNAMEt = new DevExpress.XtraEditors.TextEdit();
        this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
        this.UNITt = new DevExpress.XtraEditors.TextEdit();
        this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
        this.CERTINOt = new DevExpress.XtraEditors.TextEdit();
        this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
        this.NAMEt = new DevExpress.XtraEditors.TextEdit();
        this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
        this.EMAILt = new DevExpress.XtraEditors.TextEdit();
        this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
        this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
        this.PHONEt = new DevExpress.XtraEditors.TextEdit();
        this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
        this.LastLogin = new DevExpress.XtraEditors.DateEdit();
        this.cancelBtn = new DevExpress.XtraEditors.SimpleButton();
        this.okBtn = new DevExpress.XtraEditors.SimpleButton();
        this.PWD0t = new WelreTro.CustomTextEdit();
        this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
        this.PWD1t = new WelreTro.CustomTextEdit();
        this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
        this.SIGNPHOTO = new DevExpress.XtraEditors.PictureEdit();
        this.UserLevelT = new DevExpress.XtraEditors.TextEdit();
        this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
        this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
        this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
        this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
        this.FromMachineIPT = new DevExpress.XtraEditors.TextEdit();
        this.FromNetIPT = new DevExpress.XtraEditors.TextEdit();
        ((System.ComponentModel.ISupportInitialize)(this.UIDt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.PWDt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.MOBILEt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NICKNAMEt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.UNITt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.CERTINOt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NAMEt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.EMAILt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.PHONEt.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LastLogin.Properties.VistaTimeProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LastLogin.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.PWD0t.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.PWD1t.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.SIGNPHOTO.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.UserLevelT.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.FromMachineIPT.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.FromNetIPT.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // labelEdit1
        // 
        this.labelEdit1.Appearance.Options.UseTextOptions = true;
        this.labelEdit1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelEdit1, "labelEdit1");
        this.labelEdit1.Name = "labelEdit1";
        // 
        // UIDt
        // 
        resources.ApplyResources(this.UIDt, "UIDt");
        this.UIDt.Name = "UIDt";
        // 
        // PWDt
        // 
        resources.ApplyResources(this.PWDt, "PWDt");
        this.PWDt.Name = "PWDt";
        // 
        // labelControl5
        // 
        this.labelControl5.Appearance.Options.UseTextOptions = true;
        this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl5, "labelControl5");
        this.labelControl5.Name = "labelControl5";
        // 
        // MOBILEt
        // 
        resources.ApplyResources(this.MOBILEt, "MOBILEt");
        this.MOBILEt.Name = "MOBILEt";
        // 
        // labelControl4
        // 
        this.labelControl4.Appearance.Options.UseTextOptions = true;
        this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl4, "labelControl4");
        this.labelControl4.Name = "labelControl4";
        // 
        // NICKNAMEt
        // 
        resources.ApplyResources(this.NICKNAMEt, "NICKNAMEt");
        this.NICKNAMEt.Name = "NICKNAMEt";
        // 
        // labelControl3
        // 
        this.labelControl3.Appearance.Options.UseTextOptions = true;
        this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl3, "labelControl3");
        this.labelControl3.Name = "labelControl3";
        // 
        // UNITt
        // 
        resources.ApplyResources(this.UNITt, "UNITt");
        this.UNITt.Name = "UNITt";
        // 
        // labelControl2
        // 
        this.labelControl2.Appearance.Options.UseTextOptions = true;
        this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl2, "labelControl2");
        this.labelControl2.Name = "labelControl2";
        // 
        // CERTINOt
        // 
        resources.ApplyResources(this.CERTINOt, "CERTINOt");
        this.CERTINOt.Name = "CERTINOt";
        // 
        // labelControl9
        // 
        this.labelControl9.Appearance.Options.UseTextOptions = true;
        this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl9, "labelControl9");
        this.labelControl9.Name = "labelControl9";
        // 
        // NAMEt
        // 
        resources.ApplyResources(this.NAMEt, "NAMEt");
        this.NAMEt.Name = "NAMEt";
        // 
        // labelControl8
        // 
        this.labelControl8.Appearance.Options.UseTextOptions = true;
        this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl8, "labelControl8");
        this.labelControl8.Name = "labelControl8";
        // 
        // EMAILt
        // 
        resources.ApplyResources(this.EMAILt, "EMAILt");
        this.EMAILt.Name = "EMAILt";
        // 
        // labelControl10
        // 
        this.labelControl10.Appearance.Options.UseTextOptions = true;
        this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl10, "labelControl10");
        this.labelControl10.Name = "labelControl10";
        // 
        // PHONEt
        // 
        resources.ApplyResources(this.PHONEt, "PHONEt");
        this.PHONEt.Name = "PHONEt";
        // 
        // labelControl14
        // 
        this.labelControl14.Appearance.Options.UseTextOptions = true;
        this.labelControl14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl14, "labelControl14");
        this.labelControl14.Name = "labelControl14";
        // 
        // labelControl7
        // 
        this.labelControl7.Appearance.Options.UseTextOptions = true;
        this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl7, "labelControl7");
        this.labelControl7.Name = "labelControl7";
        // 
        // LastLogin
        // 
        this.LastLogin.EditValue = null;
        resources.ApplyResources(this.LastLogin, "LastLogin");
        this.LastLogin.Name = "LastLogin";
        this.LastLogin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("LastLogin.Properties.Buttons"))))});
        this.LastLogin.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton()});
        // 
        // cancelBtn
        // 
        resources.ApplyResources(this.cancelBtn, "cancelBtn");
        this.cancelBtn.Name = "cancelBtn";
        this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
        // 
        // okBtn
        // 
        resources.ApplyResources(this.okBtn, "okBtn");
        this.okBtn.Name = "okBtn";
        this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
        // 
        // PWD0t
        // 
        resources.ApplyResources(this.PWD0t, "PWD0t");
        this.PWD0t.Name = "PWD0t";
        this.PWD0t.Properties.PasswordChar = '*';
        // 
        // labelControl6
        // 
        this.labelControl6.Appearance.Options.UseTextOptions = true;
        this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl6, "labelControl6");
        this.labelControl6.Name = "labelControl6";
        // 
        // PWD1t
        // 
        resources.ApplyResources(this.PWD1t, "PWD1t");
        this.PWD1t.Name = "PWD1t";
        this.PWD1t.Properties.PasswordChar = '*';
        // 
        // labelControl1
        // 
        this.labelControl1.Appearance.Options.UseTextOptions = true;
        this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl1, "labelControl1");
        this.labelControl1.Name = "labelControl1";
        // 
        // SIGNPHOTO
        // 
        resources.ApplyResources(this.SIGNPHOTO, "SIGNPHOTO");
        this.SIGNPHOTO.Name = "SIGNPHOTO";
        this.SIGNPHOTO.Properties.ReadOnly = true;
        // 
        // UserLevelT
        // 
        resources.ApplyResources(this.UserLevelT, "UserLevelT");
        this.UserLevelT.Name = "UserLevelT";
        this.UserLevelT.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("UserLevelT.Properties.Mask.MaskType")));
        // 
        // simpleButton1
        // 
        resources.ApplyResources(this.simpleButton1, "simpleButton1");
        this.simpleButton1.Image = ImageResources.GetRefreshImage();
        this.simpleButton1.Name = "simpleButton1";
        this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
        // 
        // labelControl11
        // 
        this.labelControl11.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.labelControl11.Appearance.Options.UseFont = true;
        this.labelControl11.Appearance.Options.UseTextOptions = true;
        this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl11, "labelControl11");
        this.labelControl11.Name = "labelControl11";
        // 
        // labelControl12
        // 
        this.labelControl12.Appearance.Options.UseTextOptions = true;
        this.labelControl12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl12, "labelControl12");
        this.labelControl12.Name = "labelControl12";
        // 
        // labelControl13
        // 
        this.labelControl13.Appearance.Options.UseTextOptions = true;
        this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.labelControl13, "labelControl13");
        this.labelControl13.Name = "labelControl13";
        // 
        // FromMachineIPT
        // 
        resources.ApplyResources(this.FromMachineIPT, "FromMachineIPT");
        this.FromMachineIPT.Name = "FromMachineIPT";
        // 
        // FromNetIPT
        // 
        resources.ApplyResources(this.FromNetIPT, "FromNetIPT");
        this.FromNetIPT.Name = "FromNetIPT";
        // 
        // RegistrationForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.FromNetIPT);
        this.Controls.Add(this.FromMachineIPT);
        this.Controls.Add(this.labelControl13);
        this.Controls.Add(this.simpleButton1);
        this.Controls.Add(this.labelControl11);
        this.Controls.Add(this.PWD1t);
        this.Controls.Add(this.labelControl12);
        this.Controls.Add(this.labelControl1);
        this.Controls.Add(this.UserLevelT);
        this.Controls.Add(this.PWD0t);
        this.Controls.Add(this.labelControl6);
        this.Controls.Add(this.UNITt);
        this.Controls.Add(this.LastLogin);
        this.Controls.Add(this.PHONEt);
        this.Controls.Add(this.labelControl7);
        this.Controls.Add(this.EMAILt);
        this.Controls.Add(this.CERTINOt);
        this.Controls.Add(this.labelControl14);
        this.Controls.Add(this.NAMEt);
        this.Controls.Add(this.labelControl8);
        this.Controls.Add(this.labelControl2);
        this.Controls.Add(this.labelControl10);
        this.Controls.Add(this.NICKNAMEt);
        this.Controls.Add(this.labelControl9);
        this.Controls.Add(this.labelControl3);
        this.Controls.Add(this.MOBILEt);
        this.Controls.Add(this.labelControl4);
        this.Controls.Add(this.PWDt);
        this.Controls.Add(this.labelControl5);
        this.Controls.Add(this.UIDt);
        this.Controls.Add(this.labelEdit1);
        this.Controls.Add(this.okBtn);
        this.Controls.Add(this.cancelBtn);
        this.Controls.Add(this.SIGNPHOTO);
        this.SetBottomPanel(true);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.SetState(FormMode.Edit);
        this.MaximizeBox = false;
        this.Name = "RegistrationForm";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.Load += new System.EventHandler(this.RegistrationForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.UIDt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.PWDt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.MOBILEt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NICKNAMEt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.UNITt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.CERTINOt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NAMEt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.EMAILt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.PHONEt.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LastLogin.Properties.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LastLogin.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.PWD0t.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.PWD1t.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.SIGNPHOTO.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.UserLevelT.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.FromMachineIPT.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.FromNetIPT.Properties)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
}
