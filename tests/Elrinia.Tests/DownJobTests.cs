using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using HalconDotNet;
using Xunit;
using static Elrinia.Tests.Jobs;

namespace Elrinia.Tests
{
    // ElriNiarary.down_solution on the synthetic DOWN glass of example/data (640 x 800 image; a 520 x 700 ink U, gray 120,
    // around a bright window open at the top, with a 120-row chin), then the rules its result rests on.
    public class DownJobTests
    {
        static Dictionary<string, object> Down(HObject image, CancellationTokenSource cts = null, HTuple dict = null)
            => Jobs.Call("down_solution", image, dict ?? Dict("down"), cts ?? new CancellationTokenSource());

        static int Count(Dictionary<string, object> r, string name) => ((HObject)r["ho_" + name]).CountObj();

        static HObject Paint(HObject image, int gray, params int[][] rects)
        {
            foreach (var b in rects)
            {
                HOperatorSet.GenRectangle1(out HObject rect, b[0], b[1], b[2], b[3]);
                HOperatorSet.PaintRegion(rect, image, out image, gray, "fill");
            }
            return image;
        }

        static HObject Empty() { HOperatorSet.GenEmptyRegion(out HObject e); return e; }
        [Fact]
        public void PlantedBrightDefectsAreReportedWhereTheyWerePlantedAndTheCleanGlassReportsNone()
        {
            // down_image.png: spots r=5 at (450,85) in the left arm and (680,200) in the chin, a 3-px scratch
            // (650,300)-(690,400) and a blotch r=18 at (676,480), all brighter than the ink (120)
            HTuple dict = Dict("down");
            var r = Down(Image("down_image.png"), null, Again(dict));
            Assert.Equal(1, T(r, "Pic_State").I);
            Assert.Equal(0, T(r, "Serious_Flag").I);
            Assert.Equal(4, Count(r, "Defect_region"));
            Assert.Equal(2, T(r, "Points_Nums").I);           // diameter 13 px > DOWN_Max_Point_D / DOWN_Pixel_eq (10 px)
            Assert.Equal(new[] { 450.0, 680.0 }, T(r, "Points_Rows").DArr);
            Assert.Equal(new[] { 85.0, 200.0 }, T(r, "Points_Columns").DArr);
            Assert.Equal(new long[] { 129, 129 }, T(r, "Points_Areas").LArr);   // the spot dilated by 1.5
            Assert.Equal(1, T(r, "Lines_Nums").I);            // half length ~54 px > DOWN_Max_Line_L / DOWN_Pixel_eq (40 px)
            double row = T(r, "Lines_Rows").D, col = T(r, "Lines_Columns").D, t = ((row - 650) * 40 + (col - 300) * 100) / (40.0 * 40 + 100 * 100);
            Assert.InRange(t, 0, 1);
            Assert.InRange(Math.Abs((row - 650) * 100 - (col - 300) * 40) / 107.7, 0, 2);   // on the scratch
            Assert.InRange(T(r, "Lines_Areas").I, 550, 750);
            Assert.Equal(1, T(r, "Surfaces_Nums").I);         // area >= DOWN_Surface_A (800)
            Assert.Equal((676.0, 480.0), (T(r, "Surfaces_Rows").D, T(r, "Surfaces_Columns").D));
            Assert.InRange(T(r, "Surfaces_Areas").I, 1050, 1250);
            Assert.Equal(0, T(r, "IR_errors_Nums").I + T(r, "Text_errors_Nums").I + T(r, "Others_Nums").I);

            var clean = Down(Image("down_reference.png"), null, dict);   // the same shape models again: the job keeps them
            Assert.Equal(1, T(clean, "Pic_State").I);
            Assert.Equal(0, T(clean, "Serious_Flag").I);
            Assert.Equal(0, Count(clean, "Defect_region"));
            Assert.Equal(0, T(clean, "Surfaces_Nums").I + T(clean, "Points_Nums").I + T(clean, "Lines_Nums").I);
        }

        [Fact]
        public void BrightFlawsInTheIrWindowAndTheLogoAreIrAndTextErrorsAndPartOfTheDefectRegion()
        {
            // the example's glass with an IR window (gray 180, r 30 at (680, 190)) and a "T" logo (gray 180) in the chin, as
            // ../shared/inputs/down_features.py draws them; models in ShapeModels slots 2 (IR) and 3 (TEXT), ROIs 5..8
            HObject glass = Paint(Image("down_reference.png"), 180, new[] { 656, 248, 687, 327 }, new[] { 688, 280, 703, 295 });
            HOperatorSet.PaintRegion(Disc(680, 190, 30.5), glass, out glass, 180, "fill");
            var dict = Dict("down", glass, "[[0, 0, 1, 1], [0, 0, 1, 1], [159, 37, 182, 58], [162, 40, 178, 55], [162, 59, 179, 85], "
                + "[[164, 62, 171, 81], [172, 70, 175, 73]]]", "{\"ShapeModels\": [[4, 8, 192, 152], 0, [159, 37, 182, 58], [162, 59, 179, 85], 0, 0]}");

            HTuple models = dict();
            var r = Down(glass, null, Again(models));
            Assert.Equal(0, T(r, "IR_errors_Rows").Length + T(r, "Text_errors_Rows").Length);
            Assert.Equal(0, Count(r, "Defect_region"));

            // bright (240) discs r 7.5 at (680, 195) in the IR window and r 5.5 at (672, 310) in the logo's bar
            HOperatorSet.PaintRegion(Concat(Disc(680, 195, 7.5), Disc(672, 310, 5.5)), glass, out HObject flawed, 240, "fill");
            r = Down(flawed, null, models);
            Assert.Equal((680.0, 195.0), (T(r, "IR_errors_Rows").D, T(r, "IR_errors_Columns").D));
            Assert.Equal((672.0, 310.0), (T(r, "Text_errors_Rows").D, T(r, "Text_errors_Columns").D));
            HOperatorSet.AreaCenter((HObject)r["ho_Defect_region"], out _, out HTuple rows, out _);
            Assert.Equal(new[] { 672.0, 680.0 }, rows.DArr.OrderBy(x => x));
            Assert.Equal(0, T(r, "Points_Nums").I + T(r, "Lines_Nums").I + T(r, "Surfaces_Nums").I);
        }

        [Fact]
        public void BorderContactTurnedGlassAndMissingChunkStopTheJobAsTheCodeSays()
        {
            // the glass reaching the bottom border: Pic_State -1, empty results, nothing thrown
            var cts = new CancellationTokenSource();
            var border = Down(Paint(Image("down_image.png"), 120, new[] { 740, 60, 799, 579 }), cts);
            Assert.Equal(-1, T(border, "Pic_State").I);
            Assert.Equal(0, Count(border, "Defect_region") + Count(border, "Inkpart_region"));
            Assert.Equal(0, T(border, "Surfaces_Nums").I + T(border, "Serious_Flag").I);
            Assert.False(cts.IsCancellationRequested);

            // the same glass turned by 90 degrees (window open to the left): the COVER model does not find it
            HOperatorSet.GenImageConst(out HObject turned, "byte", 800, 640);
            turned = Paint(Paint(Paint(turned, 250, new[] { 0, 0, 639, 799 }), 120, new[] { 60, 50, 579, 749 }), 245, new[] { 110, 50, 529, 629 });
            var e = Assert.Throws<HalconException>(() => Down(turned, cts));
            Assert.Contains("外轮廓匹配错误", e.Message);
            Assert.True(cts.IsCancellationRequested);

            // the glass turned by +4 degrees about the image's centre: found (the outline search covers [-30, 30] degrees), both points reported
            var four = Down(Turned(Image("down_image.png"), 4));
            Assert.Equal((1, 2), (T(four, "Pic_State").I, T(four, "Points_Nums").I));

            // a 140 x 70 chunk broken out of the chin: a serious break where it is missing, no defect classification
            var chunk = Down(Paint(Image("down_image.png"), 250, new[] { 670, 260, 739, 399 }));
            Assert.Equal(1, T(chunk, "Pic_State").I);
            Assert.Equal(1, T(chunk, "Serious_Flag").I);
            Assert.Equal(1, T(chunk, "Seriouss_Nums").I);
            Assert.InRange(T(chunk, "Seriouss_Areas").L, 7000, 8700);       // the chunk inside ROI 2 (rows 632..731)
            Assert.InRange(T(chunk, "Seriouss_Rows").D, 670, 731);
            Assert.InRange(T(chunk, "Seriouss_Columns").D, 260, 399);
            Assert.Equal(0, Count(chunk, "Defect_region") + T(chunk, "Surfaces_Nums").I);

            // a CAMHOLE model (ShapeModels[5]) of a cross that is nowhere on the glass: HalconException "CAMHOLE匹配错误"
            HTuple dict = Dict("down");
            HOperatorSet.GetDictTuple(dict, "ShapeModels", out HTuple models);
            HOperatorSet.GenImageConst(out HObject cross, "byte", 80, 80);
            cross = Paint(cross, 30, new[] { 0, 0, 79, 79 });
            cross = Paint(cross, 220, new[] { 38, 10, 41, 69 }, new[] { 10, 38, 69, 41 });
            HOperatorSet.CreateShapeModel(cross, "auto", -0.6, 1.2, "auto", "none", "use_polarity", "auto", "auto", out HTuple camhole);
            HOperatorSet.SetDictTuple(dict, "ShapeModels", models.TupleSelect(new HTuple(0, 1, 2, 3, 4)).TupleConcat(camhole));
            e = Assert.Throws<HalconException>(() => Jobs.Call("down_solution", Image("down_image.png"), dict, new CancellationTokenSource()));
            Assert.Contains("CAMHOLE匹配错误", e.Message);
        }

        [Fact]
        public void InTheInkBandBrightDefectsAndThroughEmphasisFaintAndDarkOnesAreReported()
        {
            // band rows 50..149 x cols 50..249 of gray 120 (mean_gray 120: mean+20 anywhere, mean+10 15.5 px inside
            // or in the emphasized image, where a dark spot leaves a bright ring)
            HOperatorSet.GenImageConst(out HObject image, "byte", 300, 200);
            image = Paint(image, 120, new[] { 0, 0, 199, 299 });
            image = Paint(image, 150, new[] { 60, 60, 64, 64 });      // bright, near the edge: reported
            image = Paint(image, 135, new[] { 98, 148, 102, 152 });   // faint, deep inside: reported
            image = Paint(image, 135, new[] { 55, 200, 59, 204 });    // faint, near the edge: reported
            image = Paint(image, 20, new[] { 98, 100, 102, 104 });    // dark: reported
            image = Paint(image, 200, new[] { 160, 100, 164, 104 });  // outside the band: not
            var down = new DOWN_solution();
            Set(down, "mean_gray", 120);
            Set(down, "head_mean_gray", 120);
            down.Extract_inkpart_defects(image, Rect(50, 50, 149, 249), Empty(), Empty(), out HObject defects);
            HOperatorSet.Connection(defects, out HObject parts);
            HOperatorSet.AreaCenter(parts, out HTuple area, out HTuple row, out HTuple col);
            Assert.Equal(new[] { 57.0, 62.0, 100.0, 100.0 }, row.DArr);
            Assert.Equal(new[] { 202.0, 62.0, 102.0, 150.0 }, col.DArr);
            Assert.True(area[0].L > 25 && area[1].L > 25);               // each dilated by 1.5
        }

        [Fact]
        public void MoreThanNumberSelectedDefectsWithinTheClusterRadiusMergeIntoOneSurface()
        {
            // four 5x5 defects 3 px apart (Cluster [10, 3, 5.0]: more than 3 within radius 5), one alone, one big
            var defects = Concat(Rect(100, 100, 104, 104), Rect(100, 108, 104, 112), Rect(100, 116, 104, 120), Rect(100, 124, 104, 128),
                Rect(100, 300, 104, 304), Rect(300, 100, 339, 139));
            var down = new DOWN_solution();
            Set(down, "Surface_A", 20);
            Set(down, "Cluster", new HTuple(10, 3, 5.0));
            down.Defect_Classification(new HObject(), defects, out HObject points, out HObject lines, out HObject surfaces,
                out HObject aotu, out HObject other);
            HOperatorSet.SmallestRectangle1(surfaces, out HTuple r1, out HTuple c1, out HTuple r2, out HTuple c2);
            Assert.Equal(new long[] { 100, 100, 300 }, r1.LArr);
            Assert.Equal(new long[] { 100, 300, 100 }, c1.LArr);
            Assert.Equal(new long[] { 128, 304, 139 }, c2.LArr);          // the cluster closed into one region
            Assert.Equal(new long[] { 25, 1600 }, new[] { Areas(surfaces)[1].L, Areas(surfaces)[2].L });
        }

        [Fact]
        public void PointsOrLinesAsManyAsTheirTotalAreAllNgThoughEachAloneWouldPass()
        {
            // mid-size points (5x5: diameter 5.7 px between 5 and 10 px) and lines (3x36: half length ~34 px between 25
            // and 40 px), each farther than Point_d / Line_d from the others, so that alone none is NG
            var down = new DOWN_solution();
            foreach (var (k, v) in new (string, HTuple)[] { ("Pixel_eq", 0.02), ("Min_Point_D", 0.1), ("Max_Point_D", 0.2), ("Point_d", 2.0),
                ("Point_N", 3), ("Point_Total", 10), ("Min_Line_L", 0.5), ("Max_Line_L", 0.8), ("Min_Line_W", 0.02), ("Max_Line_W", 0.3),
                ("Line_d", 2.0), ("Line_N", 3), ("Line_Total", 10) })
                Set(down, k, v);
            HObject Points(int n) { HOperatorSet.GenEmptyObj(out HObject p); for (int i = 0; i < n; i++) HOperatorSet.ConcatObj(p, Rect(30 + 140 * (i / 4), 30 + 140 * (i % 4), 34 + 140 * (i / 4), 34 + 140 * (i % 4)), out p); return p; }
            HObject Lines(int n) { HOperatorSet.GenEmptyObj(out HObject l); for (int i = 0; i < n; i++) HOperatorSet.ConcatObj(l, Rect(30 + 140 * (i / 4), 30 + 140 * (i % 4), 32 + 140 * (i / 4), 65 + 140 * (i % 4)), out l); return l; }
            down.DefectStandard_Point(Points(9), out HObject ng);
            Assert.Equal(0, Areas(ng).L);
            down.DefectStandard_Point(Points(10), out ng);    // Point_Total reached: all ten
            Assert.Equal(250, Areas(ng).L);
            down.DefectStandard_Line(Lines(9), out ng);
            Assert.Equal(0, Areas(ng).L);
            down.DefectStandard_Line(Lines(10), out ng);      // Line_Total reached: all ten
            Assert.Equal(1080, Areas(ng).L);
        }

        [Fact]
        public void ABreakIsSeriousOnlyWithSeriousAreaAndSeriousInnerRadius()
        {
            // ROI 2 rows 100..199 x cols 100..499; the glass misses a 60x60 notch (serious), a 30x30 notch (area 900 < 2000)
            // and a 200 x 12 strip (area 2400, but inner radius 6 < 20)
            HOperatorSet.Difference(Rect(0, 0, 299, 509), Concat(Rect(140, 120, 199, 179), Rect(170, 250, 199, 279), Rect(188, 300, 299, 499)), out HObject glass);
            var down = new DOWN_solution();
            Set(down, "serious_region_area", 2000);
            Set(down, "serious_region_inner_radius_min", 20.0);
            down.Judge_big_break(glass, Rect(100, 100, 199, 499), Empty(), out HObject serious, out HTuple rows, out HTuple cols,
                out HTuple areas, out HTuple nums, out HTuple flag);
            Assert.Equal(1, flag.I);
            Assert.Equal(1, nums.I);
            Assert.InRange(areas.L, 3550, 3600);
            Assert.InRange(rows.D, 169, 170);
            Assert.InRange(cols.D, 149, 150);
        }
    }
}
