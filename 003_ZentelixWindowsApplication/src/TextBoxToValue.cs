/*
 * Parses a TextBox's text as int, float or double and optionally checks it with a caller
 * predicate. On failure it shows a message, selects all the text for retyping and returns false; x
 * keeps the parsed value, or 0 if parsing failed.
 */
using System;
using System.Windows.Forms;

namespace Zentelix.WindowsApplication
{
  public static class TextBoxToValue
  {
    public static bool ToInt(this TextBox tBox, out int x, Func<int, bool> Condition = null, string str = "")
    {
      if (!int.TryParse(tBox.Text, out x)) return ErrorMessage(tBox);
      // With Condition x => x > 0, text "-3" parses but is rejected, showing str.
      if (Condition is null || Condition(x)) return true;
      return ErrorMessage(tBox, str);
    }

    public static bool ToFloat(this TextBox tBox, out float x, Func<float, bool> Condition = null, string str = "")
    {
      if (!float.TryParse(tBox.Text, out x)) return ErrorMessage(tBox);
      if (Condition is null || Condition(x)) return true;
      return ErrorMessage(tBox, str);
    }

    public static bool ToDouble(this TextBox tBox, out double x, Func<double, bool> Condition = null, string str = "")
    {
      if (!double.TryParse(tBox.Text, out x)) return ErrorMessage(tBox);
      if (Condition is null || Condition(x)) return true;
      return ErrorMessage(tBox, str);
    }

    static bool ErrorMessage(TextBox aTextBox, string msg = "不正な文字列です。")
    {
      MessageBox.Show(msg == "" ? "不正な文字列です。" : msg, "入力エラー!");
      aTextBox.Select(); aTextBox.SelectAll();
      return false;
    }
  }
}
