using System;
using System.Windows.Forms;

namespace Zentelix.WindowsApplication
{
  public static class FormCloseConfirm
  {
    static string text_;
    static string caption_;
    static Action myAction_;

    public static void Set(Form aForm, string text = null, string caption = null, Action myAction = null)
    {
      // Each call adds another handler, so setting the same form twice asks twice.
      aForm.FormClosing += new FormClosingEventHandler(Close);
      text_ = text ?? "終了しますか？";
      caption_ = caption ?? "終了確認";
      myAction_ = myAction ?? (() => { });
    }

    static void Close(object sender, FormClosingEventArgs e)
    {
      // Answering No cancels the close, and the action does not run.
      if (MessageBox.Show(text_, caption_, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No) { e.Cancel = true; return; }
      myAction_.Invoke();
    }
  }
}
