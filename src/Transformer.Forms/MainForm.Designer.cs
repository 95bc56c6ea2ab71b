namespace Transformer.Forms
{
 partial class MainForm
 {
  /// <summary>
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.IContainer components = null;

  /// <summary>
  /// Clean up any resources being used; disposing the components quits Excel.
  /// </summary>
  /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   this._processor = new Transformer.ExcelProcessor(this.components);
   this._toolPanel = new System.Windows.Forms.FlowLayoutPanel();
   this._openButton = new System.Windows.Forms.Button();
   this._companyLabel = new System.Windows.Forms.Label();
   this._titleLabel = new System.Windows.Forms.Label();
   this._accountLabel = new System.Windows.Forms.Label();
   this._accountComboBox = new System.Windows.Forms.ComboBox();
   this._formatLabel = new System.Windows.Forms.Label();
   this._formatComboBox = new System.Windows.Forms.ComboBox();
   this._exportButton = new System.Windows.Forms.Button();
   this._invoicesGridView = new System.Windows.Forms.DataGridView();
   this._selectColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
   this._checkHeaderCell = new Transformer.Forms.Controls.DatagridViewCheckBoxHeaderCell();
   this._specificSymbolColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._constantSymbolColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._variableSymbolColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._supplierColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._accountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._amountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._dueDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._paidDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._noteColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
   this._statusStrip = new System.Windows.Forms.StatusStrip();
   this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
   this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
   this._toolPanel.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this._invoicesGridView)).BeginInit();
   this._statusStrip.SuspendLayout();
   this.SuspendLayout();
   //
   // _toolPanel
   //
   this._toolPanel.AutoSize = true;
   this._toolPanel.Controls.Add(this._openButton);
   this._toolPanel.Controls.Add(this._companyLabel);
   this._toolPanel.Controls.Add(this._titleLabel);
   this._toolPanel.Controls.Add(this._accountLabel);
   this._toolPanel.Controls.Add(this._accountComboBox);
   this._toolPanel.Controls.Add(this._formatLabel);
   this._toolPanel.Controls.Add(this._formatComboBox);
   this._toolPanel.Controls.Add(this._exportButton);
   this._toolPanel.Dock = System.Windows.Forms.DockStyle.Top;
   this._toolPanel.Name = "_toolPanel";
   //
   // _openButton
   //
   this._openButton.Name = "_openButton";
   this._openButton.Text = "Open...";
   this._openButton.Click += new System.EventHandler(this.OpenButton_Click);
   //
   // _companyLabel
   //
   this._companyLabel.AutoSize = true;
   this._companyLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
   this._companyLabel.Name = "_companyLabel";
   //
   // _titleLabel
   //
   this._titleLabel.AutoSize = true;
   this._titleLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
   this._titleLabel.Name = "_titleLabel";
   //
   // _accountLabel
   //
   this._accountLabel.AutoSize = true;
   this._accountLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
   this._accountLabel.Name = "_accountLabel";
   this._accountLabel.Text = "Debit account:";
   //
   // _accountComboBox
   //
   this._accountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this._accountComboBox.Name = "_accountComboBox";
   this._accountComboBox.Width = 160;
   this._accountComboBox.SelectedIndexChanged += new System.EventHandler(this.AccountComboBox_SelectedIndexChanged);
   //
   // _formatLabel
   //
   this._formatLabel.AutoSize = true;
   this._formatLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
   this._formatLabel.Name = "_formatLabel";
   this._formatLabel.Text = "Format:";
   //
   // _formatComboBox
   //
   this._formatComboBox.DisplayMember = "Name";
   this._formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this._formatComboBox.Name = "_formatComboBox";
   //
   // _exportButton
   //
   this._exportButton.Name = "_exportButton";
   this._exportButton.Text = "Export";
   this._exportButton.Click += new System.EventHandler(this.ExportButton_Click);
   //
   // _invoicesGridView
   //
   this._invoicesGridView.AllowUserToAddRows = false;
   this._invoicesGridView.AllowUserToDeleteRows = false;
   this._invoicesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
    this._selectColumn,
    this._specificSymbolColumn,
    this._constantSymbolColumn,
    this._variableSymbolColumn,
    this._supplierColumn,
    this._accountColumn,
    this._amountColumn,
    this._dueDateColumn,
    this._paidDateColumn,
    this._noteColumn});
   this._invoicesGridView.Dock = System.Windows.Forms.DockStyle.Fill;
   this._invoicesGridView.Name = "_invoicesGridView";
   //
   // _selectColumn
   //
   this._selectColumn.HeaderCell = this._checkHeaderCell;
   this._selectColumn.Name = "_selectColumn";
   this._selectColumn.Width = 30;
   //
   // _checkHeaderCell
   //
   this._checkHeaderCell.CheckBoxClicked += new Transformer.Forms.Controls.CheckBoxClickedHandler(this.CheckHeaderCell_CheckBoxClicked);
   //
   // _specificSymbolColumn
   //
   this._specificSymbolColumn.HeaderText = "Specific symbol";
   this._specificSymbolColumn.ReadOnly = true;
   //
   // _constantSymbolColumn
   //
   this._constantSymbolColumn.HeaderText = "Constant symbol";
   this._constantSymbolColumn.ReadOnly = true;
   //
   // _variableSymbolColumn
   //
   this._variableSymbolColumn.HeaderText = "Variable symbol";
   this._variableSymbolColumn.ReadOnly = true;
   //
   // _supplierColumn
   //
   this._supplierColumn.HeaderText = "Supplier";
   this._supplierColumn.ReadOnly = true;
   //
   // _accountColumn
   //
   this._accountColumn.HeaderText = "Account";
   this._accountColumn.ReadOnly = true;
   //
   // _amountColumn
   //
   this._amountColumn.HeaderText = "Amount";
   this._amountColumn.ReadOnly = true;
   //
   // _dueDateColumn
   //
   this._dueDateColumn.HeaderText = "Due date";
   this._dueDateColumn.ReadOnly = true;
   //
   // _paidDateColumn
   //
   this._paidDateColumn.HeaderText = "Paid date";
   this._paidDateColumn.ReadOnly = true;
   //
   // _noteColumn
   //
   this._noteColumn.HeaderText = "Note";
   this._noteColumn.ReadOnly = true;
   //
   // _statusStrip
   //
   this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this._statusLabel});
   this._statusStrip.Name = "_statusStrip";
   //
   // _statusLabel
   //
   this._statusLabel.Name = "_statusLabel";
   //
   // _openFileDialog
   //
   this._openFileDialog.Filter = "Excel workbooks|*.xlsx;*.xlsm;*.xls";
   //
   // MainForm
   //
   this.ClientSize = new System.Drawing.Size(1000, 500);
   this.Controls.Add(this._invoicesGridView);
   this.Controls.Add(this._toolPanel);
   this.Controls.Add(this._statusStrip);
   this.Name = "MainForm";
   this.Text = "Transformer";
   this.Load += new System.EventHandler(this.MainForm_Load);
   this._toolPanel.ResumeLayout(false);
   this._toolPanel.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this._invoicesGridView)).EndInit();
   this._statusStrip.ResumeLayout(false);
   this._statusStrip.PerformLayout();
   this.ResumeLayout(false);
   this.PerformLayout();
  }

  #endregion

  private Transformer.ExcelProcessor _processor;
  private System.Windows.Forms.FlowLayoutPanel _toolPanel;
  private System.Windows.Forms.Button _openButton;
  private System.Windows.Forms.Label _companyLabel;
  private System.Windows.Forms.Label _titleLabel;
  private System.Windows.Forms.Label _accountLabel;
  private System.Windows.Forms.ComboBox _accountComboBox;
  private System.Windows.Forms.Label _formatLabel;
  private System.Windows.Forms.ComboBox _formatComboBox;
  private System.Windows.Forms.Button _exportButton;
  private System.Windows.Forms.DataGridView _invoicesGridView;
  private System.Windows.Forms.DataGridViewCheckBoxColumn _selectColumn;
  private Transformer.Forms.Controls.DatagridViewCheckBoxHeaderCell _checkHeaderCell;
  private System.Windows.Forms.DataGridViewTextBoxColumn _specificSymbolColumn;
  private System.Windows.Forms.DataGridViewTextBoxColumn _constantSymbolColumn;
  private System.Windows.Forms.DataGridViewTextBoxColumn _variableSymbolColumn;
  private System.Windows.Forms.DataGridViewTextBoxColumn _supplierColumn;
  private System.Windows.Forms.DataGridViewTextBoxColumn _accountColumn;
  private System.Windows.Forms.DataGridViewTextBoxColumn _amountColumn;
  private System.Windows.Forms.DataGridViewTextBoxColumn _dueDateColumn;
  private System.Windows.Forms.DataGridViewTextBoxColumn _paidDateColumn;
  private System.Windows.Forms.DataGridViewTextBoxColumn _noteColumn;
  private System.Windows.Forms.StatusStrip _statusStrip;
  private System.Windows.Forms.ToolStripStatusLabel _statusLabel;
  private System.Windows.Forms.OpenFileDialog _openFileDialog;
 }
}
