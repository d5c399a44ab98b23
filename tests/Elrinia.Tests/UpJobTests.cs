using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using HalconDotNet;
using Xunit;
using static Elrinia.Tests.Jobs;

namespace Elrinia.Tests
{
    // The UP job (ElriNiarary.up_solution) on the example's synthetic glass (example/data/up*.png, up.json), its error
    // paths, and the rules its result rests on.
    public class UpJobTests
    {
        static Dictionary<string, object> Up(HObject image, HTuple dict = null) =>
            Jobs.Call("up_solution", image, dict ?? Dict("up"), new CancellationTokenSource());
        static HObject Paint(HObject image, HObject region, int gray) { HOperatorSet.PaintRegion(region, image, out HObject o, gray, "fill"); return o; }
        static (double r, double c, long a) Centre(HObject region)
        {
            HOperatorSet.AreaCenter(region, out HTuple a, out HTuple r, out HTuple c);
            return (r.D, c.D, a.L);
        }
        [Fact]
        public void UpReportsThePlantedDefectsWhereTheyArePlantedAndNoneOnTheCleanGlass()
        {
            // up_image.png: a disc r=12 at (230,400), a disc r=5 at (250,750), a scratch (300,550)-(305,600) 3 px wide,
            // all gray 150 in the black ink, and a chip r=8 in the left edge at (500,100)
            HTuple dict = Dict("up");
            var r = Up(Image("up_image.png"), Again(dict));
            Assert.Equal(1, T(r, "Pic_State").I);
            Assert.Equal(0, T(r, "Serious_Flag").I);
            Assert.Equal(1, T(r, "Surfaces_Nums").I);     // area >= UP_Surface_A (400)
            Assert.Equal((230.0, 400.0), (T(r, "Surfaces_Rows").D, T(r, "Surfaces_Columns").D));
            Assert.InRange(T(r, "Surfaces_Areas").I, 500, 600);
            Assert.Equal(1, T(r, "Points_Nums").I);       // diameter 13 px > UP_Max_Point_D / UP_Pixel_eq (10 px)
            Assert.Equal((250.0, 750.0), (T(r, "Points_Rows").D, T(r, "Points_Columns").D));
            Assert.InRange(T(r, "Points_Areas").I, 100, 160);
            Assert.Equal(1, T(r, "Lines_Nums").I);        // half length ~48 px > UP_Max_Line_L / UP_Pixel_eq (40 px)
            Assert.InRange(T(r, "Lines_Rows").D, 298, 307);
            Assert.InRange(T(r, "Lines_Columns").D, 548, 602);
            Assert.InRange(T(r, "Lines_Lengths").D, 45, 55);
            Assert.Equal(1, T(r, "Boundary_errors_Nums").I);
            Assert.InRange(T(r, "Boundary_errors_Rows").D, 496, 504);
            Assert.InRange(T(r, "Boundary_errors_Columns").D, 100, 108);
            Assert.Equal(0, T(r, "IR_errors_Nums").I + T(r, "Text_errors_Nums").I + T(r, "Others_Nums").I);
            Assert.Equal(4, ((HObject)r["ho_Defect_region"]).CountObj());

            r = Up(Image("up_reference.png"), dict);   // the same shape models again: the job keeps them
            Assert.Equal(1, T(r, "Pic_State").I);
            Assert.Equal(0, T(r, "Serious_Flag").I);
            Assert.Equal(0, T(r, "Points_Nums").I + T(r, "Lines_Nums").I + T(r, "Surfaces_Nums").I);
            Assert.Equal(0, T(r, "Boundary_errors_Rows").Length);
            Assert.Equal(0, ((HObject)r["ho_Defect_region"]).CountObj());
        }

        [Fact]
        public void FlawsInTheIrWindowAndTheLogoAreIrAndTextErrorsAndPartOfTheDefectRegion()
        {
            // the example's glass with an IR window (gray 120, r 40 at (261.5, 821.5)) and an "ELH" logo (gray 180), as
            // ../shared/inputs/up_features.py draws them; models in ShapeModels slots 2 (IR) and 3 (TEXT), ROIs 5..8
            int[][] logo = { new[] { 67, 75, 86, 79 }, new[] { 67, 80, 71, 86 }, new[] { 74, 80, 78, 86 }, new[] { 82, 80, 86, 86 },
                new[] { 67, 91, 86, 95 }, new[] { 82, 96, 86, 102 }, new[] { 67, 107, 86, 111 }, new[] { 67, 117, 86, 121 }, new[] { 74, 112, 78, 116 } };
            HObject glass = Paint(Image("up_reference.png"), Disc(261.5, 821.5, 40), 120);
            foreach (var z in logo) glass = Paint(glass, Rect(4 * z[0], 4 * z[1], 4 * z[2] + 3, 4 * z[3] + 3), 180);
            var dict = Dict("up", glass, "[[0, 0, 1, 1], [0, 0, 1, 1], [52, 192, 78, 218], [54, 194, 76, 216], [63, 71, 90, 125], "
                + JsonSerializer.Serialize(logo) + "]", "{\"UP_Text_Gray\": [60, 150, 250], \"ShapeModels\": [[8, 12, 180, 288], 0, [52, 192, 78, 218], [63, 71, 90, 125], 0, 0]}");

            HTuple models = dict();
            var r = Up(glass, Again(models));
            Assert.Equal(0, T(r, "IR_errors_Rows").Length + T(r, "Text_errors_Rows").Length);
            Assert.Equal(0, ((HObject)r["ho_Defect_region"]).CountObj());

            // a dark disc r 6.5 at (270, 835) in the IR window and a bright 10x10 patch in the E's stem
            r = Up(Paint(Paint(glass, Disc(270, 835, 6.5), 30), Rect(300, 305, 309, 314), 250), models);
            Assert.Equal((270.0, 835.0), (T(r, "IR_errors_Rows").D, T(r, "IR_errors_Columns").D));
            Assert.Equal((304.5, 309.5), (T(r, "Text_errors_Rows").D, T(r, "Text_errors_Columns").D));
            Assert.Equal(new[] { 270.0, 304.5 }, Rows((HObject)r["ho_Defect_region"]).OrderBy(x => x));
            Assert.Equal(0, T(r, "Points_Nums").I + T(r, "Lines_Nums").I + T(r, "Surfaces_Nums").I);
        }

        [Fact]
        public void GlassAtTheBorderUncoveredCoverRoiAndUnmatchedModelsTakeTheCodesErrorPathsATurnedGlassNot()
        {
            // the glass reaching the left image border: Pic_State -1, nothing inspected
            var r = Up(Paint(Image("up_reference.png"), Rect(80, 0, 1399, 99), 30));
            Assert.Equal(-1, T(r, "Pic_State").I);
            Assert.Equal(0, T(r, "Surfaces_Rows").Length + T(r, "Points_Rows").Length + T(r, "Boundary_errors_Rows").Length);
            Assert.Equal(0, ((HObject)r["ho_Defect_region"]).CountObj());

            // the glass (square corners) turned by +5 degrees about (740, 599.5): the outline search covers [-30, 30] degrees
            HOperatorSet.GenImageConst(out HObject turned, "byte", 1200, 1400);
            turned = Paint(turned, Rect(0, 0, 1399, 1199), 250);
            double a = new HTuple(5).TupleRad().D;
            HOperatorSet.GenRectangle2(out HObject glass, 740 + 140 * Math.Cos(a), 599.5 + 140 * Math.Sin(a), a, 500, 800);
            HOperatorSet.GenRectangle2(out HObject window, 740 + 290 * Math.Cos(a), 599.5 + 290 * Math.Sin(a), a, 350, 650);
            turned = Paint(Paint(turned, glass, 30), window, 240);
            Assert.Equal(1, T(Up(turned), "Pic_State").I);

            // the cover ROI (ShapeROIs[2]) reaching 60 rows above the glass: a serious break, returned at once
            HTuple dict = Dict("up");
            HOperatorSet.GenRectangle1(out HObject roi1, 8, 12, 180, 288);
            HOperatorSet.GenRectangle1(out HObject cover, 5, 35, 85, 265);
            HOperatorSet.SetDictObject(Concat(roi1, cover), dict, "ShapeROIs");
            r = Up(Image("up_image.png"), dict);
            Assert.Equal(1, T(r, "Pic_State").I);
            Assert.Equal(1, T(r, "Serious_Flag").I);
            Assert.Equal(1, T(r, "Seriouss_Nums").I);
            Assert.InRange(T(r, "Seriouss_Rows").D, 20, 79);
            Assert.InRange(T(r, "Seriouss_Areas").I, 50000, 60000);
            Assert.Equal(0, T(r, "Surfaces_Rows").Length + T(r, "Points_Rows").Length);

            // a CAMHOLE model (ShapeModels[5]) of a cross that is nowhere on the glass: HalconException "CAMHOLE匹配错误"
            dict = Dict("up");
            HOperatorSet.GetDictTuple(dict, "ShapeModels", out HTuple models);
            HOperatorSet.GenImageConst(out HObject cross, "byte", 80, 80);
            cross = Paint(Paint(Paint(cross, Rect(0, 0, 79, 79), 30), Rect(38, 10, 41, 69), 220), Rect(10, 38, 69, 41), 220);
            HOperatorSet.CreateShapeModel(cross, "auto", -0.6, 1.2, "auto", "none", "use_polarity", "auto", "auto", out HTuple camhole);
            HOperatorSet.SetDictTuple(dict, "ShapeModels", models.TupleSelect(new HTuple(0, 1, 2, 3, 4)).TupleConcat(camhole));
            var e = Assert.Throws<HalconException>(() => Up(Image("up_image.png"), dict));
            Assert.Equal("CAMHOLE匹配错误", e.Message);

            // the cross as the outline model (ShapeModels[0]): HalconException "外轮廓匹配错误"
            dict = Dict("up");
            HOperatorSet.SetDictTuple(dict, "ShapeModels", camhole.TupleConcat(models.TupleSelect(new HTuple(1, 2, 3, 4, 5))));
            e = Assert.Throws<HalconException>(() => Up(Image("up_image.png"), dict));
            Assert.Equal("外轮廓匹配错误", e.Message);
        }

        static HObject Found(HObject region) { HOperatorSet.Connection(region, out HObject c); return c; }
        static double[] Rows(HObject regions) { HOperatorSet.AreaCenter(regions, out _, out HTuple r, out _); return r.DArr; }

        [Fact]
        public void PointsAndLinesAreReportedByTheirSizeAndByGroupsAsTheDictionarySays()
        {
            HOperatorSet.GenImageConst(out _, "byte", 1100, 1100);   // the caller's image: regions are clipped to its format
            var up = new UP_solution();
            Set(up, "Pixel_eq", 0.05);
            // points: diameter limits 0.1 and 0.5 (2 and 10 px), groups within 1.0 (20 px) of >= 3 points, >= 10 points in all
            Set(up, "Min_Point_D", 0.1); Set(up, "Max_Point_D", 0.5); Set(up, "Point_d", 1.0); Set(up, "Point_N", 3); Set(up, "Point_Total", 10);
            // a large point (d 13), a lone point (d 7), a 1-px speck and a group of three points: the large one and the group
            up.DefectStandard_Point(Concat(Disc(100, 100, 6), Disc(100, 300, 3), Rect(100, 500, 100, 500),
                Disc(300, 100, 3), Disc(300, 115, 3), Disc(300, 130, 3)), out HObject ng);
            Assert.Equal(new[] { 99.5, 299.5, 299.5, 299.5 }, Rows(Found(ng)));
            // a large point counts as large, not towards the group of its two neighbours
            up.DefectStandard_Point(Concat(Disc(100, 100, 6), Disc(100, 115, 3), Disc(100, 130, 3)), out ng);
            Assert.Equal(new[] { 99.5 }, Rows(Found(ng)));
            // ten lone points are too many
            var ten = new HObject[10];
            for (int i = 0; i < 10; i++) ten[i] = Disc(100 + 60 * i, 100, 3);
            up.DefectStandard_Point(Concat(ten), out ng);
            Assert.Equal(10, Found(ng).CountObj());

            // lines: half length 0.5..2.0 (10..40 px), width up to 0.5 (10 px), groups within 1.0 (20 px) of >= 2, >= 10 in all
            Set(up, "Min_Line_L", 0.5); Set(up, "Max_Line_L", 2.0); Set(up, "Min_Line_W", 0.05); Set(up, "Max_Line_W", 0.5);
            Set(up, "Line_d", 1.0); Set(up, "Line_N", 2); Set(up, "Line_Total", 10);
            // too long, too short to be a line, a lone line, a pair 8 px apart, too wide: the long, the pair and the wide
            up.DefectStandard_Line(Concat(Rect(100, 100, 104, 199), Rect(100, 300, 104, 307), Rect(200, 100, 204, 129),
                Rect(300, 100, 304, 129), Rect(312, 100, 316, 129), Rect(400, 100, 425, 139)), out ng);
            Assert.Equal(new[] { 102.0, 302, 314, 412.5 }, Rows(Found(ng)));
            for (int i = 0; i < 10; i++) ten[i] = Rect(100 + 60 * i, 100, 104 + 60 * i, 129);
            up.DefectStandard_Line(Concat(ten), out ng);
            Assert.Equal(10, Found(ng).CountObj());
        }

        [Fact]
        public void ACoverRoiOutsideTheGlassIsASeriousBreakByItsAreaAndInnerRadius()
        {
            HOperatorSet.GenImageConst(out _, "byte", 1100, 1100);   // the caller's image: regions are clipped to its format
            HObject glass = Rect(100, 100, 999, 999);
            HOperatorSet.GenEmptyRegion(out HObject no2dEdge);
            foreach (var (top, area, radius, serious) in new[] { (80, 1000, 5, 1), (80, 1000, 12, 0), (80, 20000, 5, 0), (95, 1000, 1, 0) })
            {
                var up = new UP_solution();
                Set(up, "serious_region_area", area); Set(up, "serious_region_inner_radius_min", radius);
                up.Judge_big_break(glass, Rect(top, 200, 300, 800), no2dEdge, out HObject region, out HTuple rows, out HTuple cols,
                    out HTuple areas, out HTuple nums, out HTuple flag);
                Assert.Equal(serious, flag.I);
                Assert.Equal(serious, nums.I);
                if (serious == 1) { Assert.InRange(areas.I, 20 * 601 - 100, 20 * 601); Assert.InRange(rows.D, 89, 90); }
            }
        }

        [Fact]
        public void MoreThanTheClustersCountOfDefectsCloseTogetherMergeIntoOne()
        {
            // UP_Cluster [10, 5, 5.5]: six 29-px discs 12 px apart are one defect, closed with radius 11: a surface (>= 300)
            var up = new UP_solution();
            Set(up, "Surface_A", 300); Set(up, "Cluster", new HTuple(10, 5, 5.5));
            var six = new HObject[6];
            for (int i = 0; i < 6; i++) six[i] = Disc(200, 100 + 12 * i, 3);
            up.Defect_Classification(new HObject(), Concat(six), out HObject points, out HObject lines, out HObject surfaces, out _, out _);
            Assert.Equal(1, surfaces.CountObj());
            Assert.Equal((199.5, 129.5), (Centre(surfaces).r, Centre(surfaces).c));
            Assert.InRange(Centre(surfaces).a, 300, 330);
            Assert.Equal(0, points.CountObj() + lines.CountObj());
        }
    }
}
