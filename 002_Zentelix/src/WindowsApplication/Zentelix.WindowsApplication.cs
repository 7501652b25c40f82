using System;
using System.Linq;
using System.Windows.Forms;

namespace Zentelix.WindowsApplication
{
    //===========================================================================
    //
    //  コントロールを便利に使うための static クラス集
    //
    //===========================================================================

    //  コントロールを Enable/Disable にする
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
            // Only controls enabled at the moment of the call get the action, so a control
            // disabled earlier is skipped rather than re-enabled by it.
            foreach (Control q in c.Where(e => e.Enabled)) Do(myAction, q);
        }

        public static void Do(Action<Control> myAction, params Control[] c)
        {
            // Only InvalidCastException is caught, for an action that casts a Control to a wrong
            // subtype; Yes ends the process with exit code 0, any other exception propagates.
            try
            {
                foreach (Control q in c) myAction(q);
            }
            catch (InvalidCastException ex)
            {
                if (MessageBox.Show(ex.Message + "\n\n強制終了しますか？", "Do メソッドでエラーが発生。",
                           MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) System.Environment.Exit(0);
            }
        }
    }

    //  Form 上でエンターキーを Tab キー，シフト+Tab に変える
    public static class EnterToTab
    {
        public static void Set(Form form)
        {
            form.KeyPreview = true;  //フォーム上でキー押下の検出を可能に
            form.KeyPress += (s, e) =>
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    // Shift held alone moves focus backwards; Shift combined with Ctrl or Alt
                    // counts as not Shift and moves forwards.
                    form.SelectNextControl(form.ActiveControl, Control.ModifierKeys != Keys.Shift, true, true, true);
                    // Marking the key handled keeps Enter from reaching the focused control, so it
                    // neither beeps nor fires an accept button.
                    e.Handled = true;
                }
            };
        }
    }

    //  Form を閉じた時の強制的行動
    public static class FormCloseConfirm
    {
        public static void Set(Form aForm, string text = null, string caption = null, Action myAction = null)
        {
            text = text ?? "終了しますか？";  //終了確認メッセージ
            caption = caption ?? "終了確認";  //上記キャプション
            // A no-op default lets Close call the action without a null check.
            myAction = myAction ?? (() => { });  //終了前の行動
            // The handler keeps this form's own message, caption and action, so a Set call for
            // another form does not change them.
            aForm.FormClosing += (sender, e) => Close(e, text, caption, myAction);
        }

        private static void Close(FormClosingEventArgs e, string text, string caption, Action myAction)
        {
            // Answering No cancels the close; on Yes the action runs before the form actually
            // closes.
            if (MessageBox.Show(text, caption,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                e.Cancel = true;
            else myAction();
        }
    }
}

namespace Zentelix.WindowsApplication
{
    //===========================================================================
    //
    //  RadioButton の選択状態を簡単に処理
    //
    //===========================================================================

    public class RadioGroup
    {
        private readonly System.Collections.Generic.IEnumerable<RadioButton> rButtons_;
        private readonly Func<string, string> Fx_ = str => str;  //返り値を操作したいとき用（デリゲート）

        public RadioGroup(Control ctrl)
        {
            // OfType is lazy, so radio buttons added to the container later are still found; only
            // direct children are searched, not nested panels.
            rButtons_ = ctrl.Controls.OfType<RadioButton>();
        }

        public RadioGroup(Control ctrl, Func<string, string> Fx)
            : this(ctrl)
        {
            Fx_ = Fx;
        }

        public string Checked
        {
            get
            {
                // If several buttons are checked at once, the first in the Controls order wins.
                RadioButton checkedButton = rButtons_.FirstOrDefault(x => x.Checked);

                if (checkedButton == null)
                {
                    MessageBox.Show("チェックされている RadioButton は存在しません．");
                    return null;
                }
                else
                {
                    // The result goes through Fx_, which is the identity unless a converter was
                    // passed, so callers compare against converted text.
                    return Fx_(checkedButton.Text);
                }
            }
        }

        public bool IsChecked(params string[] str)
        {
            // Checked is read once, so at most one message shows when nothing is checked; null
            // never matches a string argument.
            string checkedText = Checked;
            return str.Any(s => s == checkedText);
        }
    }
}

namespace Zentelix.WindowsApplication
{
    //===========================================================================
    //
    //  テキストボックスの内容を変数値に単純に適用するメソッドの拡張
    //
    //===========================================================================

    //===========================================================================
    //
    //  public static bool ToInt(this TextBox tBox, out int x, Func<int, bool> Condition = null, string str = "")
    //  public static bool ToFloat(this TextBox tBox, out float x, Func<float, bool> Condition = null, string str = "") 
    //  public static bool ToDouble(this TextBox tBox, out double x, Func<double, bool> Condition = null, string str = "")
    //  
    //  ・TextBox の文字列を int, float, double 型に変換できるなら trueを返し，
    //  ・指定の条件 Condition を満たせば true を返す。
    //
    //===========================================================================

    public static class TextBoxToValue
    {
        public static bool ToInt(this TextBox tBox, out int x, Func<int, bool> Condition = null, string str = "")
        {
            if (!int.TryParse(tBox.Text, out x)) return ErrorMessage(tBox, "不正な文字列です。");
            else if (Condition == null || Condition(x)) return true;
            return ErrorMessage(tBox, str);
        }

        public static bool ToFloat(this TextBox tBox, out float x, Func<float, bool> Condition = null, string str = "")
        {
            // A comma is rejected even though TryParse would accept it as a group separator, so
            // "1,5" is not read as 15.
            if (!float.TryParse(tBox.Text, out x) || tBox.Text.Contains(","))
                return ErrorMessage(tBox, "不正な文字列です。");
            else if (Condition == null || Condition(x)) return true;
            return ErrorMessage(tBox, str);
        }

        public static bool ToDouble(this TextBox tBox, out double x, Func<double, bool> Condition = null, string str = "")
        {
            if (!double.TryParse(tBox.Text, out x) || tBox.Text.Contains(","))
                return ErrorMessage(tBox, "不正な文字列です。");
            else if (Condition == null || Condition(x)) return true;
            return ErrorMessage(tBox, str);
        }

        private static bool ErrorMessage(TextBox aTextBox, string msg = "不正な文字列です。")
        {
            MessageBox.Show(msg == "" ? "不正な文字列です。" : msg, "入力エラー!");
            // Focusing the box and selecting its whole text lets the user retype the bad value at
            // once.
            aTextBox.Select();
            aTextBox.SelectAll();
            // Always false, so callers can return the result straight from a failed check.
            return false;
        }
    }
}
