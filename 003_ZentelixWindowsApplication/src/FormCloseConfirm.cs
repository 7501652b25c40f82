using System;
using System.Windows.Forms;

namespace Zentelix.WindowsApplication
{
  public static class FormCloseConfirm
  {
    public static void Set(Form aForm, string text = null, string caption = null, Action myAction = null)
    {
      // Each call adds another handler, so setting the same form twice asks twice. The handler
      // keeps this form's own text, caption and action.
      text = text ?? "終了しますか？";
      caption = caption ?? "終了確認";
      myAction = myAction ?? (() => { });
      aForm.FormClosing += (sender, e) => Close(e, text, caption, myAction);
    }

    static void Close(FormClosingEventArgs e, string text, string caption, Action myAction)
    {
      // Answering No cancels the close, and the action does not run.
      if (MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No) { e.Cancel = true; return; }
      myAction.Invoke();
    }
  }
}
