/*
 * Draws a centered tri-state checkbox in a grid column header and toggles it when a click lands on
 * the glyph. Paint stores the cell location and the glyph position and size. OnMouseClick
 * hit-tests against those stored values, so it depends on a prior paint. A toggle sets IsChecked,
 * which repaints the cell, and then raises CheckBoxClicked with the new value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace Transformer.Forms.Controls
{
 #region Delegates, an Event arguments class.

 // Delegate declaration.
 public delegate void CheckBoxClickedHandler(object sender, DataGridViewCheckBoxHeaderCellEventArgs e);

 // EventArgs type
 public class DataGridViewCheckBoxHeaderCellEventArgs : EventArgs
 {
  private bool? _isChecked;
  public bool? IsChecked
  {
   get { return _isChecked; }
  }

  public DataGridViewCheckBoxHeaderCellEventArgs(bool? isChecked)
  {
   _isChecked = isChecked;
  }
 }

 #endregion

 internal sealed class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
 {
  #region Data members

  private Point _checkBoxLocation;
  private Size _checkBoxSize;

  private Point _cellLocation;

  /// <summary>
  /// Starts unchecked; null stands for the mixed state and is drawn with the mixed glyph.
  /// </summary>
  private bool? _isChecked = false;

  #endregion

  #region Publics

  public bool? IsChecked
  {
   get
   {
    return _isChecked;
   }
   set
   {
    _isChecked = value;
    // The cell must already belong to a grid, since DataGridView is dereferenced here to request
    // the repaint.
    DataGridView.InvalidateCell(this);
   }
  }

  #endregion

  public DatagridViewCheckBoxHeaderCell()
   : base()
  {
  }

  #region Overridden methods

  protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
   DataGridViewElementStates dataGridViewElementState, object value, object formattedValue,
   string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
   DataGridViewPaintParts paintParts)
  {
   // Draw regular stuff like border
   base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState,
    value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

   Point checkBoxLocation = default(Point);

   Size checkBoxSize = CheckBoxRenderer.GetGlyphSize(graphics,
    System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);

   System.Windows.Forms.VisualStyles.CheckBoxState state;

   // Integer division centers the glyph: a cell at X=100 that is 80 wide, with a 13-wide glyph,
   // gives 100+40-6=134.
   checkBoxLocation.X = cellBounds.Location.X
    + cellBounds.Width / 2
    - checkBoxSize.Width / 2;

   checkBoxLocation.Y = cellBounds.Location.Y
    + cellBounds.Height / 2
    - checkBoxSize.Height / 2;

   // These values are cached for the hit test in OnMouseClick.
   _cellLocation = cellBounds.Location;
   _checkBoxLocation = checkBoxLocation;
   _checkBoxSize = checkBoxSize;

   if (IsChecked == true)
    state = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
   else if (IsChecked == false)
    state = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
   else
    state = System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal;

   CheckBoxRenderer.DrawCheckBox(graphics, this._checkBoxLocation, state);
  }

  protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
  {
   // The mouse offsets are relative to the cell, so the cell location is added to match the stored
   // checkbox coordinates; the box edges count as hits.
   Point p = new Point(e.X + _cellLocation.X, e.Y + _cellLocation.Y);

   if (p.X >= _checkBoxLocation.X && p.X <= _checkBoxLocation.X + _checkBoxSize.Width
     && p.Y >= _checkBoxLocation.Y && p.Y <= _checkBoxLocation.Y + _checkBoxSize.Height)
   {
    // Clicking the mixed state moves it to unchecked rather than checked.
    if (IsChecked != null)
     IsChecked = !IsChecked;
    else
     IsChecked = false;

    if (CheckBoxClicked != null)
     // Raise the event in the parent
     CheckBoxClicked(this, new DataGridViewCheckBoxHeaderCellEventArgs(IsChecked));
   }
   // Base click handling runs whether or not the checkbox was hit.
   base.OnMouseClick(e);
  }

  #endregion

  // Event declaration
  public event CheckBoxClickedHandler CheckBoxClicked;
 }
}
