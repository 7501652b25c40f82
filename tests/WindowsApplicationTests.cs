/*
 * Runs the same checks on two assemblies of the WindowsApplication helpers, the Z namespace and
 * the one reached through the v003 extern alias. Each assembly's methods are bound into a Lib of
 * delegates, picked by a key. Answer lets a test call code that opens modal message boxes: a timer
 * on the UI thread finds each box, records its texts and presses the wanted button. The tests then
 * check the returned texts, control states and focus.
 */
extern alias v003;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Z = Zentelix.WindowsApplication;
using W = v003::Zentelix.WindowsApplication;

// WindowsApplication のジョブ W1 ～ W5: 002_Zentelix と，003_ZentelixWindowsApplication (W4 を除く)
public class WindowsApplicationTests
{
    delegate bool Parse<T>(TextBox box, out T x, Func<T, bool> condition, string message);

    // 二つの版の同じ名前のメソッド
    class Lib
    {
        public Action<Control[]> Enable, Disable;
        public Action<Action<Control>, Control[]> Do, DoEnabled;
        public Action<Form> EnterToTab;
        public Action<Form, string, Action> CloseConfirm;
        public Parse<int> ToInt;
        public Parse<float> ToFloat;
        public Parse<double> ToDouble;
    }

    /// <summary>
    /// Keys match the values Versions feeds each theory; the close-confirm lambdas pass the action
    /// by the parameter name myAction.
    /// </summary>
    static readonly Dictionary<string, Lib> Libs = new Dictionary<string, Lib>
    {
        ["002"] = new Lib
        {
            Enable = Z.CommonProc.Enable, Disable = Z.CommonProc.Disable, Do = Z.CommonProc.Do, DoEnabled = Z.CommonProc.DoEnabled,
            EnterToTab = Z.EnterToTab.Set, CloseConfirm = (f, t, a) => Z.FormCloseConfirm.Set(f, t, myAction: a),
            ToInt = Z.TextBoxToValue.ToInt, ToFloat = Z.TextBoxToValue.ToFloat, ToDouble = Z.TextBoxToValue.ToDouble,
        },
        ["003"] = new Lib
        {
            Enable = W.CommonProc.Enable, Disable = W.CommonProc.Disable, Do = W.CommonProc.Do, DoEnabled = W.CommonProc.DoEnabled,
            EnterToTab = W.EnterToTab.Set, CloseConfirm = (f, t, a) => W.FormCloseConfirm.Set(f, t, myAction: a),
            ToInt = W.TextBoxToValue.ToInt, ToFloat = W.TextBoxToValue.ToFloat, ToDouble = W.TextBoxToValue.ToDouble,
        },
    };

    // call の間に開いた MessageBox を，どれもボタン button ('&' を除いた文字) で閉じる。
    // 返り値はそれらの文字列 (キャプションとメッセージ)，一つも開かなければ null
    static string Answer(string button, Action call)
    {
        // Starts as null so that a call opening no box returns null, and += on null treats it as
        // an empty string.
        string shown = null;
        // A Windows Forms timer ticks on the UI thread, which the modal box keeps pumping while
        // call waits, so a tick can reach the box.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
            {
                // Compares the button text with mnemonic ampersands removed, so "&No" and "No"
                // match.
                var b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == button);
                if (b == null || !f.Visible) continue;
                // Gathers the box's caption and its non-public string fields, which carry the
                // message text the tests search with Contains.
                shown += string.Join("\n", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                                            .Select(x => x.GetValue(f)).OfType<string>().Prepend(f.Text)) + "\n";
                b.PerformClick();
                // Handles one box per tick, so a box opened after the first one closes is handled
                // on a later tick.
                return;
            }
        };
        timer.Start();
        try { call(); }
        finally { timer.Dispose(); }
        return shown;
    }

    public static IEnumerable<object[]> Versions => new[] { new object[] { "002" }, new object[] { "003" } };

    [Theory, MemberData(nameof(Versions))]
    public void CommonProcEnablesDisablesAndSkipsDisabledControls(string version)
    {
        var lib = Libs[version];
        TextBox a = new TextBox(), b = new TextBox();
        lib.Disable(new Control[] { a, b });
        Assert.False(a.Enabled || b.Enabled);
        lib.Enable(new Control[] { a, b });
        Assert.True(a.Enabled && b.Enabled);

        a.Enabled = false;
        // Null means no box opened; DoEnabled leaves the disabled a alone and sets only b.
        Assert.Null(Answer("OK", () => lib.DoEnabled(c => c.Text = "done", new Control[] { a, b })));
        Assert.Equal("", a.Text);
        Assert.Equal("done", b.Text);
    }

    [Theory, MemberData(nameof(Versions))]
    public void DoAsksOnInvalidCastAndGoesOnAfterNo(string version)
    {
        TextBox a = new TextBox();
        // The Button in front cannot be cast to TextBox, so the library asks whether to
        // force-quit, and answering No lets the test go on.
        string shown = Answer("No", () => Libs[version].Do(c => ((TextBox)c).Text = "done", new Control[] { new Button(), a }));
        Assert.Contains("強制終了しますか？", shown);
        Assert.Equal("", a.Text);                             // the loop stopped at the Button, and the test goes on
    }

    [Theory, MemberData(nameof(Versions))]
    public void EnterMovesTheFocusToTheNextControl(string version)
    {
        using (var form = new Form())
        {
            TextBox a = new TextBox(), b = new TextBox { Top = 30 };
            form.Controls.AddRange(new Control[] { a, b });
            Libs[version].EnterToTab(form);
            form.Show();
            a.Focus();
            // Enter as a WM_CHAR (0x0102) reaching the focused TextBox, so that the form sees it
            // only through KeyPreview (SendKeys needs an active window, which Xvfb has none of)
            var enter = new object[] { Message.Create(a.Handle, 0x0102, (IntPtr)'\r', IntPtr.Zero) };
            // Calls the non-public key handler of a directly, as the message loop would for a key
            // typed into it.
            typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a, enter);
            Assert.Same(b, form.ActiveControl);
        }
    }

    [Theory, MemberData(nameof(Versions))]
    public void CloseAsksFirstNoKeepsTheFormYesRunsTheAction(string version)
    {
        Form form = new Form(), sub = new Form();
        bool ran = false, subRan = false;
        // A null text gets the library's default question, which the assertions expect to contain
        // 終了しますか？.
        Libs[version].CloseConfirm(form, null, () => ran = true);
        Libs[version].CloseConfirm(sub, "サブを閉じますか？", () => subRan = true);   // a second form keeps its own text and action
        form.Show();
        // Close raises the confirm question, and No cancels the close, so the form stays visible
        // and undisposed.
        string shown = Answer("No", form.Close);
        Assert.Contains("終了しますか？", shown);
        Assert.DoesNotContain("サブ", shown);
        Assert.False(ran);
        Assert.True(form.Visible && !form.IsDisposed);
        // Yes lets the close go ahead: the action runs, and closing a shown form disposes it,
        // while sub's action stays unrun.
        Assert.NotNull(Answer("Yes", form.Close));
        Assert.True(ran && !subRan);
        Assert.True(form.IsDisposed);
        // sub was never shown or closed, so it must be disposed here.
        sub.Dispose();
    }

    [Fact]
    public void RadioGroupGivesTheCheckedTextThroughItsConverter()
    {
        var box = new GroupBox();
        RadioButton a = new RadioButton { Text = "a" }, b = new RadioButton { Text = "b" };
        box.Controls.AddRange(new Control[] { a, b });
        b.Checked = true;
        // Without a converter, Checked gives the checked button's text unchanged.
        Assert.Equal("b", new Z.RadioGroup(box).Checked);
        var group = new Z.RadioGroup(box, s => s.ToUpper());
        Assert.Equal("B", group.Checked);
        // IsChecked compares the converted text with each argument, so the lower-case "b" no
        // longer matches.
        Assert.True(group.IsChecked("A", "B"));
        Assert.False(group.IsChecked("b"));

        b.Checked = false;
        string text = "";
        // With no button checked, Checked shows a message and gives null; text starts as "" so
        // that the null must come from the call.
        Assert.Contains("チェックされている RadioButton は存在しません．", Answer("OK", () => text = group.Checked));
        Assert.Null(text);
    }

    [Theory, MemberData(nameof(Versions))]
    public void TextBoxToValueReadsGoodText(string version)
    {
        var lib = Libs[version];
        var box = new TextBox { Text = "12" };
        Assert.Null(Answer("OK", () =>
        {
            Assert.True(lib.ToInt(box, out int i, x => x > 0, "") && i == 12);
            box.Text = "1.5";
            // A null condition means no extra check, and the whole block must open no box.
            Assert.True(lib.ToFloat(box, out float f, null, "") && f == 1.5f);
            Assert.True(lib.ToDouble(box, out double d, x => x < 2, "") && d == 1.5);
        }));
    }

    [Theory, MemberData(nameof(Versions))]
    public void TextBoxToValueRefusesAFailedConditionAndBadText(string version)
    {
        var lib = Libs[version];
        var box = new TextBox { Text = "-3" };
        bool ok = true;
        // −3 parses but fails each condition, and the box shows the message passed in.
        Assert.Contains("正の値", Answer("OK", () => ok = lib.ToInt(box, out _, x => x > 0, "正の値")));
        Assert.False(ok);
        Assert.Contains("1 未満", Answer("OK", () => ok = lib.ToFloat(box, out _, x => x > 1, "1 未満")));
        Assert.False(ok);
        Assert.Contains("大きすぎ", Answer("OK", () => ok = lib.ToDouble(box, out _, x => x > 1, "大きすぎ")));
        Assert.False(ok);

        foreach (Func<bool> parse in new Func<bool>[] {
            () => lib.ToInt(box, out _, null, ""), () => lib.ToFloat(box, out _, null, ""), () => lib.ToDouble(box, out _, null, "") })
        {
            box.Text = "1x";
            // The selection is cleared before each parse, so a length of 2 afterwards shows the
            // parser selected the whole bad text "1x".
            box.Select(0, 0);
            Assert.Contains("不正な文字列です。", Answer("OK", () => ok = parse()));
            Assert.False(ok);
            Assert.Equal(2, box.SelectionLength);
        }
    }

    [Theory]
    [InlineData("002", false)]
    [InlineData("003", true)]
    public void CommaInFloatAndDoubleText(string version, bool parsed)
    {
        var lib = Libs[version];
        var box = new TextBox { Text = "1,5" };
        bool okF = false, okD = false;
        float f = 0;
        double d = 0;
        // A null result from Answer means no box opened, that is, the text was accepted.
        Assert.Equal(parsed, Answer("OK", () => okF = lib.ToFloat(box, out f, null, "")) == null);
        Assert.Equal(parsed, Answer("OK", () => okD = lib.ToDouble(box, out d, null, "")) == null);
        Assert.Equal(parsed, okF);
        Assert.Equal(parsed, okD);
        if (parsed)
        {
            // The expected values come from float.Parse and double.Parse of the same text under
            // the current culture.
            Assert.Equal(float.Parse("1,5"), f);
            Assert.Equal(double.Parse("1,5"), d);
        }
    }
}
