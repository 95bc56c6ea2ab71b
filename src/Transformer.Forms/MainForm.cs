/*
 * Loads a payment workbook into a grid and exports the chosen invoices. OpenWorkbook reads the
 * file named by CurrentFileName through _processor and replaces _batch. It then fills the labels,
 * the debit account list and one grid row per invoice, with the invoice kept in the row's Tag. A
 * change of account narrows the format list. ExportButton_Click copies the batch header, adds only
 * the checked rows' invoices, and writes the file next to the workbook. It then marks those
 * invoices paid, saves the workbook and reloads it, so the grid shows the new paid dates.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Transformer.Formats;
using Transformer.Forms.Controls;

namespace Transformer.Forms
{
 /// <summary>
 /// Shows the batch of the open workbook, exports the checked invoices in the chosen bank format
 /// into the workbook's folder and marks them as paid in the workbook.
 /// </summary>
 public partial class MainForm : Form
 {
  #region Data members

  /// <summary>
  /// The format list is filtered with Where, which keeps this order, so the combo box always lists
  /// formats in this order.
  /// </summary>
  private readonly IBankFormat[] _formats = { new Clr(), new Csv(), new Html(), new Kpc(), new P01(), new Sepa(), new Txt() };

  private BatchPayment _batch;

  #endregion

  #region Publics

  /// <summary>
  /// The workbook's path; set before the form shows, the workbook opens when the form loads.
  /// </summary>
  public string CurrentFileName { get; set; }

  #endregion

  public MainForm()
  {
   InitializeComponent();
  }

  #region Event handlers

  private void MainForm_Load(object sender, EventArgs e)
  {
   // CurrentFileName is set by an object initializer after the constructor has run, so Load is the
   // first point where it can be read. When it is null, the user opens a workbook with the button
   // instead.
   if (CurrentFileName != null)
    OpenWorkbook();
  }

  private void OpenButton_Click(object sender, EventArgs e)
  {
   if (_openFileDialog.ShowDialog(this) == DialogResult.OK)
   {
    CurrentFileName = _openFileDialog.FileName;
    OpenWorkbook();
   }
  }

  private void AccountComboBox_SelectedIndexChanged(object sender, EventArgs e)
  {
   // SelectedItem is null when the account list is empty. Then no bank's formats match, and only
   // formats that no bank lists remain.
   var account = _accountComboBox.SelectedItem as AccountNumber;
   _batch.FromAccount = account;

   // Formats that the debit account's bank lists, and those that no bank lists.
   var listed = GetSupportedFormats(field => true);
   // Bank's enum fields carry the SupportedFormatAttribute entries, so the account's bank is
   // matched by its field name.
   var supported = GetSupportedFormats(field => account != null && field.Name == account.Bank.ToString());
   // A format stays if the account's bank lists it or if no bank lists it at all.
   _formatComboBox.DataSource = _formats
    .Where(format => supported.Contains(format.GetType().Name) || !listed.Contains(format.GetType().Name))
    .ToList();
  }

  private void CheckHeaderCell_CheckBoxClicked(object sender, DataGridViewCheckBoxHeaderCellEventArgs e)
  {
   // Commits any cell still in edit mode, so its pending value does not linger beside the values
   // set below.
   _invoicesGridView.EndEdit();
   foreach (DataGridViewRow row in _invoicesGridView.Rows)
    row.Cells[_selectColumn.Index].Value = e.IsChecked == true;
  }

  private void ExportButton_Click(object sender, EventArgs e)
  {
   // A box ticked just before the click is only committed by EndEdit. Without it, that row would
   // not count as checked.
   _invoicesGridView.EndEdit();

   var format = (IBankFormat)_formatComboBox.SelectedItem;
   // A new batch with the copied header holds only the checked invoices and leaves _batch
   // untouched.
   var batch = new BatchPayment
   {
    Company = _batch.Company,
    Title = _batch.Title,
    Date = _batch.Date,
    FromAccount = _batch.FromAccount,
   };
   // true.Equals treats a null cell (never ticked) and false alike, so only a boxed true selects a
   // row.
   batch.Invoices.AddRange(_invoicesGridView.Rows.Cast<DataGridViewRow>()
    .Where(row => true.Equals(row.Cells[_selectColumn.Index].Value))
    .Select(row => (InvoiceData)row.Tag));

   // GetFullPath resolves a relative workbook name against the current directory. The StreamWriter
   // overwrites an existing file of the same name.
   var path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(CurrentFileName)), format.GetFileName(batch));
   using (var writer = new StreamWriter(path, false, format.FileEncoding))
    format.Write(batch, writer);

   // The workbook is marked and saved only after the file is written, so a write that throws
   // leaves it unchanged.
   _processor.MarkAsPaid(batch.Invoices);
   _processor.Save();

   // Reloading re-reads the saved sheet, so the paid dates appear in the grid and every select box
   // starts unticked again.
   OpenWorkbook();
   _statusLabel.Text = string.Format("Exported to {0}", path);
  }

  #endregion

  #region Privates

  /// <summary>
  /// Reads SupportedFormatAttribute from each public static field of Bank that passes the filter
  /// and returns their FormatType strings. These are compared with the format classes' type names.
  /// </summary>
  private static string[] GetSupportedFormats(Func<FieldInfo, bool> banks)
  {
   return typeof(Bank).GetFields(BindingFlags.Public | BindingFlags.Static)
    .Where(banks)
    .SelectMany(field => field.GetCustomAttributes(typeof(SupportedFormatAttribute), false))
    .Cast<SupportedFormatAttribute>()
    .Select(attribute => attribute.FormatType)
    .ToArray();
  }

  private void OpenWorkbook()
  {
   _processor.Open(CurrentFileName);
   // _batch must be assigned before the account data source is set, because binding can raise
   // SelectedIndexChanged, which writes _batch.FromAccount.
   _batch = _processor.Process();

   _companyLabel.Text = _batch.Company;
   _titleLabel.Text = _batch.Title;
   _accountComboBox.DataSource = _batch.AvailableAccounts;

   // Clearing first keeps a reload from appending a second copy of every row.
   _invoicesGridView.Rows.Clear();
   foreach (var invoice in _batch.Invoices)
   {
    var data = invoice.PaymentData;
    // The values follow the grid's column order, starting with an unticked box. The ushort cast
    // shows a constant symbol of 0 as 0 rather than the enum name None.
    var index = _invoicesGridView.Rows.Add(false, data.SpecificSymbol, (ushort)data.ConstantSymbol, data.VariableSymbol,
     invoice.Supplier, data.Account, data.Amount, invoice.DueDate, invoice.PaidDate, data.Note);
    _invoicesGridView.Rows[index].Tag = invoice;
   }

   _statusLabel.Text = CurrentFileName;
  }

  #endregion
 }
}
