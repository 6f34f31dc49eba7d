/*
 * Shows one record in a read-only form and offers three actions on it, all driven by responses
 * from TradingApi. On Load, the category and product lookups get their data sources first.
 * LoadRecord then fetches the record by recordId, fills the fields, sets the status text and
 * enables the buttons. UpdateFromProduct copies values from the selected product row and sets the
 * category, whose change handler fills the description. Each successful action reloads the record
 * so the status and buttons stay current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using WelreTro.Utils;

public sealed class RecordEditForm : BaseForm
{
	private IContainer components;
	private LabelControl productLabel;
	private LabelControl productSecondValueLabel;
	private TextEdit productSecondValueEdit;
	private LabelControl productFirstValueLabel;
	private TextEdit productFirstValueEdit;
	private LabelControl descriptionLabel;
	private MemoEdit descriptionMemo;
	private LabelControl codeLabel;
	private TextEdit codeEdit;
	private TextEdit idEdit;
	private LabelControl idLabel;
	private LabelControl recordSecondValueLabel;
	private TextEdit recordSecondValueEdit;
	private LabelControl recordFirstValueLabel;
	private TextEdit recordFirstValueEdit;
	private SimpleButton openButton;
	private LookUpEdit categoryLookUp;
	private LabelControl categoryLabel;
	private LookUpEdit productLookUp;
	private LabelControl statusLabel;
	private TextEdit statusEdit;
	private SimpleButton confirmButton;
	private SimpleButton viewButton;
	/// <summary>
	/// Stays empty when the parameterless constructor is used, so LoadRecord then queries with
	/// nothing between its two fixed strings.
	/// </summary>
	private string recordId = string.Empty;

	public RecordEditForm()
	{
		this.InitializeComponent();
	}

	public RecordEditForm(string recordId)
	{
		this.InitializeComponent();
		this.recordId = recordId;
	}

	/// <summary>
	/// The lookups are filled before LoadRecord because UpdateFromProduct needs productLookUp to
	/// resolve a selected row. A failed call shows its error, but loading still continues.
	/// </summary>
	private void OnFormLoad(object sender, EventArgs e)
	{
		LoginResponse response = TradingApi.GetRegionInfo();
		if (response.Status == ResultCode.Success)
		{
			this.categoryLookUp.Properties.DataSource = TradingApi.ParseDataTable(response.Fields[0].ToString());
		}
		else
		{
			BaseForm.ShowResponseError(response);
		}
		response = TradingApi.GetProducts();
		if (response.Status == ResultCode.Success)
		{
			this.productLookUp.Properties.DataSource = TradingApi.ParseDataTable(response.Fields[0].ToString());
		}
		else
		{
			BaseForm.ShowResponseError(response);
		}
		this.LoadRecord();
	}

	private void LoadRecord()
	{
		// The query wraps recordId between two fixed strings. Rows[0] assumes the parsed table has
		// at least one row and throws if it is empty.
		LoginResponse response = TradingApi.GetRegionInfoFor(CallerInspector.GetString(-1676016758) + this.recordId + CallerInspector.GetString(-1676016751));
		if (response.Status == ResultCode.Success)
		{
			DataRow dataRow = TradingApi.ParseDataTable(response.Fields[0].ToString()).Rows[0];
			this.idEdit.EditValue = this.recordId;
			this.productLookUp.EditValue = dataRow[CallerInspector.GetString(-1676008204)];
			this.codeEdit.EditValue = dataRow[CallerInspector.GetString(-1676017047)];
			this.recordSecondValueEdit.EditValue = dataRow[CallerInspector.GetString(-1676008283)];
			this.recordFirstValueEdit.EditValue = dataRow[CallerInspector.GetString(-1676008238)];
			string text;
			// Each of three status values maps to a localized text. Any other value leaves
			// statusEdit unchanged.
			if ((text = dataRow[CallerInspector.GetString(-1676017028)].ToString()) != null)
			{
				if (!(text == CallerInspector.GetString(-1676017074)))
				{
					if (!(text == CallerInspector.GetString(-1676017060)))
					{
						if (text == CallerInspector.GetString(-1676017107))
						{
							this.statusEdit.EditValue = LocalizeHelper.GetText(CallerInspector.GetString(-1676016952), CallerInspector.GetString(-1676016929));
						}
					}
					else
					{
						this.statusEdit.EditValue = LocalizeHelper.GetText(CallerInspector.GetString(-1676017134), CallerInspector.GetString(-1676016901));
					}
				}
				else
				{
					this.statusEdit.EditValue = LocalizeHelper.GetText(CallerInspector.GetString(-1676017091), CallerInspector.GetString(-1676017148));
				}
			}
			// All three buttons share one flag, true only when the status equals the value tested
			// first above.
			this.openButton.Enabled = (this.viewButton.Enabled = (this.confirmButton.Enabled = (dataRow[CallerInspector.GetString(-1676017028)].ToString() == CallerInspector.GetString(-1676017074))));
			// Runs after productLookUp.EditValue is set, so the selected row matches this record's
			// product.
			this.UpdateFromProduct();
			return;
		}
		BaseForm.ShowResponseError(response);
	}

	/// <summary>
	/// The first response field is passed to Process.Start as a file name. The record is then
	/// reloaded so status and buttons reflect the change.
	/// </summary>
	private void OnOpenButtonClick(object sender, EventArgs e)
	{
		LoginResponse response = TradingApi.GetOrders(this.recordId);
		if (response.Status == ResultCode.Success)
		{
			string filename = response.Fields[0].ToString();
			Process.Start(filename);
			this.LoadRecord();
			return;
		}
		BaseForm.ShowResponseError(response);
	}

	/// <summary>
	/// If no product is selected, the product fields and category keep their previous values.
	/// Setting categoryLookUp.EditValue raises OnCategoryChanged.
	/// </summary>
	private void UpdateFromProduct()
	{
		if (this.productLookUp.GetSelectedDataRow() != null)
		{
			DataRow row = ((DataRowView)this.productLookUp.GetSelectedDataRow()).Row;
			this.productFirstValueEdit.EditValue = row[CallerInspector.GetString(-1676008238)];
			this.productSecondValueEdit.EditValue = row[CallerInspector.GetString(-1676008283)];
			this.categoryLookUp.EditValue = row[CallerInspector.GetString(-1676003791)];
		}
	}

	/// <summary>
	/// Nothing is sent unless the user picks OK. On success a message is shown and the record is
	/// reloaded.
	/// </summary>
	private void OnConfirmButtonClick(object sender, EventArgs e)
	{
		if (BaseForm.ShowMessageBoxOnWindow(this, CallerInspector.GetString(-1676016977), CallerInspector.GetString(-1676017308), CallerInspector.GetString(-1676009203), CallerInspector.GetString(-1676009198), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
		{
			LoginResponse response = TradingApi.GetAccountInfo(this.recordId);
			if (response.Status == ResultCode.Success)
			{
				BaseForm.ShowMessageWithCaptionOnWindow(this, CallerInspector.GetString(-1676017328), CallerInspector.GetString(-1676017403), CallerInspector.GetString(-1676009329), CallerInspector.GetString(-1676009313));
				this.LoadRecord();
				return;
			}
			BaseForm.ShowResponseError(response);
		}
	}

	private void OnViewButtonClick(object sender, EventArgs e)
	{
		// The dialog is modal, so Dispose runs only after it closes.
		HtmlViewerForm viewerForm = new HtmlViewerForm(this.recordId);
		viewerForm.ShowDialog();
		viewerForm.Dispose();
	}

	private void OnCategoryChanged(object sender, EventArgs e)
	{
		// A null selection leaves the description unchanged. Otherwise every occurrence of one
		// fixed substring is replaced by another before display.
		if (this.categoryLookUp.GetSelectedDataRow() != null)
		{
			DataRow row = ((DataRowView)this.categoryLookUp.GetSelectedDataRow()).Row;
			this.descriptionMemo.EditValue = row[CallerInspector.GetString(-1676008265)].ToString().Replace(CallerInspector.GetString(-1676008956), CallerInspector.GetString(-1676008932));
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Every Properties.BeginInit is paired with an EndInit at the end. The lookups are read-only,
	/// so their values change only through code. The Load, EditValueChanged and Click handlers are
	/// attached here.
	/// </summary>
	private void InitializeComponent()
	{
		this.descriptionLabel = new LabelControl();
		this.descriptionMemo = new MemoEdit();
		this.productSecondValueLabel = new LabelControl();
		this.productSecondValueEdit = new TextEdit();
		this.productFirstValueLabel = new LabelControl();
		this.productFirstValueEdit = new TextEdit();
		this.productLabel = new LabelControl();
		this.codeLabel = new LabelControl();
		this.codeEdit = new TextEdit();
		this.idEdit = new TextEdit();
		this.idLabel = new LabelControl();
		this.recordSecondValueLabel = new LabelControl();
		this.recordSecondValueEdit = new TextEdit();
		this.recordFirstValueLabel = new LabelControl();
		this.recordFirstValueEdit = new TextEdit();
		this.categoryLookUp = new LookUpEdit();
		this.categoryLabel = new LabelControl();
		this.productLookUp = new LookUpEdit();
		this.statusLabel = new LabelControl();
		this.statusEdit = new TextEdit();
		this.confirmButton = new SimpleButton();
		this.viewButton = new SimpleButton();
		this.openButton = new SimpleButton();
		((ISupportInitialize)this.descriptionMemo.Properties).BeginInit();
		((ISupportInitialize)this.productSecondValueEdit.Properties).BeginInit();
		((ISupportInitialize)this.productFirstValueEdit.Properties).BeginInit();
		((ISupportInitialize)this.codeEdit.Properties).BeginInit();
		((ISupportInitialize)this.idEdit.Properties).BeginInit();
		((ISupportInitialize)this.recordSecondValueEdit.Properties).BeginInit();
		((ISupportInitialize)this.recordFirstValueEdit.Properties).BeginInit();
		((ISupportInitialize)this.categoryLookUp.Properties).BeginInit();
		((ISupportInitialize)this.productLookUp.Properties).BeginInit();
		((ISupportInitialize)this.statusEdit.Properties).BeginInit();
		base.SuspendLayout();
		this.descriptionLabel.Appearance.Options.UseTextOptions = true;
		this.descriptionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.descriptionLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.descriptionLabel.Location = new Point(16, 72);
		this.descriptionLabel.Name = CallerInspector.GetString(-1676005383);
		this.descriptionLabel.Size = new Size(95, 16);
		this.descriptionLabel.TabIndex = 52;
		this.descriptionLabel.Text = CallerInspector.GetString(-1676017179);
		this.descriptionMemo.Location = new Point(117, 70);
		this.descriptionMemo.Name = CallerInspector.GetString(-1676005427);
		this.descriptionMemo.Properties.ReadOnly = true;
		this.descriptionMemo.Size = new Size(363, 140);
		this.descriptionMemo.TabIndex = 51;
		this.productSecondValueLabel.Appearance.Options.UseTextOptions = true;
		this.productSecondValueLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.productSecondValueLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.productSecondValueLabel.Location = new Point(12, 244);
		this.productSecondValueLabel.Name = CallerInspector.GetString(-1676005725);
		this.productSecondValueLabel.Size = new Size(99, 15);
		this.productSecondValueLabel.TabIndex = 15;
		this.productSecondValueLabel.Text = CallerInspector.GetString(-1676017188);
		this.productSecondValueEdit.Location = new Point(117, 242);
		this.productSecondValueEdit.Name = CallerInspector.GetString(-1676005705);
		this.productSecondValueEdit.Properties.Mask.EditMask = CallerInspector.GetString(-1676016826);
		this.productSecondValueEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
		this.productSecondValueEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.productSecondValueEdit.Properties.ReadOnly = true;
		this.productSecondValueEdit.Size = new Size(146, 20);
		this.productSecondValueEdit.TabIndex = 14;
		this.productFirstValueLabel.Appearance.Options.UseTextOptions = true;
		this.productFirstValueLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.productFirstValueLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.productFirstValueLabel.Location = new Point(12, 218);
		this.productFirstValueLabel.Name = CallerInspector.GetString(-1676006138);
		this.productFirstValueLabel.Size = new Size(99, 15);
		this.productFirstValueLabel.TabIndex = 13;
		this.productFirstValueLabel.Text = CallerInspector.GetString(-1676017227);
		this.productFirstValueEdit.Location = new Point(117, 216);
		this.productFirstValueEdit.Name = CallerInspector.GetString(-1676005910);
		this.productFirstValueEdit.Properties.Mask.EditMask = CallerInspector.GetString(-1676016826);
		this.productFirstValueEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
		this.productFirstValueEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.productFirstValueEdit.Properties.ReadOnly = true;
		this.productFirstValueEdit.Size = new Size(146, 20);
		this.productFirstValueEdit.TabIndex = 12;
		this.productLabel.Appearance.Options.UseTextOptions = true;
		this.productLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.productLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.productLabel.Location = new Point(45, 46);
		this.productLabel.Name = CallerInspector.GetString(-1676007492);
		this.productLabel.Size = new Size(66, 15);
		this.productLabel.TabIndex = 7;
		this.productLabel.Text = CallerInspector.GetString(-1676017558);
		this.codeLabel.Appearance.Options.UseTextOptions = true;
		this.codeLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.codeLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.codeLabel.Location = new Point(12, 321);
		this.codeLabel.Name = CallerInspector.GetString(-1676006374);
		this.codeLabel.Size = new Size(99, 17);
		this.codeLabel.TabIndex = 55;
		this.codeLabel.Text = CallerInspector.GetString(-1676017591);
		this.codeEdit.Location = new Point(117, 320);
		this.codeEdit.Name = CallerInspector.GetString(-1676006162);
		this.codeEdit.Properties.CharacterCasing = CharacterCasing.Upper;
		this.codeEdit.Properties.ReadOnly = true;
		this.codeEdit.Size = new Size(146, 20);
		this.codeEdit.TabIndex = 54;
		this.idEdit.Location = new Point(117, 18);
		this.idEdit.Name = CallerInspector.GetString(-1676017624);
		this.idEdit.Properties.ReadOnly = true;
		this.idEdit.Size = new Size(146, 20);
		this.idEdit.TabIndex = 60;
		this.idLabel.Appearance.Options.UseTextOptions = true;
		this.idLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.idLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.idLabel.Location = new Point(45, 20);
		this.idLabel.Name = CallerInspector.GetString(-1676004501);
		this.idLabel.Size = new Size(66, 15);
		this.idLabel.TabIndex = 61;
		this.idLabel.Text = CallerInspector.GetString(-1676017603);
		this.recordSecondValueLabel.Appearance.Options.UseTextOptions = true;
		this.recordSecondValueLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.recordSecondValueLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.recordSecondValueLabel.Location = new Point(12, 296);
		this.recordSecondValueLabel.Name = CallerInspector.GetString(-1676006182);
		this.recordSecondValueLabel.Size = new Size(99, 15);
		this.recordSecondValueLabel.TabIndex = 65;
		this.recordSecondValueLabel.Text = CallerInspector.GetString(-1676017658);
		this.recordSecondValueEdit.Location = new Point(117, 294);
		this.recordSecondValueEdit.Name = CallerInspector.GetString(-1676017409);
		this.recordSecondValueEdit.Properties.Mask.EditMask = CallerInspector.GetString(-1676016826);
		this.recordSecondValueEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
		this.recordSecondValueEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.recordSecondValueEdit.Properties.ReadOnly = true;
		this.recordSecondValueEdit.Size = new Size(146, 20);
		this.recordSecondValueEdit.TabIndex = 64;
		this.recordFirstValueLabel.Appearance.Options.UseTextOptions = true;
		this.recordFirstValueLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.recordFirstValueLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.recordFirstValueLabel.Location = new Point(12, 270);
		this.recordFirstValueLabel.Name = CallerInspector.GetString(-1676004770);
		this.recordFirstValueLabel.Size = new Size(99, 15);
		this.recordFirstValueLabel.TabIndex = 63;
		this.recordFirstValueLabel.Text = CallerInspector.GetString(-1676017470);
		this.recordFirstValueEdit.Location = new Point(117, 268);
		this.recordFirstValueEdit.Name = CallerInspector.GetString(-1676017479);
		this.recordFirstValueEdit.Properties.Mask.EditMask = CallerInspector.GetString(-1676016826);
		this.recordFirstValueEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
		this.recordFirstValueEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
		this.recordFirstValueEdit.Properties.ReadOnly = true;
		this.recordFirstValueEdit.Size = new Size(146, 20);
		this.recordFirstValueEdit.TabIndex = 62;
		this.categoryLookUp.Location = new Point(352, 44);
		this.categoryLookUp.Name = CallerInspector.GetString(-1676005410);
		this.categoryLookUp.Properties.Buttons.AddRange(new EditorButton[]
		{
			new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
		});
		this.categoryLookUp.Properties.Columns.AddRange(new LookUpColumnInfo[]
		{
			new LookUpColumnInfo(CallerInspector.GetString(-1676005680), CallerInspector.GetString(-1676017525)),
			new LookUpColumnInfo(CallerInspector.GetString(-1676005600), CallerInspector.GetString(-1676017512))
		});
		this.categoryLookUp.Properties.DisplayMember = CallerInspector.GetString(-1676005600);
		this.categoryLookUp.Properties.NullText = string.Empty;
		this.categoryLookUp.Properties.ReadOnly = true;
		this.categoryLookUp.Properties.ValueMember = CallerInspector.GetString(-1676005680);
		this.categoryLookUp.Size = new Size(128, 20);
		this.categoryLookUp.TabIndex = 6;
		this.categoryLookUp.EditValueChanged += this.OnCategoryChanged;
		this.categoryLabel.Appearance.Options.UseTextOptions = true;
		this.categoryLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.categoryLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.categoryLabel.Location = new Point(280, 46);
		this.categoryLabel.Name = CallerInspector.GetString(-1676006335);
		this.categoryLabel.Size = new Size(66, 15);
		this.categoryLabel.TabIndex = 11;
		this.categoryLabel.Text = CallerInspector.GetString(-1676017518);
		this.productLookUp.Location = new Point(117, 44);
		this.productLookUp.Name = CallerInspector.GetString(-1676008300);
		this.productLookUp.Properties.Buttons.AddRange(new EditorButton[]
		{
			new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
		});
		this.productLookUp.Properties.Columns.AddRange(new LookUpColumnInfo[]
		{
			new LookUpColumnInfo(CallerInspector.GetString(-1676005612), CallerInspector.GetString(-1676015773)),
			new LookUpColumnInfo(CallerInspector.GetString(-1676005600), CallerInspector.GetString(-1676017512), 20, FormatType.None, string.Empty, false, HorzAlignment.Default),
			new LookUpColumnInfo(CallerInspector.GetString(-1676005680), CallerInspector.GetString(-1676017525)),
			new LookUpColumnInfo(CallerInspector.GetString(-1676015750), CallerInspector.GetString(-1676015796), 20, FormatType.Numeric, CallerInspector.GetString(-1676016826), true, HorzAlignment.Default),
			new LookUpColumnInfo(CallerInspector.GetString(-1676015789), CallerInspector.GetString(-1676015838), 20, FormatType.Numeric, CallerInspector.GetString(-1676016826), true, HorzAlignment.Default)
		});
		this.productLookUp.Properties.DisplayMember = CallerInspector.GetString(-1676005600);
		this.productLookUp.Properties.NullText = string.Empty;
		this.productLookUp.Properties.ReadOnly = true;
		this.productLookUp.Properties.ValueMember = CallerInspector.GetString(-1676005612);
		this.productLookUp.Size = new Size(146, 20);
		this.productLookUp.TabIndex = 66;
		this.statusLabel.Appearance.Options.UseTextOptions = true;
		this.statusLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
		this.statusLabel.AutoSizeMode = LabelAutoSizeMode.Horizontal;
		this.statusLabel.Location = new Point(269, 19);
		this.statusLabel.Name = CallerInspector.GetString(-1676008320);
		this.statusLabel.Size = new Size(77, 17);
		this.statusLabel.TabIndex = 68;
		this.statusLabel.Text = CallerInspector.GetString(-1676015863);
		this.statusEdit.Location = new Point(352, 18);
		this.statusEdit.Name = CallerInspector.GetString(-1676015854);
		this.statusEdit.Properties.CharacterCasing = CharacterCasing.Upper;
		this.statusEdit.Properties.ReadOnly = true;
		this.statusEdit.Size = new Size(128, 20);
		this.statusEdit.TabIndex = 67;
		this.confirmButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
		this.confirmButton.Appearance.Options.UseBackColor = true;
		this.confirmButton.Image = ImageResources.ConfirmImage();
		this.confirmButton.Location = new Point(117, 346);
		this.confirmButton.Name = CallerInspector.GetString(-1676007457);
		this.confirmButton.Size = new Size(146, 40);
		this.confirmButton.TabIndex = 69;
		this.confirmButton.Text = CallerInspector.GetString(-1676015642);
		this.confirmButton.Click += this.OnConfirmButtonClick;
		this.viewButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
		this.viewButton.Appearance.Options.UseBackColor = true;
		this.viewButton.Image = ImageResources.ViewImage();
		this.viewButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
		this.viewButton.Location = new Point(307, 227);
		this.viewButton.Name = CallerInspector.GetString(-1676015659);
		this.viewButton.Size = new Size(173, 72);
		this.viewButton.TabIndex = 70;
		this.viewButton.Click += this.OnViewButtonClick;
		this.openButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
		this.openButton.Appearance.Options.UseBackColor = true;
		this.openButton.Image = ImageResources.OpenImage();
		this.openButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
		this.openButton.Location = new Point(307, 315);
		this.openButton.Name = CallerInspector.GetString(-1676015681);
		this.openButton.Size = new Size(173, 71);
		this.openButton.TabIndex = 3;
		this.openButton.Click += this.OnOpenButtonClick;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(525, 410);
		base.Controls.Add(this.viewButton);
		base.Controls.Add(this.confirmButton);
		base.Controls.Add(this.statusLabel);
		base.Controls.Add(this.statusEdit);
		base.Controls.Add(this.productLookUp);
		base.Controls.Add(this.recordSecondValueLabel);
		base.Controls.Add(this.recordSecondValueEdit);
		base.Controls.Add(this.recordFirstValueLabel);
		base.Controls.Add(this.recordFirstValueEdit);
		base.Controls.Add(this.idEdit);
		base.Controls.Add(this.idLabel);
		base.Controls.Add(this.codeLabel);
		base.Controls.Add(this.codeEdit);
		base.Controls.Add(this.descriptionLabel);
		base.Controls.Add(this.descriptionMemo);
		base.Controls.Add(this.openButton);
		base.Controls.Add(this.categoryLookUp);
		base.Controls.Add(this.productSecondValueLabel);
		base.Controls.Add(this.productSecondValueEdit);
		base.Controls.Add(this.productFirstValueLabel);
		base.Controls.Add(this.productFirstValueEdit);
		base.Controls.Add(this.categoryLabel);
		base.Controls.Add(this.productLabel);
		base.FormBorderStyle = FormBorderStyle.FixedSingle;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = CallerInspector.GetString(-1676015742);
		this.Text = CallerInspector.GetString(-1676016024);
		base.Load += this.OnFormLoad;
		((ISupportInitialize)this.descriptionMemo.Properties).EndInit();
		((ISupportInitialize)this.productSecondValueEdit.Properties).EndInit();
		((ISupportInitialize)this.productFirstValueEdit.Properties).EndInit();
		((ISupportInitialize)this.codeEdit.Properties).EndInit();
		((ISupportInitialize)this.idEdit.Properties).EndInit();
		((ISupportInitialize)this.recordSecondValueEdit.Properties).EndInit();
		((ISupportInitialize)this.recordFirstValueEdit.Properties).EndInit();
		((ISupportInitialize)this.categoryLookUp.Properties).EndInit();
		((ISupportInitialize)this.productLookUp.Properties).EndInit();
		((ISupportInitialize)this.statusEdit.Properties).EndInit();
		base.ResumeLayout(false);
	}
}
