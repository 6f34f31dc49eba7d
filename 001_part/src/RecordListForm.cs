/*
 * Shows notification records in a paged grid, fetched from TradingApi by record type and page
 * number. LoadData is the one fetch path: it reads the type filter and the page combo, requests
 * that page, rebuilds the page list when page 1 is loaded, and binds the decoded NotificationItem
 * rows. The first, previous, next and end buttons only change coPage's value, and the combo's
 * SelectedValueChanged handler then reloads unless isInit is set. Double-clicking a row opens it
 * in a dialog and marks it read, which the cell drawing shows by no longer using bold text.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using WelreTro.Utils;
using WelreTro.Data;
using WelreTro.Metastock.Format;

public sealed class RecordListForm : BaseForm
{
    private IContainer components;
    private DevExpress.XtraGrid.GridControl gridControl1;
    private GridView gridView1;
    private GridColumn iconColum;
    private GridColumn colRead;
    private GridColumn colDate;
    private SimpleButton btnEdit;
    private GridColumn colTitle;
    private SimpleButton btnSearch;
    private LookUpEdit editTypes;
    private LabelControl lblResult;
    private PanelControl panelNavigator;
    private SimpleButton btnEnd;
    private LabelControl lblCurrencyCount;
    private SimpleButton btnNextPage;
    private ComboBoxEdit coPage;
    private SimpleButton btnPrePage;
    private SimpleButton btnFirst;
    private PanelControl panelExport;
    private SimpleButton btnExport;
    private PanelControl panelNavigator2;
    private SimpleButton btnRefresh;
    private ImageList imageList1;
    private RepositoryItemLookUpEdit edit;
    private GridColumn ReadType;
    private RepositoryItemImageComboBox imageCombo;
    /// <summary>
    /// Set only when page 1 is loaded, and used as the upper bound by the next and end buttons.
    /// </summary>
    private int pageCount;
    /// <summary>
    /// Starts true so that page changes made while the form is being built or while LoadData runs
    /// do not start another load.
    /// </summary>
    private bool isInit = true;
    /// <summary>
    /// Created on first use from an unread cell's font and reused for every unread row, so it has
    /// to be disposed with the form.
    /// </summary>
    private Font boldFont;

    public RecordListForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        if (disposing && boldFont != null)
        {
            boldFont.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordListForm));
        this.gridControl1 = new DevExpress.XtraGrid.GridControl();
        this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.iconColum = new DevExpress.XtraGrid.Columns.GridColumn();
        this.ReadType = new DevExpress.XtraGrid.Columns.GridColumn();
        this.imageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        this.colRead = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
        this.edit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
        this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
        this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
        this.editTypes = new DevExpress.XtraEditors.LookUpEdit();
        this.lblResult = new DevExpress.XtraEditors.LabelControl();
        this.panelNavigator = new DevExpress.XtraEditors.PanelControl();
        this.btnEnd = new DevExpress.XtraEditors.SimpleButton();
        this.lblCurrencyCount = new DevExpress.XtraEditors.LabelControl();
        this.btnNextPage = new DevExpress.XtraEditors.SimpleButton();
        this.coPage = new DevExpress.XtraEditors.ComboBoxEdit();
        this.btnPrePage = new DevExpress.XtraEditors.SimpleButton();
        this.btnFirst = new DevExpress.XtraEditors.SimpleButton();
        this.panelExport = new DevExpress.XtraEditors.PanelControl();
        this.btnExport = new DevExpress.XtraEditors.SimpleButton();
        this.panelNavigator2 = new DevExpress.XtraEditors.PanelControl();
        this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
        ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.imageCombo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.edit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.editTypes.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelNavigator)).BeginInit();
        this.panelNavigator.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.coPage.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelExport)).BeginInit();
        this.panelExport.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.panelNavigator2)).BeginInit();
        this.panelNavigator2.SuspendLayout();
        this.SuspendLayout();
        // 
        // gridControl1
        // 
        resources.ApplyResources(this.gridControl1, "gridControl1");
        this.gridControl1.MainView = this.gridView1;
        this.gridControl1.Name = "gridControl1";
        this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.edit,
            this.imageCombo});
        this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
        // 
        // gridView1
        // 
        this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.iconColum,
            this.ReadType,
            this.colRead,
            this.colDate,
            this.colTitle});
        this.gridView1.GridControl = this.gridControl1;
        this.gridView1.Images = this.imageList1;
        this.gridView1.Name = "gridView1";
        this.gridView1.OptionsBehavior.Editable = false;
        this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.gridView1.OptionsView.ShowGroupPanel = false;
        this.gridView1.OptionsView.ShowIndicator = false;
        this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
        this.gridView1.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
        // 
        // iconColum
        // 
        this.iconColum.AppearanceCell.Options.UseTextOptions = true;
        this.iconColum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        resources.ApplyResources(this.iconColum, "iconColum");
        this.iconColum.FieldName = "SEN";
        this.iconColum.Name = "iconColum";
        this.iconColum.OptionsColumn.FixedWidth = true;
        this.iconColum.OptionsColumn.ReadOnly = true;
        // 
        // ReadType
        // 
        resources.ApplyResources(this.ReadType, "ReadType");
        this.ReadType.ColumnEdit = this.imageCombo;
        this.ReadType.FieldName = "TypeCode";
        this.ReadType.Name = "ReadType";
        // 
        // imageCombo
        // 
        resources.ApplyResources(this.imageCombo, "imageCombo");
        this.imageCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageCombo.Buttons"))))});
        this.imageCombo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("resource.IN_AND_LOCAL1"), "0", ((int)(resources.GetObject("resource.SELECTED_INFOS")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("resource.IN_AND_LOCAL"), "1", ((int)(resources.GetObject("resource.IN_AND_LOCAL2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("resource.IN_NOT_LOCAL1"), "2", ((int)(resources.GetObject("resource.IN_NOT_LOCAL1.ImageIndex")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("resource.IN_NOT_LOCAL"), "3", ((int)(resources.GetObject("resource.IN_NOT_LOCAL2"))))});
        this.imageCombo.Name = "imageCombo";
        this.imageCombo.SmallImages = this.imageList1;
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList1.Images.SetKeyName(0, "lc");
        this.imageList1.Images.SetKeyName(1, "all");
        this.imageList1.Images.SetKeyName(2, "online");
        this.imageList1.Images.SetKeyName(3, "net");
        // 
        // colRead
        // 
        resources.ApplyResources(this.colRead, "colRead");
        this.colRead.FieldName = "Read";
        this.colRead.Name = "colRead";
        this.colRead.OptionsColumn.ReadOnly = true;
        // 
        // colDate
        // 
        this.colDate.AppearanceHeader.Options.UseTextOptions = true;
        this.colDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        resources.ApplyResources(this.colDate, "colDate");
        this.colDate.DisplayFormat.FormatString = "f";
        this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.colDate.FieldName = "CreatedDate";
        this.colDate.Name = "colDate";
        this.colDate.OptionsColumn.FixedWidth = true;
        this.colDate.OptionsColumn.ReadOnly = true;
        // 
        // colTitle
        // 
        resources.ApplyResources(this.colTitle, "colTitle");
        this.colTitle.FieldName = "TITLE";
        this.colTitle.Name = "colTitle";
        // 
        // edit
        // 
        resources.ApplyResources(this.edit, "edit");
        this.edit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edit.Buttons"))))});
        this.edit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("LookUpColumnInfo.Caption"), resources.GetString("LookUpColumnInfo.Caption")),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("LookUpColumnInfo.Caption1"), resources.GetString("LookUpColumnInfo.Caption1"))});
        this.edit.DisplayMember = "TypeName";
        this.edit.Name = "edit";
        this.edit.ValueMember = "TypeId";
        // 
        // btnEdit
        // 
        resources.ApplyResources(this.btnEdit, "btnEdit");
        this.btnEdit.Name = "btnEdit";
        this.btnEdit.Click += new System.EventHandler(this.CloseButton_Click);
        // 
        // btnSearch
        // 
        resources.ApplyResources(this.btnSearch, "btnSearch");
        this.btnSearch.Name = "btnSearch";
        this.btnSearch.Click += new System.EventHandler(this.SearchButton_Click);
        // 
        // editTypes
        // 
        resources.ApplyResources(this.editTypes, "editTypes");
        this.editTypes.Name = "editTypes";
        this.editTypes.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        this.editTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editTypes.Properties.Buttons"))))});
        this.editTypes.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("LookUpColumnInfo.Caption2"), resources.GetString("LookUpColumnInfo.Caption2")),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("LookUpColumnInfo.Caption3"), resources.GetString("LookUpColumnInfo.Caption3"))});
        this.editTypes.Properties.DisplayMember = "TypeName";
        this.editTypes.Properties.NullText = resources.GetString("resource.ALL");
        this.editTypes.Properties.ValueMember = "RT";
        // 
        // lblResult
        // 
        this.lblResult.Appearance.Options.UseTextOptions = true;
        this.lblResult.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.lblResult, "lblResult");
        this.lblResult.Name = "lblResult";
        // 
        // panelNavigator
        // 
        resources.ApplyResources(this.panelNavigator, "panelNavigator");
        this.panelNavigator.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.panelNavigator.Controls.Add(this.btnEnd);
        this.panelNavigator.Controls.Add(this.lblCurrencyCount);
        this.panelNavigator.Controls.Add(this.btnNextPage);
        this.panelNavigator.Controls.Add(this.coPage);
        this.panelNavigator.Controls.Add(this.btnPrePage);
        this.panelNavigator.Controls.Add(this.btnFirst);
        this.panelNavigator.Name = "panelNavigator";
        // 
        // btnEnd
        // 
        this.btnEnd.Image = ImageResources.GetLastPageImage();
        this.btnEnd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
        resources.ApplyResources(this.btnEnd, "btnEnd");
        this.btnEnd.Name = "btnEnd";
        this.btnEnd.Click += new System.EventHandler(this.EndButton_Click);
        // 
        // lblCurrencyCount
        // 
        resources.ApplyResources(this.lblCurrencyCount, "lblCurrencyCount");
        this.lblCurrencyCount.Name = "lblCurrencyCount";
        // 
        // btnNextPage
        // 
        this.btnNextPage.Image = ImageResources.GetNextPageImage();
        this.btnNextPage.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
        resources.ApplyResources(this.btnNextPage, "btnNextPage");
        this.btnNextPage.Name = "btnNextPage";
        this.btnNextPage.Click += new System.EventHandler(this.NextButton_Click);
        // 
        // coPage
        // 
        resources.ApplyResources(this.coPage, "coPage");
        this.coPage.Name = "coPage";
        this.coPage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("coPage.Properties.Buttons"))))});
        this.coPage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.coPage.SelectedValueChanged += new System.EventHandler(this.PageCombo_SelectedValueChanged);
        // 
        // btnPrePage
        // 
        this.btnPrePage.Image = ImageResources.GetPreviousPageImage();
        this.btnPrePage.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
        resources.ApplyResources(this.btnPrePage, "btnPrePage");
        this.btnPrePage.Name = "btnPrePage";
        this.btnPrePage.Click += new System.EventHandler(this.PrevButton_Click);
        // 
        // btnFirst
        // 
        this.btnFirst.Image = ImageResources.GetFirstPageImage();
        this.btnFirst.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
        resources.ApplyResources(this.btnFirst, "btnFirst");
        this.btnFirst.Name = "btnFirst";
        this.btnFirst.Click += new System.EventHandler(this.FirstButton_Click);
        // 
        // panelExport
        // 
        resources.ApplyResources(this.panelExport, "panelExport");
        this.panelExport.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.panelExport.Controls.Add(this.btnExport);
        this.panelExport.Name = "panelExport";
        // 
        // btnExport
        // 
        this.btnExport.Image = ImageResources.GetExportImage();
        this.btnExport.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
        resources.ApplyResources(this.btnExport, "btnExport");
        this.btnExport.Name = "btnExport";
        this.btnExport.Click += new System.EventHandler(this.ExportButton_Click);
        // 
        // panelNavigator2
        // 
        resources.ApplyResources(this.panelNavigator2, "panelNavigator2");
        this.panelNavigator2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.panelNavigator2.Controls.Add(this.btnRefresh);
        this.panelNavigator2.Name = "panelNavigator2";
        // 
        // btnRefresh
        // 
        this.btnRefresh.Image = ImageResources.GetRefreshImage();
        this.btnRefresh.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
        resources.ApplyResources(this.btnRefresh, "btnRefresh");
        this.btnRefresh.Name = "btnRefresh";
        this.btnRefresh.Click += new System.EventHandler(this.RefreshButton_Click);
        // 
        // RecordListForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelExport);
        this.Controls.Add(this.panelNavigator2);
        this.Controls.Add(this.lblResult);
        this.Controls.Add(this.panelNavigator);
        this.Controls.Add(this.editTypes);
        this.Controls.Add(this.btnSearch);
        this.Controls.Add(this.gridControl1);
        this.Controls.Add(this.btnEdit);
        this.SetBottomPanel(true);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "RecordListForm";
        this.Load += new System.EventHandler(this.Form_Load);
        ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.imageCombo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.edit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.editTypes.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelNavigator)).EndInit();
        this.panelNavigator.ResumeLayout(false);
        this.panelNavigator.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.coPage.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelExport)).EndInit();
        this.panelExport.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.panelNavigator2)).EndInit();
        this.panelNavigator2.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    /// <summary>
    /// CloseClick
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CloseButton_Click(object sender, EventArgs e)
    { Close(); }
    #region

    private void Form_Load(object sender, EventArgs e)
    {
        // The type list is bound before the first load, but no type is selected yet, so the first
        // request sends an empty type value.
        editTypes.Properties.DataSource = TradingApi.GetRecordTypes();
        LoadData();
    }

    private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        // Only the Read column is restyled, and every other cell keeps its default appearance.
        if (e.Column != colRead)
        {
            return;
        }

        NotificationItem info = (NotificationItem)gridView1.GetRow(e.RowHandle);
        if (info == null)
            return;
        // Read is compared through its string form, so only a value of 0 gives bold text and any
        // other value draws normally.
        switch (info.Read.ToString())
        {
            case "0":
                if (boldFont == null)
                {
                    boldFont = new Font(e.Appearance.Font, FontStyle.Bold);
                }
                e.Appearance.Font = boldFont;
                break;
            default: break;
        }

    }
    #endregion

    #region

    private void GridView_DoubleClick(object sender, EventArgs e)
    {
        
        if (gridView1.SelectedRowsCount > 0)
        {
            // With several rows selected, only the first selected row is opened.
            int nSelect = gridView1.GetSelectedRows()[0];

            NotificationItem info = (NotificationItem)gridView1.GetRow(nSelect);

            NotificationBrowserForm f = new NotificationBrowserForm(info);
            f.ShowDialog();
            f.Dispose();

            // Only the in-memory item is marked read, and RefreshRow repaints the row so
            // CustomDrawCell stops drawing it bold.
            if (info.Read == 0)
            {
                info.Read = 1;

                gridView1.RefreshRow(nSelect);
            }
        }
    }

    private void SearchButton_Click(object sender, EventArgs e)
    {
        // A new search always restarts at page 1 so that LoadData rebuilds the page list for the
        // new filter.
        coPage.EditValue = 1;
        LoadData();
    }

    private void LoadData()
    {
        isInit = true;

        // The cast below needs an int, so a missing or non-positive page falls back to 1.
        if (coPage.EditValue == null || (int)coPage.EditValue < 1)
        {
            coPage.EditValue = 1;
        }
        string value = string.Empty;
        if (editTypes.EditValue != null)
        {
            value = editTypes.EditValue.ToString();
        }
        
        LoginResponse result = TradingApi.GetNoticePage(value, (int)coPage.EditValue);
        if (result.Status == ResultCode.Success)
        {
            if ((int)coPage.EditValue == 1)
            {
                // For example, when Fields[1] is "3", the combo gets items 1, 2 and 3, and the
                // label shows 3 pages; later pages reuse this list.
                pageCount = int.Parse(result.Fields[1]);

                coPage.Properties.Items.Clear();
                List<int> tmpList = new List<int>();
                for (int i = 1; i <= pageCount; i++)
                {
                    tmpList.Add(i);
                }
                this.coPage.Properties.Items.AddRange(tmpList.ToArray());
                
                lblCurrencyCount.Text = "共 " + pageCount.ToString() + " 页";
            }
            // Fields[0] carries the encoded rows for the requested page.
            gridControl1.DataSource = WelreTro.Data.DataParserHelper.DecodeArray<NotificationItem>(result.Fields[0]);
        }
        else
        {
            // On failure the grid keeps the rows it already had.
            ShowResponseError(result);
        }
        

        isInit = false;
    }

    private void FirstButton_Click(object sender, EventArgs e)
    {
        if ((int)coPage.EditValue != 1)
        {
            coPage.EditValue = 1;
        }
    }

    private void PrevButton_Click(object sender, EventArgs e)
    {
        int value = (int)coPage.EditValue;
        if (value > 1)
        {
            coPage.EditValue = value - 1;
        }
    }

    private void NextButton_Click(object sender, EventArgs e)
    {
        int value = (int)coPage.EditValue;
        // On page 3 of 3, for example, nothing changes, so no reload is triggered.
        if (value < pageCount)
        {
            coPage.EditValue = value + 1;
        }
    }

    private void EndButton_Click(object sender, EventArgs e)
    {
        if ((int)coPage.EditValue != pageCount)
        {
            coPage.EditValue = pageCount;
        }
    }

    private void PageCombo_SelectedValueChanged(object sender, EventArgs e)
    {
        // This skips the change events raised while LoadData or form setup sets the page itself.
        if (isInit)
        { return; }

        LoadData();
    }

    /// <summary>
    /// 讲表格式的信息数据 导出到EXCEL表格
    /// </summary>
    /// <returns></returns>
    public string ExportToExcel()
    {
        SaveFileDialog save = new SaveFileDialog();
        save.Filter = Language.getLanguageString("FILE_FILTER_EXCEL");
        // Returns null when the dialog is cancelled, and otherwise returns the chosen path after
        // exporting.
        if (save.ShowDialog(this) != DialogResult.OK)
        {
            save.Dispose();
            return null;
        }

        string path = save.FileName;
        save.Dispose();

        if (path != null)
        {
            string extension = System.IO.Path.GetExtension(path);
            // The comparison is exact, so only a lowercase ".xls" extension uses the older format,
            // and any other extension is written as xlsx.
            if (extension == ".xls")
            {
                XlsExportOptions xlsOptions = new XlsExportOptions();
                xlsOptions.ShowGridLines = true;
                xlsOptions.SheetName = "sheet1";
                gridControl1.ExportToXls(path, xlsOptions);
            }
            else
            {
                XlsxExportOptions xlsOptions = new XlsxExportOptions();
                xlsOptions.ShowGridLines = true;
                xlsOptions.SheetName = "sheet1";
                gridControl1.ExportToXlsx(path, xlsOptions);
            }
        }

        return path;
    }

    /// <summary>
    /// 导出按钮触发事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ExportButton_Click(object sender, EventArgs e)
    {
        ExportToExcel();
    }
    /// <summary>
    /// 刷新按钮触发事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RefreshButton_Click(object sender, EventArgs e)
    { LoadData(); }

    #endregion

}
