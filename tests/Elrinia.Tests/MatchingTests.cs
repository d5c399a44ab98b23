using HalconDotNet;
using Xunit;
using static Elrinia.Tests.Jobs;

namespace Elrinia.Tests
{
    // The UP job finds the glass with the caller's shape model (Match_boundry) and sorts mid-size defects into points and
    // lines with the Line_Point_MLP file from the working directory (Defect_Classification).
    public class MatchingTests
    {
        static (double r, double c) Map(HTuple m, double r, double c) =>
            (m[0].D * r + m[1].D * c + m[2].D, m[3].D * r + m[4].D * c + m[5].D);
        static (double r, double c, long a) Centre(HObject region)
        {
            HOperatorSet.AreaCenter(region, out HTuple a, out HTuple r, out HTuple c);
            return (r.D, c.D, a.L);
        }

        // A dark glass (1000 x 800 image) with a notch in its top edge and a round hole, at a rigid pose about (401.5, 501.5).
        static HObject GlassImage(double row, double col, double angle, bool withGlass = true)
        {
            HOperatorSet.GenImageConst(out HObject img, "byte", 1000, 800);
            HOperatorSet.GenRectangle1(out HObject all, 0, 0, 799, 999);
            HOperatorSet.PaintRegion(all, img, out img, 230, "fill");
            if (!withGlass)
            {
                HOperatorSet.GenCircle(out HObject disc, 400, 500, 150);
                HOperatorSet.PaintRegion(disc, img, out img, 40, "fill");
                return img;
            }
            HOperatorSet.GenRectangle1(out HObject body, 200, 250, 599, 749);
            HOperatorSet.GenRectangle1(out HObject notch, 200, 450, 279, 549);
            HOperatorSet.GenCircle(out HObject hole, 480, 350, 40);
            HOperatorSet.Difference(body, notch, out HObject glass);
            HOperatorSet.Difference(glass, hole, out glass);
            HOperatorSet.VectorAngleToRigid(401.5, 501.5, 0, row, col, angle, out HTuple m);
            HOperatorSet.AffineTransRegion(glass, out glass, m, "nearest_neighbor");
            HOperatorSet.PaintRegion(glass, img, out img, 40, "fill");
            return img;
        }

        // The caller's part: the COVER model from the zoomed reference image inside ROI 1, and ShapeROIs = [ROI 1, ROI 2].
        static UP_solution UpWithCoverModel(out HTuple model)
        {
            HOperatorSet.ZoomImageFactor(GlassImage(401.5, 501.5, 0), out HObject zoomed, 0.25, 0.25, "constant");
            HOperatorSet.GenRectangle1(out HObject roi1, 30, 40, 170, 210);    // centre (100, 125) = the model's reference point
            HOperatorSet.GenRectangle1(out HObject roi2, 60, 130, 90, 180);    // inside the glass, off centre
            HOperatorSet.ReduceDomain(zoomed, roi1, out HObject template);
            HOperatorSet.CreateShapeModel(template, "auto", new HTuple(-30).TupleRad(), new HTuple(60).TupleRad(), "auto", "auto", "use_polarity", 30, 10, out model);
            HOperatorSet.ConcatObj(roi1, roi2, out HObject rois);
            var up = new UP_solution();
            Set(up, "zoom_factor", new HTuple(0.25));
            Set(up, "shape_models", new HTuple(model, new HTuple(0, 0, 0, 0, 0)));
            Set(up, "shape_rois", rois);
            return up;
        }

        [Fact]
        public void MatchBoundryFindsTheGlassShiftedAndTurnedAndRejectsAnImageWithoutIt()
        {
            // turned by +10 degrees (the search covers [-30, 30] degrees) and shifted by (+30, -40)
            var up = UpWithCoverModel(out HTuple model);
            up.Match_boundry(GlassImage(431.5, 461.5, new HTuple(10).TupleRad().D), out HObject cover, out HObject rect, 1, out HTuple info);
            Assert.Equal(1, info.I);
            HOperatorSet.VectorAngleToRigid(401.5, 501.5, 0, 431.5, 461.5, new HTuple(10).TupleRad(), out HTuple truth);
            var want = Map(truth, 4 * 100 + 1.5, 4 * 125 + 1.5);   // ROI 1's centre at full resolution
            var got = Centre(rect);
            Assert.InRange(got.r, want.r - 4, want.r + 4); Assert.InRange(got.c, want.c - 4, want.c + 4);
            want = Map(truth, 4 * 75 + 1.5, 4 * 155 + 1.5);          // ROI 2's centre
            got = Centre(cover);
            Assert.InRange(got.r, want.r - 4, want.r + 4); Assert.InRange(got.c, want.c - 4, want.c + 4);
            Assert.InRange(got.a, 16 * 31 * 51 - 800, 16 * 31 * 51 + 800);

            // the job keeps the caller's model: it matches again
            up.Match_boundry(GlassImage(401.5, 501.5, 0), out _, out _, 1, out info);
            Assert.Equal(1, info.I);

            // an image with something else in it: no match
            up = UpWithCoverModel(out model);
            up.Match_boundry(GlassImage(0, 0, 0, withGlass: false), out cover, out rect, 1, out info);
            Assert.Equal(-1, info.I);
            Assert.Equal(0, cover.CountObj());
        }

        [Fact]
        public void LinePointMlpSortsAPointAndALineThroughDefectClassification()
        {
            var up = new UP_solution();
            Set(up, "Surface_A", new HTuple(2000));            // both defects lie below it: candidates for the MLP
            Set(up, "Cluster", new HTuple(10, 100, 5.5));
            Set(up, "Pixel_eq", new HTuple(1.0));
            Set(up, "Min_Point_D", new HTuple(1.0)); Set(up, "Max_Point_D", new HTuple(100.0)); Set(up, "Point_d", new HTuple(10.0));
            Set(up, "Point_N", new HTuple(1)); Set(up, "Point_Total", new HTuple(100));
            Set(up, "Min_Line_L", new HTuple(5.0)); Set(up, "Max_Line_L", new HTuple(1000.0)); Set(up, "Min_Line_W", new HTuple(0.5));
            Set(up, "Max_Line_W", new HTuple(50.0)); Set(up, "Line_d", new HTuple(10.0));
            Set(up, "Line_N", new HTuple(1)); Set(up, "Line_Total", new HTuple(100));
            Set(up, "Line_Cluster", new HTuple(0, 2, 20, 60));
            HOperatorSet.GenImageConst(out HObject image, "byte", 600, 500);
            HOperatorSet.GenCircle(out HObject spot, 100, 120, 6.5);                       // a point, area ~ 137
            HOperatorSet.GenRectangle2(out HObject scratch, 300, 350, 0.5, 40, 2);         // a line 80 x 4, turned
            HOperatorSet.ConcatObj(spot, scratch, out HObject defects);

            up.Defect_Classification(image, defects, out HObject points, out HObject lines, out HObject surfaces, out _, out _);

            var p = Centre(points); var l = Centre(lines);
            Assert.InRange(p.r, 99, 101); Assert.InRange(p.c, 119, 121); Assert.InRange(p.a, 100, 180);
            Assert.InRange(l.r, 299, 301); Assert.InRange(l.c, 349, 351); Assert.InRange(l.a, 250, 450);
            Assert.Equal(0, surfaces.CountObj());
        }
    }
}
