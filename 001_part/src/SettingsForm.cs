using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using WelreTro.Utils;

internal sealed class SettingsForm : BaseForm
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox picBanner;
    private DevExpress.XtraEditors.TextEdit txtBackupFolder;
    private DevExpress.XtraEditors.SimpleButton btnBackupFolder;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.CheckEdit chPlaySounds;
    private DevExpress.XtraEditors.CheckEdit chVerboseLog;
    private DevExpress.XtraEditors.SimpleButton btnInstallFolder;
    private DevExpress.XtraEditors.TextEdit txtInstallFolder;
    private DevExpress.XtraEditors.LabelControl lblInstallFolder;
    private DevExpress.XtraEditors.LabelControl lblBackupFolder;
    private DevExpress.XtraEditors.CheckEdit chMinimizeToTray;
    private DevExpress.XtraEditors.CheckEdit chStartMinimized;
    private DevExpress.XtraBars.BarManager barManager;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraTab.XtraTabControl tabControl;
    private DevExpress.XtraTab.XtraTabPage tabGeneral;
    private DevExpress.XtraTab.XtraTabPage tabIntegration;
    private DevExpress.XtraTab.XtraTabPage tabLog;
    private System.Windows.Forms.LinkLabel lnkSupport;
    private DevExpress.XtraEditors.LabelControl lblLogInfo;
    private DevExpress.XtraEditors.SimpleButton btnInstallComponent;
    private DevExpress.XtraEditors.CheckEdit chShowProReminder;
    private DevExpress.XtraEditors.CheckEdit chUseProxy;
    private DevExpress.XtraTab.XtraTabPage tabConnection;
    private DevExpress.XtraEditors.LabelControl lblProxyHost;
    private DevExpress.XtraEditors.LabelControl lblProxyPort;
    private DevExpress.XtraEditors.TextEdit txtProxyHost;
    private DevExpress.XtraEditors.TextEdit txtProxyPort;
    private DevExpress.XtraEditors.CheckEdit chShowSplash;
    private DevExpress.XtraEditors.LabelControl lblContactEmail;
    private DevExpress.XtraEditors.TextEdit txtContactEmail;
    private DevExpress.XtraEditors.CheckEdit chAllowRemote;
    private DevExpress.XtraEditors.LabelControl lblProxyPassword;
    private DevExpress.XtraEditors.TextEdit txtProxyPassword;
    private DevExpress.XtraEditors.LabelControl lblProxyUser;
    private DevExpress.XtraEditors.TextEdit txtProxyUser;
    private DevExpress.XtraEditors.CheckEdit chCheckOnLaunch;
    private DevExpress.XtraBars.BarButtonItem bbiInstallPlugin32;
    private DevExpress.XtraBars.BarButtonItem bbiInstallPlugin64;
    private DevExpress.XtraBars.PopupMenu popupInstallPlugin;
    private DevExpress.XtraEditors.DropDownButton btnInstallPlugin;
    private DevExpress.XtraEditors.DropDownButton btnTools;
    private DevExpress.XtraBars.PopupMenu popupTools;
    private DevExpress.XtraBars.BarButtonItem bbiRunTool1;
    private DevExpress.XtraBars.BarButtonItem bbiRunTool2;
    private DevExpress.XtraEditors.TextEdit txtLogFolder;
    private DevExpress.XtraEditors.LabelControl lblLogFolder;
    private DevExpress.XtraEditors.SimpleButton btnLogFolder;
    private DevExpress.XtraEditors.SimpleButton btnLaunchComponent;
    private DevExpress.XtraEditors.CheckEdit chAutoUpdate;
    private DevExpress.XtraEditors.CheckEdit chDailyReport;
    private DevExpress.XtraEditors.CheckEdit chWeeklyReport;
    private DevExpress.XtraEditors.CheckEdit chTrackUsage;
    private DevExpress.XtraTab.XtraTabPage tabAbout;
    private DevExpress.XtraEditors.LabelControl lblDownloadUrlCaption;
    private DevExpress.XtraEditors.LabelControl lblLatestVersionCaption;
    private DevExpress.XtraEditors.LabelControl lblReleaseNotesCaption;
    private DevExpress.XtraEditors.LabelControl lblDownloadUrl;
    private DevExpress.XtraEditors.LabelControl lblLatestVersion;
    private DevExpress.XtraEditors.LabelControl lblReleaseNotesUrl;
    private DevExpress.XtraEditors.CheckEdit chConfirmExit;
    private DevExpress.XtraEditors.CheckEdit chAllowEnterpriseFeatures;
    private DevExpress.XtraEditors.DropDownButton btnSendReport;
    private DevExpress.XtraEditors.DropDownButton btnExtractSetup;
    private DevExpress.XtraBars.PopupMenu popupExtractSetup;
    private DevExpress.XtraBars.BarButtonItem bbiExtractSetup32;
    private DevExpress.XtraBars.BarButtonItem bbiExtractSetup64;
    private DevExpress.XtraBars.PopupMenu popupSendReport;
    private DevExpress.XtraBars.BarButtonItem bbiRequestDaily;
    private DevExpress.XtraBars.BarButtonItem bbiRequestMonthly;
    private DevExpress.XtraBars.BarButtonItem bbiRequestTrades;
    private DevExpress.XtraBars.BarButtonItem bbiSendReport;
    private DevExpress.XtraEditors.TextEdit txtDateFormat;
    private DevExpress.XtraEditors.LabelControl lblDateFormat;
    private DevExpress.XtraEditors.LabelControl lblWeekStartDay;
    private DevExpress.XtraEditors.ComboBoxEdit cmbWeekStartDay;
    private DevExpress.XtraEditors.CheckEdit chQuietHours;
    private DevExpress.XtraEditors.CheckEdit chMonthlyReport;

    public SettingsForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(Boolean disposing)
    {
        if (disposing && (this.components != null))
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
        this.txtBackupFolder = new DevExpress.XtraEditors.TextEdit();
        this.btnOK = new DevExpress.XtraEditors.SimpleButton();
        this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
        this.chPlaySounds = new DevExpress.XtraEditors.CheckEdit();
        this.chVerboseLog = new DevExpress.XtraEditors.CheckEdit();
        this.txtInstallFolder = new DevExpress.XtraEditors.TextEdit();
        this.lblInstallFolder = new DevExpress.XtraEditors.LabelControl();
        this.lblBackupFolder = new DevExpress.XtraEditors.LabelControl();
        this.btnInstallFolder = new DevExpress.XtraEditors.SimpleButton();
        this.btnBackupFolder = new DevExpress.XtraEditors.SimpleButton();
        this.picBanner = new System.Windows.Forms.PictureBox();
        this.chMinimizeToTray = new DevExpress.XtraEditors.CheckEdit();
        this.barManager = new DevExpress.XtraBars.BarManager(this.components);
        this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
        this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
        this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
        this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
        this.bbiInstallPlugin32 = new DevExpress.XtraBars.BarButtonItem();
        this.bbiInstallPlugin64 = new DevExpress.XtraBars.BarButtonItem();
        this.bbiRunTool1 = new DevExpress.XtraBars.BarButtonItem();
        this.bbiRunTool2 = new DevExpress.XtraBars.BarButtonItem();
        this.bbiExtractSetup32 = new DevExpress.XtraBars.BarButtonItem();
        this.bbiExtractSetup64 = new DevExpress.XtraBars.BarButtonItem();
        this.bbiRequestDaily = new DevExpress.XtraBars.BarButtonItem();
        this.bbiRequestMonthly = new DevExpress.XtraBars.BarButtonItem();
        this.bbiRequestTrades = new DevExpress.XtraBars.BarButtonItem();
        this.bbiSendReport = new DevExpress.XtraBars.BarButtonItem();
        this.chStartMinimized = new DevExpress.XtraEditors.CheckEdit();
        this.tabControl = new DevExpress.XtraTab.XtraTabControl();
        this.tabGeneral = new DevExpress.XtraTab.XtraTabPage();
        this.txtDateFormat = new DevExpress.XtraEditors.TextEdit();
        this.lblDateFormat = new DevExpress.XtraEditors.LabelControl();
        this.lblWeekStartDay = new DevExpress.XtraEditors.LabelControl();
        this.cmbWeekStartDay = new DevExpress.XtraEditors.ComboBoxEdit();
        this.btnSendReport = new DevExpress.XtraEditors.DropDownButton();
        this.popupSendReport = new DevExpress.XtraBars.PopupMenu(this.components);
        this.chMonthlyReport = new DevExpress.XtraEditors.CheckEdit();
        this.chQuietHours = new DevExpress.XtraEditors.CheckEdit();
        this.chWeeklyReport = new DevExpress.XtraEditors.CheckEdit();
        this.chDailyReport = new DevExpress.XtraEditors.CheckEdit();
        this.chCheckOnLaunch = new DevExpress.XtraEditors.CheckEdit();
        this.tabConnection = new DevExpress.XtraTab.XtraTabPage();
        this.chShowSplash = new DevExpress.XtraEditors.CheckEdit();
        this.lblContactEmail = new DevExpress.XtraEditors.LabelControl();
        this.txtContactEmail = new DevExpress.XtraEditors.TextEdit();
        this.chAllowRemote = new DevExpress.XtraEditors.CheckEdit();
        this.lblProxyPassword = new DevExpress.XtraEditors.LabelControl();
        this.txtProxyPassword = new DevExpress.XtraEditors.TextEdit();
        this.lblProxyUser = new DevExpress.XtraEditors.LabelControl();
        this.txtProxyUser = new DevExpress.XtraEditors.TextEdit();
        this.lblProxyHost = new DevExpress.XtraEditors.LabelControl();
        this.lblProxyPort = new DevExpress.XtraEditors.LabelControl();
        this.txtProxyHost = new DevExpress.XtraEditors.TextEdit();
        this.txtProxyPort = new DevExpress.XtraEditors.TextEdit();
        this.chUseProxy = new DevExpress.XtraEditors.CheckEdit();
        this.tabLog = new DevExpress.XtraTab.XtraTabPage();
        this.txtLogFolder = new DevExpress.XtraEditors.TextEdit();
        this.lblLogFolder = new DevExpress.XtraEditors.LabelControl();
        this.btnLogFolder = new DevExpress.XtraEditors.SimpleButton();
        this.lblLogInfo = new DevExpress.XtraEditors.LabelControl();
        this.btnExtractSetup = new DevExpress.XtraEditors.DropDownButton();
        this.popupExtractSetup = new DevExpress.XtraBars.PopupMenu(this.components);
        this.btnInstallPlugin = new DevExpress.XtraEditors.DropDownButton();
        this.popupInstallPlugin = new DevExpress.XtraBars.PopupMenu(this.components);
        this.tabIntegration = new DevExpress.XtraTab.XtraTabPage();
        this.chConfirmExit = new DevExpress.XtraEditors.CheckEdit();
        this.btnLaunchComponent = new DevExpress.XtraEditors.SimpleButton();
        this.btnInstallComponent = new DevExpress.XtraEditors.SimpleButton();
        this.chTrackUsage = new DevExpress.XtraEditors.CheckEdit();
        this.chAutoUpdate = new DevExpress.XtraEditors.CheckEdit();
        this.chAllowEnterpriseFeatures = new DevExpress.XtraEditors.CheckEdit();
        this.chShowProReminder = new DevExpress.XtraEditors.CheckEdit();
        this.tabAbout = new DevExpress.XtraTab.XtraTabPage();
        this.lblDownloadUrl = new DevExpress.XtraEditors.LabelControl();
        this.lblLatestVersion = new DevExpress.XtraEditors.LabelControl();
        this.lblReleaseNotesUrl = new DevExpress.XtraEditors.LabelControl();
        this.lblDownloadUrlCaption = new DevExpress.XtraEditors.LabelControl();
        this.lblLatestVersionCaption = new DevExpress.XtraEditors.LabelControl();
        this.lblReleaseNotesCaption = new DevExpress.XtraEditors.LabelControl();
        this.popupTools = new DevExpress.XtraBars.PopupMenu(this.components);
        this.btnTools = new DevExpress.XtraEditors.DropDownButton();
        this.lnkSupport = new System.Windows.Forms.LinkLabel();
        ((System.ComponentModel.ISupportInitialize)(this.txtBackupFolder.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chPlaySounds.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chVerboseLog.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtInstallFolder.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.picBanner)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chMinimizeToTray.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chStartMinimized.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
        this.tabControl.SuspendLayout();
        this.tabGeneral.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtDateFormat.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cmbWeekStartDay.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.popupSendReport)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chMonthlyReport.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chQuietHours.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chWeeklyReport.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chDailyReport.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chCheckOnLaunch.Properties)).BeginInit();
        this.tabConnection.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.chShowSplash.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtContactEmail.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chAllowRemote.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtProxyPassword.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtProxyUser.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtProxyHost.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtProxyPort.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chUseProxy.Properties)).BeginInit();
        this.tabLog.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtLogFolder.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.popupExtractSetup)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.popupInstallPlugin)).BeginInit();
        this.tabIntegration.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.chConfirmExit.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chTrackUsage.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chAutoUpdate.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chAllowEnterpriseFeatures.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chShowProReminder.Properties)).BeginInit();
        this.tabAbout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.popupTools)).BeginInit();
        this.SuspendLayout();
        // 
        // txtBackupFolder
        // 
        resources.ApplyResources(this.txtBackupFolder, "txtBackupFolder");
        this.txtBackupFolder.Name = "txtBackupFolder";
        this.txtBackupFolder.Properties.AutoHeight = ((bool)(resources.GetObject("txtBackupFolder.Properties.AutoHeight")));
        this.txtBackupFolder.Properties.Mask.EditMask = null;
        this.txtBackupFolder.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtBackupFolder.Properties.Mask.IgnoreMaskBlank")));
        this.txtBackupFolder.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtBackupFolder.Properties.Mask.SaveLiteral")));
        this.txtBackupFolder.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtBackupFolder.Properties.Mask.ShowPlaceHolders")));
        this.txtBackupFolder.Properties.NullValuePrompt = null;
        this.txtBackupFolder.TabStop = false;
        // 
        // btnOK
        // 
        resources.ApplyResources(this.btnOK, "btnOK");
        this.btnOK.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.btnOK.Appearance.ForeColor = System.Drawing.Color.Red;
        this.btnOK.Appearance.Options.UseFont = true;
        this.btnOK.Appearance.Options.UseForeColor = true;
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Name = "btnOK";
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        // 
        // chPlaySounds
        // 
        resources.ApplyResources(this.chPlaySounds, "chPlaySounds");
        this.chPlaySounds.Name = "chPlaySounds";
        this.chPlaySounds.Properties.AutoWidth = true;
        this.chPlaySounds.Properties.Caption = resources.GetString("chPlaySounds.Properties.Caption");
        this.chPlaySounds.Properties.UseParentBackground = true;
        // 
        // chVerboseLog
        // 
        resources.ApplyResources(this.chVerboseLog, "chVerboseLog");
        this.chVerboseLog.Name = "chVerboseLog";
        this.chVerboseLog.Properties.AutoWidth = true;
        this.chVerboseLog.Properties.Caption = resources.GetString("chVerboseLog.Properties.Caption");
        this.chVerboseLog.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chVerboseLog.Properties.GlyphAlignment")));
        this.chVerboseLog.Properties.UseParentBackground = true;
        // 
        // txtInstallFolder
        // 
        resources.ApplyResources(this.txtInstallFolder, "txtInstallFolder");
        this.txtInstallFolder.Name = "txtInstallFolder";
        this.txtInstallFolder.Properties.AutoHeight = ((bool)(resources.GetObject("txtInstallFolder.Properties.AutoHeight")));
        this.txtInstallFolder.Properties.Mask.EditMask = null;
        this.txtInstallFolder.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtInstallFolder.Properties.Mask.IgnoreMaskBlank")));
        this.txtInstallFolder.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtInstallFolder.Properties.Mask.SaveLiteral")));
        this.txtInstallFolder.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtInstallFolder.Properties.Mask.ShowPlaceHolders")));
        this.txtInstallFolder.Properties.NullValuePrompt = null;
        this.txtInstallFolder.TabStop = false;
        // 
        // lblInstallFolder
        // 
        this.lblInstallFolder.Appearance.Options.UseTextOptions = true;
        this.lblInstallFolder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblInstallFolder, "lblInstallFolder");
        this.lblInstallFolder.Name = "lblInstallFolder";
        // 
        // lblBackupFolder
        // 
        this.lblBackupFolder.Appearance.Options.UseTextOptions = true;
        this.lblBackupFolder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblBackupFolder, "lblBackupFolder");
        this.lblBackupFolder.Name = "lblBackupFolder";
        // 
        // btnInstallFolder
        // 
        this.btnInstallFolder.Image = ImageResources.GetFolderImage();
        resources.ApplyResources(this.btnInstallFolder, "btnInstallFolder");
        this.btnInstallFolder.Name = "btnInstallFolder";
        this.btnInstallFolder.Click += new System.EventHandler(this.btnInstallFolder_Click);
        // 
        // btnBackupFolder
        // 
        this.btnBackupFolder.Image = ImageResources.GetFolderImage();
        resources.ApplyResources(this.btnBackupFolder, "btnBackupFolder");
        this.btnBackupFolder.Name = "btnBackupFolder";
        this.btnBackupFolder.Click += new System.EventHandler(this.btnBackupFolder_Click);
        // 
        // picBanner
        // 
        this.picBanner.Image = ImageResources.GetSettingsBanner();
        resources.ApplyResources(this.picBanner, "picBanner");
        this.picBanner.Name = "picBanner";
        this.picBanner.TabStop = false;
        // 
        // chMinimizeToTray
        // 
        resources.ApplyResources(this.chMinimizeToTray, "chMinimizeToTray");
        this.chMinimizeToTray.Name = "chMinimizeToTray";
        this.chMinimizeToTray.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.chMinimizeToTray.Properties.Appearance.Options.UseFont = true;
        this.chMinimizeToTray.Properties.AutoWidth = true;
        this.chMinimizeToTray.Properties.Caption = resources.GetString("chMinimizeToTray.Properties.Caption");
        this.chMinimizeToTray.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chMinimizeToTray.Properties.GlyphAlignment")));
        this.chMinimizeToTray.Properties.UseParentBackground = true;
        this.chMinimizeToTray.CheckedChanged += new System.EventHandler(this.UpdateIntegrationControls);
        // 
        // barManager
        // 
        this.barManager.DockControls.Add(this.barDockControlTop);
        this.barManager.DockControls.Add(this.barDockControlBottom);
        this.barManager.DockControls.Add(this.barDockControlLeft);
        this.barManager.DockControls.Add(this.barDockControlRight);
        this.barManager.Form = this;
        this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
        this.bbiInstallPlugin32,
        this.bbiInstallPlugin64,
        this.bbiRunTool1,
        this.bbiRunTool2,
        this.bbiExtractSetup32,
        this.bbiExtractSetup64,
        this.bbiRequestDaily,
        this.bbiRequestMonthly,
        this.bbiRequestTrades,
        this.bbiSendReport});
        this.barManager.MaxItemId = 18;
        // 
        // bbiInstallPlugin32
        // 
        resources.ApplyResources(this.bbiInstallPlugin32, "bbiInstallPlugin32");
        this.bbiInstallPlugin32.Id = 3;
        this.bbiInstallPlugin32.Name = "bbiInstallPlugin32";
        this.bbiInstallPlugin32.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInstallPlugin32_ItemClick);
        // 
        // bbiInstallPlugin64
        // 
        resources.ApplyResources(this.bbiInstallPlugin64, "bbiInstallPlugin64");
        this.bbiInstallPlugin64.Id = 4;
        this.bbiInstallPlugin64.Name = "bbiInstallPlugin64";
        this.bbiInstallPlugin64.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInstallPlugin64_ItemClick);
        // 
        // bbiRunTool1
        // 
        resources.ApplyResources(this.bbiRunTool1, "bbiRunTool1");
        this.bbiRunTool1.Id = 5;
        this.bbiRunTool1.Name = "bbiRunTool1";
        this.bbiRunTool1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRunTool1_ItemClick);
        // 
        // bbiRunTool2
        // 
        resources.ApplyResources(this.bbiRunTool2, "bbiRunTool2");
        this.bbiRunTool2.Id = 6;
        this.bbiRunTool2.Name = "bbiRunTool2";
        this.bbiRunTool2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRunTool2_ItemClick);
        // 
        // bbiExtractSetup32
        // 
        resources.ApplyResources(this.bbiExtractSetup32, "bbiExtractSetup32");
        this.bbiExtractSetup32.Id = 8;
        this.bbiExtractSetup32.Name = "bbiExtractSetup32";
        this.bbiExtractSetup32.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExtractSetup32_ItemClick);
        // 
        // bbiExtractSetup64
        // 
        resources.ApplyResources(this.bbiExtractSetup64, "bbiExtractSetup64");
        this.bbiExtractSetup64.Id = 9;
        this.bbiExtractSetup64.Name = "bbiExtractSetup64";
        this.bbiExtractSetup64.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExtractSetup64_ItemClick);
        // 
        // bbiRequestDaily
        // 
        resources.ApplyResources(this.bbiRequestDaily, "bbiRequestDaily");
        this.bbiRequestDaily.Id = 14;
        this.bbiRequestDaily.Name = "bbiRequestDaily";
        this.bbiRequestDaily.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRequestDaily_ItemClick);
        // 
        // bbiRequestMonthly
        // 
        resources.ApplyResources(this.bbiRequestMonthly, "bbiRequestMonthly");
        this.bbiRequestMonthly.Id = 15;
        this.bbiRequestMonthly.Name = "bbiRequestMonthly";
        this.bbiRequestMonthly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRequestMonthly_ItemClick);
        // 
        // bbiRequestTrades
        // 
        resources.ApplyResources(this.bbiRequestTrades, "bbiRequestTrades");
        this.bbiRequestTrades.Id = 16;
        this.bbiRequestTrades.Name = "bbiRequestTrades";
        this.bbiRequestTrades.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRequestTrades_ItemClick);
        // 
        // bbiSendReport
        // 
        resources.ApplyResources(this.bbiSendReport, "bbiSendReport");
        this.bbiSendReport.Id = 17;
        this.bbiSendReport.Name = "bbiSendReport";
        this.bbiSendReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSendReport_ItemClick);
        // 
        // chStartMinimized
        // 
        resources.ApplyResources(this.chStartMinimized, "chStartMinimized");
        this.chStartMinimized.Name = "chStartMinimized";
        this.chStartMinimized.Properties.AutoWidth = true;
        this.chStartMinimized.Properties.Caption = resources.GetString("chStartMinimized.Properties.Caption");
        this.chStartMinimized.Properties.UseParentBackground = true;
        // 
        // tabControl
        // 
        resources.ApplyResources(this.tabControl, "tabControl");
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedTabPage = this.tabGeneral;
        this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
        this.tabGeneral,
        this.tabConnection,
        this.tabLog,
        this.tabIntegration,
        this.tabAbout});
        // 
        // tabGeneral
        // 
        this.tabGeneral.Controls.Add(this.txtDateFormat);
        this.tabGeneral.Controls.Add(this.lblDateFormat);
        this.tabGeneral.Controls.Add(this.lblWeekStartDay);
        this.tabGeneral.Controls.Add(this.cmbWeekStartDay);
        this.tabGeneral.Controls.Add(this.txtInstallFolder);
        this.tabGeneral.Controls.Add(this.btnSendReport);
        this.tabGeneral.Controls.Add(this.btnInstallFolder);
        this.tabGeneral.Controls.Add(this.chMonthlyReport);
        this.tabGeneral.Controls.Add(this.chQuietHours);
        this.tabGeneral.Controls.Add(this.chWeeklyReport);
        this.tabGeneral.Controls.Add(this.chDailyReport);
        this.tabGeneral.Controls.Add(this.chCheckOnLaunch);
        this.tabGeneral.Controls.Add(this.lblInstallFolder);
        this.tabGeneral.Name = "tabGeneral";
        resources.ApplyResources(this.tabGeneral, "tabGeneral");
        // 
        // txtDateFormat
        // 
        resources.ApplyResources(this.txtDateFormat, "txtDateFormat");
        this.txtDateFormat.MenuManager = this.barManager;
        this.txtDateFormat.Name = "txtDateFormat";
        this.txtDateFormat.Properties.Mask.EditMask = resources.GetString("txtDateFormat.Properties.Mask.EditMask");
        this.txtDateFormat.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtDateFormat.Properties.Mask.MaskType")));
        // 
        // lblDateFormat
        // 
        resources.ApplyResources(this.lblDateFormat, "lblDateFormat");
        this.lblDateFormat.Name = "lblDateFormat";
        // 
        // lblWeekStartDay
        // 
        resources.ApplyResources(this.lblWeekStartDay, "lblWeekStartDay");
        this.lblWeekStartDay.Name = "lblWeekStartDay";
        // 
        // cmbWeekStartDay
        // 
        resources.ApplyResources(this.cmbWeekStartDay, "cmbWeekStartDay");
        this.cmbWeekStartDay.MenuManager = this.barManager;
        this.cmbWeekStartDay.Name = "cmbWeekStartDay";
        this.cmbWeekStartDay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbWeekStartDay.Properties.Buttons"))))});
        this.cmbWeekStartDay.Properties.Items.AddRange(new object[] {
        resources.GetString("cmbWeekStartDay.Properties.Items"),
        resources.GetString("cmbWeekStartDay.Properties.Items1"),
        resources.GetString("cmbWeekStartDay.Properties.Items2"),
        resources.GetString("cmbWeekStartDay.Properties.Items3"),
        resources.GetString("cmbWeekStartDay.Properties.Items4"),
        resources.GetString("cmbWeekStartDay.Properties.Items5"),
        resources.GetString("cmbWeekStartDay.Properties.Items6")});
        this.cmbWeekStartDay.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        // 
        // btnSendReport
        // 
        this.btnSendReport.DropDownControl = this.popupSendReport;
        this.btnSendReport.Image = ImageResources.GetReportImage();
        resources.ApplyResources(this.btnSendReport, "btnSendReport");
        this.btnSendReport.Name = "btnSendReport";
        this.btnSendReport.Click += new System.EventHandler(this.btnSendReport_Click);
        // 
        // popupSendReport
        // 
        this.popupSendReport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiRequestDaily),
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiRequestMonthly),
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiRequestTrades),
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiSendReport, true)});
        this.popupSendReport.Manager = this.barManager;
        this.popupSendReport.Name = "popupSendReport";
        // 
        // chMonthlyReport
        // 
        resources.ApplyResources(this.chMonthlyReport, "chMonthlyReport");
        this.chMonthlyReport.Name = "chMonthlyReport";
        this.chMonthlyReport.Properties.AutoWidth = true;
        this.chMonthlyReport.Properties.Caption = resources.GetString("chMonthlyReport.Properties.Caption");
        this.chMonthlyReport.Properties.UseParentBackground = true;
        // 
        // chQuietHours
        // 
        resources.ApplyResources(this.chQuietHours, "chQuietHours");
        this.chQuietHours.Name = "chQuietHours";
        this.chQuietHours.Properties.AutoWidth = true;
        this.chQuietHours.Properties.Caption = resources.GetString("chQuietHours.Properties.Caption");
        this.chQuietHours.Properties.UseParentBackground = true;
        // 
        // chWeeklyReport
        // 
        resources.ApplyResources(this.chWeeklyReport, "chWeeklyReport");
        this.chWeeklyReport.Name = "chWeeklyReport";
        this.chWeeklyReport.Properties.AutoWidth = true;
        this.chWeeklyReport.Properties.Caption = resources.GetString("chWeeklyReport.Properties.Caption");
        this.chWeeklyReport.Properties.UseParentBackground = true;
        // 
        // chDailyReport
        // 
        resources.ApplyResources(this.chDailyReport, "chDailyReport");
        this.chDailyReport.Name = "chDailyReport";
        this.chDailyReport.Properties.AutoWidth = true;
        this.chDailyReport.Properties.Caption = resources.GetString("chDailyReport.Properties.Caption");
        this.chDailyReport.Properties.UseParentBackground = true;
        // 
        // chCheckOnLaunch
        // 
        resources.ApplyResources(this.chCheckOnLaunch, "chCheckOnLaunch");
        this.chCheckOnLaunch.Name = "chCheckOnLaunch";
        this.chCheckOnLaunch.Properties.AutoWidth = true;
        this.chCheckOnLaunch.Properties.Caption = resources.GetString("chCheckOnLaunch.Properties.Caption");
        this.chCheckOnLaunch.Properties.UseParentBackground = true;
        // 
        // tabConnection
        // 
        this.tabConnection.Controls.Add(this.chShowSplash);
        this.tabConnection.Controls.Add(this.lblContactEmail);
        this.tabConnection.Controls.Add(this.txtContactEmail);
        this.tabConnection.Controls.Add(this.chAllowRemote);
        this.tabConnection.Controls.Add(this.lblProxyPassword);
        this.tabConnection.Controls.Add(this.txtProxyPassword);
        this.tabConnection.Controls.Add(this.lblProxyUser);
        this.tabConnection.Controls.Add(this.txtProxyUser);
        this.tabConnection.Controls.Add(this.lblProxyHost);
        this.tabConnection.Controls.Add(this.lblProxyPort);
        this.tabConnection.Controls.Add(this.txtProxyHost);
        this.tabConnection.Controls.Add(this.txtProxyPort);
        this.tabConnection.Controls.Add(this.chUseProxy);
        this.tabConnection.Name = "tabConnection";
        resources.ApplyResources(this.tabConnection, "tabConnection");
        // 
        // chShowSplash
        // 
        resources.ApplyResources(this.chShowSplash, "chShowSplash");
        this.chShowSplash.Name = "chShowSplash";
        this.chShowSplash.Properties.AutoHeight = ((bool)(resources.GetObject("chShowSplash.Properties.AutoHeight")));
        this.chShowSplash.Properties.Caption = resources.GetString("chShowSplash.Properties.Caption");
        this.chShowSplash.CheckedChanged += new System.EventHandler(this.chShowSplash_CheckedChanged);
        // 
        // lblContactEmail
        // 
        this.lblContactEmail.Appearance.Options.UseTextOptions = true;
        this.lblContactEmail.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblContactEmail, "lblContactEmail");
        this.lblContactEmail.Name = "lblContactEmail";
        // 
        // txtContactEmail
        // 
        resources.ApplyResources(this.txtContactEmail, "txtContactEmail");
        this.txtContactEmail.Name = "txtContactEmail";
        this.txtContactEmail.Properties.AutoHeight = ((bool)(resources.GetObject("txtContactEmail.Properties.AutoHeight")));
        this.txtContactEmail.Properties.Mask.EditMask = resources.GetString("txtContactEmail.Properties.Mask.EditMask");
        this.txtContactEmail.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtContactEmail.Properties.Mask.IgnoreMaskBlank")));
        this.txtContactEmail.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtContactEmail.Properties.Mask.SaveLiteral")));
        this.txtContactEmail.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtContactEmail.Properties.Mask.ShowPlaceHolders")));
        this.txtContactEmail.Properties.NullValuePrompt = null;
        // 
        // chAllowRemote
        // 
        resources.ApplyResources(this.chAllowRemote, "chAllowRemote");
        this.chAllowRemote.Name = "chAllowRemote";
        this.chAllowRemote.Properties.AutoHeight = ((bool)(resources.GetObject("chAllowRemote.Properties.AutoHeight")));
        this.chAllowRemote.Properties.Caption = resources.GetString("chAllowRemote.Properties.Caption");
        this.chAllowRemote.CheckedChanged += new System.EventHandler(this.chAllowRemote_CheckedChanged);
        // 
        // lblProxyPassword
        // 
        this.lblProxyPassword.Appearance.Options.UseTextOptions = true;
        this.lblProxyPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblProxyPassword, "lblProxyPassword");
        this.lblProxyPassword.Name = "lblProxyPassword";
        // 
        // txtProxyPassword
        // 
        resources.ApplyResources(this.txtProxyPassword, "txtProxyPassword");
        this.txtProxyPassword.Name = "txtProxyPassword";
        this.txtProxyPassword.Properties.AutoHeight = ((bool)(resources.GetObject("txtProxyPassword.Properties.AutoHeight")));
        this.txtProxyPassword.Properties.Mask.EditMask = resources.GetString("txtProxyPassword.Properties.Mask.EditMask");
        this.txtProxyPassword.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtProxyPassword.Properties.Mask.IgnoreMaskBlank")));
        this.txtProxyPassword.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtProxyPassword.Properties.Mask.SaveLiteral")));
        this.txtProxyPassword.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtProxyPassword.Properties.Mask.ShowPlaceHolders")));
        this.txtProxyPassword.Properties.NullValuePrompt = null;
        this.txtProxyPassword.Properties.PasswordChar = '*';
        // 
        // lblProxyUser
        // 
        this.lblProxyUser.Appearance.Options.UseTextOptions = true;
        this.lblProxyUser.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblProxyUser, "lblProxyUser");
        this.lblProxyUser.Name = "lblProxyUser";
        // 
        // txtProxyUser
        // 
        resources.ApplyResources(this.txtProxyUser, "txtProxyUser");
        this.txtProxyUser.Name = "txtProxyUser";
        this.txtProxyUser.Properties.AutoHeight = ((bool)(resources.GetObject("txtProxyUser.Properties.AutoHeight")));
        this.txtProxyUser.Properties.Mask.EditMask = resources.GetString("txtProxyUser.Properties.Mask.EditMask");
        this.txtProxyUser.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtProxyUser.Properties.Mask.IgnoreMaskBlank")));
        this.txtProxyUser.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtProxyUser.Properties.Mask.SaveLiteral")));
        this.txtProxyUser.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtProxyUser.Properties.Mask.ShowPlaceHolders")));
        this.txtProxyUser.Properties.NullValuePrompt = null;
        // 
        // lblProxyHost
        // 
        this.lblProxyHost.Appearance.Options.UseTextOptions = true;
        this.lblProxyHost.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblProxyHost, "lblProxyHost");
        this.lblProxyHost.Name = "lblProxyHost";
        // 
        // lblProxyPort
        // 
        this.lblProxyPort.Appearance.Options.UseTextOptions = true;
        this.lblProxyPort.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblProxyPort, "lblProxyPort");
        this.lblProxyPort.Name = "lblProxyPort";
        // 
        // txtProxyHost
        // 
        resources.ApplyResources(this.txtProxyHost, "txtProxyHost");
        this.txtProxyHost.Name = "txtProxyHost";
        this.txtProxyHost.Properties.AutoHeight = ((bool)(resources.GetObject("txtProxyHost.Properties.AutoHeight")));
        this.txtProxyHost.Properties.DisplayFormat.FormatString = "0";
        this.txtProxyHost.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.txtProxyHost.Properties.EditFormat.FormatString = "0";
        this.txtProxyHost.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.txtProxyHost.Properties.Mask.EditMask = resources.GetString("txtProxyHost.Properties.Mask.EditMask");
        this.txtProxyHost.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtProxyHost.Properties.Mask.IgnoreMaskBlank")));
        this.txtProxyHost.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtProxyHost.Properties.Mask.SaveLiteral")));
        this.txtProxyHost.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtProxyHost.Properties.Mask.ShowPlaceHolders")));
        this.txtProxyHost.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtProxyHost.Properties.Mask.UseMaskAsDisplayFormat")));
        this.txtProxyHost.Properties.NullValuePrompt = null;
        // 
        // txtProxyPort
        // 
        resources.ApplyResources(this.txtProxyPort, "txtProxyPort");
        this.txtProxyPort.Name = "txtProxyPort";
        this.txtProxyPort.Properties.AutoHeight = ((bool)(resources.GetObject("txtProxyPort.Properties.AutoHeight")));
        this.txtProxyPort.Properties.DisplayFormat.FormatString = "0";
        this.txtProxyPort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.txtProxyPort.Properties.EditFormat.FormatString = "0";
        this.txtProxyPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.txtProxyPort.Properties.Mask.EditMask = resources.GetString("txtProxyPort.Properties.Mask.EditMask");
        this.txtProxyPort.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtProxyPort.Properties.Mask.IgnoreMaskBlank")));
        this.txtProxyPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtProxyPort.Properties.Mask.MaskType")));
        this.txtProxyPort.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtProxyPort.Properties.Mask.SaveLiteral")));
        this.txtProxyPort.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtProxyPort.Properties.Mask.ShowPlaceHolders")));
        this.txtProxyPort.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtProxyPort.Properties.Mask.UseMaskAsDisplayFormat")));
        this.txtProxyPort.Properties.NullValuePrompt = null;
        // 
        // chUseProxy
        // 
        resources.ApplyResources(this.chUseProxy, "chUseProxy");
        this.chUseProxy.Name = "chUseProxy";
        this.chUseProxy.Properties.AutoHeight = ((bool)(resources.GetObject("chUseProxy.Properties.AutoHeight")));
        this.chUseProxy.Properties.Caption = resources.GetString("chUseProxy.Properties.Caption");
        this.chUseProxy.Properties.UseParentBackground = true;
        this.chUseProxy.CheckedChanged += new System.EventHandler(this.chUseProxy_CheckedChanged);
        // 
        // tabLog
        // 
        this.tabLog.Controls.Add(this.txtLogFolder);
        this.tabLog.Controls.Add(this.lblLogFolder);
        this.tabLog.Controls.Add(this.btnLogFolder);
        this.tabLog.Controls.Add(this.lblLogInfo);
        this.tabLog.Controls.Add(this.btnExtractSetup);
        this.tabLog.Controls.Add(this.btnInstallPlugin);
        this.tabLog.Name = "tabLog";
        resources.ApplyResources(this.tabLog, "tabLog");
        // 
        // txtLogFolder
        // 
        resources.ApplyResources(this.txtLogFolder, "txtLogFolder");
        this.txtLogFolder.Name = "txtLogFolder";
        this.txtLogFolder.Properties.AutoHeight = ((bool)(resources.GetObject("txtLogFolder.Properties.AutoHeight")));
        this.txtLogFolder.Properties.Mask.EditMask = null;
        this.txtLogFolder.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtLogFolder.Properties.Mask.IgnoreMaskBlank")));
        this.txtLogFolder.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtLogFolder.Properties.Mask.SaveLiteral")));
        this.txtLogFolder.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtLogFolder.Properties.Mask.ShowPlaceHolders")));
        this.txtLogFolder.Properties.NullValuePrompt = null;
        this.txtLogFolder.TabStop = false;
        // 
        // lblLogFolder
        // 
        this.lblLogFolder.Appearance.Options.UseTextOptions = true;
        this.lblLogFolder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblLogFolder, "lblLogFolder");
        this.lblLogFolder.Name = "lblLogFolder";
        // 
        // btnLogFolder
        // 
        this.btnLogFolder.Image = ImageResources.GetFolderImage();
        resources.ApplyResources(this.btnLogFolder, "btnLogFolder");
        this.btnLogFolder.Name = "btnLogFolder";
        this.btnLogFolder.Click += new System.EventHandler(this.btnLogFolder_Click);
        // 
        // lblLogInfo
        // 
        this.lblLogInfo.Appearance.Options.UseTextOptions = true;
        this.lblLogInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
        this.lblLogInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
        resources.ApplyResources(this.lblLogInfo, "lblLogInfo");
        this.lblLogInfo.Name = "lblLogInfo";
        // 
        // btnExtractSetup
        // 
        this.btnExtractSetup.DropDownControl = this.popupExtractSetup;
        this.btnExtractSetup.Image = ImageResources.GetSetupImage();
        resources.ApplyResources(this.btnExtractSetup, "btnExtractSetup");
        this.btnExtractSetup.Name = "btnExtractSetup";
        this.btnExtractSetup.Click += new System.EventHandler(this.btnExtractSetup_Click);
        // 
        // popupExtractSetup
        // 
        this.popupExtractSetup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiExtractSetup32),
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiExtractSetup64)});
        this.popupExtractSetup.Manager = this.barManager;
        this.popupExtractSetup.Name = "popupExtractSetup";
        // 
        // btnInstallPlugin
        // 
        this.btnInstallPlugin.DropDownControl = this.popupInstallPlugin;
        resources.ApplyResources(this.btnInstallPlugin, "btnInstallPlugin");
        this.btnInstallPlugin.MenuManager = this.barManager;
        this.btnInstallPlugin.Name = "btnInstallPlugin";
        this.btnInstallPlugin.Click += new System.EventHandler(this.btnInstallPlugin_Click);
        // 
        // popupInstallPlugin
        // 
        this.popupInstallPlugin.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiInstallPlugin32),
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiInstallPlugin64)});
        this.popupInstallPlugin.Manager = this.barManager;
        this.popupInstallPlugin.Name = "popupInstallPlugin";
        // 
        // tabIntegration
        // 
        this.tabIntegration.Controls.Add(this.chConfirmExit);
        this.tabIntegration.Controls.Add(this.btnLaunchComponent);
        this.tabIntegration.Controls.Add(this.btnInstallComponent);
        this.tabIntegration.Controls.Add(this.chTrackUsage);
        this.tabIntegration.Controls.Add(this.chAutoUpdate);
        this.tabIntegration.Controls.Add(this.chMinimizeToTray);
        this.tabIntegration.Controls.Add(this.txtBackupFolder);
        this.tabIntegration.Controls.Add(this.lblBackupFolder);
        this.tabIntegration.Controls.Add(this.chVerboseLog);
        this.tabIntegration.Controls.Add(this.chAllowEnterpriseFeatures);
        this.tabIntegration.Controls.Add(this.chShowProReminder);
        this.tabIntegration.Controls.Add(this.chStartMinimized);
        this.tabIntegration.Controls.Add(this.chPlaySounds);
        this.tabIntegration.Controls.Add(this.btnBackupFolder);
        this.tabIntegration.Name = "tabIntegration";
        resources.ApplyResources(this.tabIntegration, "tabIntegration");
        // 
        // chConfirmExit
        // 
        resources.ApplyResources(this.chConfirmExit, "chConfirmExit");
        this.chConfirmExit.Name = "chConfirmExit";
        this.chConfirmExit.Properties.AutoWidth = true;
        this.chConfirmExit.Properties.Caption = resources.GetString("chConfirmExit.Properties.Caption");
        this.chConfirmExit.Properties.UseParentBackground = true;
        // 
        // btnLaunchComponent
        // 
        resources.ApplyResources(this.btnLaunchComponent, "btnLaunchComponent");
        this.btnLaunchComponent.Name = "btnLaunchComponent";
        this.btnLaunchComponent.Click += new System.EventHandler(this.btnLaunchComponent_Click);
        // 
        // btnInstallComponent
        // 
        resources.ApplyResources(this.btnInstallComponent, "btnInstallComponent");
        this.btnInstallComponent.Name = "btnInstallComponent";
        this.btnInstallComponent.Click += new System.EventHandler(this.btnInstallComponent_Click);
        // 
        // chTrackUsage
        // 
        resources.ApplyResources(this.chTrackUsage, "chTrackUsage");
        this.chTrackUsage.Name = "chTrackUsage";
        this.chTrackUsage.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.chTrackUsage.Properties.Appearance.Options.UseFont = true;
        this.chTrackUsage.Properties.AutoWidth = true;
        this.chTrackUsage.Properties.Caption = resources.GetString("chTrackUsage.Properties.Caption");
        this.chTrackUsage.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chTrackUsage.Properties.GlyphAlignment")));
        this.chTrackUsage.Properties.UseParentBackground = true;
        this.chTrackUsage.CheckedChanged += new System.EventHandler(this.UpdateIntegrationControls);
        // 
        // chAutoUpdate
        // 
        resources.ApplyResources(this.chAutoUpdate, "chAutoUpdate");
        this.chAutoUpdate.Name = "chAutoUpdate";
        this.chAutoUpdate.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.chAutoUpdate.Properties.Appearance.Options.UseFont = true;
        this.chAutoUpdate.Properties.AutoWidth = true;
        this.chAutoUpdate.Properties.Caption = resources.GetString("chAutoUpdate.Properties.Caption");
        this.chAutoUpdate.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chAutoUpdate.Properties.GlyphAlignment")));
        this.chAutoUpdate.Properties.UseParentBackground = true;
        this.chAutoUpdate.CheckedChanged += new System.EventHandler(this.UpdateIntegrationControls);
        // 
        // chAllowEnterpriseFeatures
        // 
        resources.ApplyResources(this.chAllowEnterpriseFeatures, "chAllowEnterpriseFeatures");
        this.chAllowEnterpriseFeatures.Name = "chAllowEnterpriseFeatures";
        this.chAllowEnterpriseFeatures.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.chAllowEnterpriseFeatures.Properties.Appearance.Options.UseFont = true;
        this.chAllowEnterpriseFeatures.Properties.AutoWidth = true;
        this.chAllowEnterpriseFeatures.Properties.Caption = resources.GetString("chAllowEnterpriseFeatures.Properties.Caption");
        this.chAllowEnterpriseFeatures.Properties.UseParentBackground = true;
        // 
        // chShowProReminder
        // 
        resources.ApplyResources(this.chShowProReminder, "chShowProReminder");
        this.chShowProReminder.Name = "chShowProReminder";
        this.chShowProReminder.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.chShowProReminder.Properties.Appearance.Options.UseFont = true;
        this.chShowProReminder.Properties.AutoWidth = true;
        this.chShowProReminder.Properties.Caption = resources.GetString("chShowProReminder.Properties.Caption");
        this.chShowProReminder.Properties.UseParentBackground = true;
        // 
        // tabAbout
        // 
        this.tabAbout.Controls.Add(this.lblDownloadUrl);
        this.tabAbout.Controls.Add(this.lblLatestVersion);
        this.tabAbout.Controls.Add(this.lblReleaseNotesUrl);
        this.tabAbout.Controls.Add(this.lblDownloadUrlCaption);
        this.tabAbout.Controls.Add(this.lblLatestVersionCaption);
        this.tabAbout.Controls.Add(this.lblReleaseNotesCaption);
        this.tabAbout.Name = "tabAbout";
        resources.ApplyResources(this.tabAbout, "tabAbout");
        // 
        // lblDownloadUrl
        // 
        resources.ApplyResources(this.lblDownloadUrl, "lblDownloadUrl");
        this.lblDownloadUrl.Name = "lblDownloadUrl";
        // 
        // lblLatestVersion
        // 
        resources.ApplyResources(this.lblLatestVersion, "lblLatestVersion");
        this.lblLatestVersion.Name = "lblLatestVersion";
        // 
        // lblReleaseNotesUrl
        // 
        resources.ApplyResources(this.lblReleaseNotesUrl, "lblReleaseNotesUrl");
        this.lblReleaseNotesUrl.Name = "lblReleaseNotesUrl";
        // 
        // lblDownloadUrlCaption
        // 
        this.lblDownloadUrlCaption.Appearance.Options.UseTextOptions = true;
        this.lblDownloadUrlCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblDownloadUrlCaption, "lblDownloadUrlCaption");
        this.lblDownloadUrlCaption.Name = "lblDownloadUrlCaption";
        // 
        // lblLatestVersionCaption
        // 
        this.lblLatestVersionCaption.Appearance.Options.UseTextOptions = true;
        this.lblLatestVersionCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblLatestVersionCaption, "lblLatestVersionCaption");
        this.lblLatestVersionCaption.Name = "lblLatestVersionCaption";
        // 
        // lblReleaseNotesCaption
        // 
        this.lblReleaseNotesCaption.Appearance.Options.UseTextOptions = true;
        this.lblReleaseNotesCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblReleaseNotesCaption, "lblReleaseNotesCaption");
        this.lblReleaseNotesCaption.Name = "lblReleaseNotesCaption";
        // 
        // popupTools
        // 
        this.popupTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiRunTool1),
        new DevExpress.XtraBars.LinkPersistInfo(this.bbiRunTool2)});
        this.popupTools.Manager = this.barManager;
        this.popupTools.Name = "popupTools";
        // 
        // btnTools
        // 
        this.btnTools.DropDownControl = this.popupTools;
        resources.ApplyResources(this.btnTools, "btnTools");
        this.btnTools.Name = "btnTools";
        this.btnTools.Click += new System.EventHandler(this.btnTools_Click);
        // 
        // lnkSupport
        // 
        resources.ApplyResources(this.lnkSupport, "lnkSupport");
        this.lnkSupport.BackColor = System.Drawing.Color.Transparent;
        this.lnkSupport.Name = "lnkSupport";
        this.lnkSupport.TabStop = true;
        this.lnkSupport.UseWaitCursor = true;
        this.lnkSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSupport_LinkClicked);
        // 
        // SettingsForm
        // 
        this.AcceptButton = this.btnOK;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.Controls.Add(this.lnkSupport);
        this.Controls.Add(this.tabControl);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnTools);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.picBanner);
        this.Controls.Add(this.barDockControlLeft);
        this.Controls.Add(this.barDockControlRight);
        this.Controls.Add(this.barDockControlBottom);
        this.Controls.Add(this.barDockControlTop);
        this.SetBottomPanel(true);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SettingsForm";
        this.Shown += new System.EventHandler(this.SettingsForm_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.txtBackupFolder.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chPlaySounds.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chVerboseLog.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtInstallFolder.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.picBanner)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chMinimizeToTray.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chStartMinimized.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
        this.tabControl.ResumeLayout(false);
        this.tabGeneral.ResumeLayout(false);
        this.tabGeneral.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtDateFormat.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cmbWeekStartDay.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.popupSendReport)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chMonthlyReport.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chQuietHours.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chWeeklyReport.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chDailyReport.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chCheckOnLaunch.Properties)).EndInit();
        this.tabConnection.ResumeLayout(false);
        this.tabConnection.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.chShowSplash.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtContactEmail.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chAllowRemote.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtProxyPassword.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtProxyUser.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtProxyHost.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtProxyPort.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chUseProxy.Properties)).EndInit();
        this.tabLog.ResumeLayout(false);
        this.tabLog.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtLogFolder.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.popupExtractSetup)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.popupInstallPlugin)).EndInit();
        this.tabIntegration.ResumeLayout(false);
        this.tabIntegration.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.chConfirmExit.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chTrackUsage.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chAutoUpdate.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chAllowEnterpriseFeatures.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chShowProReminder.Properties)).EndInit();
        this.tabAbout.ResumeLayout(false);
        this.tabAbout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.popupTools)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void SettingsForm_Shown(object sender, EventArgs e)
    {
        txtInstallFolder.EditValue = SettingsStore.GetInstallFolder();
        chCheckOnLaunch.Checked = SettingsStore.GetCheckOnLaunch();
        chDailyReport.Checked = SettingsStore.GetDailyReport();
        chWeeklyReport.Checked = SettingsStore.GetWeeklyReport();
        chUseProxy.Checked = SettingsStore.GetUseProxy();
        chShowSplash.Checked = SettingsStore.GetShowSplash();
        chAllowRemote.Checked = SettingsStore.GetAllowRemote();
        txtProxyHost.EditValue = SettingsStore.GetProxyHost();
        txtProxyPort.EditValue = SettingsStore.GetProxyPort();
        txtProxyUser.EditValue = SettingsStore.GetProxyUser();
        txtProxyPassword.EditValue = SettingsStore.GetProxyPassword();
        txtContactEmail.EditValue = SettingsStore.GetContactEmail();
        chUseProxy_CheckedChanged(sender, e);
        chMinimizeToTray.Checked = SettingsStore.GetMinimizeToTray();
        chVerboseLog.Checked = SettingsStore.GetVerboseLog();
        chStartMinimized.Checked = SettingsStore.GetStartMinimized();
        txtBackupFolder.Text = SettingsStore.GetBackupFolder();
        chShowProReminder.Checked = SettingsStore.GetShowProReminder();
        chAllowEnterpriseFeatures.Checked = SettingsStore.GetAllowEnterpriseFeatures();
        chAutoUpdate.Checked = SettingsStore.GetAutoUpdate();
        chTrackUsage.Checked = SettingsStore.GetTrackUsage();
        chPlaySounds.Checked = SettingsStore.GetPlaySounds();
        chConfirmExit.Checked = SettingsStore.GetConfirmExit();
        UpdateIntegrationControls(sender, e);
        txtLogFolder.Text = SettingsStore.GetLogFolder();
        bbiSendReport.Enabled = bbiRequestDaily.Enabled = SettingsStore.GetCurrentMode() == AppMode.Registered && SettingsStore.HasBasicLicense();
        bbiRequestMonthly.Enabled = SettingsStore.GetCurrentMode() == AppMode.Registered && SettingsStore.HasProLicense();
        bbiRequestTrades.Enabled = SettingsStore.GetCurrentMode() == AppMode.Registered && SettingsStore.HasEnterpriseLicense();
        lblReleaseNotesUrl.Text = SettingsStore.GetReleaseNotesUrl();
        lblLatestVersion.Text = SettingsStore.GetLatestVersion();
        lblDownloadUrl.Text = SettingsStore.GetDownloadUrl();
        chMonthlyReport.Checked = SettingsStore.GetMonthlyReport();
        chQuietHours.Checked = SettingsStore.GetQuietHours();
        cmbWeekStartDay.SelectedIndex = (int)SettingsStore.GetWeekStartDay();
        txtDateFormat.EditValue = SettingsStore.GetDateFormat();
    }

    private void btnOK_Click(Object sender, EventArgs e)
    {
        SettingsStore.SetInstallFolder(txtInstallFolder.Text);
        SettingsStore.SetCheckOnLaunch(chCheckOnLaunch.Checked);
        SettingsStore.SetMinimizeToTray(chMinimizeToTray.Checked);
        SettingsStore.SetBackupFolder(txtBackupFolder.Text);
        SettingsStore.SetShowProReminder(chShowProReminder.Checked);
        SettingsStore.SetAllowEnterpriseFeatures(chAllowEnterpriseFeatures.Checked);
        SettingsStore.SetAutoUpdate(chAutoUpdate.Checked);
        SettingsStore.SetTrackUsage(chTrackUsage.Checked);
        SettingsStore.SetVerboseLog(chVerboseLog.Checked);
        SettingsStore.SetStartMinimized(chStartMinimized.Checked);
        SettingsStore.SetConfirmExit(chConfirmExit.Checked);
        SettingsStore.SetPlaySounds(chPlaySounds.Checked);
        SettingsStore.SetLogFolder(txtLogFolder.Text);
        SettingsStore.SetUseProxy(chUseProxy.Checked);
        SettingsStore.SetShowSplash(chShowSplash.Checked);
        int proxyPort;
        if (Int32.TryParse(txtProxyPort.Text, out proxyPort))
        {
            SettingsStore.SetProxyPort(proxyPort);
        }
        SettingsStore.SetProxyHost(txtProxyHost.Text);
        SettingsStore.SetAllowRemote(chAllowRemote.Checked);
        SettingsStore.SetProxyUser(txtProxyUser.Text);
        SettingsStore.SetProxyPassword(txtProxyPassword.Text);
        SettingsStore.SetContactEmail(txtContactEmail.Text);
        SettingsStore.SetDailyReport(chDailyReport.Checked);
        SettingsStore.SetWeeklyReport(chWeeklyReport.Checked);
        SettingsStore.SetMonthlyReport(chMonthlyReport.Checked);
        SettingsStore.SetQuietHours(chQuietHours.Checked);
        SettingsStore.SetWeekStartDay((DayOfWeek)cmbWeekStartDay.SelectedIndex);
        SettingsStore.SetDateFormat(txtDateFormat.Text);

        if (SettingsStore.GetMinimizeToTray())
        {
            MetastockCache.ResetState();
        }

        RDPro.Properties.Settings.Default.Save();
        MainForm.GetInstance().SetAlertEnabled(SettingsStore.GetMinimizeToTray());

        DevExpress.XtraEditors.XtraMessageBox.Show(LocalizeHelper.GetText("You should restart the program to restore the settings", "Для восстановления настроек необходимо перезапустить программу"));
    }

    private void btnBackupFolder_Click(Object sender, EventArgs e)
    {
        FolderBrowserDialog folderDialog = new FolderBrowserDialog();
        folderDialog.ShowNewFolderButton = true;
        folderDialog.SelectedPath = txtBackupFolder.Text;

        if (folderDialog.ShowDialog() == DialogResult.OK)
        {
            String pathDirectory = folderDialog.SelectedPath;
            if (!pathDirectory.EndsWith("\\"))
            {
                pathDirectory += "\\";
            }
            txtBackupFolder.Text = pathDirectory;
        }
    }

    private void btnInstallFolder_Click(Object sender, EventArgs e)
    {
        FolderBrowserDialog folderDialog = new FolderBrowserDialog();
        folderDialog.ShowNewFolderButton = true;
        folderDialog.SelectedPath = SettingsStore.GetInstallFolder();

        if (folderDialog.ShowDialog() == DialogResult.OK)
        {
            txtInstallFolder.EditValue = folderDialog.SelectedPath;
            if (!txtInstallFolder.Text.EndsWith("\\"))
            {
                txtInstallFolder.Text += "\\";
            }
        }
    }

    private void UpdateIntegrationControls(Object sender, EventArgs e)
    {
        txtBackupFolder.Enabled = btnLaunchComponent.Enabled = chConfirmExit.Enabled = chAutoUpdate.Enabled = chTrackUsage.Enabled =
            chVerboseLog.Enabled = chPlaySounds.Enabled = chStartMinimized.Enabled = btnInstallComponent.Enabled = btnBackupFolder.Enabled = chMinimizeToTray.Checked;
        chShowProReminder.Enabled = chMinimizeToTray.Checked && SettingsStore.HasProLicense();
        chAllowEnterpriseFeatures.Enabled = chMinimizeToTray.Checked && SettingsStore.HasEnterpriseLicense();
        if (btnInstallComponent.Enabled)
        {
            btnInstallComponent.Enabled = !File.Exists(SettingsStore.GetInstallFolder() + "Uninstall.exe");
        }
    }

    private void lnkSupport_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
    {
        System.Diagnostics.Process.Start(lnkSupport.Text);
    }

    private void btnInstallComponent_Click(Object sender, EventArgs e)
    {
        String componentPath = SettingsStore.GetInstallFolder() + "Component.exe";
        AppInfo.ExtractResource("Component.exe", componentPath);
        AppInfo.RunSetup(componentPath);
        ShowMessageBox("The component has been installed to the folder " + SettingsStore.GetInstallFolder(),
                       "Компонент установлен в папку " + SettingsStore.GetInstallFolder(),
                       "Component",
                       "Компонент",
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Exclamation);
    }

    private void chUseProxy_CheckedChanged(Object sender, EventArgs e)
    {
        if (chUseProxy.Checked)
        {
            chShowSplash.Properties.ReadOnly = false;
            txtProxyHost.Properties.ReadOnly = chShowSplash.Checked;
            txtProxyPort.Properties.ReadOnly = chShowSplash.Checked;
            chAllowRemote.Properties.ReadOnly = false;
            txtProxyUser.Properties.ReadOnly = chAllowRemote.Checked;
            txtProxyPassword.Properties.ReadOnly = chAllowRemote.Checked;
            txtContactEmail.Properties.ReadOnly = chAllowRemote.Checked;
            return;
        }
        chShowSplash.Properties.ReadOnly = true;
        txtProxyHost.Properties.ReadOnly = true;
        txtProxyPort.Properties.ReadOnly = true;
        chAllowRemote.Properties.ReadOnly = true;
        txtProxyUser.Properties.ReadOnly = true;
        txtProxyPassword.Properties.ReadOnly = true;
        txtContactEmail.Properties.ReadOnly = true;
    }

    private void chShowSplash_CheckedChanged(Object sender, EventArgs e)
    {
        txtProxyHost.Properties.ReadOnly = chShowSplash.Checked;
        txtProxyPort.Properties.ReadOnly = chShowSplash.Checked;
    }

    private void chAllowRemote_CheckedChanged(Object sender, EventArgs e)
    {
        txtProxyUser.Properties.ReadOnly = chAllowRemote.Checked;
        txtProxyPassword.Properties.ReadOnly = chAllowRemote.Checked;
        txtContactEmail.Properties.ReadOnly = chAllowRemote.Checked;
    }

    private void InstallPlugin(long bits)
    {
        while (Process.GetProcessesByName("MetaStock").Length != 0)
        {
            if (XtraMessageBox.Show(this,
                                    LocalizeHelper.GetText("Please close the charting program before installing the plug-in.", "Закройте программу построения графиков перед установкой модуля."),
                                    LocalizeHelper.GetText("Warning", "Внимание"),
                                    MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
            {
                return;
            }
        }
        String setupName = "PluginSetup" + bits + ".exe";
        String setupPath = SettingsStore.GetInstallFolder() + setupName;
        AppInfo.ExtractResource(setupName, setupPath);
        bool copied = false;
        if (!string.IsNullOrEmpty(SettingsStore.GetLogFolder()) && Directory.Exists(SettingsStore.GetLogFolder()))
        {
            AppInfo.RunSetup(setupPath, false);
            try
            {
                File.Copy(SettingsStore.GetInstallFolder() + "Plugin.dll", SettingsStore.GetLogFolder() + "Plugin.dll", true);
                copied = true;
            }
            catch
            {
                copied = false;
            }
        }
        if (!copied)
        {
            ShowMessageBox("The " + bits + "-bit plug-in setup will now be started.",
                           "Сейчас будет запущена установка " + bits + "-битного модуля.",
                           "Setup",
                           "Установка",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Exclamation);
            Process.Start(setupPath);
            return;
        }
        ShowMessageBox("The plug-in has been installed to the folder " + SettingsStore.GetLogFolder(),
                       "Модуль установлен в папку " + SettingsStore.GetLogFolder(),
                       "Setup",
                       "Установка",
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Exclamation);
        DatabaseManager.CleanupRegistryEntries();
    }

    private void bbiInstallPlugin32_ItemClick(Object sender, ItemClickEventArgs e)
    {
        InstallPlugin(32L);
    }

    private void bbiInstallPlugin64_ItemClick(Object sender, ItemClickEventArgs e)
    {
        InstallPlugin(64L);
    }

    private void btnTools_Click(Object sender, EventArgs e)
    {
        bbiRunTool1_ItemClick(null, null);
    }

    private void bbiRunTool1_ItemClick(Object sender, ItemClickEventArgs e)
    {
        String toolPath = SettingsStore.GetInstallFolder() + "Tool1.exe";
        AppInfo.ExtractResource("Tool1.exe", toolPath);
        ShowMessageBox("The tool will now be started.",
                       "Сейчас будет запущена утилита.",
                       "Setup",
                       "Установка",
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Exclamation);
        Process.Start(toolPath);
    }

    private void bbiRunTool2_ItemClick(Object sender, ItemClickEventArgs e)
    {
        String toolPath = SettingsStore.GetInstallFolder() + "Tool2.exe";
        AppInfo.ExtractResource("Tool2.exe", toolPath);
        ShowMessageBox("The tool will now be started.",
                       "Сейчас будет запущена утилита.",
                       "Setup",
                       "Установка",
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Exclamation);
        Process.Start(toolPath);
    }

    private void btnLogFolder_Click(Object sender, EventArgs e)
    {
        FolderBrowserDialog folderDialog = new FolderBrowserDialog();
        folderDialog.ShowNewFolderButton = true;
        folderDialog.SelectedPath = txtLogFolder.Text;

        if (folderDialog.ShowDialog() == DialogResult.OK)
        {
            txtLogFolder.Text = folderDialog.SelectedPath;
            if (!txtLogFolder.Text.EndsWith("\\"))
            {
                txtLogFolder.Text += "\\";
            }
        }
    }

    private void btnLaunchComponent_Click(Object sender, EventArgs e)
    {
        String filePath = SettingsStore.GetInstallFolder() + "Uninstall.exe";
        if (File.Exists(filePath))
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(filePath);
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            try
            {
                Process.Start(startInfo);
            }
            catch (Win32Exception ex)
            {
                if (ex.NativeErrorCode == 1223)
                {
                    BaseForm.ShowLocalizedMessage("The operation was cancelled by the user.", "Операция отменена пользователем.");
                }
                else
                {
                    throw;
                }
            }
        }
    }

    private void btnSendReport_Click(Object sender, EventArgs e)
    {
        ReportService.SendReport();
    }

    private void btnInstallPlugin_Click(Object sender, EventArgs e)
    {
        InstallPlugin(32L);
    }

    private void ExtractSetup(long bits)
    {
        String setupName = "PluginSetup" + bits + ".exe";
        String setupPath = SettingsStore.GetInstallFolder() + setupName;
        AppInfo.ExtractResource(setupName, setupPath);
        Process.Start(setupPath);
    }

    private void bbiExtractSetup64_ItemClick(Object sender, ItemClickEventArgs e)
    {
        ExtractSetup(64L);
    }

    private void bbiExtractSetup32_ItemClick(Object sender, ItemClickEventArgs e)
    {
        ExtractSetup(32L);
    }

    private void btnExtractSetup_Click(Object sender, EventArgs e)
    {
        ExtractSetup(32L);
    }

    private void bbiRequestDaily_ItemClick(Object sender, ItemClickEventArgs e)
    {
        PeriodKey[] keys = new PeriodKey[] { new PeriodKey(ConnectionKind.D, 1L) };
        ReportService.RequestReports(new List<PeriodKey>(keys));
    }

    private void bbiRequestMonthly_ItemClick(Object sender, ItemClickEventArgs e)
    {
        List<PeriodKey> keys = new List<PeriodKey>();
        for (int i = 1; i <= SettingsStore.GetRetryCount(); i++)
        {
            keys.Add(new PeriodKey(ConnectionKind.M, i));
        }
        ReportService.RequestReports(keys);
    }

    private void bbiRequestTrades_ItemClick(Object sender, ItemClickEventArgs e)
    {
        List<PeriodKey> keys = new List<PeriodKey>();
        for (int i = 1; i <= SettingsStore.GetRetryCount(); i++)
        {
            keys.Add(new PeriodKey(ConnectionKind.T, i));
        }
        ReportService.RequestReports(keys);
    }

    private void bbiSendReport_ItemClick(Object sender, ItemClickEventArgs e)
    {
        ReportService.SendReport();
    }
}
