/*
 * Finds a text mark in an inspection image by shape matching, checks it for print defects, and
 * separately builds a thin band along one edge of a main region. Extract_TEXT_region matches a
 * stored shape model on a zoomed copy of the image. It maps two stored ROIs to the match pose at
 * the original scale, giving a model region, a dilated search region and the ring between them.
 * Extract_TEXT_defect takes such regions and checks the orientation of the bright print against a
 * reference region. It reports either the whole bright area or a mix of shape differences and
 * abnormal gray blobs. Get_crossover_region keeps the longest boundary piece near the top or
 * bottom of a region's bounding box, thickens it and maps it with a given matrix. All three read
 * their settings through ExpGetGlobalVar_* accessors and dispose their intermediate HALCON objects
 * on both the return path and the rethrow path.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class UP_solution
    {
        /// <summary>
        /// Sets ho_TEXT_defect to one region of suspected print defects and hv_angle_bias to the
        /// print's angle minus the folded reference angle, in degrees. When the bias is outside the
        /// TEXT_angle tolerance, the whole bright print area is the defect. Otherwise the defect is
        /// built from excess and missing print against ho_model_region plus dark and saturated
        /// blobs.
        /// </summary>
        public void Extract_TEXT_defect(HObject ho_pre_image, HObject ho_match_TEXT_region, HObject ho_model_region, 
            HObject ho_origin_region, out HObject ho_TEXT_defect, out HTuple hv_angle_bias)
        {
            // Local iconic variables 

            HObject ho_reduce_image, ho_threshold_image, ho_connection_region;
            HObject ho_select_region, ho_union_region, ho_spini_region, ho_big_select;
            HObject ho_select_region3, ho_temp_union_region, ho_union_region3;
            HObject ho_regions, ho_select_region1, ho_zero_region, ho_reduce_zero;
            HObject ho_regions1, ho_select_region2, ho_light_threshold;
            HObject ho_light_region, ho_light_select_region, ho_select_region4;
            HObject ho_light_and_zero_region, ho_final_region;

            // Local control variables 

            HTuple hv_dynamic_threshold = new HTuple(), hv_Row1 = new HTuple();
            HTuple hv_Column1 = new HTuple(), hv_Row2 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_angle_origin = new HTuple();
            HTuple hv_angle = new HTuple(), hv_Mean = new HTuple();
            HTuple hv_Deviation = new HTuple(), hv_dynamic_threshold3 = new HTuple();
            HTuple hv_dynamic_threshold2 = new HTuple();
            HTuple hv_Row3 = new HTuple(), hv_Column3 = new HTuple();
            HTuple hv_Row4 = new HTuple(), hv_Column4 = new HTuple();

            // Initialize local and output iconic variables 

            HOperatorSet.GenEmptyObj(out ho_TEXT_defect);
            HOperatorSet.GenEmptyObj(out ho_reduce_image);
            HOperatorSet.GenEmptyObj(out ho_threshold_image);
            HOperatorSet.GenEmptyObj(out ho_connection_region);
            HOperatorSet.GenEmptyObj(out ho_select_region);
            HOperatorSet.GenEmptyObj(out ho_union_region);
            HOperatorSet.GenEmptyObj(out ho_spini_region);
            HOperatorSet.GenEmptyObj(out ho_big_select);
            HOperatorSet.GenEmptyObj(out ho_select_region3);
            HOperatorSet.GenEmptyObj(out ho_temp_union_region);
            HOperatorSet.GenEmptyObj(out ho_union_region3);
            HOperatorSet.GenEmptyObj(out ho_regions);
            HOperatorSet.GenEmptyObj(out ho_select_region1);
            HOperatorSet.GenEmptyObj(out ho_zero_region);
            HOperatorSet.GenEmptyObj(out ho_reduce_zero);
            HOperatorSet.GenEmptyObj(out ho_regions1);
            HOperatorSet.GenEmptyObj(out ho_select_region2);
            HOperatorSet.GenEmptyObj(out ho_light_threshold);
            HOperatorSet.GenEmptyObj(out ho_light_region);
            HOperatorSet.GenEmptyObj(out ho_light_select_region);
            HOperatorSet.GenEmptyObj(out ho_select_region4);
            HOperatorSet.GenEmptyObj(out ho_light_and_zero_region);
            HOperatorSet.GenEmptyObj(out ho_final_region);
            hv_angle_bias = new HTuple();
            try
            {
                //反光判斷
                ho_reduce_image.Dispose();
                // Cuts the image domain down to the text search region, so the thresholds,
                // connections and intensity below only see pixels inside it.
                HOperatorSet.ReduceDomain(ho_pre_image, ho_match_TEXT_region, out ho_reduce_image
                   );
                //判斷是否為反光
                hv_dynamic_threshold.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Element 1 of TEXT_mean_gray is the lower gray bound for bright print.
                    // TupleClone gives this method its own tuple, so disposing the local later
                    // leaves the global setting intact.
                    hv_dynamic_threshold = ((ExpGetGlobalVar_TEXT_mean_gray().TupleSelect(
                        1))).TupleClone();
                }
                //背景也有亮光無法分辨
                if ((int)(new HTuple(hv_dynamic_threshold.TupleLess(10))).TupleOr(new HTuple(hv_dynamic_threshold.TupleGreater(
                    255))) != 0)
                {
                    // Settings below 10 or above 255 are replaced by 150. For example, 5 becomes
                    // 150, while 180 is kept as it is.
                    hv_dynamic_threshold.Dispose();
                    hv_dynamic_threshold = 150;
                }
                ho_threshold_image.Dispose();
                // Keeps pixels from the bright bound up to 255. This region is reused later,
                // eroded, as the area for the dark-pixel check.
                HOperatorSet.Threshold(ho_reduce_image, out ho_threshold_image, hv_dynamic_threshold,
                    255);
                ho_connection_region.Dispose();
                HOperatorSet.Connection(ho_threshold_image, out ho_connection_region);
                ho_select_region.Dispose();
                // Only bright components of at least 2000 pixels survive, which drops small
                // glints. The upper area limit is large enough to act as no limit.
                HOperatorSet.SelectShape(ho_connection_region, out ho_select_region, "area",
                    "and", 2000, 5000000000000);

                ho_union_region.Dispose();
                // The surviving components are merged so that a single orientation is measured for
                // the whole print block.
                HOperatorSet.Union1(ho_select_region, out ho_union_region);
                //角度判定
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_angle_origin.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                // SmallestRectangle2 returns center row, center column, phi in radians and two
                // half-lengths. The half-lengths land in hv_Row2 and hv_Column2.
                HOperatorSet.SmallestRectangle2(ho_origin_region, out hv_Row1, out hv_Column1,
                    out hv_angle_origin, out hv_Row2, out hv_Column2);
                using (new HDevDisposeHelper())
                {
                    // Converts radians to degrees using 3.14 as the divisor. For example, 0.5 rad
                    // gives 0.5·180/3.14 ≈ 28.66.
                    HTuple temphv_angle_origin = (hv_angle_origin * 180) / 3.14;
                    hv_angle_origin.Dispose();
                    hv_angle_origin = temphv_angle_origin;
                }

                // Folds the reference angle: a positive a becomes 90 − a, and zero or a negative a
                // becomes −90 − a. For example, 30 gives 60, −30 gives −60 and 0 gives −90.
                if ((int)(new HTuple(hv_angle_origin.TupleGreater(0))) != 0)
                {
                    using (new HDevDisposeHelper())
                    {
                        HTuple temphv_angle_origin = 90 - hv_angle_origin;
                        hv_angle_origin.Dispose();
                        hv_angle_origin = temphv_angle_origin;
                    }
                }
                else
                {
                    using (new HDevDisposeHelper())
                    {
                        HTuple temphv_angle_origin = -90 - hv_angle_origin;
                        hv_angle_origin.Dispose();
                        hv_angle_origin = temphv_angle_origin;
                    }
                }
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_angle.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                // Measures the orientation of the merged bright print the same way as the
                // reference region.
                HOperatorSet.SmallestRectangle2(ho_union_region, out hv_Row3, out hv_Column3,
                    out hv_angle, out hv_Row4, out hv_Column4);
                using (new HDevDisposeHelper())
                {
                    // Same radian-to-degree conversion as for the reference angle. This angle is
                    // used without folding.
                    HTuple temphv_angle = (hv_angle * 180) / 3.14;
                    hv_angle.Dispose();
                    hv_angle = temphv_angle;
                }

                hv_angle_bias.Dispose();
                using (new HDevDisposeHelper())
                {
                    // For example, a print angle of 5° against a reference of 30° (folded to 60°)
                    // gives a bias of −55.
                    hv_angle_bias = hv_angle - hv_angle_origin;
                }

                // TEXT_angle element 0 is the lower limit and element 1 the upper limit, in
                // degrees. With limits [−3, 3], the −55 from the example above is out of range, so
                // the whole bright area becomes the defect.
                if ((int)(new HTuple(hv_angle_bias.TupleLess(ExpGetGlobalVar_TEXT_angle().TupleSelect(
                    0)))).TupleOr(new HTuple(hv_angle_bias.TupleGreater(ExpGetGlobalVar_TEXT_angle().TupleSelect(
                                            1)))) != 0)
                {

                    ho_TEXT_defect.Dispose();
                    // ho_union_region is disposed in the cleanup below, so the output is given its
                    // own HObject instance instead of sharing that variable.
                    ho_TEXT_defect = new HObject(ho_union_region);
                }
                else
                {
                    ho_spini_region.Dispose();
                    // Bright pixels outside the model region are excess print. Opening with a
                    // circle of radius 5.5 then removes any part too narrow to hold that circle,
                    // such as edge fringes from small misalignment.
                    HOperatorSet.Difference(ho_union_region, ho_model_region, out ho_spini_region
                        );
                    ho_select_region3.Dispose();
                    HOperatorSet.OpeningCircle(ho_spini_region, out ho_select_region3, 5.5
                        );

                    ho_select_region4.Dispose();
                    // Model pixels not covered by bright print are missing print. They are opened
                    // with the same radius so thin slivers along the outline drop out.
                    HOperatorSet.Difference(ho_model_region, ho_union_region, out ho_select_region4
                        );
                    ho_big_select.Dispose();
                    HOperatorSet.OpeningCircle(ho_select_region4, out ho_big_select, 5.5
                        );

                    ho_temp_union_region.Dispose();
                    // Excess and missing parts are merged and then split again by Connection, so
                    // that each separate blob is filtered on its own.
                    HOperatorSet.Union2(ho_select_region3, ho_big_select, out ho_temp_union_region
                        );
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union1(ho_temp_union_region, out ExpTmpOutVar_0);
                        ho_temp_union_region.Dispose();
                        ho_temp_union_region = ExpTmpOutVar_0;
                    }

                    ho_union_region3.Dispose();
                    HOperatorSet.Connection(ho_temp_union_region, out ho_union_region3);

                    ho_regions.Dispose();
                    // A blob passes only if it can contain a circle of radius at least 1.51, which
                    // discards line-like remnants.
                    HOperatorSet.SelectShape(ho_union_region3, out ho_regions, "inner_radius",
                        "and", 1.51, 50000);
                    using (new HDevDisposeHelper())
                    {
                        ho_temp_union_region.Dispose();
                        // ho_temp_union_region is reused here to hold the shape-difference blobs
                        // whose area is at least TEXT_select_area element 0. It keeps that meaning
                        // until the final concat.
                        HOperatorSet.SelectShape(ho_regions, out ho_temp_union_region, "area", "and",
                        ExpGetGlobalVar_TEXT_select_area().TupleSelect(0), 5000000000);
                    }

                    ho_select_region1.Dispose();
                    // Shrinks the bright print region by a 3.5 radius circle, so the dark-pixel
                    // search below stays away from the print edges.
                    HOperatorSet.ErosionCircle(ho_threshold_image, out ho_select_region1, 3.5);
                    //首先獲取背景灰度
                    hv_Mean.Dispose();
                    hv_Deviation.Dispose();
                    HOperatorSet.Intensity(ho_select_region1, ho_reduce_image, out hv_Mean,
                        out hv_Deviation);
                    hv_dynamic_threshold3.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        // Element 0 of TEXT_mean_gray is the upper gray bound for dark pixels
                        // inside the print.
                        hv_dynamic_threshold3 = ((ExpGetGlobalVar_TEXT_mean_gray().TupleSelect(
                             0))).TupleClone();
                    }
                    if ((int)((new HTuple(hv_dynamic_threshold3.TupleLess(10))).TupleOr(
                        new HTuple(hv_dynamic_threshold3.TupleGreater(hv_dynamic_threshold)))) != 0)
                    {
                        // Replaces values below 10, or above the bright bound, with 10. For
                        // example, 200 against a bright bound of 150 becomes 10.
                        hv_dynamic_threshold3.Dispose();
                        hv_dynamic_threshold3 = 10;
                    }
                    ho_zero_region.Dispose();
                    HOperatorSet.ReduceDomain(ho_reduce_image, ho_select_region1, out ho_zero_region);
                    ho_reduce_zero.Dispose();
                    // Keeps pixels from 0 up to the dark bound inside the eroded print area.
                    HOperatorSet.Threshold(ho_zero_region, out ho_reduce_zero, 0, hv_dynamic_threshold3);

                    ho_regions1.Dispose();
                    HOperatorSet.Connection(ho_reduce_zero, out ho_regions1);

                    ho_select_region2.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        // Dark blobs need at least TEXT_select_area element 1 pixels. The same
                        // minimum is used for the saturated blobs below.
                        HOperatorSet.SelectShape(ho_regions1, out ho_select_region2, "area", "and",
                            ExpGetGlobalVar_TEXT_select_area().TupleSelect(1), 50000000000);
                    }

                    hv_dynamic_threshold2.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        // Element 2 of TEXT_mean_gray is the lower bound for overly bright pixels.
                        hv_dynamic_threshold2 = ((ExpGetGlobalVar_TEXT_mean_gray().TupleSelect(
                           2))).TupleClone();
                    }
                    if ((int)((new HTuple(hv_dynamic_threshold2.TupleLess(hv_dynamic_threshold))).TupleOr(
                        new HTuple(hv_dynamic_threshold2.TupleGreater(255)))) != 0)
                    {
                        hv_dynamic_threshold2.Dispose();
                        // Values below the bright bound, or above 255, become 255, so that only
                        // fully saturated pixels count. For example, 120 against a bright bound of
                        // 150 becomes 255.
                        hv_dynamic_threshold2 = 255;
                    }

                    ho_light_threshold.Dispose();
                    // Unlike the dark check, this threshold runs over the whole text search
                    // domain, not just the eroded print.
                    HOperatorSet.Threshold(ho_reduce_image, out ho_light_threshold, hv_dynamic_threshold2, 255);

                    ho_light_region.Dispose();
                    HOperatorSet.Connection(ho_light_threshold, out ho_light_region);

                    ho_light_select_region.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        HOperatorSet.SelectShape(ho_light_region, out ho_light_select_region, "area",
                            "and", ExpGetGlobalVar_TEXT_select_area().TupleSelect(1), 50000000000);
                    }

                    ho_light_and_zero_region.Dispose();
                    // Dark and saturated blobs are collected and merged into one region before
                    // being joined to the shape-difference blobs.
                    HOperatorSet.ConcatObj(ho_select_region2, ho_light_select_region, out ho_light_and_zero_region
                            );
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union1(ho_light_and_zero_region, out ExpTmpOutVar_0);
                        ho_light_and_zero_region.Dispose();
                        ho_light_and_zero_region = ExpTmpOutVar_0;
                    }

                    ho_final_region.Dispose();
                    HOperatorSet.ConcatObj(ho_temp_union_region, ho_light_and_zero_region, out ho_final_region);

                    ho_TEXT_defect.Dispose();
                    // The output is one merged region. It is empty when no blob passed any of the
                    // filters.
                    HOperatorSet.Union1(ho_final_region, out ho_TEXT_defect);
                }

                // Frees every local object and tuple. The outputs ho_TEXT_defect and hv_angle_bias
                // are left for the caller to own.
                ho_reduce_image.Dispose();
                ho_threshold_image.Dispose();
                ho_connection_region.Dispose();
                ho_select_region.Dispose();
                ho_union_region.Dispose();
                ho_spini_region.Dispose();
                ho_select_region3.Dispose();
                ho_select_region4.Dispose();
                ho_big_select.Dispose();
                ho_temp_union_region.Dispose();
                ho_union_region3.Dispose();
                ho_regions.Dispose();
                ho_select_region1.Dispose();
                ho_zero_region.Dispose();
                ho_reduce_zero.Dispose();
                ho_regions1.Dispose();
                ho_select_region2.Dispose();
                ho_light_threshold.Dispose();
                ho_light_region.Dispose();
                ho_light_select_region.Dispose();
                ho_light_and_zero_region.Dispose();
                ho_final_region.Dispose();

                hv_dynamic_threshold.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_angle_origin.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_angle.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_dynamic_threshold3.Dispose();
                hv_dynamic_threshold2.Dispose();
                return;
            }
            catch (HalconException HDevExpDefaultException1)
            {
                // On a HALCON error, the locals are freed and the same exception is rethrown, so
                // the caller still sees the failure.
                ho_reduce_image.Dispose();
                ho_threshold_image.Dispose();
                ho_connection_region.Dispose();
                ho_select_region.Dispose();
                ho_union_region.Dispose();
                ho_spini_region.Dispose();
                ho_select_region3.Dispose();
                ho_select_region4.Dispose();
                ho_big_select.Dispose();
                ho_temp_union_region.Dispose();
                ho_union_region3.Dispose();
                ho_regions.Dispose();
                ho_select_region1.Dispose();
                ho_zero_region.Dispose();
                ho_reduce_zero.Dispose();
                ho_regions1.Dispose();
                ho_select_region2.Dispose();
                ho_light_threshold.Dispose();
                ho_light_region.Dispose();
                ho_light_select_region.Dispose();
                ho_light_and_zero_region.Dispose();
                ho_final_region.Dispose();

                hv_dynamic_threshold.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_angle_origin.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_angle.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_dynamic_threshold3.Dispose();
                hv_dynamic_threshold2.Dispose();

                throw HDevExpDefaultException1;
            }
        }

        /// <summary>
        /// Sets hv_matching_TEXT_info to 1 when the shape model is found with a score of at least
        /// 0.6, and to −1 otherwise. On success, ho_model_region is the model outline at the match
        /// pose and original scale, and ho_match_TEXT_region is that outline dilated.
        /// ho_match_TEXT_rectangle is the transformed ROI 7 minus the dilated region.
        /// </summary>
        public void Extract_TEXT_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_TEXT_region,
        out HObject ho_model_region, out HObject ho_match_TEXT_rectangle, out HTuple hv_matching_TEXT_info)
        {

            // Local iconic variables 

            HObject ho_TEXT_region, ho_match_region, ho_zoom_model_region;
            HObject ho_match_region1, ho_zoom_TEXT_region;
            HObject ho_zoom_TEXT_region2;

            // Local control variables 

            HTuple hv_shape_TEXT_ID = new HTuple();
            HTuple hv_match_row = new HTuple(), hv_match_column = new HTuple();
            HTuple hv_match_angle = new HTuple(), hv_match_score = new HTuple();
            HTuple hv_area = new HTuple(), hv_center_row = new HTuple();
            HTuple hv_center_column = new HTuple(), hv_trans_MN2 = new HTuple();
            HTuple hv_angle1 = new HTuple();

            // Initialize local and output iconic variables 

            HOperatorSet.GenEmptyObj(out ho_match_TEXT_region);
            HOperatorSet.GenEmptyObj(out ho_model_region);
            HOperatorSet.GenEmptyObj(out ho_match_TEXT_rectangle);
            HOperatorSet.GenEmptyObj(out ho_TEXT_region);
            HOperatorSet.GenEmptyObj(out ho_match_region);
            HOperatorSet.GenEmptyObj(out ho_zoom_model_region);
            HOperatorSet.GenEmptyObj(out ho_match_region1);
            HOperatorSet.GenEmptyObj(out ho_zoom_TEXT_region);
            HOperatorSet.GenEmptyObj(out ho_zoom_TEXT_region2);
            hv_matching_TEXT_info = new HTuple();
            try
            {
                hv_shape_TEXT_ID.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Element 3 of the global shape_models tuple holds the handle used here.
                    hv_shape_TEXT_ID = ((ExpGetGlobalVar_shape_models().TupleSelect(3))).TupleClone();
                }
                ho_TEXT_region.Dispose();
                // Matching runs on a copy zoomed by zoom_factor in both directions. All results
                // are therefore in zoomed coordinates until they are scaled back by 1/zoom_factor.
                HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_TEXT_region,
                    ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");
                hv_match_row.Dispose();
                hv_match_column.Dispose();
                hv_match_angle.Dispose();
                hv_match_score.Dispose();
                // Searches angles from −90° over a 180° extent, with a minimum score of 0.001, one
                // match, max overlap 0.4, no subpixel refinement, 10 pyramid levels and greediness
                // 0.9. The real acceptance test is the 0.6 score check below.
                HOperatorSet.FindShapeModel(ho_TEXT_region, hv_shape_TEXT_ID, (new HTuple(-90)).TupleRad()
                    , (new HTuple(180)).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_match_row,
                    out hv_match_column, out hv_match_angle, out hv_match_score);

                if ((int)(new HTuple(hv_match_score.TupleGreaterEqual(0.6))) != 0)
                {
                    ho_match_region.Dispose();
                    // ROI 7 is the reference area whose center anchors the transform. ROI 8 is the
                    // model region that is moved with it.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_match_region, 7);
                    ho_model_region.Dispose();
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_model_region, 8);
                    hv_area.Dispose();
                    hv_center_row.Dispose();
                    hv_center_column.Dispose();
                    HOperatorSet.AreaCenter(ho_match_region, out hv_area, out hv_center_row, out hv_center_column);
                    hv_trans_MN2.Dispose();
                    // Builds a rigid transform that takes the ROI 7 center at angle 0 onto the
                    // found row, column and angle.
                    HOperatorSet.VectorAngleToRigid(hv_center_row, hv_center_column, 0, hv_match_row,
                        hv_match_column, hv_match_angle, out hv_trans_MN2);
                    ho_zoom_model_region.Dispose();
                    HOperatorSet.AffineTransRegion(ho_model_region, out ho_zoom_model_region, hv_trans_MN2,
                        "nearest_neighbor");
                    using (new HDevDisposeHelper())
                    {
                        ho_match_region1.Dispose();
                        // Scales the moved region back to original image size. For example, a zoom
                        // factor of 0.5 gives a factor of 2 here.
                        HOperatorSet.ZoomRegion(ho_zoom_model_region, out ho_match_region1, 1 / ExpGetGlobalVar_zoom_factor(),
                            1 / ExpGetGlobalVar_zoom_factor());
                    }
                    ho_model_region.Dispose();
                    // ho_model_region is replaced by a separate HObject instance because
                    // ho_match_region1 is disposed in the cleanup.
                    ho_model_region = new HObject(ho_match_region1);
                    ho_match_TEXT_region.Dispose();
                    // The dilated model outline becomes the search region used for thresholding
                    // the text.
                    HOperatorSet.DilationCircle(ho_match_region1, out ho_match_TEXT_region, ExpGetGlobalVar_hole_dilation()
                        );
                    hv_matching_TEXT_info.Dispose();
                    hv_matching_TEXT_info = 1;
                    ho_zoom_TEXT_region.Dispose();
                    HOperatorSet.AffineTransRegion(ho_match_region, out ho_zoom_TEXT_region, hv_trans_MN2,
                        "nearest_neighbor");
                    using (new HDevDisposeHelper())
                    {
                        ho_zoom_TEXT_region2.Dispose();
                        HOperatorSet.ZoomRegion(ho_zoom_TEXT_region, out ho_zoom_TEXT_region2, 1 / ExpGetGlobalVar_zoom_factor(),
                            1 / ExpGetGlobalVar_zoom_factor());
                    }
                    ho_match_TEXT_rectangle.Dispose();
                    // The ring part of ROI 7 that lies outside the dilated model region. It goes
                    // through the same transform and rescale as the model so that both line up.
                    HOperatorSet.Difference(ho_zoom_TEXT_region2, ho_match_TEXT_region, out ho_match_TEXT_rectangle
                        );
                }
                else
                {
                    // No accepted match: ho_match_TEXT_region is reset to empty, and
                    // ho_model_region and ho_match_TEXT_rectangle stay as the empty objects
                    // created at the start.
                    ho_match_TEXT_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_match_TEXT_region);
                    hv_matching_TEXT_info.Dispose();
                    hv_matching_TEXT_info = -1;
                }

                hv_angle1.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_angle1 = 57.296 * hv_match_angle;
                }

                // Only local objects are freed here. All four outputs stay valid for the caller.
                ho_TEXT_region.Dispose();
                ho_match_region.Dispose();
                ho_zoom_model_region.Dispose();
                ho_match_region1.Dispose();
                ho_zoom_TEXT_region.Dispose();
                ho_zoom_TEXT_region2.Dispose();

                hv_shape_TEXT_ID.Dispose();
                hv_match_row.Dispose();
                hv_match_column.Dispose();
                hv_match_angle.Dispose();
                hv_match_score.Dispose();
                hv_area.Dispose();
                hv_center_row.Dispose();
                hv_center_column.Dispose();
                hv_trans_MN2.Dispose();
                hv_angle1.Dispose();
                return;
            }
            catch (HalconException HDevExpDefaultException1)
            {
                // The locals are freed before the HALCON exception is passed on unchanged.
                ho_TEXT_region.Dispose();
                ho_match_region.Dispose();
                ho_zoom_model_region.Dispose();
                ho_match_region1.Dispose();
                ho_zoom_TEXT_region.Dispose();
                ho_zoom_TEXT_region2.Dispose();

                hv_shape_TEXT_ID.Dispose();
                hv_match_row.Dispose();
                hv_match_column.Dispose();
                hv_match_angle.Dispose();
                hv_match_score.Dispose();
                hv_area.Dispose();
                hv_center_row.Dispose();
                hv_center_column.Dispose();
                hv_trans_MN2.Dispose();
                hv_angle1.Dispose();

                throw HDevExpDefaultException1;
            }
        }

        /// <summary>
        /// Sets ho_crossover_region to a thickened band along the top or bottom edge of
        /// ho_ex_main_region, mapped with hv_HomMat2D1. hv_ex_rectangle_location is set to that
        /// region's axis-parallel bounding box.
        /// </summary>
        public void Get_crossover_region(HObject ho_normal_main_region, HObject ho_ex_main_region, 
            out HObject ho_crossover_region, HTuple hv_HomMat2D, HTuple hv_HomMat2D1, HTuple hv_Handling_direction, out HTuple hv_ex_rectangle_location)
        {
            // Local iconic variables 

            HObject ho_out_region, ho_rectangle;
            HObject ho_intersection_region, ho_regions, ho_light_region_select, ho_light_region;

            // Local control variables 

            HTuple hv_Rectangle1Row1 = new HTuple();
            HTuple hv_Rectangle1Column1 = new HTuple(), hv_Rectangle1Row2 = new HTuple(), hv_Rectangle1Column2 = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple(), hv_Phi = new HTuple();
            HTuple hv_Length1 = new HTuple(), hv_Length2 = new HTuple();

            // Initialize local and output iconic variables 

            HOperatorSet.GenEmptyObj(out ho_crossover_region);
            HOperatorSet.GenEmptyObj(out ho_out_region);
            HOperatorSet.GenEmptyObj(out ho_rectangle);
            HOperatorSet.GenEmptyObj(out ho_intersection_region);
            HOperatorSet.GenEmptyObj(out ho_regions);
            HOperatorSet.GenEmptyObj(out ho_light_region_select);
            HOperatorSet.GenEmptyObj(out ho_light_region);
            hv_ex_rectangle_location = new HTuple();
            try
            {
                hv_Rectangle1Row1.Dispose();
                hv_Rectangle1Column1.Dispose();
                hv_Rectangle1Row2.Dispose();
                hv_Rectangle1Column2.Dispose();
                // Gets the axis-parallel bounding box of the main region: top row, left column,
                // bottom row and right column.
                HOperatorSet.SmallestRectangle1(ho_ex_main_region, out hv_Rectangle1Row1,
                    out hv_Rectangle1Column1, out hv_Rectangle1Row2, out hv_Rectangle1Column2);
                hv_ex_rectangle_location.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_ex_rectangle_location = new HTuple();
                    // For a single region this gives four values. For example, a box from row 100,
                    // column 40 to row 600, column 900 gives [100, 40, 600, 900].
                    hv_ex_rectangle_location = hv_ex_rectangle_location.TupleConcat(hv_Rectangle1Row1, hv_Rectangle1Column1, hv_Rectangle1Row2, hv_Rectangle1Column2);
                }

                ho_out_region.Dispose();
                // Keeps only the one-pixel inner contour, so the band below picks up edge pixels
                // rather than the filled area.
                HOperatorSet.Boundary(ho_ex_main_region, out ho_out_region, "inner");
                // A direction of 1 takes a band of height_of_light_region rows starting at the top
                // row. Any other value takes the band ending at the bottom row. For rows 100 to
                // 600 and a height of 50, that is rows 100–150 or rows 550–600.
                if ((int)(new HTuple(hv_Handling_direction.TupleEqual(1))) != 0)
                {
                    using (new HDevDisposeHelper())
                    {
                        ho_rectangle.Dispose();
                        HOperatorSet.GenRectangle1(out ho_rectangle, hv_Rectangle1Row1, hv_Rectangle1Column1,
                            hv_Rectangle1Row1 + ExpGetGlobalVar_height_of_light_region(), hv_Rectangle1Column2);
                    }
                }
                else
                {
                    using (new HDevDisposeHelper())
                    {
                        ho_rectangle.Dispose();
                        HOperatorSet.GenRectangle1(out ho_rectangle, hv_Rectangle1Row2 - ExpGetGlobalVar_height_of_light_region(),
                            hv_Rectangle1Column1, hv_Rectangle1Row2, hv_Rectangle1Column2);
                    }
                }

                ho_intersection_region.Dispose();
                // Keeps the contour pixels inside the band, usually the horizontal edge plus short
                // stubs of the side edges.
                HOperatorSet.Intersection(ho_out_region, ho_rectangle, out ho_intersection_region);

                ho_regions.Dispose();
                // Splits those pixels into separate pieces so the longest one can be picked out.
                HOperatorSet.Connection(ho_intersection_region, out ho_regions);

                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                // Length1 holds the larger half-length of each piece's smallest rotated rectangle.
                HOperatorSet.SmallestRectangle2(ho_regions, out hv_Row, out hv_Column, out hv_Phi,
                    out hv_Length1, out hv_Length2);

                ho_light_region_select.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Keeps pieces whose half-length is at least the maximum over all pieces, so
                    // the longest piece is kept, and every piece tied with it.
                    HOperatorSet.SelectShape(ho_regions, out ho_light_region_select, "rect2_len1",
                        "and", hv_Length1.TupleMax(), 100000000000);
                }

                ho_light_region.Dispose();
                // Thickens the chosen edge line into a band using a circle with radius
                // thickness_of_light_region.
                HOperatorSet.DilationCircle(ho_light_region_select, out ho_light_region, ExpGetGlobalVar_thickness_of_light_region());

                ho_crossover_region.Dispose();
                // Maps the band with hv_HomMat2D1 using nearest-neighbor interpolation.
                HOperatorSet.AffineTransRegion(ho_light_region, out ho_crossover_region, hv_HomMat2D1,
                    "nearest_neighbor");

                // Frees the locals. ho_crossover_region and hv_ex_rectangle_location stay with the
                // caller.
                ho_out_region.Dispose();
                ho_rectangle.Dispose();
                ho_intersection_region.Dispose();
                ho_regions.Dispose();
                ho_light_region_select.Dispose();
                ho_light_region.Dispose();

                hv_Rectangle1Row1.Dispose();
                hv_Rectangle1Column1.Dispose();
                hv_Rectangle1Row2.Dispose();
                hv_Rectangle1Column2.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException1)
            {
                // The same cleanup runs before the HALCON exception is rethrown.
                ho_out_region.Dispose();
                ho_rectangle.Dispose();
                ho_intersection_region.Dispose();
                ho_regions.Dispose();
                ho_light_region_select.Dispose();
                ho_light_region.Dispose();

                hv_Rectangle1Row1.Dispose();
                hv_Rectangle1Column1.Dispose();
                hv_Rectangle1Row2.Dispose();
                hv_Rectangle1Column2.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                throw HDevExpDefaultException1;
            }
        }
    }
}
