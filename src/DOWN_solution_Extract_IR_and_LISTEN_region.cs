/*
 * Finds two features of a DOWN glass, an IR hole and a LISTEN hole, by shape matching on the input
 * image shrunk by the shared zoom factor. Each is returned as a region in full-resolution
 * coordinates, with a status of 1 when found or -1 with an empty region when not. Both methods
 * take one model from the shared shape-model tuple and keep its single best match. A rigid
 * transform then carries a hole ROI, drawn beside the template ROI, onto that match; the result is
 * scaled back by the inverse zoom and dilated. The IR search can run twice: a saturated disc at
 * the first match gets the hole painted grey and the search repeated over a narrower angle range.
 * Both methods dispose every local before returning or before passing on a HalconException.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class DOWN_solution
    {

        /**************************************************
        * Extract_IR_region
        * 功能：检测IR区
        ***************************************************/
        public void Extract_IR_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_IR_region, out HTuple hv_matching_IR_info)
        {
            // Local iconic variables 

            HObject ho_ImageZoom = null, ho_IR_template = null, ho_IR_hole = null;
            HObject  ho_query_region_match = null;

            HObject ho_IR_decrease = null, ho_query_region_match_trans = null;

            // Local control variables 

            HTuple hv_temp_shape_model = new HTuple();
            HTuple hv_matching_IR_cnt = new HTuple(), hv_Row2_match = new HTuple();
            HTuple hv_Column2_match = new HTuple(), hv_Angle2_match = new HTuple();
            HTuple hv_Score_match = new HTuple(), hv_Area_templ_match = new HTuple();
            HTuple hv_Row_templ_match = new HTuple(), hv_Column_templ_match = new HTuple();
            HTuple hv_HomMat_match = new HTuple();
            HTuple hv_match_IR_roi_mid_intensity = new HTuple(), hv_match_IR_roi_mid_deviation = new HTuple();


            HOperatorSet.GenEmptyObj(out ho_match_IR_region);
            // Each iconic local starts as an empty object rather than null, so the Dispose calls
            // in both the normal cleanup and the catch block are valid on every path.
            HOperatorSet.GenEmptyObj(out ho_ImageZoom);
            HOperatorSet.GenEmptyObj(out ho_IR_template);
            HOperatorSet.GenEmptyObj(out ho_IR_hole);
            HOperatorSet.GenEmptyObj(out ho_query_region_match);
            HOperatorSet.GenEmptyObj(out ho_IR_decrease);
            HOperatorSet.GenEmptyObj(out ho_query_region_match_trans);

            try
            {
                /****参数初始化*******/
                hv_matching_IR_info = new HTuple();
                hv_matching_IR_cnt.Dispose();
                hv_matching_IR_cnt = 1;

                hv_temp_shape_model.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // TupleSelect is zero-based, so index 2 is the third model of the shared
                    // tuple; the LISTEN search below uses index 4.
                    hv_temp_shape_model = ExpGetGlobalVar_shape_models().TupleSelect(2);
                }


                ho_ImageZoom.Dispose();
                // Matching runs on a shrunk copy: a factor of 0.25 turns a 640 x 800 image into
                // 160 x 200, and every position found below stays in that smaller frame until
                // ZoomRegion scales it back.
                HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_ImageZoom,
                    ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");
                hv_Row2_match.Dispose(); hv_Column2_match.Dispose(); hv_Angle2_match.Dispose(); hv_Score_match.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The search starts at -30 degrees with an extent of 330 (so -30..300),
                    // minimum score 0.001, one match, overlap 0.4, no subpixel, 10 pyramid levels
                    // and greediness 0.9; with so low a minimum, the score check below is the real
                    // acceptance test.
                    HOperatorSet.FindShapeModel(ho_ImageZoom, hv_temp_shape_model, new HTuple(-30).TupleRad()
                        , new HTuple(330).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_Row2_match,
                        out hv_Column2_match, out hv_Angle2_match, out hv_Score_match);
                }
                // A match scoring at least 0.1 is accepted; otherwise the else branch returns an
                // empty region and -1.
                if ((int)(new HTuple(hv_Score_match.TupleGreaterEqual(0.1))) != 0)
                {
                    ho_IR_template.Dispose();
                    // SelectObj is one-based: ROI 5 is the IR template and ROI 6 the IR hole, both
                    // in zoomed-image coordinates because they are moved before the zoom back.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_IR_template, 5);
                    ho_IR_hole.Dispose();
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_IR_hole, 6);

                    hv_Area_templ_match.Dispose(); hv_Row_templ_match.Dispose(); hv_Column_templ_match.Dispose();
                    // The template ROI's centroid is the reference point: the rigid transform maps
                    // it, at angle 0, onto the match position and angle, and the same motion
                    // carries the hole ROI onto the glass.
                    HOperatorSet.AreaCenter(ho_IR_template, out hv_Area_templ_match, out hv_Row_templ_match,
                        out hv_Column_templ_match);

                    hv_HomMat_match.Dispose();
                    HOperatorSet.VectorAngleToRigid(hv_Row_templ_match, hv_Column_templ_match,
                        0, hv_Row2_match, hv_Column2_match, hv_Angle2_match, out hv_HomMat_match);
                    ho_query_region_match.Dispose();
                    HOperatorSet.AffineTransRegion(ho_IR_hole, out ho_query_region_match, hv_HomMat_match,
                        "nearest_neighbor");

                    ho_IR_decrease.Dispose();
                    // A disc of radius 20 zoomed pixels is laid around the match centre; for a
                    // byte image its mean is exactly 255 only when every pixel in it is saturated.
                    HOperatorSet.GenCircle(out ho_IR_decrease, hv_Row2_match, hv_Column2_match, 20);
                    hv_match_IR_roi_mid_intensity.Dispose(); hv_match_IR_roi_mid_deviation.Dispose();
                    HOperatorSet.Intensity(ho_IR_decrease, ho_ImageZoom, out hv_match_IR_roi_mid_intensity,
                        out hv_match_IR_roi_mid_deviation);
                    if ((int)(new HTuple(hv_match_IR_roi_mid_intensity.TupleEqual(255))) != 0)
                    {
                        //修正IR孔
                        HObject ExpTmpOutVar_0;
                        // The hole from the first match is filled with mean_gray in the zoomed
                        // copy only, leaving the caller's image untouched. The model is then
                        // searched again, now over just -30..+30 degrees.
                        HOperatorSet.PaintRegion(ho_query_region_match, ho_ImageZoom, out ExpTmpOutVar_0,
                            ExpGetGlobalVar_mean_gray(), "fill");
                        ho_ImageZoom.Dispose();
                        ho_ImageZoom = ExpTmpOutVar_0;

                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Row2_match.Dispose(); hv_Column2_match.Dispose(); hv_Angle2_match.Dispose(); hv_Score_match.Dispose();
                            HOperatorSet.FindShapeModel(ho_ImageZoom, hv_temp_shape_model, new HTuple(-30).TupleRad(),
                                new HTuple(60).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_Row2_match,
                                out hv_Column2_match, out hv_Angle2_match, out hv_Score_match);
                        }
                        // If the second search scores below 0.1, this block is skipped and the
                        // hole region placed by the first match is kept.
                        if ((int)(new HTuple(hv_Score_match.TupleGreaterEqual(0.1))) != 0)
                        {
                            ho_IR_template.Dispose();
                            HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_IR_template, 5);
                            ho_IR_hole.Dispose();
                            HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_IR_hole, 6);

                            hv_Area_templ_match.Dispose(); hv_Row_templ_match.Dispose(); hv_Column_templ_match.Dispose();
                            HOperatorSet.AreaCenter(ho_IR_template, out hv_Area_templ_match, out hv_Row_templ_match,
                                out hv_Column_templ_match);

                            hv_HomMat_match.Dispose();
                            HOperatorSet.VectorAngleToRigid(hv_Row_templ_match, hv_Column_templ_match,
                                0, hv_Row2_match, hv_Column2_match, hv_Angle2_match, out hv_HomMat_match);
                            ho_query_region_match.Dispose();
                            HOperatorSet.AffineTransRegion(ho_IR_hole, out ho_query_region_match, hv_HomMat_match,
                                "nearest_neighbor");
                        }
                    }

                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_query_region_match_trans.Dispose();
                        // The hole is scaled back by the inverse factor, e.g. 1 / 0.25 = 4, so the
                        // output lies in the input image's coordinates.
                        HOperatorSet.ZoomRegion(ho_query_region_match, out ho_query_region_match_trans, 
                                                1 / ExpGetGlobalVar_zoom_factor(), 
                                                1 / ExpGetGlobalVar_zoom_factor());
                    }
                    ho_match_IR_region.Dispose();
                    // Dilation runs after the zoom back, so hole_dilation is a radius in
                    // full-resolution pixels.
                    HOperatorSet.DilationCircle(ho_query_region_match_trans, out ho_match_IR_region,
                        ExpGetGlobalVar_hole_dilation());
                    hv_matching_IR_info.Dispose();
                    hv_matching_IR_info = 1;
                }
                else
                {
                    // The out region is replaced by a fresh empty object, so on a miss it is still
                    // a valid region with no parts.
                    ho_match_IR_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_match_IR_region);
                    hv_matching_IR_info.Dispose();
                    hv_matching_IR_info = -1;
                }



                // Normal-path cleanup of the locals; the out region and the status are left for
                // the caller.
                ho_ImageZoom.Dispose();
                ho_IR_template.Dispose();
                ho_IR_hole.Dispose();
                ho_query_region_match.Dispose();
                ho_IR_decrease.Dispose();
                ho_query_region_match_trans.Dispose();

                hv_temp_shape_model.Dispose();
                hv_matching_IR_cnt.Dispose();
                hv_Row2_match.Dispose();
                hv_Column2_match.Dispose();
                hv_Angle2_match.Dispose();
                hv_Score_match.Dispose();
                hv_Area_templ_match.Dispose();
                hv_Row_templ_match.Dispose();
                hv_Column_templ_match.Dispose();
                hv_HomMat_match.Dispose();
                hv_match_IR_roi_mid_intensity.Dispose();
                hv_match_IR_roi_mid_deviation.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The same cleanup runs on failure before the HalconException is passed on to the
                // caller.
                ho_ImageZoom.Dispose();
                ho_IR_template.Dispose();
                ho_IR_hole.Dispose();
                ho_query_region_match.Dispose();
                ho_IR_decrease.Dispose();
                ho_query_region_match_trans.Dispose();

                hv_temp_shape_model.Dispose();
                hv_matching_IR_cnt.Dispose();
                hv_Row2_match.Dispose();
                hv_Column2_match.Dispose();
                hv_Angle2_match.Dispose();
                hv_Score_match.Dispose();
                hv_Area_templ_match.Dispose();
                hv_Row_templ_match.Dispose();
                hv_Column_templ_match.Dispose();
                hv_HomMat_match.Dispose();
                hv_match_IR_roi_mid_intensity.Dispose();
                hv_match_IR_roi_mid_deviation.Dispose();

                throw HDevExpDefaultException;
            }
        }


        /**************************************************
        * Extract_LISTEN_region
        * 功能：检测Listen区
        ***************************************************/
        public void Extract_LISTEN_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_LISTEN_region, out HTuple hv_matching_LISTEN_info)
        {

            // Local iconic variables 

            HObject ho_ImageZoom = null, ho_LISTEN_temp = null, ho_LISTEN_hole = null;
            HObject ho_query_region_match = null, ho_query_region_match_trans = null;

            // Local control variables 

            HTuple hv_temp_shape_model = new HTuple();
            HTuple hv_matching_LISTEN_cnt = new HTuple(), hv_Row2_match = new HTuple();
            HTuple hv_Column2_match = new HTuple(), hv_Angle2_match = new HTuple();
            HTuple hv_Score_match = new HTuple(), hv_Area_templ_match = new HTuple();
            HTuple hv_Row_templ_match = new HTuple(), hv_Column_templ_match = new HTuple();
            HTuple hv_HomMat_match = new HTuple();


            HOperatorSet.GenEmptyObj(out ho_match_LISTEN_region);
            HOperatorSet.GenEmptyObj(out ho_ImageZoom);
            HOperatorSet.GenEmptyObj(out ho_LISTEN_temp);
            HOperatorSet.GenEmptyObj(out ho_LISTEN_hole);
            HOperatorSet.GenEmptyObj(out ho_query_region_match);
            HOperatorSet.GenEmptyObj(out ho_query_region_match_trans);

            try
            {
                /**参数初始化**/
                hv_matching_LISTEN_info = new HTuple();
                hv_matching_LISTEN_cnt.Dispose();
                hv_matching_LISTEN_cnt = 1;

                hv_temp_shape_model.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Index 4 of the shared model tuple is the fifth model, the one matched for
                    // the LISTEN feature.
                    hv_temp_shape_model = ExpGetGlobalVar_shape_models().TupleSelect(4);
                }

                ho_ImageZoom.Dispose();
                HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_ImageZoom,
                    ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");
                hv_Row2_match.Dispose(); hv_Column2_match.Dispose(); hv_Angle2_match.Dispose(); hv_Score_match.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // This is the same search as the IR one but over -30..+30 degrees only, and it
                    // is never repeated.
                    HOperatorSet.FindShapeModel(ho_ImageZoom, hv_temp_shape_model, new HTuple(-30).TupleRad(),
                        new HTuple(60).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_Row2_match,
                        out hv_Column2_match, out hv_Angle2_match, out hv_Score_match);
                }

                // A LISTEN match must score at least 0.3, against 0.1 for the IR hole.
                if ((int)(new HTuple(hv_Score_match.TupleGreaterEqual(0.3))) != 0)
                {
                    ho_LISTEN_temp.Dispose();
                    // ROIs 9 and 10 (one-based) are the LISTEN template and the hole it carries.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_LISTEN_temp, 9);
                    ho_LISTEN_hole.Dispose();
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_LISTEN_hole, 10);

                    hv_Area_templ_match.Dispose(); hv_Row_templ_match.Dispose(); hv_Column_templ_match.Dispose();
                    HOperatorSet.AreaCenter(ho_LISTEN_temp, out hv_Area_templ_match, out hv_Row_templ_match,
                        out hv_Column_templ_match);
                    hv_HomMat_match.Dispose();
                    HOperatorSet.VectorAngleToRigid(hv_Row_templ_match, hv_Column_templ_match,
                        0, hv_Row2_match, hv_Column2_match, hv_Angle2_match, out hv_HomMat_match);

                    ho_query_region_match.Dispose();
                    HOperatorSet.AffineTransRegion(ho_LISTEN_hole, out ho_query_region_match, hv_HomMat_match,
                        "nearest_neighbor");

                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_query_region_match_trans.Dispose();
                        // The hole is zoomed back before dilation, so the score-dependent radius
                        // below is measured in full-resolution pixels.
                        HOperatorSet.ZoomRegion(ho_query_region_match, out ho_query_region_match_trans,
                            1 / ExpGetGlobalVar_zoom_factor(), 1 / ExpGetGlobalVar_zoom_factor());
                    }

                    // Above 0.6 the hole grows by hole_dilation alone; otherwise it grows by (0.8
                    // - score) * 100 more. That adds 20 px at exactly 0.6, 35 px at 0.45 and 50 px
                    // at the 0.3 minimum, so there is a jump of 20 px at the 0.6 boundary.
                    if ((int)(new HTuple(hv_Score_match.TupleGreater(0.6))) != 0)
                    {
                        ho_match_LISTEN_region.Dispose();
                        HOperatorSet.DilationCircle(ho_query_region_match_trans, out ho_match_LISTEN_region,
                            ExpGetGlobalVar_hole_dilation());
                    }
                    else
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            ho_match_LISTEN_region.Dispose();
                            // The sum is an HTuple expression evaluated at call time; the
                            // temporaries it creates are released by the surrounding dispose
                            // helper.
                            HOperatorSet.DilationCircle(ho_query_region_match_trans, out ho_match_LISTEN_region,
                                ExpGetGlobalVar_hole_dilation() + (0.8 - hv_Score_match) * 100);
                        }
                    }
                    hv_matching_LISTEN_info.Dispose();
                    hv_matching_LISTEN_info = 1;
                }
                else
                {
                    // With no accepted match the out region is a fresh empty object and the status
                    // is -1.
                    ho_match_LISTEN_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_match_LISTEN_region);
                    hv_matching_LISTEN_info.Dispose();
                    hv_matching_LISTEN_info = -1;
                }



                // Normal-path cleanup of the locals; the out region and the status are left for
                // the caller.
                ho_ImageZoom.Dispose();
                ho_LISTEN_temp.Dispose();
                ho_LISTEN_hole.Dispose();
                ho_query_region_match.Dispose();
                ho_query_region_match_trans.Dispose();

                hv_temp_shape_model.Dispose();
                hv_matching_LISTEN_cnt.Dispose();
                hv_Row2_match.Dispose();
                hv_Column2_match.Dispose();
                hv_Angle2_match.Dispose();
                hv_Score_match.Dispose();
                hv_Area_templ_match.Dispose();
                hv_Row_templ_match.Dispose();
                hv_Column_templ_match.Dispose();
                hv_HomMat_match.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The same cleanup runs on failure before the HalconException is passed on to the
                // caller.
                ho_ImageZoom.Dispose();
                ho_LISTEN_temp.Dispose();
                ho_LISTEN_hole.Dispose();
                ho_query_region_match.Dispose();
                ho_query_region_match_trans.Dispose();

                hv_temp_shape_model.Dispose();
                hv_matching_LISTEN_cnt.Dispose();
                hv_Row2_match.Dispose();
                hv_Column2_match.Dispose();
                hv_Angle2_match.Dispose();
                hv_Score_match.Dispose();
                hv_Area_templ_match.Dispose();
                hv_Row_templ_match.Dispose();
                hv_Column_templ_match.Dispose();
                hv_HomMat_match.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
