/*
 * Checks the log-scale drawing classes by drawing into white bitmaps and reading back where the
 * dark pixels fall. Canvas runs a drawing action on a fresh bitmap. Marks turns one row or column
 * into the centres of its dark runs, and the tests compare those centres with pixel positions
 * worked out from decades of 100 or 300 px. The mapping methods X, Y and ToFrq are checked
 * numerically inside the same drawing actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;
using Zentelix.GraphicsLib;

// GraphicsLib のジョブ G1 (LogScale) と G2 (LogScaleX, LogScaleXY)
public class GraphicsLibTests
{
    // 白い画像に draw で描き，その画像を返す
    static Bitmap Canvas(int w, int h, Action<Graphics, Pen> draw)
    {
        // The caller owns the returned bitmap, while the Graphics and pen are released before it
        // is returned.
        var bmp = new Bitmap(w, h);
        using (var gr = Graphics.FromImage(bmp))
        using (var pen = new Pen(Color.Black))
        {
            gr.Clear(Color.White);
            draw(gr, pen);
        }
        return bmp;
    }

    static bool Dark(Bitmap bmp, int x, int y) => bmp.GetPixel(x, y).GetBrightness() < 0.5;

    // 行 row (または列) の暗い画素の並びそれぞれの中心
    static List<int> Marks(Bitmap bmp, int index, bool row = true)
    {
        var marks = new List<int>();
        int n = row ? bmp.Width : bmp.Height, start = -1;
        // Running to i = n treats the position past the edge as light, so a dark run that reaches
        // the edge is still closed and counted.
        for (int i = 0; i <= n; i++)
        {
            bool dark = i < n && (row ? Dark(bmp, i, index) : Dark(bmp, index, i));
            if (dark && start < 0) start = i;
            // Integer centre of the run: pixels 109 to 111 give (109 + 111) / 2 = 110.
            if (!dark && start >= 0) { marks.Add((start + i - 1) / 2); start = -1; }
        }
        return marks;
    }

    [Fact]
    public void LogScaleMapsAndDrawsLogAxes()
    {
        // 10 ～ 1000 Hz が 10 ～ 210 px，0.01 ～ 1 が 210 ～ 10 px
        var bmp = Canvas(220, 220, (gr, pen) =>
        {
            var g = new LogScale(gr, new LogScale.Values(10, 10, 1000, 100), new LogScale.Values(210, 0.01, 1, 100));
            // X(100) = 10 + 100·log10(100 / 10) = 110, and Y(0.1) = 210 − 100·log10(0.1 / 0.01) =
            // 110, because y grows downward from the origin row.
            Assert.Equal(110, g.X(100), 3);
            Assert.Equal(100, g.ToFrq(110), 3);
            Assert.Equal(110, g.Y(0.1), 3);
            g.DrawAxisX(pen, 210, 5);
            g.DrawAxisY(pen, 10, 5);
            g.DrawLines(f => 0.1, 20, pen);
        });
        // Row 207 lies 3 px above the x axis at 210, so it cuts every tick line.
        Assert.Equal(1 + 8 + 1 + 8 + 1, Marks(bmp, 207).Count);  // 10, 20 .. 90, 100, 200 .. 900, 1000
        Assert.Equal(1 + 8 + 1 + 8 + 1, Marks(bmp, 12, false).Count);
        Assert.Equal(new[] { 110 }, Marks(bmp, 160, false));       // the line at 0.1
    }

    [Fact]
    public void LogScaleXAndXyDrawTheirAxesAndCurves()
    {
        LogScaleX.Values u = new LogScaleX.Values(10, 1000, 100), v = new LogScaleX.Values(0.001, 1, 100);
        var x = Canvas(220, 320, (gr, pen) =>
        {
            gr.TranslateTransform(10, 310);
            var g = new LogScaleX(gr, u);
            // Two decades at 100 px each; with no origin value, X is measured from the translated
            // origin, so X(100) is one decade in.
            Assert.Equal(200, g.Width, 3);
            Assert.Equal(100, g.X(100), 3);
            Assert.Equal(100, g.ToFrq(100), 3);
            g.DrawAxisX(pen, 300, 5);
            g.DrawAxisYLinear(pen, 100, 4);
            g.DrawLines(f => -250, 20, pen, -300, 300);          // without a log y axis, y is on screen
        });
        Assert.Equal(1 + 8 + 1 + 8 + 1, Marks(x, 307).Count);
        Assert.Equal(new[] { 10, 60, 110, 210, 310 }, Marks(x, 60, false));

        var xy = Canvas(220, 320, (gr, pen) =>
        {
            gr.TranslateTransform(10, 310);
            var g = new LogScaleXY(gr, u, v);
            // Y(0.1) = −100·log10(0.1 / 0.001) = −200, two decades above the translated origin.
            Assert.Equal(-200, g.Y(0.1), 3);
            g.DrawAxisY(pen, 200, 5);
            g.DrawCurve(f => 0.01, 20, pen, -300, 300);
        });
        // Three decades of y from 0.001 to 1, each with eight digit ticks between its decade
        // lines.
        Assert.Equal(1 + 8 + 1 + 8 + 1 + 8 + 1, Marks(xy, 12, false).Count);
        Assert.Equal(new[] { 10, 110, 210, 310 }, Marks(xy, 150, false));   // decades, the curve on 0.01
    }

    [Fact]
    public void XAndToFrqUndoEachOther()
    {
        using (var bmp = new Bitmap(1, 1))
        using (var gr = Graphics.FromImage(bmp))
        {
            // Origin 30 with 150 px a decade: 20000 Hz is three decades above 20 Hz, so X is 30 +
            // 450, while LogScaleX gives 450 from its translated origin.
            var a = new LogScale(gr, new LogScale.Values(30, 20, 20000, 150));
            var b = new LogScaleX(gr, new LogScaleX.Values(20, 20000, 150));
            foreach (var f in new[] { 20.0, 31.6, 1000, 4567, 20000 })
            {
                // Two decimal places are allowed because the round trip goes through a logarithm
                // in floating point.
                Assert.Equal(f, a.ToFrq(a.X(f)), 2);
                Assert.Equal(f, b.ToFrq(b.X(f)), 2);
            }
            Assert.Equal(30 + 450, a.X(20000), 3);
            Assert.Equal(450, b.X(20000), 3);
        }
    }

    [Fact]
    public void LogYRaisesValuesBelowEpsToIt()
    {
        using (var bmp = new Bitmap(1, 1))
        using (var gr = Graphics.FromImage(bmp))
        {
            var a = new LogScale(gr, new LogScale.Values(0, 10, 1000, 100), new LogScale.Values(200, 0.01, 1, 100));
            var b = new LogScaleXY(gr, new LogScaleX.Values(10, 1000, 100), new LogScaleX.Values(0.01, 1, 100));
            // Y(1e-6) = 200 + 100·log10(0.01 / 1e-6) = 600, and the loop shows that smaller, zero
            // and negative values all map to that same finite row.
            Assert.Equal(200 + 400, a.Y(1e-6), 3);              // eps_ = 1e-4 × min, four decades below min
            Assert.Equal(400, b.Y(1e-6), 3);
            foreach (var y in new[] { 1e-7, 0, -5 })
            {
                Assert.Equal(a.Y(1e-6), a.Y(y));
                Assert.Equal(b.Y(1e-6), b.Y(y));
            }
        }
    }

    [Theory]
    [InlineData(10)]
    [InlineData(15)]    // a min between two ticks: the next tick is 20
    public void AxisXTicksStandAtMinEachDigitTimesPowerOf10AndMax(double min)
    {
        // min to 2000 at 300 px a decade
        var values = new List<double> { min };
        // Collects every digit multiple strictly between min and 2000; with min = 15 the list runs
        // from 20 to 1000, and min and 2000 are added at the two ends.
        for (double d = 10; d < 2000; d *= 10)
            for (int k = 1; k <= 9; k++)
                if (k * d > min && k * d < 2000) values.Add(k * d);
        values.Add(2000);
        // Expected tick x is 300·log10(v / min), so with min = 10 the tick at 2000 sits at
        // 300·log10(200) ≈ 690, inside the 700-px canvas.
        var expected = values.Select(v => 300 * Math.Log10(v / min)).ToList();

        // Ticks stand on y = 50, with decade ticks rising 20 px and the others 10 px, so row 45
        // cuts them all and row 35 cuts only the decade ones.
        var a = Canvas(700, 60, (gr, pen) => new LogScale(gr, new LogScale.Values(0, min, 2000, 300)).DrawAxisX(pen, 50, 20, 10));
        var b = Canvas(700, 60, (gr, pen) =>
        {
            gr.TranslateTransform(0, 50);
            new LogScaleX(gr, new LogScaleX.Values(min, 2000, 300)).DrawAxisX(pen, 20, 10);
        });
        foreach (var marks in new[] { Marks(a, 45), Marks(b, 45) })
        {
            Assert.Equal(expected.Count, marks.Count);
            for (int i = 0; i < marks.Count; i++) Assert.InRange(marks[i], expected[i] - 1, expected[i] + 1);
        }
        // Decades below min are dropped, and since min = 15 and the 2000 end are not decades, row
        // 35 shows no long line for them.
        var decades = new[] { 10.0, 100, 1000 }.Where(v => v >= min).Select(v => (int)Math.Round(300 * Math.Log10(v / min)));
        Assert.Equal(decades, Marks(a, 35));                 // only the decades are long
    }

    [Fact]
    public void AxisYdBDrawsOneLinePerStep()
    {
        var bmp = Canvas(220, 320, (gr, pen) =>
        {
            gr.TranslateTransform(10, 310);
            new LogScaleXY(gr, new LogScaleX.Values(10, 1000, 100), new LogScaleX.Values(0.001, 1, 100)).DrawAxisYdB(pen, 10);
        });
        // The range 0.001 to 1 spans 60 dB in 300 px, so 10-dB steps are 50 px apart and give
        // seven lines from the top row 10 down to the origin row 310.
        Assert.Equal(new[] { 10, 60, 110, 160, 210, 260, 310 }, Marks(bmp, 100, false));
    }

    [Fact]
    public void CurveWithASizeDrawsNothingOutsideIt()
    {
        // the curve 1e-4 f² runs from 0.01 to 100, far past the band y0 = -200, size = 100
        var xy = Canvas(220, 520, (gr, pen) =>
        {
            // Origin row 410 puts y0 = −200 at row 210 and the band's bottom at row 310, where the
            // values are 0.1 and 0.01; the curve lies in that band only for f from 10 to about 32
            // Hz.
            gr.TranslateTransform(0, 410);
            new LogScaleXY(gr, new LogScaleX.Values(10, 1000, 100), new LogScaleX.Values(0.001, 1, 100))
                .DrawCurve(f => 1e-4 * f * f, 30, pen, -200, 100);
        });
        var log = Canvas(220, 520, (gr, pen) =>
            new LogScale(gr, new LogScale.Values(0, 10, 1000, 100), new LogScale.Values(410, 0.001, 1, 100))
                .DrawCurve(f => 1e-4 * f * f, 30, pen, 210, 100));
        foreach (var bmp in new[] { xy, log })
        {
            int inside = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                    {
                        Assert.True(x < 200 && y >= 210 && y < 310, $"drawn at ({x}, {y})");
                        inside++;
                    }
            Assert.True(inside > 50, "the curve crosses the band");
        }
    }

    [Fact]
    public void LogScaleWithoutYValuesTakesTheFunctionAsScreenY()
    {
        var bmp = Canvas(220, 100, (gr, pen) =>
            new LogScale(gr, new LogScale.Values(10, 10, 1000, 100)).DrawLines(f => 40 + f / 100, 20, pen));
        Assert.Equal(new[] { 40 }, Marks(bmp, 10, false));
        Assert.Equal(new[] { 41 }, Marks(bmp, 110, false));
        Assert.Equal(new[] { 50 }, Marks(bmp, 209, false));
    }
}
