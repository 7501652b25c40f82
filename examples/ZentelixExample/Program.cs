/*
 * Shows a window that plots the gain of a first-order low-pass filter on log–log axes, using a
 * cutoff typed into a text box. Pressing the button validates the cutoff, stores it in fc_ and
 * invalidates the form. The Paint handler then draws the axes and the Gain curve with whichever
 * drawing class the radio group selects. Changing the radio choice also repaints, and the lock
 * check box disables the input controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentelix.GraphicsLib;
using Zentelix.WindowsApplication;

namespace ZentelixExample
{
    //===========================================================================
    //
    //  Zentelix の使用例: 一次の低域通過フィルタの利得 |H(f)| を両対数のグラフに描く
    //
    //===========================================================================

    public class MainForm : Form
    {
        /// <summary>
        /// Pixels per decade on both axes, and every axis length below is a multiple of it, so 4
        /// decades of frequency take 400 px and 3 decades of gain take 300 px.
        /// </summary>
        private const float DEC_ = 100;  // 1 桁の長さ [pixels]
        private readonly TextBox fcBox_ = new TextBox { Text = "1000", Location = new Point(60, 10), Width = 80 };
        private readonly Button drawButton_ = new Button { Text = "描画", Location = new Point(150, 8) };
        private readonly CheckBox lockBox_ = new CheckBox { Text = "入力をロック", Location = new Point(240, 10), AutoSize = true };
        private readonly GroupBox classBox_ = new GroupBox { Text = "描画クラス", Location = new Point(380, 0), Size = new Size(140, 62) };
        private readonly RadioGroup classGroup_;
        /// <summary>
        /// Starts equal to fcBox_'s text and is only replaced by a value that passed the x &gt; 0
        /// check, so Gain never divides by zero.
        /// </summary>
        private double fc_ = 1000;  // 遮断周波数 [Hz]

        public MainForm()
        {
            Text = "一次の低域通過フィルタの利得";
            ClientSize = new Size(540, 420);
            classBox_.Controls.Add(new RadioButton { Text = "LogScaleXY", Location = new Point(10, 16), AutoSize = true, Checked = true });
            classBox_.Controls.Add(new RadioButton { Text = "LogScale", Location = new Point(10, 38), AutoSize = true });
            Controls.AddRange(new Control[] { new Label { Text = "fc [Hz]", Location = new Point(10, 13), AutoSize = true }, fcBox_, drawButton_, lockBox_, classBox_ });
            // Built after the radio buttons are added to classBox_, so it can find them when asked
            // which one is checked.
            classGroup_ = new RadioGroup(classBox_);
            // Every child of classBox_ is a RadioButton, so the cast holds; repainting on each
            // change lets Draw pick the other class.
            foreach (RadioButton r in classBox_.Controls) r.CheckedChanged += (s, e) => Invalidate();

            drawButton_.Click += (s, e) =>
            {
                if (fcBox_.ToDouble(out double fc, x => x > 0, "fc は正の値にしてください．")) { fc_ = fc; Invalidate(); }
            };
            lockBox_.CheckedChanged += (s, e) =>
            {
                if (lockBox_.Checked) CommonProc.Disable(fcBox_, drawButton_);
                else CommonProc.Enable(fcBox_, drawButton_);
            };
            Paint += (s, e) => Draw(e.Graphics);
            EnterToTab.Set(this);
            FormCloseConfirm.Set(this);
        }

        //  |H(f)| = 1 / sqrt(1 + (f / fc)^2)
        private double Gain(double f)
        {
            // At f = fc this gives 1/√2 ≈ 0.707, about −3 dB; at f = 10·fc it gives 1/√101 ≈
            // 0.0995.
            return 1 / Math.Sqrt(1 + (f / fc_) * (f / fc_));
        }

        //  横軸 10 Hz ～ 100 kHz，縦軸 0.001 ～ 1 (原点はグラフの左下)
        private void Draw(Graphics gr)
        {
            // Moves the origin to the graph's bottom-left corner, 60 px from the left and 30 px
            // above the bottom of the 420-px client area, so both classes then draw upward into
            // negative y.
            gr.TranslateTransform(60, 390);
            if (classGroup_.IsChecked("LogScaleXY"))
            {
                var graph = new LogScaleXY(gr, new LogScaleX.Values(10, 1e5, DEC_), new LogScaleX.Values(1e-3, 1, DEC_));
                // Decade lines span the full 300-px graph height, and the other ticks are 5 px
                // long.
                graph.DrawAxisX(Pens.LightGray, 3 * DEC_, 5);
                // The y range covers 60 dB in 300 px, so a 20-dB step puts one line on each
                // decade, four lines in all.
                graph.DrawAxisYdB(Pens.LightGray, 20);
                // Clips the curve to the band from −300 down to 0, which is the graph's own
                // height.
                graph.DrawCurve(Gain, 100, Pens.Blue, -3 * DEC_, 3 * DEC_);
            }
            else
            {
                // LogScale takes its origin as the first value of each Values, and zero keeps that
                // origin at the translated corner.
                var graph = new LogScale(gr, new LogScale.Values(0, 10, 1e5, DEC_), new LogScale.Values(0, 1e-3, 1, DEC_));
                graph.DrawAxisX(Pens.LightGray, 0, 3 * DEC_, 5);
                // Decade lines here run 400 px, across all four frequency decades.
                graph.DrawAxisY(Pens.LightGray, 0, 4 * DEC_, 5);
                // DrawLines は Pen の LineJoin を変えるので，変更できない Pens.* ではなく自前の Pen を渡す
                using (var pen = new Pen(Color.Red)) graph.DrawLines(Gain, 100, pen);
            }
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
