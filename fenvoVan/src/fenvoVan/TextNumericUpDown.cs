/*
 * A numeric spinner that shows a configurable text in place of zero and wraps past either end.
 * UpdateEditText swaps in ZeroText for a zero value, UpButton and DownButton wrap the value and
 * then refresh the text, and GetPreferredSize keeps the control wide enough for ZeroText.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fenvoVan
{
  internal class TextNumericUpDown : NumericUpDown
  {
    private string zeroText;

    public string ZeroText
    {
      get
      {
        return this.zeroText != null ? this.zeroText : "0";
      }
      set
      {
        this.zeroText = value;
        // Setting this property does not change Value, so a zero already shown is redisplayed here
        // directly.
        if (this.Value == Decimal.Zero)
          this.Text = value != null ? value : "0";
        if (!this.AutoSize)
          return;
        this.Size = this.GetPreferredSize(Size.Empty);
      }
    }

    protected override void UpdateEditText()
    {
      this.Text = this.Value == Decimal.Zero ? this.ZeroText : this.Value.ToString();
    }

    public override void UpButton()
    {
      if (this.Increment == Decimal.One)
      {
        this.Value = this.Value == this.Maximum ? this.Minimum : this.Value + this.Increment;
      }
      else
      {
        Decimal next = this.Value + this.Increment;
        if (next > this.Maximum)
          next = this.Minimum + (next - this.Minimum) % this.Increment;
        this.Value = next;
      }
      this.UpdateEditText();
    }

    public override void DownButton()
    {
      if (this.Increment == Decimal.One)
      {
        this.Value = this.Value == this.Minimum ? this.Maximum : this.Value - this.Increment;
      }
      else
      {
        Decimal next = this.Value - this.Increment;
        if (next < this.Minimum)
          next = this.Maximum + (next - this.Maximum) % this.Increment;
        this.Value = next;
      }
      this.UpdateEditText();
    }

    public override Size GetPreferredSize(Size proposedSize)
    {
      int width = TextRenderer.MeasureText(this.ZeroText, this.Font).Width;
      Size size = base.GetPreferredSize(proposedSize);
      return new Size(System.Math.Max(width + 20, size.Width), size.Height);
    }
  }
}
