/*
 * Turns Enter into focus movement: to the next control, or the previous one while only Shift is
 * held, wrapping at the ends.
 */
using System.Windows.Forms;

namespace Zentelix.WindowsApplication
{
  public static class EnterToTab
  {
    public static void Set(Form form)
    {
      // KeyPreview lets the form see Enter before the focused control does.
      form.KeyPreview = true;
      form.KeyPress += new KeyPressEventHandler((s, e) => { if (e.KeyChar == '\r') { form.SelectNextControl(form.ActiveControl, Control.ModifierKeys != Keys.Shift, true, true, true); e.Handled = true; } });
    }
  }
}
