/*
 * Drives the under-sampling form Form1 by checking its radio buttons, and reads its private sample
 * arrays vA_, vD_ and vR_ through reflection. Each signal is compared with cosines on a 100 kHz
 * sample grid over a window where the filter has settled. Keeping every tenth sample gives 10 kHz
 * sampling, so a tone's images lie at multiples of 10 kHz plus or minus its frequency. The last
 * test checks InterpolationFir on its own.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zentelix.Filter;
using アンダーサンプリング;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// アンダーサンプリング (Form1) のジョブ P1 ～ P4
public class ProgramTests
{
    const int START = 400, DRAWN = 200, DELAY = 100;   // 描画の窓と，フィルタの遅れ [samples]

    /// <summary>
    /// Throws if the field is missing, because GetField then returns null.
    /// </summary>
    static double[] Field(Form1 form, string name) =>
        (double[])typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    /// <summary>
    /// Searches nested controls too, and setting Checked raises CheckedChanged at once, so the
    /// arrays are already recomputed when this returns.
    /// </summary>
    static void Check(Form1 form, string name) =>
        ((RadioButton)form.Controls.Find(name, true)[0]).Checked = true;

    // 描画される窓で，v[t] が f(t) に tol 以内で従うこと
    static void Follows(double[] v, Func<int, double> f, double tol)
    {
        // Samples before START are skipped, so the filter's start-up transient does not count.
        for (int t = START; t < START + DRAWN; t++)
            Assert.True(Math.Abs(v[t] - f(t)) < tol, $"t = {t}: {v[t]} vs {f(t)}");
    }

    // 100 kHz の格子上の周波数 f [Hz] の余弦波（フィルタの遅れ delay 付き）
    static Func<int, double> Cos(double f, int delay = 0) => t => Math.Cos(2 * Math.PI * f * (t - delay) / 100e3);

    [Fact]
    public void StartShowsTwoKilohertzSampledAndRebuiltThroughLowPass()
    {
        using (var form = new Form1())
        {
            double[] vA = Field(form, "vA_"), vD = Field(form, "vD_"), vR = Field(form, "vR_");
            Follows(vA, Cos(2e3), 1e-9);
            for (int t = 0; t < vA.Length; t++)
                Assert.Equal(t % 10 == 0 ? vA[t] : 0, vD[t]);
            // 2 kHz is below the 5 kHz Nyquist limit, so the low-pass rebuild returns the same
            // tone, 100 samples late.
            Follows(vR, Cos(2e3, DELAY), 0.05);

            using (var bmp = new Bitmap(form.Width, form.Height))
            {
                form.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                bool blue = false;
                for (int x = 0; x < bmp.Width && !blue; x++)
                    for (int y = 0; y < bmp.Height && !blue; y++)
                        blue = bmp.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb();
                Assert.True(blue, "no trace drawn");
            }
        }
    }

    [Fact]
    public void SignalButtonsResampleAndRebuildThroughCheckedFilter()
    {
        using (var form = new Form1())
        {
            double[] vA = Field(form, "vA_"), vD = Field(form, "vD_"), vR = Field(form, "vR_");
            Check(form, "radioButton2");                       // 8 kHz, 0 - 5 kHz
            Follows(vA, Cos(8e3), 1e-9);
            // 8 kHz sampled at 10 kHz aliases to 2 kHz, so the 0–5 kHz filter rebuilds a 2 kHz
            // tone.
            Assert.Equal(vA[START + 10], vD[START + 10]);
            Assert.Equal(0, vD[START + 5]);
            Follows(vR, Cos(2e3, DELAY), 0.05);

            // The band is switched before the signal; 12 kHz gives the same samples as 2 kHz, and
            // the 5–10 kHz band keeps their 8 kHz image.
            Check(form, "radioButton6");                       // 5 - 10 kHz, then 12 kHz
            Check(form, "radioButton3");
            Follows(vA, Cos(12e3), 1e-9);
            Follows(vR, Cos(8e3, DELAY), 0.05);

            Check(form, "radioButton4");                       // 7 + 9 kHz, then back to 2 kHz
            Follows(vA, t => Math.Cos(2 * Math.PI * 7e3 * t / 100e3) + 0.8 * Math.Sin(2 * Math.PI * 9e3 * t / 100e3), 1e-9);
            Check(form, "radioButton1");
            Follows(vA, Cos(2e3), 1e-9);                       // the 9 kHz part is gone
        }
    }

    [Theory]
    [InlineData("radioButton6", 8e3)]
    [InlineData("radioButton7", 12e3)]
    [InlineData("radioButton5", 2e3)]
    public void PassBandButtonsRebuildEightKilohertzAsItsAlias(string band, double f)
    {
        using (var form = new Form1())
        {
            Check(form, "radioButton2");
            // Checking radioButton7 first makes radioButton5 or radioButton6, checked next, an
            // actual change, so the rebuild runs for them.
            Check(form, "radioButton7");
            Check(form, band);
            // Each band keeps whichever image of the 8 kHz samples lies inside it: 8, 12 or 2 kHz.
            Follows(Field(form, "vR_"), Cos(f, DELAY), 0.05);
            Follows(Field(form, "vA_"), Cos(8e3), 1e-9);
        }
    }

    [Fact]
    public void InterpolationFirSumsTapsTimesLatestInputsKeepingItsDelayLine()
    {
        // Each output is 10 times the sum of taps[k] times the k-th latest input, with the delay
        // line starting at zero, so the first output is 10·1·1 = 10.
        var fir = new InterpolationFir(new float[] { 1, 2, 3 }, 10);
        Assert.Equal(10, fir.Execute(1));
        Assert.Equal(40, fir.Execute(2));                      // 1·2 + 2·1
        Assert.Equal(100, fir.Execute(3));                     // 1·3 + 2·2 + 3·1
        Assert.Equal(120, fir.Execute(0));                     // 0 + 2·3 + 3·2
    }
}
