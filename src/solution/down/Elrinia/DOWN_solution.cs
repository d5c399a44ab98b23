/*
 * Extracts candidate regions from the part of an image around a matched IR area and returns them
 * merged into one region in ho_IR_defect. The gray values near the dilated match region are first
 * flattened and stretched so that a large bright blob can be thresholded. That blob is then
 * compared with the convex hulls of its thick parts to collect protrusions and concave gaps.
 * Depending on the blob's interior brightness, dark areas from a sharpened copy are added, except
 * those that enclose bright spots, along with spots above a third gray limit. Limits come from the
 * tuples returned by ExpGetGlobalVar_IR_mean_gray (elements 0 to 2) and
 * ExpGetGlobalVar_IR_select_area (elements 0 and 1).
 */
using HalconDotNet;

namespace Elrinia
{
    partial class DOWN_solution
{
/// <summary>
/// ho_match_IR_region is only used as a search area after dilation, and ho_pre_image supplies all
/// gray values. On a normal return ho_IR_defect holds one region, which is empty when no bright
/// blob of at least 2000 pixels survives step 2. The caller owns it and must dispose it.
/// </summary>
public void Extract_IR_defect(HObject ho_pre_image, HObject ho_match_IR_region, 
    out HObject ho_IR_defect)
{

    // Local iconic variables 
    HObject ho_match_IR_region_thresh = null;
    HObject ho_ImageReduced1 = null, ho_Threshold = null;
    HObject ho_Threshold1 = null, ho_ImageOpeningCircle = null;
    HObject ho_RegionUnion3 = null, ho_ConnectedRegions = null;
    HObject ho_RegionOpening = null, ho_RegionConvex = null;
    HObject ho_RegionDifference = null, ho_RegionOpeningCircle = null;
    HObject ho_SelectedRegions13 = null, ho_RegionDifference2 = null;
    HObject ho_RegionOpeningCircle2 = null, ho_ConnectedRegions2 = null;
    HObject ho_SelectedRegions14 = null, ho_RegionUnion2 = null;
    HObject ho_ImageReduced3 = null, ho_RegionErosion = null;
    HObject ho_RegionErosion2 = null, ho_DiaImage = null;
    HObject ho_RegionErosion1 = null, ho_ImageReduced4 = null;
    HObject ho_RegionErosion3 = null, ho_ImageReduced7 = null;
    HObject ho_RegionDifference3 = null, ho_ImageReduced5 = null;
    HObject ho_RegionDifference4 = null, ho_ConnectedRegions4 = null;
    HObject ho_RegionClosing = null, ho_SelectedRegions12 = null;
    HObject ho_RegionFillUp = null, ho_RegionUnion4 = null;
    HObject ho_ImageReduced6 = null, ho_Threshold2 = null;
    HObject ho_ConnectedRegions5 = null, ho_RegionDifference6 = null;
    HObject ho_SelectedRegions7 = null, ho_RegionFillUp2 = null;
    HObject ho_BrightRegions = null, ho_ConnectedRegions3 = null;
    HObject ho_RegionDifference5 = null, ho_RegionUnion = null;

    // Local control variables 

    HTuple hv_ThresholdMin = new HTuple(), hv_Intensity = new HTuple();
    HTuple hv_Deviation = new HTuple(), hv_Area2 = new HTuple();
    HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
    HTuple hv_Area = new HTuple(), hv_Row = new HTuple();
    HTuple hv_column = new HTuple(), hv_Row4 = new HTuple();
    HTuple hv_Column = new HTuple(), hv_Phi = new HTuple();
    HTuple hv_Length1 = new HTuple(), hv_Length2 = new HTuple();
    HTuple hv_Mean = new HTuple(), hv_Mean3 = new HTuple();
    HTuple hv_Deviation3 = new HTuple(), hv_ErosionRadius = new HTuple();
    HTuple hv_MaxGray = new HTuple(), hv_MinGray = new HTuple();
    HTuple hv_DilationRadius = new HTuple();

    // Initialize local and output iconic variables 
    HOperatorSet.GenEmptyObj(out ho_IR_defect);
    HOperatorSet.GenEmptyObj(out ho_match_IR_region_thresh);
    HOperatorSet.GenEmptyObj(out ho_ImageReduced1);
    HOperatorSet.GenEmptyObj(out ho_Threshold);
    HOperatorSet.GenEmptyObj(out ho_Threshold1);
    HOperatorSet.GenEmptyObj(out ho_ImageOpeningCircle);
    HOperatorSet.GenEmptyObj(out ho_RegionUnion3);
    HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
    HOperatorSet.GenEmptyObj(out ho_RegionOpening);
    HOperatorSet.GenEmptyObj(out ho_RegionConvex);
    HOperatorSet.GenEmptyObj(out ho_RegionDifference);
    HOperatorSet.GenEmptyObj(out ho_RegionOpeningCircle);
    HOperatorSet.GenEmptyObj(out ho_SelectedRegions13);
    HOperatorSet.GenEmptyObj(out ho_RegionDifference2);
    HOperatorSet.GenEmptyObj(out ho_RegionOpeningCircle2);
    HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
    HOperatorSet.GenEmptyObj(out ho_SelectedRegions14);
    HOperatorSet.GenEmptyObj(out ho_RegionUnion2);
    HOperatorSet.GenEmptyObj(out ho_ImageReduced3);
    HOperatorSet.GenEmptyObj(out ho_RegionErosion);
    HOperatorSet.GenEmptyObj(out ho_RegionErosion2);
    HOperatorSet.GenEmptyObj(out ho_DiaImage);
    HOperatorSet.GenEmptyObj(out ho_RegionErosion1);
    HOperatorSet.GenEmptyObj(out ho_ImageReduced4);
    HOperatorSet.GenEmptyObj(out ho_RegionErosion3);
    HOperatorSet.GenEmptyObj(out ho_ImageReduced7);
    HOperatorSet.GenEmptyObj(out ho_RegionDifference3);
    HOperatorSet.GenEmptyObj(out ho_ImageReduced5);
    HOperatorSet.GenEmptyObj(out ho_RegionDifference4);
    HOperatorSet.GenEmptyObj(out ho_ConnectedRegions4);
    HOperatorSet.GenEmptyObj(out ho_RegionClosing);
    HOperatorSet.GenEmptyObj(out ho_SelectedRegions12);
    HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
    HOperatorSet.GenEmptyObj(out ho_RegionUnion4);
    HOperatorSet.GenEmptyObj(out ho_ImageReduced6);
    HOperatorSet.GenEmptyObj(out ho_Threshold2);
    HOperatorSet.GenEmptyObj(out ho_ConnectedRegions5);
    HOperatorSet.GenEmptyObj(out ho_RegionDifference6);
    HOperatorSet.GenEmptyObj(out ho_SelectedRegions7);
    HOperatorSet.GenEmptyObj(out ho_RegionFillUp2);
    HOperatorSet.GenEmptyObj(out ho_BrightRegions);
    HOperatorSet.GenEmptyObj(out ho_ConnectedRegions3);
    HOperatorSet.GenEmptyObj(out ho_RegionDifference5);
    HOperatorSet.GenEmptyObj(out ho_RegionUnion);
    try
    {
        //*************1. Seperate Smeared IR (for making noise)
        ho_match_IR_region_thresh.Dispose();
        // Growing the match region by a 10.5 pixel radius also brings pixels just outside its
        // border into the reduced image.
        HOperatorSet.DilationCircle(ho_match_IR_region, out ho_match_IR_region_thresh, 10.5);
        ho_ImageReduced1.Dispose();
        HOperatorSet.ReduceDomain(ho_pre_image, ho_match_IR_region_thresh, out ho_ImageReduced1
            );
        hv_ThresholdMin.Dispose();
        // HDevDisposeHelper frees the temporary tuples made by TupleSelect and the addition once
        // the block ends.
        using (new HDevDisposeHelper())
        {
            // The bright cut-off is element 1 of the global gray tuple plus 20. For example, 150
            // gives 170, and 240 gives 260, which the next check lowers to 255.
            hv_ThresholdMin = ExpGetGlobalVar_IR_mean_gray().TupleSelect(
                1)+20;
        }
        // Threshold needs a minimum no higher than its maximum of 255. When clamped, only pixels
        // of exactly 255 are selected.
        if ((int)(new HTuple(hv_ThresholdMin.TupleGreater(255))) != 0)
        {
            hv_ThresholdMin.Dispose();
            hv_ThresholdMin = 255;
        }
        ho_Threshold.Dispose();
        HOperatorSet.Threshold(ho_ImageReduced1, out ho_Threshold, hv_ThresholdMin, 255);
        hv_Intensity.Dispose();hv_Deviation.Dispose();
        // The mean gray of the brightest pixels is what the next step paints them with.
        HOperatorSet.Intensity(ho_Threshold, ho_ImageReduced1, out hv_Intensity, out hv_Deviation);
        hv_Area2.Dispose();hv_Row2.Dispose();hv_Column2.Dispose();
        HOperatorSet.AreaCenter(ho_Threshold, out hv_Area2, out hv_Row2, out hv_Column2);
        // Painting is skipped when no pixel reached the cut-off, so the image passes to the
        // stretch unchanged.
        if ((int)(new HTuple(hv_Area2.TupleGreater(0))) != 0)
        {
            {
            HObject ExpTmpOutVar_0;
            // Every pixel at or above the cut-off is overwritten with their common mean. Example:
            // with a cut-off of 170 and a mean of 200, all those pixels become 200. Every other
            // pixel is below 170, so 200 becomes the new image maximum.
            HOperatorSet.PaintRegion(ho_Threshold, ho_ImageReduced1, out ExpTmpOutVar_0, 
                hv_Intensity, "fill");
            ho_ImageReduced1.Dispose();
            ho_ImageReduced1 = ExpTmpOutVar_0;
            }
        }
        {
        HObject ExpTmpOutVar_0;
        // ScaleImageMax stretches the gray range inside the domain to 0 to 255. Continuing the
        // example, a maximum of 200 is mapped to 255, which raises every remaining pixel
        // proportionally.
        HOperatorSet.ScaleImageMax(ho_ImageReduced1, out ExpTmpOutVar_0);
        ho_ImageReduced1.Dispose();
        ho_ImageReduced1 = ExpTmpOutVar_0;
        }
        using (new HDevDisposeHelper())
        {
            ho_Threshold1.Dispose();
            // This threshold reuses element 1 on the stretched scale, so it selects more original
            // gray values than the same number did before. If the minimum is 0 and the maximum
            // 200, a stretched 150 matches an original of about 118.
            HOperatorSet.Threshold(ho_ImageReduced1, out ho_Threshold1, ExpGetGlobalVar_IR_mean_gray().TupleSelect(
                1), 255);
        }
        {
        HObject ExpTmpOutVar_0;
        // A circular closing of radius 3.5 joins bright fragments separated by small gaps before
        // they are merged.
        HOperatorSet.ClosingCircle(ho_Threshold1, out ExpTmpOutVar_0, 3.5);
        ho_Threshold1.Dispose();
        ho_Threshold1 = ExpTmpOutVar_0;
        }

        //**********2. Separate stain & crack in IR defect results
        ho_RegionUnion3.Dispose();
        // Merging into one region lets FillUp close holes that are surrounded by bright pixels in
        // any fragment.
        HOperatorSet.Union1(ho_Threshold1, out ho_RegionUnion3);
        {
        HObject ExpTmpOutVar_0;
        HOperatorSet.FillUp(ho_RegionUnion3, out ExpTmpOutVar_0);
        ho_RegionUnion3.Dispose();
        ho_RegionUnion3 = ExpTmpOutVar_0;
        }
        ho_ConnectedRegions.Dispose();
        HOperatorSet.Connection(ho_RegionUnion3, out ho_ConnectedRegions);
        ho_RegionUnion3.Dispose();
        // Only connected pieces of at least 2000 pixels are kept, and the upper bound in effect
        // sets no limit. Because the output reuses the disposed variable, the input must be the
        // separate connected regions object.
        HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_RegionUnion3, "area",
            "and", 2000, 20000000000000L);
        {
        HObject ExpTmpOutVar_0;
        // Merging again makes AreaCenter and SmallestRectangle2 return one value each instead of a
        // tuple per piece.
        HOperatorSet.Union1(ho_RegionUnion3, out ExpTmpOutVar_0);
        ho_RegionUnion3.Dispose();
        ho_RegionUnion3 = ExpTmpOutVar_0;
        }
        hv_Area.Dispose();hv_Row.Dispose();hv_column.Dispose();
        HOperatorSet.AreaCenter(ho_RegionUnion3, out hv_Area, out hv_Row, out hv_column);
        if ((int)(new HTuple(hv_Area.TupleGreater(0))) != 0)
        {
            //PD_defect: It is difficult to find PD defect. Because the PD defect and smeared IR have similar features.
            //So we decided that the 100% of inner-outside open region is PD (we picked for statistical analysis, so it is possible to be a crack in the future)
            hv_Row4.Dispose();hv_Column.Dispose();hv_Phi.Dispose();hv_Length1.Dispose();
            hv_Length2.Dispose();
            // On the single merged region Length2 is the half width of its smallest rotated
            // rectangle, and TupleMean of that one value is the value itself.
            HOperatorSet.SmallestRectangle2(ho_RegionUnion3, out hv_Row4, out hv_Column,
                out hv_Phi, out hv_Length1, out hv_Length2);
            hv_Mean.Dispose();
            HOperatorSet.TupleMean(hv_Length2, out hv_Mean);
            using (new HDevDisposeHelper())
            {
                ho_RegionOpening.Dispose();
                // The opening radius is 20 percent of that half width. Example: Length2 of 50
                // gives radius 10, so parts that cannot hold a disc of radius 10 are removed and
                // only the thick core remains.
                HOperatorSet.OpeningCircle(ho_RegionUnion3, out ho_RegionOpening, hv_Mean * 
                    0.2);
            }
            {
            HObject ExpTmpOutVar_0;
            // Splitting before ShapeTrans gives each thick core its own convex hull. The hulls are
            // then merged so they can be used as one region in both differences below.
            HOperatorSet.Connection(ho_RegionOpening, out ExpTmpOutVar_0);
            ho_RegionOpening.Dispose();
            ho_RegionOpening = ExpTmpOutVar_0;
            }
            ho_RegionConvex.Dispose();
            HOperatorSet.ShapeTrans(ho_RegionOpening, out ho_RegionConvex, "convex");
            {
            HObject ExpTmpOutVar_0;
            HOperatorSet.Union1(ho_RegionConvex, out ExpTmpOutVar_0);
            ho_RegionConvex.Dispose();
            ho_RegionConvex = ExpTmpOutVar_0;
            }
            ho_RegionDifference.Dispose();
            // Blob minus hulls leaves the parts of the bright blob that stick out beyond the
            // convex outline of its cores.
            HOperatorSet.Difference(ho_RegionUnion3, ho_RegionConvex, out ho_RegionDifference);
            ho_ImageOpeningCircle.Dispose();
            // The small opening removes thin slivers along the hull edges before the pieces are
            // split and measured.
            HOperatorSet.OpeningCircle(ho_RegionDifference, out ho_ImageOpeningCircle, 3.5);
            ho_RegionOpeningCircle.Dispose();
            HOperatorSet.Connection(ho_ImageOpeningCircle, out ho_RegionOpeningCircle);
            using (new HDevDisposeHelper())
            {
                ho_SelectedRegions13.Dispose();
                // Pieces are kept only if they hold a disc of radius 1.5 to 1000 and have at least
                // as many pixels as element 0 of the global area tuple.
                HOperatorSet.SelectShape(ho_RegionOpeningCircle, out ho_SelectedRegions13,
                    new HTuple("inner_radius").TupleConcat("area"), "and", new HTuple(1.5).TupleConcat(
                    ExpGetGlobalVar_IR_select_area().TupleSelect(
                    0)), new HTuple(1000).TupleConcat(100000000000L));
            }
            ho_RegionDifference2.Dispose();
            // The reverse difference, hull minus blob, leaves concave gaps and notches inside the
            // hulls that the bright blob does not cover. These are filtered with the same opening
            // and selection.
            HOperatorSet.Difference(ho_RegionConvex, ho_RegionUnion3, out ho_RegionDifference2
                );
            ho_RegionOpeningCircle2.Dispose();
            HOperatorSet.OpeningCircle(ho_RegionDifference2, out ho_RegionOpeningCircle2, 3.5);
            ho_ConnectedRegions2.Dispose();
            HOperatorSet.Connection(ho_RegionOpeningCircle2, out ho_ConnectedRegions2);
            using (new HDevDisposeHelper())
            {
                ho_SelectedRegions14.Dispose();
                HOperatorSet.SelectShape(ho_ConnectedRegions2, out ho_SelectedRegions14, new HTuple("inner_radius").TupleConcat(
                    "area"), "and", new HTuple(1.5).TupleConcat(ExpGetGlobalVar_IR_select_area().TupleSelect(
                    0)), new HTuple(1000).TupleConcat(100000000000L));
            }
            ho_RegionUnion2.Dispose();
            // ConcatObj keeps protrusions and gaps as separate objects. They are merged only at
            // the end, together with the other candidates.
            HOperatorSet.ConcatObj(ho_SelectedRegions13, ho_SelectedRegions14, out ho_RegionUnion2
                );
            ho_ImageReduced3.Dispose();
            // The original, unstretched image is restricted to the blob, and this copy feeds both
            // the brightness test and the later bright-spot threshold.
            HOperatorSet.ReduceDomain(ho_pre_image, ho_RegionUnion3, out ho_ImageReduced3
                );
            ho_RegionErosion.Dispose();
            // Eroding by 20.5 measures the mean gray only in the blob interior, away from its
            // edge.
            HOperatorSet.ErosionCircle(ho_RegionUnion3, out ho_RegionErosion, 20.5);
            hv_Mean3.Dispose();hv_Deviation3.Dispose();
            HOperatorSet.Intensity(ho_RegionErosion, ho_ImageReduced3, out hv_Mean3, out hv_Deviation3);
            // When the interior mean is below 60, both the dark-area result and the protrusion and
            // gap candidates are emptied. Only the bright spots found after this branch then reach
            // the output.
            if ((int)(new HTuple(hv_Mean3.TupleLess(60))) != 0)
            {
                ho_RegionErosion2.Dispose();
                HOperatorSet.GenEmptyRegion(out ho_RegionErosion2);
                ho_RegionUnion2.Dispose();
                HOperatorSet.GenEmptyRegion(out ho_RegionUnion2);
            }
            else
            {
                ho_DiaImage.Dispose();
                // Emphasize with a 9 by 9 mask and factor 5 boosts local contrast. The dark and
                // bright thresholds in this branch then work on this sharpened copy.
                HOperatorSet.Emphasize(ho_ImageReduced3, out ho_DiaImage, 9, 9, 5);
                hv_ErosionRadius.Dispose();
                hv_ErosionRadius = 30.5;
                ho_RegionErosion1.Dispose();
                // Two interior zones are cut from the blob, one eroded by 30.5 pixels and one by
                // 30.5 minus 25, which is 5.5 pixels.
                HOperatorSet.ErosionCircle(ho_RegionUnion3, out ho_RegionErosion1, hv_ErosionRadius);
                ho_ImageReduced4.Dispose();
                HOperatorSet.ReduceDomain(ho_DiaImage, ho_RegionErosion1, out ho_ImageReduced4);
                using (new HDevDisposeHelper())
                {
                    ho_RegionErosion3.Dispose();
                    HOperatorSet.ErosionCircle(ho_RegionUnion3, out ho_RegionErosion3, hv_ErosionRadius - 
                        25);
                }
                ho_ImageReduced7.Dispose();
                HOperatorSet.ReduceDomain(ho_DiaImage, ho_RegionErosion3, out ho_ImageReduced7
                    );
                hv_MaxGray.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The dark limit becomes the smaller of elements 0 and 1 of the global gray
                    // tuple. Example: 90 and 150 give 90, while 180 and 150 give 150.
                    hv_MaxGray = ExpGetGlobalVar_IR_mean_gray().TupleSelect(
                        0);
                }
                if ((int)(new HTuple(hv_MaxGray.TupleGreater(ExpGetGlobalVar_IR_mean_gray().TupleSelect(
                    1)))) != 0)
                {
                    hv_MaxGray.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_MaxGray = ExpGetGlobalVar_IR_mean_gray().TupleSelect(
                            1);
                    }
                }
                ho_RegionDifference3.Dispose();
                // Pixels from 0 up to the dark limit are taken in both interior zones of the
                // sharpened image. The results are merged into one region.
                HOperatorSet.Threshold(ho_ImageReduced4, out ho_RegionDifference3, 0, hv_MaxGray);
                ho_ImageReduced5.Dispose();
                HOperatorSet.Threshold(ho_ImageReduced7, out ho_ImageReduced5, 0, hv_MaxGray);
                ho_RegionDifference4.Dispose();
                HOperatorSet.Union2(ho_RegionDifference3, ho_ImageReduced5, out ho_RegionDifference4
                    );
                {
                HObject ExpTmpOutVar_0;
                HOperatorSet.Union1(ho_RegionDifference4, out ExpTmpOutVar_0);
                ho_RegionDifference4.Dispose();
                ho_RegionDifference4 = ExpTmpOutVar_0;
                }
                ho_ConnectedRegions4.Dispose();
                // Each dark component is closed with radius 10 on its own, so nearby components
                // are not bridged together. Components under 36 pixels are then dropped.
                HOperatorSet.Connection(ho_RegionDifference4, out ho_ConnectedRegions4);
                ho_RegionClosing.Dispose();
                HOperatorSet.ClosingCircle(ho_ConnectedRegions4, out ho_RegionClosing, 10);
                ho_SelectedRegions12.Dispose();
                HOperatorSet.SelectShape(ho_RegionClosing, out ho_SelectedRegions12, "area",
                    "and", 36, 5000000000L);
                {
                HObject ExpTmpOutVar_0;
                // A larger closing of radius 20 smooths each surviving component, and FillUp fills
                // its holes. The unfilled closed components stay in SelectedRegions12 and are used
                // again below.
                HOperatorSet.ClosingCircle(ho_SelectedRegions12, out ExpTmpOutVar_0, 20);
                ho_SelectedRegions12.Dispose();
                ho_SelectedRegions12 = ExpTmpOutVar_0;
                }
                ho_RegionFillUp.Dispose();
                HOperatorSet.FillUp(ho_SelectedRegions12, out ho_RegionFillUp);
                ho_RegionUnion4.Dispose();
                HOperatorSet.Union1(ho_RegionFillUp, out ho_RegionUnion4);
                ho_ImageReduced6.Dispose();
                // Bright spots of 200 and above in the sharpened image, restricted to the filled
                // dark areas, are kept if they hold a disc of radius 1.5.
                HOperatorSet.ReduceDomain(ho_DiaImage, ho_RegionUnion4, out ho_ImageReduced6);
                ho_Threshold2.Dispose();
                HOperatorSet.Threshold(ho_ImageReduced6, out ho_Threshold2, 200, 255);
                ho_ConnectedRegions5.Dispose();
                HOperatorSet.Connection(ho_Threshold2, out ho_ConnectedRegions5);
                ho_Threshold2.Dispose();
                HOperatorSet.SelectShape(ho_ConnectedRegions5, out ho_Threshold2, "inner_radius",
                    "and", 1.5, 5000);
                ho_RegionDifference6.Dispose();
                // Difference removes the union of all bright spots from each filled dark
                // component. A component that surrounds a spot therefore gains a hole, and the
                // selection keeps only components with at least one hole.
                HOperatorSet.Difference(ho_RegionFillUp, ho_Threshold2, out ho_RegionDifference6
                    );
                ho_SelectedRegions7.Dispose();
                HOperatorSet.SelectShape(ho_RegionDifference6, out ho_SelectedRegions7, "holes_num",
                    "and", 1, 100000);
                ho_RegionFillUp2.Dispose();
                HOperatorSet.FillUp(ho_SelectedRegions7, out ho_RegionFillUp2);
                ho_RegionErosion2.Dispose();
                // The final dark result is the closed components minus the filled components that
                // held a bright spot. This removes dark areas wrapped around a bright spot.
                HOperatorSet.Difference(ho_SelectedRegions12, ho_RegionFillUp2, out ho_RegionErosion2
                    );
            }
            hv_MinGray.Dispose();
            using (new HDevDisposeHelper())
            {
                // The bright limit is element 2 of the global gray tuple. It is replaced by 255
                // when it is below element 1 or above 255. Example: 120 with element 1 at 150
                // becomes 255, so only saturated pixels are taken.
                hv_MinGray = ExpGetGlobalVar_IR_mean_gray().TupleSelect(
                    2);
            }
            if ((int)((new HTuple(hv_MinGray.TupleLess(ExpGetGlobalVar_IR_mean_gray().TupleSelect(
                1)))).TupleOr(new HTuple(hv_MinGray.TupleGreater(255)))) != 0)
            {
                hv_MinGray.Dispose();
                hv_MinGray = 255;
            }
            ho_BrightRegions.Dispose();
            // This bright threshold runs on the original image of the blob, not on the sharpened
            // copy. Pieces are kept only if they hold a disc of radius 1.5.
            HOperatorSet.Threshold(ho_ImageReduced3, out ho_BrightRegions, hv_MinGray, 255);
            ho_ConnectedRegions3.Dispose();
            HOperatorSet.Connection(ho_BrightRegions, out ho_ConnectedRegions3);
            ho_BrightRegions.Dispose();
            HOperatorSet.SelectShape(ho_ConnectedRegions3, out ho_BrightRegions, "inner_radius",
                "and", 1.5, 10000000);
            ho_RegionDifference5.Dispose();
            // Dark and bright candidates are pooled and split again, so overlapping or touching
            // pieces from both sets are measured as one.
            HOperatorSet.ConcatObj(ho_RegionErosion2, ho_BrightRegions, out ho_RegionDifference5
                );
            {
            HObject ExpTmpOutVar_0;
            HOperatorSet.Connection(ho_RegionDifference5, out ExpTmpOutVar_0);
            ho_RegionDifference5.Dispose();
            ho_RegionDifference5 = ExpTmpOutVar_0;
            }
            using (new HDevDisposeHelper())
            {
            HObject ExpTmpOutVar_0;
            // Only pooled pieces at least as large as element 1 of the global area tuple survive.
            // The protrusion and gap candidates are not subject to this limit.
            HOperatorSet.SelectShape(ho_RegionDifference5, out ExpTmpOutVar_0, "area",
                "and", ExpGetGlobalVar_IR_select_area().TupleSelect(1), 50000000000000000L);
            ho_RegionDifference5.Dispose();
            ho_RegionDifference5 = ExpTmpOutVar_0;
            }
            ho_RegionUnion.Dispose();
            // All surviving candidates are merged, grown by 1.5 pixels and merged once more, so
            // the output is a single region.
            HOperatorSet.ConcatObj(ho_RegionUnion2, ho_RegionDifference5, out ho_RegionUnion);
            {
            HObject ExpTmpOutVar_0;
            HOperatorSet.Union1(ho_RegionUnion, out ExpTmpOutVar_0);
            ho_RegionUnion.Dispose();
            ho_RegionUnion = ExpTmpOutVar_0;
            }
            hv_DilationRadius.Dispose();
            hv_DilationRadius = 1.5;
            ho_IR_defect.Dispose();
            HOperatorSet.DilationCircle(ho_RegionUnion, out ho_IR_defect, hv_DilationRadius);
            {
            HObject ExpTmpOutVar_0;
            HOperatorSet.Union1(ho_IR_defect, out ExpTmpOutVar_0);
            ho_IR_defect.Dispose();
            ho_IR_defect = ExpTmpOutVar_0;
            }
        }
        else
        {
            ho_IR_defect.Dispose();
            HOperatorSet.GenEmptyRegion(out ho_IR_defect);
        }
        // Every local iconic object and tuple is released before returning. ho_IR_defect is left
        // alone because the caller receives it.
        ho_match_IR_region_thresh.Dispose();
        ho_ImageReduced1.Dispose();
        ho_Threshold.Dispose();
        ho_Threshold1.Dispose();
        ho_ImageOpeningCircle.Dispose();
        ho_RegionUnion3.Dispose();
        ho_ConnectedRegions.Dispose();
        ho_RegionOpening.Dispose();
        ho_RegionConvex.Dispose();
        ho_RegionDifference.Dispose();
        ho_RegionOpeningCircle.Dispose();
        ho_SelectedRegions13.Dispose();
        ho_RegionDifference2.Dispose();
        ho_RegionOpeningCircle2.Dispose();
        ho_ConnectedRegions2.Dispose();
        ho_SelectedRegions14.Dispose();
        ho_RegionUnion2.Dispose();
        ho_ImageReduced3.Dispose();
        ho_RegionErosion.Dispose();
        ho_RegionErosion2.Dispose();
        ho_DiaImage.Dispose();
        ho_RegionErosion1.Dispose();
        ho_ImageReduced4.Dispose();
        ho_RegionErosion3.Dispose();
        ho_ImageReduced7.Dispose();
        ho_RegionDifference3.Dispose();
        ho_ImageReduced5.Dispose();
        ho_RegionDifference4.Dispose();
        ho_ConnectedRegions4.Dispose();
        ho_RegionClosing.Dispose();
        ho_SelectedRegions12.Dispose();
        ho_RegionFillUp.Dispose();
        ho_RegionUnion4.Dispose();
        ho_ImageReduced6.Dispose();
        ho_Threshold2.Dispose();
        ho_ConnectedRegions5.Dispose();
        ho_RegionDifference6.Dispose();
        ho_SelectedRegions7.Dispose();
        ho_RegionFillUp2.Dispose();
        ho_BrightRegions.Dispose();
        ho_ConnectedRegions3.Dispose();
        ho_RegionDifference5.Dispose();
        ho_RegionUnion.Dispose();

        hv_ThresholdMin.Dispose();
        hv_Intensity.Dispose();
        hv_Deviation.Dispose();
        hv_Area2.Dispose();
        hv_Row2.Dispose();
        hv_Column2.Dispose();
        hv_Area.Dispose();
        hv_Row.Dispose();
        hv_column.Dispose();
        hv_Row4.Dispose();
        hv_Column.Dispose();
        hv_Phi.Dispose();
        hv_Length1.Dispose();
        hv_Length2.Dispose();
        hv_Mean.Dispose();
        hv_Mean3.Dispose();
        hv_Deviation3.Dispose();
        hv_ErosionRadius.Dispose();
        hv_MaxGray.Dispose();
        hv_MinGray.Dispose();
        hv_DilationRadius.Dispose();

        return;
    }
    catch (HalconException HDevExpDefaultException)
    {
        // On a HALCON error the same locals are released so that no image or region memory is
        // held, and then the exception is passed on.
        ho_match_IR_region_thresh.Dispose();
        ho_ImageReduced1.Dispose();
        ho_Threshold.Dispose();
        ho_Threshold1.Dispose();
        ho_ImageOpeningCircle.Dispose();
        ho_RegionUnion3.Dispose();
        ho_ConnectedRegions.Dispose();
        ho_RegionOpening.Dispose();
        ho_RegionConvex.Dispose();
        ho_RegionDifference.Dispose();
        ho_RegionOpeningCircle.Dispose();
        ho_SelectedRegions13.Dispose();
        ho_RegionDifference2.Dispose();
        ho_RegionOpeningCircle2.Dispose();
        ho_ConnectedRegions2.Dispose();
        ho_SelectedRegions14.Dispose();
        ho_RegionUnion2.Dispose();
        ho_ImageReduced3.Dispose();
        ho_RegionErosion.Dispose();
        ho_RegionErosion2.Dispose();
        ho_DiaImage.Dispose();
        ho_RegionErosion1.Dispose();
        ho_ImageReduced4.Dispose();
        ho_RegionErosion3.Dispose();
        ho_ImageReduced7.Dispose();
        ho_RegionDifference3.Dispose();
        ho_ImageReduced5.Dispose();
        ho_RegionDifference4.Dispose();
        ho_ConnectedRegions4.Dispose();
        ho_RegionClosing.Dispose();
        ho_SelectedRegions12.Dispose();
        ho_RegionFillUp.Dispose();
        ho_RegionUnion4.Dispose();
        ho_ImageReduced6.Dispose();
        ho_Threshold2.Dispose();
        ho_ConnectedRegions5.Dispose();
        ho_RegionDifference6.Dispose();
        ho_SelectedRegions7.Dispose();
        ho_RegionFillUp2.Dispose();
        ho_BrightRegions.Dispose();
        ho_ConnectedRegions3.Dispose();
        ho_RegionDifference5.Dispose();
        ho_RegionUnion.Dispose();

        hv_ThresholdMin.Dispose();
        hv_Intensity.Dispose();
        hv_Deviation.Dispose();
        hv_Area2.Dispose();
        hv_Row2.Dispose();
        hv_Column2.Dispose();
        hv_Area.Dispose();
        hv_Row.Dispose();
        hv_column.Dispose();
        hv_Row4.Dispose();
        hv_Column.Dispose();
        hv_Phi.Dispose();
        hv_Length1.Dispose();
        hv_Length2.Dispose();
        hv_Mean.Dispose();
        hv_Mean3.Dispose();
        hv_Deviation3.Dispose();
        hv_ErosionRadius.Dispose();
        hv_MaxGray.Dispose();
        hv_MinGray.Dispose();
        hv_DilationRadius.Dispose();

        throw HDevExpDefaultException;
    }
}

    }
}
