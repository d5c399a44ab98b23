/*
 * These HALCON routines belong to the partial DOWN_solution class and locate a printed text mark
 * and check it for defects. Extract_TEXT_region finds a shape model in a zoomed copy of the image
 * and maps two stored ROIs onto the match pose. It scales them back and returns a text search
 * region, a model outline and a status flag. Those region outputs match the region parameters of
 * Extract_TEXT_defect, which thresholds the bright text and compares its angle and shape with the
 * model; it then merges dark and bright spots into one defect region. Get_crossover_region, on its
 * own, takes the longest boundary piece near the top or bottom edge of a region, thickens it into
 * a band and maps it with a given matrix. Each routine reads tuning values through
 * ExpGetGlobalVar_ accessors, disposes its temporaries on both the normal and the exception path,
 * and rethrows HALCON errors.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class DOWN_solution
    {


        /// <summary>
        /// Returns in ho_TEXT_defect one region of suspected print faults inside
        /// ho_match_TEXT_region. hv_angle_bias holds the text angle minus a reference angle taken
        /// from ho_origin_region, in degrees. Gray limits come from TEXT_mean_gray (index 0 dark, 1
        /// text, 2 bright), angle limits from TEXT_angle (0 lowest, 1 highest) and minimum areas
        /// from TEXT_select_area (0 for shape differences, 1 for spots). When the angle is out of
        /// limits, the whole bright text region is returned and the shape and spot checks do not
        /// run.
        /// </summary>
        public void Extract_TEXT_defect(HObject ho_pre_image, HObject ho_match_TEXT_region,
                HObject ho_model_region, HObject ho_origin_region, out HObject ho_TEXT_defect,
                out HTuple hv_angle_bias)
        {


            // Local iconic variables 

            HObject ho_PreImage_noLogo = null, ho_pre_region = null;
            HObject ho_ConnectedRegions_gray = null, ho_SelectedRegions_gray = null;
            HObject ho_sum_region_gray = null, ho_difference_TEXT = null;
            HObject ho_region_opening_TEXT = null, ho_difference_model = null;
            HObject ho_region_opening_model = null, ho_region_union2 = null;
            HObject ho_ConnectedRegions_TEXT = null, ho_SelectedRegions_TEXT = null;
            HObject ho_region_erosion = null, ho_pre_region_TEXT = null;
            HObject ho_region_threshold_1 = null, ho_region_connection_1 = null;
            HObject ho_selected_region_area_1 = null, ho_region_threshold_2 = null;
            HObject ho_region_connection_2 = null, ho_selected_region_area_2 = null;
            HObject ho_region_union_2 = null, ho_region_union_result2 = null;

            // Local control variables 

            HTuple hv_gray = new HTuple(), hv_Row1 = new HTuple();
            HTuple hv_Column1 = new HTuple(), hv_anAngle = new HTuple();
            HTuple hv_Length11 = new HTuple(), hv_Length21 = new HTuple();
            HTuple hv_Row11 = new HTuple(), hv_Column11 = new HTuple();
            HTuple hv_angle = new HTuple(), hv_Length12 = new HTuple();
            HTuple hv_Length22 = new HTuple(), hv_Mean = new HTuple();
            HTuple hv_Deviation = new HTuple(), hv_dark_gray = new HTuple();
            HTuple hv_bright_gray = new HTuple();
            // Every output and temporary starts as an empty object, so each Dispose call below,
            // including those in the catch block, has a valid object to release even if an
            // operator fails early.
            HOperatorSet.GenEmptyObj(out ho_TEXT_defect);
            HOperatorSet.GenEmptyObj(out ho_PreImage_noLogo);
            HOperatorSet.GenEmptyObj(out ho_pre_region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions_gray);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions_gray);
            HOperatorSet.GenEmptyObj(out ho_sum_region_gray);
            HOperatorSet.GenEmptyObj(out ho_difference_TEXT);
            HOperatorSet.GenEmptyObj(out ho_region_opening_TEXT);
            HOperatorSet.GenEmptyObj(out ho_difference_model);
            HOperatorSet.GenEmptyObj(out ho_region_opening_model);
            HOperatorSet.GenEmptyObj(out ho_region_union2);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions_TEXT);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions_TEXT);
            HOperatorSet.GenEmptyObj(out ho_region_erosion);
            HOperatorSet.GenEmptyObj(out ho_pre_region_TEXT);
            HOperatorSet.GenEmptyObj(out ho_region_threshold_1);
            HOperatorSet.GenEmptyObj(out ho_region_connection_1);
            HOperatorSet.GenEmptyObj(out ho_selected_region_area_1);
            HOperatorSet.GenEmptyObj(out ho_region_threshold_2);
            HOperatorSet.GenEmptyObj(out ho_region_connection_2);
            HOperatorSet.GenEmptyObj(out ho_selected_region_area_2);
            HOperatorSet.GenEmptyObj(out ho_region_union_2);
            HOperatorSet.GenEmptyObj(out ho_region_union_result2);
            // The angle bias stays an empty tuple until both rectangle fits below have run.
            hv_angle_bias = new HTuple();
            try
            {
                //选定需检测的region
                ho_PreImage_noLogo.Dispose();
                // The reduced image limits every later threshold to pixels inside the matched text
                // region; all image operations below use this reduced image, not ho_pre_image.
                HOperatorSet.ReduceDomain(ho_pre_image, ho_match_TEXT_region, out ho_PreImage_noLogo);
                //
                //设置灰度阈值
                hv_gray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Index 1 of TEXT_mean_gray is the lowest gray value that still counts as
                    // text.
                    hv_gray = ExpGetGlobalVar_TEXT_mean_gray().TupleSelect(1);
                }
                //检查参数是否合理
                if ((int)(new HTuple(hv_gray.TupleLess(10))).TupleOr(new HTuple(hv_gray.TupleGreater(
                    255))) != 0)
                {
                    hv_gray.Dispose();
                    hv_gray = 150;
                }
                //
                //阈值分割
                ho_pre_region.Dispose();
                // Text is treated as bright: pixels from hv_gray up to 255 form ho_pre_region,
                // which is used here and again later, eroded, for the dark-spot search.
                HOperatorSet.Threshold(ho_PreImage_noLogo, out ho_pre_region, hv_gray, 255);
                //
                //分组
                ho_ConnectedRegions_gray.Dispose();
                // Splitting into connected components lets the area filter drop small bright
                // specks while whole characters remain.
                HOperatorSet.Connection(ho_pre_region, out ho_ConnectedRegions_gray);
                //
                //选择面积大于2000的块
                ho_SelectedRegions_gray.Dispose();
                // The upper area bound is large enough to act as no limit, so only the 2000-pixel
                // minimum filters.
                HOperatorSet.SelectShape(ho_ConnectedRegions_gray, out ho_SelectedRegions_gray,
                    "area", "and", 2000, 5000000000000L);
                //
                //assembly the seleted regions
                ho_sum_region_gray.Dispose();
                // The kept parts are merged into one region, whose orientation and outline are
                // then compared with the reference and the model.
                HOperatorSet.Union1(ho_SelectedRegions_gray, out ho_sum_region_gray);
                //
                //验证是否与标准Model一致
                //计算文字和Model的偏移量
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_anAngle.Dispose();
                hv_Length11.Dispose();
                hv_Length21.Dispose();
                // Only the orientation Phi of the minimal rotated rectangle of ho_origin_region is
                // used as the reference; the centre and half lengths are discarded.
                HOperatorSet.SmallestRectangle2(ho_origin_region, out hv_Row1, out hv_Column1,
                    out hv_anAngle, out hv_Length11, out hv_Length21);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Radians become degrees with the factor 180/3.14, so a Phi of 0.5 gives about
                    // 28.66.
                    HTuple ExpTmpLocalVar_anAngle = hv_anAngle * 180 / 3.14;
                    hv_anAngle.Dispose();
                    hv_anAngle = ExpTmpLocalVar_anAngle;
                }
                // The reference angle is mirrored about ±90 degrees: a positive value a becomes 90
                // - a, and any other value becomes -90 - a. For example, 28.66 becomes 61.34, and
                // -17.20 (Phi -0.3) becomes -72.80. Exactly zero takes the else branch and becomes
                // -90.
                if ((int)(new HTuple(hv_anAngle.TupleGreater(0))) != 0)
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_anAngle = 90 - hv_anAngle;
                        hv_anAngle.Dispose();
                        hv_anAngle = ExpTmpLocalVar_anAngle;
                    }
                }
                else
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_anAngle = -90 - hv_anAngle;
                        hv_anAngle.Dispose();
                        hv_anAngle = ExpTmpLocalVar_anAngle;
                    }
                }
                hv_Row11.Dispose();
                hv_Column11.Dispose();
                hv_angle.Dispose();
                hv_Length12.Dispose();
                hv_Length22.Dispose();
                // The text angle is measured the same way on the merged bright region, but it is
                // only converted to degrees and not mirrored before the difference is taken.
                HOperatorSet.SmallestRectangle2(ho_sum_region_gray, out hv_Row11, out hv_Column11,
                    out hv_angle, out hv_Length12, out hv_Length22);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocalVar_angle = hv_angle * 180 / 3.14;
                    hv_angle.Dispose();
                    hv_angle = ExpTmpLocalVar_angle;
                }
                //获取角度偏差
                hv_angle_bias.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Worked example: a text angle of 60.00 against a reference of 61.34 gives a
                    // bias of -1.34. This value is returned to the caller whichever branch
                    // follows.
                    hv_angle_bias = hv_angle - hv_anAngle;
                }
                //
                //判断OCR字符是否与Model角度偏移超出了允差
                if ((int)(new HTuple(hv_angle_bias.TupleLess(ExpGetGlobalVar_TEXT_angle().TupleSelect(
                    0)))).TupleOr(new HTuple(hv_angle_bias.TupleGreater(ExpGetGlobalVar_TEXT_angle().TupleSelect(1)))) != 0)
                {
                    ho_TEXT_defect.Dispose();
                    // In the failing case the defect is the full merged bright text region, and
                    // the shape and spot searches below are skipped.
                    ho_TEXT_defect = new HObject(ho_sum_region_gray);
                }
                else
                {
                    //以下计算OCR字符和Model的可视相似度
                    ho_difference_TEXT.Dispose();
                    // This and the reverse difference below form a symmetric difference: text
                    // minus model finds extra print, and model minus text finds missing print.
                    HOperatorSet.Difference(ho_sum_region_gray, ho_model_region, out ho_difference_TEXT);
                    //
                    ho_region_opening_TEXT.Dispose();
                    // An opening with a circle of radius 5.5 removes parts into which such a disc
                    // does not fit, so thin slivers along character edges from a small
                    // misplacement are not kept as defects.
                    HOperatorSet.OpeningCircle(ho_difference_TEXT, out ho_region_opening_TEXT,
                        5.5);
                    //
                    ho_difference_model.Dispose();
                    HOperatorSet.Difference(ho_model_region, ho_sum_region_gray, out ho_difference_model);
                    //
                    ho_region_opening_model.Dispose();
                    HOperatorSet.OpeningCircle(ho_difference_model, out ho_region_opening_model,
                        5.5);
                    //
                    ho_region_union2.Dispose();
                    // The two sets of pieces are merged into one region before Connection splits
                    // them again, so touching extra and missing parts are measured as one blob.
                    HOperatorSet.Union2(ho_region_opening_TEXT, ho_region_opening_model, out ho_region_union2
                        );
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union1(ho_region_union2, out ExpTmpOutVar_0);
                        ho_region_union2.Dispose();
                        ho_region_union2 = ExpTmpOutVar_0;
                    }
                    //
                    ho_ConnectedRegions_TEXT.Dispose();
                    HOperatorSet.Connection(ho_region_union2, out ho_ConnectedRegions_TEXT);
                    //
                    ho_SelectedRegions_TEXT.Dispose();
                    // Only pieces whose largest inscribed circle has a radius of at least 1.51 are
                    // kept.
                    HOperatorSet.SelectShape(ho_ConnectedRegions_TEXT, out ho_SelectedRegions_TEXT,
                        "inner_radius", "and", 1.51, 50000);
                    //筛选面积大块.
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_region_union2.Dispose();
                        // ho_region_union2 is reused as the output here. Its earlier content was
                        // handed to Connection above and is released first. The minimum area is
                        // TEXT_select_area index 0.
                        HOperatorSet.SelectShape(ho_SelectedRegions_TEXT, out ho_region_union2, "area",
                            "and", ExpGetGlobalVar_TEXT_select_area().TupleSelect(0), 5000000000L);
                    }
                    //
                    ho_region_erosion.Dispose();
                    // The erosion uses ho_pre_region, the thresholded text before the 2000-pixel
                    // area filter. Shrinking it by 3.5 keeps the dark-spot search away from
                    // character edges, where gray values drop toward the background.
                    HOperatorSet.ErosionCircle(ho_pre_region, out ho_region_erosion, 3.5);
                    //
                    hv_Mean.Dispose();
                    hv_Deviation.Dispose();
                    HOperatorSet.Intensity(ho_region_erosion, ho_PreImage_noLogo, out hv_Mean,
                        out hv_Deviation);
                    hv_dark_gray.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // dark_gray is forced to 10 if it is below 10 or above the text threshold
                        // hv_gray. For example, with hv_gray 150, a stored 170 becomes 10, and a
                        // stored 60 stays 60.
                        hv_dark_gray = ExpGetGlobalVar_TEXT_mean_gray().TupleSelect(0);
                    }
                    if ((int)(new HTuple(hv_dark_gray.TupleLess(10))).TupleOr(new HTuple(hv_dark_gray.TupleGreater(
                        hv_gray))) != 0)
                    {
                        hv_dark_gray.Dispose();
                        hv_dark_gray = 10;
                    }
                    //
                    ho_pre_region_TEXT.Dispose();
                    // Dark pixels are searched only inside the eroded text, so they mark gaps or
                    // holes within characters rather than the background between them.
                    HOperatorSet.ReduceDomain(ho_PreImage_noLogo, ho_region_erosion, out ho_pre_region_TEXT
                        );
                    //
                    ho_region_threshold_1.Dispose();
                    HOperatorSet.Threshold(ho_pre_region_TEXT, out ho_region_threshold_1, 0, hv_dark_gray);
                    //
                    ho_region_connection_1.Dispose();
                    HOperatorSet.Connection(ho_region_threshold_1, out ho_region_connection_1);
                    //
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_selected_region_area_1.Dispose();
                        // Dark spots smaller than TEXT_select_area index 1 are dropped; the same
                        // minimum applies to the bright spots below.
                        HOperatorSet.SelectShape(ho_region_connection_1, out ho_selected_region_area_1,
                            "area", "and", ExpGetGlobalVar_TEXT_select_area().TupleSelect(1), 50000000000L);
                    }
                    //
                    hv_bright_gray.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Index 2 of TEXT_mean_gray is the lower limit for over-bright pixels.
                        hv_bright_gray = ExpGetGlobalVar_TEXT_mean_gray().TupleSelect(
                            2);
                    }
                    // bright_gray must lie between hv_gray and 255, otherwise it becomes 255. For
                    // example, with hv_gray 150, a stored 120 becomes 255, and only fully
                    // saturated pixels are then caught.
                    if ((int)(new HTuple(hv_bright_gray.TupleLess(hv_gray))).TupleOr(new HTuple(hv_bright_gray.TupleGreater(
                        255))) != 0)
                    {
                        hv_bright_gray.Dispose();
                        hv_bright_gray = 255;
                    }
                    //
                    ho_region_threshold_2.Dispose();
                    // Unlike the dark search, bright pixels are taken from the whole reduced
                    // image, not only the eroded text, so any over-bright area inside the matched
                    // region can count.
                    HOperatorSet.Threshold(ho_PreImage_noLogo, out ho_region_threshold_2, hv_bright_gray,
                        255);
                    //
                    ho_region_connection_2.Dispose();
                    HOperatorSet.Connection(ho_region_threshold_2, out ho_region_connection_2);
                    //
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_selected_region_area_2.Dispose();
                        HOperatorSet.SelectShape(ho_region_connection_2, out ho_selected_region_area_2,
                            "area", "and", ExpGetGlobalVar_TEXT_select_area().TupleSelect(1), 50000000000L);
                    }
                    //
                    ho_region_union_2.Dispose();
                    // Dark and bright spots are collected and merged into one region.
                    HOperatorSet.ConcatObj(ho_selected_region_area_1, ho_selected_region_area_2, out ho_region_union_2);
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union1(ho_region_union_2, out ExpTmpOutVar_0);
                        ho_region_union_2.Dispose();
                        ho_region_union_2 = ExpTmpOutVar_0;
                    }
                    //
                    ho_region_union_result2.Dispose();
                    // The final defect is the union of the shape-difference pieces and the spot
                    // region. It is one region, and it is empty when nothing passed the filters.
                    HOperatorSet.ConcatObj(ho_region_union2, ho_region_union_2, out ho_region_union_result2);
                    ho_TEXT_defect.Dispose();
                    HOperatorSet.Union1(ho_region_union_result2, out ho_TEXT_defect);
                }
                // On success every temporary is released. The out values ho_TEXT_defect and
                // hv_angle_bias are left for the caller to dispose.
                ho_PreImage_noLogo.Dispose();
                ho_pre_region.Dispose();
                ho_ConnectedRegions_gray.Dispose();
                ho_SelectedRegions_gray.Dispose();
                ho_sum_region_gray.Dispose();
                ho_difference_TEXT.Dispose();
                ho_region_opening_TEXT.Dispose();
                ho_difference_model.Dispose();
                ho_region_opening_model.Dispose();
                ho_region_union2.Dispose();
                ho_ConnectedRegions_TEXT.Dispose();
                ho_SelectedRegions_TEXT.Dispose();
                ho_region_erosion.Dispose();
                ho_pre_region_TEXT.Dispose();
                ho_region_threshold_1.Dispose();
                ho_region_connection_1.Dispose();
                ho_selected_region_area_1.Dispose();
                ho_region_threshold_2.Dispose();
                ho_region_connection_2.Dispose();
                ho_selected_region_area_2.Dispose();
                ho_region_union_2.Dispose();
                ho_region_union_result2.Dispose();

                hv_gray.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_anAngle.Dispose();
                hv_Length11.Dispose();
                hv_Length21.Dispose();
                hv_Row11.Dispose();
                hv_Column11.Dispose();
                hv_angle.Dispose();
                hv_Length12.Dispose();
                hv_Length22.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_dark_gray.Dispose();
                hv_bright_gray.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultExceptionVariable)
            {
                // On a HALCON error the same temporaries are released, and the exception is then
                // rethrown to the caller.
                ho_PreImage_noLogo.Dispose();
                ho_pre_region.Dispose();
                ho_ConnectedRegions_gray.Dispose();
                ho_SelectedRegions_gray.Dispose();
                ho_sum_region_gray.Dispose();
                ho_difference_TEXT.Dispose();
                ho_region_opening_TEXT.Dispose();
                ho_difference_model.Dispose();
                ho_region_opening_model.Dispose();
                ho_region_union2.Dispose();
                ho_ConnectedRegions_TEXT.Dispose();
                ho_SelectedRegions_TEXT.Dispose();
                ho_region_erosion.Dispose();
                ho_pre_region_TEXT.Dispose();
                ho_region_threshold_1.Dispose();
                ho_region_connection_1.Dispose();
                ho_selected_region_area_1.Dispose();
                ho_region_threshold_2.Dispose();
                ho_region_connection_2.Dispose();
                ho_selected_region_area_2.Dispose();
                ho_region_union_2.Dispose();
                ho_region_union_result2.Dispose();

                hv_gray.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_anAngle.Dispose();
                hv_Length11.Dispose();
                hv_Length21.Dispose();
                hv_Row11.Dispose();
                hv_Column11.Dispose();
                hv_angle.Dispose();
                hv_Length12.Dispose();
                hv_Length22.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_dark_gray.Dispose();
                hv_bright_gray.Dispose();

                throw HDevExpDefaultExceptionVariable;
            }
        }

        /// <summary>
        /// Locates the text mark by shape matching on a zoomed copy of the input. It returns, in
        /// the input's coordinates, the model outline (ho_model_region), that outline dilated as a
        /// search region (ho_match_TEXT_region), and the logo ROI minus that search region
        /// (ho_match_TEXT_rectangle). hv_matching_TEXT_info is 1 for an accepted match and -1
        /// otherwise. For -1, all three regions are empty.
        /// </summary>
        public void Extract_TEXT_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_TEXT_region,
            out HObject ho_model_region, out HObject ho_match_TEXT_rectangle, out HTuple hv_matching_TEXT_info)
        {




            // Local iconic variables 

            HObject ho_Image_zoom, ho_LogoRegions = null;
            HObject ho_RegionTrans = null, ho_RegionTrans_1 = null;
            HObject ho_LogoRegionTrans = null, ho_RegionTrans_2 = null;

            // Local control variables 

            HTuple hv_shapeModel = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Angle = new HTuple();
            HTuple hv_Score = new HTuple(), hv_Area_merge = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_HomMat2D = new HTuple(), hv_angle_bias = new HTuple();
            // The outputs start empty, so the rejected-match branch only has to set the flag and
            // rebuild the search region.
            HOperatorSet.GenEmptyObj(out ho_match_TEXT_region);
            HOperatorSet.GenEmptyObj(out ho_model_region);
            HOperatorSet.GenEmptyObj(out ho_match_TEXT_rectangle);
            HOperatorSet.GenEmptyObj(out ho_Image_zoom);
            HOperatorSet.GenEmptyObj(out ho_LogoRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionTrans);
            HOperatorSet.GenEmptyObj(out ho_RegionTrans_1);
            HOperatorSet.GenEmptyObj(out ho_LogoRegionTrans);
            HOperatorSet.GenEmptyObj(out ho_RegionTrans_2);
            hv_matching_TEXT_info = new HTuple();


            try
            {
                //find text locaton
                hv_shapeModel.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // TupleSelect is 0-based, so the model handle is the fourth entry of the
                    // shape_models tuple.
                    hv_shapeModel = ExpGetGlobalVar_shape_models().TupleSelect(3);
                }
                //
                ho_Image_zoom.Dispose();
                // The image is scaled by zoom_factor in both directions, so match coordinates lie
                // in the zoomed frame. Every region placed with them must therefore be scaled by
                // 1/zoom_factor afterwards.
                HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_Image_zoom,
                    ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");
                //
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    hv_Angle.Dispose();
                    hv_Score.Dispose();
                    // The search covers -90° to +90° (start -90°, extent 180°) and returns at most
                    // one match. The other arguments are a minimum score of 0.001, a maximum
                    // overlap of 0.4, no subpixel refinement, 10 pyramid levels and a greediness
                    // of 0.9. The very low minimum score leaves the real acceptance to the score
                    // test below.
                    HOperatorSet.FindShapeModel(ho_Image_zoom, hv_shapeModel, ((new HTuple(-90)).TupleRad()
                        ), ((new HTuple(180)).TupleRad()), 0.001, 1, 0.4, "none", 10, 0.9, out hv_Row,
                        out hv_Column, out hv_Angle, out hv_Score);
                }
                // Only a score of at least 0.6 counts as found; for example, a match scoring 0.55
                // yields the -1 result.
                if ((int)(new HTuple(hv_Score.TupleGreaterEqual(0.6))) != 0)
                {
                    //find out the shape region
                    ho_LogoRegions.Dispose();
                    // SelectObj counts from 1, so these are the seventh and eighth objects of
                    // shape_rois.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_LogoRegions,
                        7);
                    //logo, single connected_region
                    ho_model_region.Dispose();
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_model_region,
                        8);
                    //shape_model, single connected_region
                    //get transform function
                    hv_Area_merge.Dispose();
                    hv_Row1.Dispose();
                    hv_Column1.Dispose();
                    // The logo's centre of gravity serves as the reference point that the rigid
                    // transform below moves onto the match position.
                    HOperatorSet.AreaCenter(ho_LogoRegions, out hv_Area_merge, out hv_Row1,
                        out hv_Column1);
                    hv_HomMat2D.Dispose();
                    // The transform maps the logo centre at angle 0 onto the found row, column and
                    // angle. Because the results are scaled by 1/zoom_factor afterwards, the ROIs
                    // are treated as lying in zoomed-image coordinates.
                    HOperatorSet.VectorAngleToRigid(hv_Row1, hv_Column1, 0, hv_Row, hv_Column,
                        hv_Angle, out hv_HomMat2D);
                    //
                    //covert ROI to detect region
                    ho_RegionTrans.Dispose();
                    HOperatorSet.AffineTransRegion(ho_model_region, out ho_RegionTrans, hv_HomMat2D,
                        "nearest_neighbor");
                    //zoom each detect image back
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_RegionTrans_1.Dispose();
                        // For example, with a zoom factor of 0.5 the region is scaled by 2, so a
                        // point at (200, 300) in the zoomed frame ends up at (400, 600).
                        HOperatorSet.ZoomRegion(ho_RegionTrans, out ho_RegionTrans_1, 1 / ExpGetGlobalVar_zoom_factor()
                            , 1 / ExpGetGlobalVar_zoom_factor());
                    }
                    // The ROI selected above is released and replaced by the mapped, rescaled
                    // outline, which is what the caller receives as the model region.
                    ho_model_region.Dispose();
                    ho_model_region = new HObject(ho_RegionTrans_1);
                    ho_match_TEXT_region.Dispose();
                    // Dilating by hole_dilation widens the outline, so text that sits slightly off
                    // the mapped model still falls inside the search region.
                    HOperatorSet.DilationCircle(ho_RegionTrans_1, out ho_match_TEXT_region, ExpGetGlobalVar_hole_dilation());
                    hv_matching_TEXT_info.Dispose();
                    hv_matching_TEXT_info = 1;
                    ho_LogoRegionTrans.Dispose();
                    HOperatorSet.AffineTransRegion(ho_LogoRegions, out ho_LogoRegionTrans, hv_HomMat2D,
                        "nearest_neighbor");
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_RegionTrans_2.Dispose();
                        HOperatorSet.ZoomRegion(ho_LogoRegionTrans, out ho_RegionTrans_2, 1 / ExpGetGlobalVar_zoom_factor()
                            , 1 / ExpGetGlobalVar_zoom_factor());
                    }
                    //區域更換，新logoRegion為subtraction_region 
                    ho_match_TEXT_rectangle.Dispose();
                    // The returned rectangle is the mapped logo area with the dilated text search
                    // region cut out.
                    HOperatorSet.Difference(ho_RegionTrans_2, ho_match_TEXT_region, out ho_match_TEXT_rectangle);
                }
                else
                {
                    // With no accepted match, the search region is rebuilt as an empty object, and
                    // the flag -1 tells the caller not to use the regions.
                    ho_match_TEXT_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_match_TEXT_region);
                    hv_matching_TEXT_info.Dispose();
                    hv_matching_TEXT_info = -1;
                }
                hv_angle_bias.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_angle_bias = (new HTuple(57.296)) * hv_Angle;
                }
                // Only temporaries are released here; the four out values belong to the caller.
                ho_Image_zoom.Dispose();
                ho_LogoRegions.Dispose();
                ho_RegionTrans.Dispose();
                ho_RegionTrans_1.Dispose();
                ho_LogoRegionTrans.Dispose();
                ho_RegionTrans_2.Dispose();

                hv_shapeModel.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Angle.Dispose();
                hv_Score.Dispose();
                hv_Area_merge.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_HomMat2D.Dispose();
                hv_angle_bias.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultExceptionVariable)
            {
                // On a HALCON error the temporaries are released, and the exception is rethrown.
                ho_Image_zoom.Dispose();
                ho_LogoRegions.Dispose();
                ho_RegionTrans.Dispose();
                ho_RegionTrans_1.Dispose();
                ho_LogoRegionTrans.Dispose();
                ho_RegionTrans_2.Dispose();

                hv_shapeModel.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Angle.Dispose();
                hv_Score.Dispose();
                hv_Area_merge.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_HomMat2D.Dispose();
                hv_angle_bias.Dispose();

                throw HDevExpDefaultExceptionVariable;
            }
        }

        /// <summary>
        /// Builds a band along one horizontal edge of ho_ex_main_region, mapped with hv_HomMat2D1,
        /// and returns it as ho_crossover_region. hv_ex_rectangle_location returns the region's
        /// axis-parallel bounding box as Row1, Column1, Row2, Column2. An hv_Handling_direction of
        /// 1 selects the top edge (smaller rows); any other value selects the bottom edge.
        /// </summary>
        public void Get_crossover_region(HObject ho_normal_main_region, HObject ho_ex_main_region,
            out HObject ho_crossover_region, HTuple hv_HomMat2D, HTuple hv_HomMat2D1,
            HTuple hv_Handling_direction, out HTuple hv_ex_rectangle_location)
        {



            // Local iconic variables 

            HObject ho_ex_boundary_region = null, ho_new_ex_rectangle_region = null;
            HObject ho_new_ex_boundary_region = null, ho_new_ex_boundary_connect = null;
            HObject ho_new_ex_boundary_select = null, ho_new_ex_re = null;

            // Local control variables 

            HTuple hv_ex_rectangle_Row1 = new HTuple();
            HTuple hv_ex_rectangle_Column1 = new HTuple(), hv_ex_rectangle_Row2 = new HTuple();
            HTuple hv_ex_rectangle_Column2 = new HTuple(), hv_new_e_Row2 = new HTuple();
            HTuple hv_new_e_Column2 = new HTuple(), hv_new_e_Phi = new HTuple();
            HTuple hv_new_e_Length1 = new HTuple(), hv_new_e_Length2 = new HTuple();
            HOperatorSet.GenEmptyObj(out ho_crossover_region);
            HOperatorSet.GenEmptyObj(out ho_ex_boundary_region);
            HOperatorSet.GenEmptyObj(out ho_new_ex_rectangle_region);
            HOperatorSet.GenEmptyObj(out ho_new_ex_boundary_region);
            HOperatorSet.GenEmptyObj(out ho_new_ex_boundary_connect);
            HOperatorSet.GenEmptyObj(out ho_new_ex_boundary_select);
            HOperatorSet.GenEmptyObj(out ho_new_ex_re);
            hv_ex_rectangle_location = new HTuple();
            //逻辑：
            //1.找出外观膜的矩形外框。
            //2.画出一个矩形，矩形高度为ExpGetGlobalVar_height_of_light_region()参数，作为极易找出外观膜的搜索区域。
            //3.从以上2的矩形中，求出极易区域。

            try
            {
                //1.
                hv_ex_rectangle_Row1.Dispose();
                hv_ex_rectangle_Column1.Dispose();
                hv_ex_rectangle_Row2.Dispose();
                hv_ex_rectangle_Column2.Dispose();
                // The axis-parallel bounding box covers all parts of ho_ex_main_region together.
                HOperatorSet.SmallestRectangle1(ho_ex_main_region, out hv_ex_rectangle_Row1,
                    out hv_ex_rectangle_Column1, out hv_ex_rectangle_Row2, out hv_ex_rectangle_Column2);
                hv_ex_rectangle_location.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ex_rectangle_location = new HTuple();
                    // The location tuple holds four values in the order top row, left column,
                    // bottom row, right column.
                    hv_ex_rectangle_location = hv_ex_rectangle_location.TupleConcat(
                        hv_ex_rectangle_Row1, hv_ex_rectangle_Column1, hv_ex_rectangle_Row2, hv_ex_rectangle_Column2);
                }

                ho_ex_boundary_region.Dispose();
                // The inner boundary is the one-pixel contour lying inside the region. Only its
                // part near the chosen edge is kept below.
                HOperatorSet.Boundary(ho_ex_main_region, out ho_ex_boundary_region, "inner");
                //2.
                if ((int)(new HTuple(hv_Handling_direction.TupleEqual(1))) != 0)
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_new_ex_rectangle_region.Dispose();
                        // For example, with a box spanning rows 100..900 and a light-region height
                        // of 50, the top strip covers rows 100..150 across the full box width.
                        HOperatorSet.GenRectangle1(
                            out ho_new_ex_rectangle_region, hv_ex_rectangle_Row1, hv_ex_rectangle_Column1,
                            hv_ex_rectangle_Row1 + ExpGetGlobalVar_height_of_light_region(), hv_ex_rectangle_Column2);
                    }

                }
                else
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_new_ex_rectangle_region.Dispose();
                        // With the same box, the bottom strip covers rows 850..900.
                        HOperatorSet.GenRectangle1(
                            out ho_new_ex_rectangle_region, hv_ex_rectangle_Row2 - ExpGetGlobalVar_height_of_light_region(), hv_ex_rectangle_Column1,
                            hv_ex_rectangle_Row2, hv_ex_rectangle_Column2);
                    }
                }
                //3.
                ho_new_ex_boundary_region.Dispose();
                // Intersecting keeps the boundary pixels inside the strip: the top or bottom edge
                // together with the ends of any side edges that reach into it.
                HOperatorSet.Intersection(ho_ex_boundary_region, ho_new_ex_rectangle_region,
                    out ho_new_ex_boundary_region);
                ho_new_ex_boundary_connect.Dispose();
                HOperatorSet.Connection(ho_new_ex_boundary_region, out ho_new_ex_boundary_connect);
                hv_new_e_Row2.Dispose();
                hv_new_e_Column2.Dispose();
                hv_new_e_Phi.Dispose();
                hv_new_e_Length1.Dispose();
                hv_new_e_Length2.Dispose();
                // The fit runs per connected piece, so hv_new_e_Length1 holds one half-length of
                // the longer side for each piece.
                HOperatorSet.SmallestRectangle2(ho_new_ex_boundary_connect, out hv_new_e_Row2,
                    out hv_new_e_Column2, out hv_new_e_Phi, out hv_new_e_Length1, out hv_new_e_Length2);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_new_ex_boundary_select.Dispose();
                    // Keeping pieces whose rect2_len1 is at least the maximum keeps only the
                    // longest piece, or all pieces tied for longest.
                    HOperatorSet.SelectShape(ho_new_ex_boundary_connect, out ho_new_ex_boundary_select,
                            "rect2_len1", "and", hv_new_e_Length1.TupleMax(), 100000000000L);
                }
                ho_new_ex_re.Dispose();
                // Dilation with a circle of radius thickness_of_light_region turns the one-pixel
                // line into a band about twice that radius wide.
                HOperatorSet.DilationCircle(ho_new_ex_boundary_select, out ho_new_ex_re, ExpGetGlobalVar_thickness_of_light_region());
                ho_crossover_region.Dispose();
                // The band is built in the coordinates of ho_ex_main_region and mapped with
                // hv_HomMat2D1 before it is returned. Nearest-neighbor mapping keeps pixel
                // membership without interpolation.
                HOperatorSet.AffineTransRegion(ho_new_ex_re, out ho_crossover_region, hv_HomMat2D1,
                    "nearest_neighbor");

                // Temporaries are released here. ho_crossover_region and hv_ex_rectangle_location
                // stay with the caller.
                ho_ex_boundary_region.Dispose();
                ho_new_ex_rectangle_region.Dispose();
                ho_new_ex_boundary_region.Dispose();
                ho_new_ex_boundary_connect.Dispose();
                ho_new_ex_boundary_select.Dispose();
                ho_new_ex_re.Dispose();

                hv_ex_rectangle_Row1.Dispose();
                hv_ex_rectangle_Column1.Dispose();
                hv_ex_rectangle_Row2.Dispose();
                hv_ex_rectangle_Column2.Dispose();
                hv_new_e_Row2.Dispose();
                hv_new_e_Column2.Dispose();
                hv_new_e_Phi.Dispose();
                hv_new_e_Length1.Dispose();
                hv_new_e_Length2.Dispose();
            }
            catch (HalconException HDevExpDefaultExceptionVariable)
            {
                // On a HALCON error the temporaries are released, and the exception is rethrown to
                // the caller.
                ho_ex_boundary_region.Dispose();
                ho_new_ex_rectangle_region.Dispose();
                ho_new_ex_boundary_region.Dispose();
                ho_new_ex_boundary_connect.Dispose();
                ho_new_ex_boundary_select.Dispose();
                ho_new_ex_re.Dispose();

                hv_ex_rectangle_Row1.Dispose();
                hv_ex_rectangle_Column1.Dispose();
                hv_ex_rectangle_Row2.Dispose();
                hv_ex_rectangle_Column2.Dispose();
                hv_new_e_Row2.Dispose();
                hv_new_e_Column2.Dispose();
                hv_new_e_Phi.Dispose();
                hv_new_e_Length1.Dispose();
                hv_new_e_Length2.Dispose();

                throw HDevExpDefaultExceptionVariable;
            }
        }
    }
}
