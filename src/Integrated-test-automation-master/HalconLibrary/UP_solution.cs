/*
 * Finds bright defects inside an ink area of an image and returns them as one merged region. Two
 * branches work on the same input image: gray-value thresholds over three zones (the eroded
 * interior, the eroded overlap with the hole or logo region, and the full area with a stricter
 * limit), and one threshold on a contrast-enhanced copy. Each branch splits its result into
 * connected components, keeps only those whose inscribed-circle radius is at least about one
 * pixel, and merges the survivors. The two branches are then joined, grown by 1.5 pixels and
 * unified into the output, with thresholds taken from the global mean-gray getters plus fixed
 * offsets.
 */
using HalconDotNet;

namespace Elrinia
{
    internal partial class UP_solution
    {
        /// <summary>
        /// The caller keeps ownership of the four input objects, which are only read here, and must
        /// dispose the returned region.
        /// </summary>
        public void Extract_inkpart_defects(HObject ho_pre_image, HObject ho_inkpart_region, HObject ho_hole_or_logo_detect_region, HObject ho_anti_LISTEN_region, out HObject ho_inkpart_defect_region)
        {
            // Local iconic variables
            HObject inkpart_internal_true, inkpart_internal_temp, inkpart_internal_temp_era;
            HObject inkpart_internal_erosion, inkpart_internal_eroded_image, inkpart_internal_anti_listen;
            HObject inkpart_internal_region_temp, inkpart_internal_region_head, inkpart_internal_region_point;
            HObject inkpart_internal_region_all, inkpart_internal_connected, inkpart_internal_ra_le;
            HObject inkpart_internal_ra_le_all, inkpart_internal_emphasized, inkpart_internal_region_dark_spot;
            HObject inkpart_internal_dark_spot_connected, inkpart_internal_dark_spot_selected, inkpart_internal_MidFil;
            HObject inkpart_internal_region_block;

            // Local control variables
            HTuple inkpart_internal_threshold_temp = new HTuple();
            HTuple inkpart_internal_threshold_head = new HTuple();
            HTuple inkpart_internal_threshold_point = new HTuple();
            HTuple inkpart_internal_num_le = new HTuple();
            HTuple inkpart_internal_threshold_dark_spot = new HTuple();
            HTuple inkpart_internal_num_dilation = new HTuple();

            // Initialize local and output iconic variables
            HOperatorSet.GenEmptyObj(out ho_inkpart_defect_region);
            HOperatorSet.GenEmptyObj(out inkpart_internal_true);
            HOperatorSet.GenEmptyObj(out inkpart_internal_temp);
            HOperatorSet.GenEmptyObj(out inkpart_internal_temp_era);
            HOperatorSet.GenEmptyObj(out inkpart_internal_erosion);
            HOperatorSet.GenEmptyObj(out inkpart_internal_eroded_image);
            HOperatorSet.GenEmptyObj(out inkpart_internal_anti_listen);
            HOperatorSet.GenEmptyObj(out inkpart_internal_region_temp);
            HOperatorSet.GenEmptyObj(out inkpart_internal_region_head);
            HOperatorSet.GenEmptyObj(out inkpart_internal_region_point);
            HOperatorSet.GenEmptyObj(out inkpart_internal_region_all);
            HOperatorSet.GenEmptyObj(out inkpart_internal_connected);
            HOperatorSet.GenEmptyObj(out inkpart_internal_ra_le);
            HOperatorSet.GenEmptyObj(out inkpart_internal_ra_le_all);
            HOperatorSet.GenEmptyObj(out inkpart_internal_emphasized);
            HOperatorSet.GenEmptyObj(out inkpart_internal_region_dark_spot);
            HOperatorSet.GenEmptyObj(out inkpart_internal_dark_spot_connected);
            HOperatorSet.GenEmptyObj(out inkpart_internal_dark_spot_selected);
            HOperatorSet.GenEmptyObj(out inkpart_internal_MidFil);
            HOperatorSet.GenEmptyObj(out inkpart_internal_region_block);
            try
            {
                // Each iconic or tuple variable is disposed just before it is reassigned, because
                // every HALCON object holds unmanaged memory that would leak if its handle were
                // overwritten.
                inkpart_internal_true.Dispose();
                // This view of the image, limited to the whole ink area, feeds both the strict
                // threshold and the emphasize step.
                HOperatorSet.ReduceDomain(ho_pre_image, ho_inkpart_region, out inkpart_internal_true);
                inkpart_internal_temp.Dispose();
                HOperatorSet.Intersection(ho_inkpart_region, ho_hole_or_logo_detect_region, out inkpart_internal_temp);
                {
                    // The result goes to a temporary first because the input region cannot be
                    // disposed until the operator has read it.
                    HObject ExpTmpOutVar_0;
                    // Erosion by a circle of radius 15.5 trims that many pixels from every edge of
                    // the overlap, so a part narrower than about 31 pixels vanishes entirely.
                    HOperatorSet.ErosionCircle(inkpart_internal_temp, out ExpTmpOutVar_0, 15.5);
                    inkpart_internal_temp.Dispose();
                    inkpart_internal_temp = ExpTmpOutVar_0;
                }
                inkpart_internal_temp_era.Dispose();
                HOperatorSet.ReduceDomain(ho_pre_image, inkpart_internal_temp, out inkpart_internal_temp_era);
                inkpart_internal_erosion.Dispose();
                // The same 15.5 erosion gives the interior zone, so pixels near the ink area's
                // edge are left to the stricter full-area threshold.
                HOperatorSet.ErosionCircle(ho_inkpart_region, out inkpart_internal_erosion, 15.5);
                inkpart_internal_eroded_image.Dispose();
                HOperatorSet.ReduceDomain(ho_pre_image, inkpart_internal_erosion, out inkpart_internal_eroded_image);
                inkpart_internal_anti_listen.Dispose();
                HOperatorSet.ReduceDomain(ho_pre_image, ho_anti_LISTEN_region, out inkpart_internal_anti_listen);
                inkpart_internal_threshold_temp.Dispose();
                // HDevDisposeHelper releases the tuple temporaries built while evaluating the sum
                // when the block ends.
                using (new HDevDisposeHelper())
                {
                    // With a global mean of 100 this gives 110, so the interior keeps gray values
                    // from 110 to 255.
                    inkpart_internal_threshold_temp = ExpGetGlobalVar_mean_gray() + 10;
                }
                inkpart_internal_threshold_head.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The overlap zone is measured against its own global mean rather than the
                    // general one.
                    inkpart_internal_threshold_head = ExpGetGlobalVar_head_mean_gray() + 10;
                }
                inkpart_internal_threshold_point.Dispose();
                using (new HDevDisposeHelper())
                {
                    // With the same mean of 100 this gives 120, so a pixel in the border band
                    // within 15.5 pixels of the edge needs 10 more gray levels than an interior
                    // pixel to count.
                    inkpart_internal_threshold_point = ExpGetGlobalVar_mean_gray() + 20;
                }
                inkpart_internal_region_temp.Dispose();
                // Threshold keeps pixels whose gray value lies between the minimum and 255
                // inclusive, and only inside the image's reduced domain.
                HOperatorSet.Threshold(inkpart_internal_eroded_image, out inkpart_internal_region_temp, inkpart_internal_threshold_temp, 255);
                inkpart_internal_region_head.Dispose();
                HOperatorSet.Threshold(inkpart_internal_temp_era, out inkpart_internal_region_head, inkpart_internal_threshold_head, 255);
                inkpart_internal_region_point.Dispose();
                HOperatorSet.Threshold(inkpart_internal_true, out inkpart_internal_region_point, inkpart_internal_threshold_point, 255);
                inkpart_internal_region_all.Dispose();
                HOperatorSet.Union2(inkpart_internal_region_temp, inkpart_internal_region_head, out inkpart_internal_region_all);
                HObject ExpTmpOutVar_1;
                HOperatorSet.Union2(inkpart_internal_region_all, inkpart_internal_region_point, out ExpTmpOutVar_1);
                inkpart_internal_region_all.Dispose();
                inkpart_internal_region_all = ExpTmpOutVar_1;
                HObject ExpTmpOutVar_2;
                // Collapsing to one region makes the next Connection split by actual pixel
                // adjacency, regardless of which threshold produced each pixel.
                HOperatorSet.Union1(inkpart_internal_region_all, out ExpTmpOutVar_2);
                inkpart_internal_region_all.Dispose();
                inkpart_internal_region_all = ExpTmpOutVar_2;
                inkpart_internal_connected.Dispose();
                HOperatorSet.Connection(inkpart_internal_region_all, out inkpart_internal_connected);
                inkpart_internal_num_le.Dispose();
                // Minimum inscribed-circle radius for the first branch.
                inkpart_internal_num_le = 1;
                inkpart_internal_ra_le.Dispose();
                // inner_radius is the radius of the largest circle fitting in a component; a
                // minimum of 1 drops isolated pixels and one-pixel-wide lines, whose inner radius
                // is 0, while 2000000 sets no practical upper limit.
                HOperatorSet.SelectShape(inkpart_internal_connected, out inkpart_internal_ra_le, "inner_radius", "and", inkpart_internal_num_le, 2000000);
                inkpart_internal_ra_le_all.Dispose();
                HOperatorSet.Union1(inkpart_internal_ra_le, out inkpart_internal_ra_le_all);
                inkpart_internal_emphasized.Dispose();
                // Emphasize computes (original − 9 by 9 mean) × 4 + original; for example a pixel
                // of 110 on a local mean of 105 becomes 130, so small local bright spots rise well
                // above the threshold.
                HOperatorSet.Emphasize(inkpart_internal_true, out inkpart_internal_emphasized, 9, 9, 4);
                inkpart_internal_threshold_dark_spot.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Same offset as the interior threshold, but applied over the full area of the
                    // enhanced image, border band included.
                    inkpart_internal_threshold_dark_spot = ExpGetGlobalVar_mean_gray() + 10;
                }
                inkpart_internal_region_dark_spot.Dispose();
                HOperatorSet.Threshold(inkpart_internal_emphasized, out inkpart_internal_region_dark_spot, inkpart_internal_threshold_dark_spot, 255);
                inkpart_internal_dark_spot_connected.Dispose();
                HOperatorSet.Connection(inkpart_internal_region_dark_spot, out inkpart_internal_dark_spot_connected);
                inkpart_internal_dark_spot_selected.Dispose();
                // The lower bound 1.02 is just above 1, so a component with inner radius exactly 1
                // passes the first branch but not this one; the huge upper bound sets no practical
                // limit.
                HOperatorSet.SelectShape(inkpart_internal_dark_spot_connected, out inkpart_internal_dark_spot_selected, "inner_radius", "and", 1.02, 1000000000000L);
                inkpart_internal_MidFil.Dispose();
                HOperatorSet.Union1(inkpart_internal_dark_spot_selected, out inkpart_internal_MidFil);
                inkpart_internal_region_block.Dispose();
                // Joins the plain-threshold result with the enhanced-image result; a pixel found
                // by either branch is kept.
                HOperatorSet.Union2(inkpart_internal_ra_le_all, inkpart_internal_MidFil, out inkpart_internal_region_block);
                inkpart_internal_num_dilation.Dispose();
                // Dilation radius applied to the combined result.
                inkpart_internal_num_dilation = 1.5;
                ho_inkpart_defect_region.Dispose();
                // Growing by 1.5 pixels widens each defect slightly and can fuse components that
                // were one or two pixels apart.
                HOperatorSet.DilationCircle(inkpart_internal_region_block, out ho_inkpart_defect_region, inkpart_internal_num_dilation);
                HObject ExpTmpOutVar_3;
                // A final Union1 makes the output a single region object even when dilation
                // returns several.
                HOperatorSet.Union1(ho_inkpart_defect_region, out ExpTmpOutVar_3);
                ho_inkpart_defect_region.Dispose();
                ho_inkpart_defect_region = ExpTmpOutVar_3;
                // Intermediates are released on success; the inputs are not disposed because the
                // caller owns them.
                inkpart_internal_true.Dispose();
                inkpart_internal_temp.Dispose();
                inkpart_internal_temp_era.Dispose();
                inkpart_internal_erosion.Dispose();
                inkpart_internal_eroded_image.Dispose();
                inkpart_internal_anti_listen.Dispose();
                inkpart_internal_region_temp.Dispose();
                inkpart_internal_region_head.Dispose();
                inkpart_internal_region_point.Dispose();
                inkpart_internal_region_all.Dispose();
                inkpart_internal_connected.Dispose();
                inkpart_internal_ra_le.Dispose();
                inkpart_internal_ra_le_all.Dispose();
                inkpart_internal_emphasized.Dispose();
                inkpart_internal_region_dark_spot.Dispose();
                inkpart_internal_dark_spot_connected.Dispose();
                inkpart_internal_dark_spot_selected.Dispose();
                inkpart_internal_MidFil.Dispose();
                inkpart_internal_region_block.Dispose();
                inkpart_internal_threshold_temp.Dispose();
                inkpart_internal_threshold_head.Dispose();
                inkpart_internal_threshold_point.Dispose();
                inkpart_internal_num_le.Dispose();
                inkpart_internal_threshold_dark_spot.Dispose();
                inkpart_internal_num_dilation.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the same intermediates are released before the original
                // exception is rethrown, so no unmanaged memory from the locals is left behind.
                inkpart_internal_true.Dispose();
                inkpart_internal_temp.Dispose();
                inkpart_internal_temp_era.Dispose();
                inkpart_internal_erosion.Dispose();
                inkpart_internal_eroded_image.Dispose();
                inkpart_internal_anti_listen.Dispose();
                inkpart_internal_region_temp.Dispose();
                inkpart_internal_region_head.Dispose();
                inkpart_internal_region_point.Dispose();
                inkpart_internal_region_all.Dispose();
                inkpart_internal_connected.Dispose();
                inkpart_internal_ra_le.Dispose();
                inkpart_internal_ra_le_all.Dispose();
                inkpart_internal_emphasized.Dispose();
                inkpart_internal_region_dark_spot.Dispose();
                inkpart_internal_dark_spot_connected.Dispose();
                inkpart_internal_dark_spot_selected.Dispose();
                inkpart_internal_MidFil.Dispose();
                inkpart_internal_region_block.Dispose();
                inkpart_internal_threshold_temp.Dispose();
                inkpart_internal_threshold_head.Dispose();
                inkpart_internal_threshold_point.Dispose();
                inkpart_internal_num_le.Dispose();
                inkpart_internal_threshold_dark_spot.Dispose();
                inkpart_internal_num_dilation.Dispose();
                throw HDevExpDefaultException;
            }
        }
    }
}
