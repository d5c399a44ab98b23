using System;
using System.Collections.Generic;
using System.Threading;
using HalconDotNet;
using Xunit;
using static Elrinia.Tests.Jobs;

namespace Elrinia.Tests
{
    // ElriNiarary.mid_solution on the MID glass of example/data (1000 x 1200: ink frame gray 100 at rows 50..1149, columns
    // 50..949 around a screen gray 200 at rows 180..1019, columns 180..819), with the dictionary and cover model the example builds.
    public class MidJobTests
    {
        static Dictionary<string, object> Mid(HObject image, HTuple dict, CancellationTokenSource cts = null, bool canIgnore = false)
            => Jobs.Call("mid_solution", image, dict, cts, canIgnore);


        /// <summary>The centres (rounded) of the connected components of a result, top to bottom.</summary>
        static string Centres(HObject regions)
        {
            HOperatorSet.Union1(regions, out HObject u);
            HOperatorSet.Connection(u, out HObject parts);
            HOperatorSet.AreaCenter(parts, out _, out HTuple rows, out HTuple cols);
            var s = new List<string>();
            for (int i = 0; i < rows.Length; i++) s.Add($"{Math.Round(rows[i].D)},{Math.Round(cols[i].D)}");
            return string.Join(" ", s);
        }

        /// <summary>The job's procedures read the dictionary's values from globals that HRegion_MidImg_EdgeScreen sets.</summary>
        static MID_solution Mid(params (string name, HTuple value)[] globals) => new MID_solution().With(globals);

        [Fact]
        public void PlantedDefectsAreReportedWhereTheyWerePlanted()
        {
            // Planted: a 30 x 30 notch in the ink edge at rows 900..929, columns 790..819; dark disks r 6 at (300,420) and (600,260)
            // and r 12 at (600,730), r 4 at (600,202) in the screen's edge band; a 5 x 200 line at rows 450..649, columns 560..564;
            // a 60 x 60 blotch at rows 650..709, columns 380..439.
            HTuple dict = Dict("mid");
            var r = Mid(Image("mid_image.png"), Again(dict));
            Assert.Equal((1, 0), (T(r, "Pic_State").I, T(r, "Serious_Flag").I));
            Assert.Equal(1, T(r, "Boundary_errors_Nums").I);
            Assert.InRange(T(r, "Boundary_errors_Rows").D, 900, 929);
            Assert.InRange(T(r, "Boundary_errors_Columns").D, 790, 819);
            Assert.Equal(4, T(r, "Points_Nums").I);
            Assert.Equal(new[] { 300.0, 600, 600, 600 }, T(r, "Points_Rows").DArr);
            Assert.Equal(new[] { 420.0, 730, 260, 202 }, T(r, "Points_Columns").DArr);
            Assert.Equal(new long[] { 109, 437, 109, 45 }, T(r, "Points_Areas").LArr);
            Assert.Equal((600.0, 730.0), (T(r, "Aotu_Rows").D, T(r, "Aotu_Columns").D));                   // the large disk is a dent
            Assert.Equal((1, 1000L), (T(r, "Lines_Nums").I, T(r, "Lines_Areas").L));
            Assert.InRange(T(r, "Lines_Rows").D, 450, 649);
            Assert.InRange(T(r, "Lines_Columns").D, 560, 564);
            Assert.Equal((1, 3600L), (T(r, "Surfaces_Nums").I, T(r, "Surfaces_Areas").L));
            Assert.Equal((679.5, 409.5), (T(r, "Surfaces_Rows").D, T(r, "Surfaces_Columns").D));
            Assert.Equal(0, T(r, "Others_Nums").I);
            Assert.Equal(4, T(Mid(Image("mid_image.png"), dict), "Points_Nums").I);   // the same shape models again: the job keeps them

            // the glass turned by +4 degrees about the image's centre: the notch is reported where it turned to, about (892.7, 821.7)
            r = Mid(Turned(Image("mid_image.png"), 4), Dict("mid"));
            Assert.InRange(T(r, "Boundary_errors_Rows").D, 878, 907);
            Assert.InRange(T(r, "Boundary_errors_Columns").D, 807, 836);
        }

        [Fact]
        public void CleanGlassReportsNoneAndALargeBlotchIsSeriousAndReturnsEarly()
        {
            var r = Mid(Image("mid_reference.png"), Dict("mid"));
            Assert.Equal((1, 0), (T(r, "Pic_State").I, T(r, "Serious_Flag").I));
            foreach (var n in new[] { "Points", "Lines", "Surfaces", "Boundary_errors", "Others", "Seriouss" }) Assert.Equal(0, T(r, n + "_Nums").I);
            Assert.Equal(0, T(r, "Aotu_Rows").Length);

            // A dark 120 x 120 blotch inside the screen: serious when its area and inner radius reach Mid_Serious_A and _R.
            HOperatorSet.PaintRegion(Rect(500, 440, 619, 559), Image("mid_reference.png"), out HObject blotched, 20, "fill");
            HTuple dict = Dict("mid");
            HOperatorSet.SetDictTuple(dict, "Mid_Serious_A", 10000);
            HOperatorSet.SetDictTuple(dict, "Mid_Serious_R", 40);
            r = Mid(blotched, dict);
            Assert.Equal((1, 1), (T(r, "Serious_Flag").I, T(r, "Seriouss_Nums").I));
            Assert.Equal((559.5, 499.5, 14400L), (T(r, "Seriouss_Rows").D, T(r, "Seriouss_Columns").D, T(r, "Seriouss_Areas").L));
            Assert.Equal((0, 0), (T(r, "Surfaces_Nums").I, T(r, "Boundary_errors_Nums").I));   // returned before the edge and screen
        }

        [Fact]
        public void WithoutTheGlassPicStateIsMinusOneACancelledTokenStopsTheJobOnlyWithCanIgnoreAndTheJobWaitsForTheCallersLock()
        {
            HOperatorSet.GenImageConst(out HObject blank, "byte", 1000, 1200);
            var cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            var r = Mid(blank, Dict("mid"), cancelled, canIgnore: false);
            Assert.Equal((-1, 0, 0), (T(r, "Pic_State").I, T(r, "Serious_Flag").I, T(r, "Points_Nums").I));
            var e = Assert.Throws<Exception>(() => Mid(Image("mid_image.png"), Dict("mid"), cancelled, canIgnore: true));
            Assert.Equal("已被NG", e.Message);

            // the caller's SpinLock, held on another thread as the job starts: the job waits for it, then runs
            var spin = new SpinLock();
            var held = new ManualResetEventSlim();
            new Thread(() => { bool taken = false; spin.Enter(ref taken); held.Set(); Thread.Sleep(300); spin.Exit(); }).Start();
            held.Wait();
            HTuple dict = Dict("mid"), picState = null;
            var job = System.Threading.Tasks.Task.Run(() => ElriNiarary.mid_solution(blank, new CancellationTokenSource(), ref spin, true,
                out _, out _, out _, out _, out _, out _, out _, out _, out _, dict,
                out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _,
                out picState, out _, out _, out _, out _, out _, out _, out _));
            Assert.True(job.Wait(30000));
            Assert.Equal(-1, picState.I);
        }

        [Fact]
        public void PointsAndLinesAreNgByTheDictionarysSizesGroupsAndTotals()
        {
            // Points (diameter = 2 x smallest-circle radius): below Min_Point_D dropped, above Max_Point_D always NG, the rest NG in
            // groups (points closer than Point_d) of at least Point_N, or all when there are at least Point_Total of them.
            var points = Concat(Disc(50, 50, 1), Disc(50, 300, 10), Disc(200, 100, 3), Disc(200, 115, 3), Disc(200, 400, 3));
            (string, HTuple)[] pointLimits = { ("Pixel_eq", 1.0), ("Min_Point_D", 3.0), ("Max_Point_D", 15.0), ("Point_d", 20.0), ("Point_N", 2) };
            Mid(pointLimits).With(("Point_Total", 100)).DefectStandard_Point(points, out HObject ng);
            Assert.Equal("50,300 200,100 200,114", Centres(ng));
            Mid(pointLimits).With(("Point_Total", 3)).DefectStandard_Point(points, out ng);
            Assert.Equal("50,300 200,100 200,114 200,400", Centres(ng));
            // a big point counts as big, not towards the group of its two neighbours
            Mid(pointLimits).With(("Point_N", 3), ("Point_Total", 100)).DefectStandard_Point(Concat(Disc(300, 100, 10), Disc(300, 118, 3), Disc(300, 133, 3)), out ng);
            Assert.Equal("300,100", Centres(ng));

            // Lines (length = half the skeleton contour): shorter than Min_Line_L ignored, longer than Max_Line_L or wider than
            // Max_Line_W always NG, the rest NG in groups (closer than Line_d) of at least Line_N, or all from Line_Total on.
            var lines = Concat(Rect(50, 50, 52, 79), Rect(100, 50, 102, 200), Rect(200, 50, 220, 140), Rect(300, 50, 302, 129),
                Rect(310, 50, 312, 129), Rect(400, 300, 402, 379));
            (string, HTuple)[] lineLimits = { ("Pixel_eq", 1.0), ("Min_Line_L", 50.0), ("Max_Line_L", 100.0), ("Min_Line_W", 1.0),
                ("Max_Line_W", 10.0), ("Line_d", 20.0), ("Line_N", 2) };
            Mid(lineLimits).With(("Line_Total", 100)).DefectStandard_Line(lines, out ng);
            Assert.Equal("101,125 210,95 301,90 311,90", Centres(ng));
            Mid(lineLimits).With(("Line_Total", 3)).DefectStandard_Line(lines, out ng);
            Assert.Equal("101,125 210,95 301,90 311,90 401,340", Centres(ng));
        }

        [Fact]
        public void NearbyDefectsAndLinePiecesAreClustered()
        {
            // Mid_Cluster [min area, more than N defects, radius]: three spots within the radius become one closed defect, a lone
            // spot stays, a spot below the area is dropped. Mid_Line_Cluster [-, min pieces, half length, half width]: two pieces
            // of one scratch are joined.
            var mid = Mid(("Cluster", new HTuple(5, 2, 10.0)), ("Line_Cluster", new HTuple(10, 2, 50, 5)));
            var spots = Concat(Rect(100, 100, 103, 103), Rect(100, 112, 103, 115), Rect(112, 106, 115, 109), Rect(300, 300, 303, 303), Rect(400, 400, 400, 401));
            HOperatorSet.GenImageConst(out HObject image, "byte", 500, 500);
            mid.Defects_Cluster(image, spots, out HObject clustered);
            HOperatorSet.AreaCenter(clustered, out HTuple areas, out _, out _);
            Assert.Equal(2, areas.Length);
            Assert.True(areas[0].I > 3 * 16 && areas[1].I == 16, $"areas {areas}");

            mid.Line_cluster(Concat(Rect(100, 100, 102, 179), Rect(100, 200, 102, 279)), out HObject joined);
            HOperatorSet.Connection(joined, out HObject parts);
            HOperatorSet.SmallestRectangle1(parts, out HTuple r1, out HTuple c1, out HTuple r2, out HTuple c2);
            Assert.Equal((100, 100, 102, 279), (r1.I, c1.I, r2.I, c2.I));
        }
    }

    static class MidGlobals
    {
        public static MID_solution With(this MID_solution mid, params (string name, HTuple value)[] globals)
        {
            foreach (var (name, value) in globals) Jobs.Set(mid, name, value);
            return mid;
        }
    }
}
