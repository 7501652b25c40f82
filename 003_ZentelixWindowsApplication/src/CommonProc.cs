/*
 * Runs an action over controls: Enable and Disable set Enabled through Do, and DoEnabled hands Do
 * each currently enabled control separately.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Zentelix.WindowsApplication
{
  // 安全なコントロール関連の共通操作
  public static class CommonProc
  {
    public static void Enable(params Control[] c)
    {
      Do(x => x.Enabled = true, c);
    }

    public static void Disable(params Control[] c)
    {
      Do(x => x.Enabled = false, c);
    }

    public static void DoEnabled(Action<Control> myAction, params Control[] c)
    {
      // Separate Do calls mean a cast error on one control does not skip the rest.
      foreach (var i in c.Where(e => e.Enabled))
      {
        Do(myAction, i);
      }
    }

    public static void Do(Action<Control> myAction, params Control[] c)
    {
      try
      {
        foreach (var i in c) myAction.Invoke(i);
      }
      catch (InvalidCastException e)
      {
        // Controls after the failing one in the same call are skipped; answering Yes exits with
        // code 0.
        if (MessageBox.Show(e.Message + "\n\n強制終了しますか？", "Do メソッドでエラーが発生。", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) Environment.Exit(0);
      }
    }
  }
}
