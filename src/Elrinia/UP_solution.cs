/*
 * Finds a trained shape model in an enlarged copy of an inspection image, moves a stored region
 * from model coordinates to the found pose, scales it back to the input resolution and widens it
 * by a dilation radius. Both methods follow the same path: zoom, FindShapeModel, score check,
 * rigid transform of a reference ROI pair, ZoomRegion by the inverse factor, DilationCircle. They
 * share values read through the ExpGetGlobalVar_* accessors (shape_models, shape_rois,
 * zoom_factor, hole_dilation and, for the first method, mean_gray). The info output is 1 with a
 * region on success, or -1 with an empty region.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class UP_solution
    {

        /// <summary>
        /// Uses model index 2 and ROIs 5 and 6. If the mean gray in a radius-20 disc at the first
        /// match is exactly 255, that mapped region is painted out and the same model is searched
        /// again over a narrower angle range. The second match replaces the region only if it also
        /// scores at least 0.1; otherwise the region from the first match is kept.
        /// </summary>
        public void Extract_IR_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_IR_region,
          out HTuple hv_matching_IR_info)
        {


            // Local iconic variables 

            HObject ho_ImageZoom, ho_ImageZoom1 = null;
            HObject ho_obj1 = null, ho_obj2 = null, ho_regions_affin = null;
            HObject ho_circle = null;

            // Local control variables 

            HTuple hv_shape_model1 = new HTuple(), hv_shape_model2 = new HTuple();
            HTuple hv_template_row = new HTuple(), hv_template_column = new HTuple();
            HTuple hv_template_angle = new HTuple(), hv_template_score = new HTuple();
            HTuple hv_model_area_obj1 = new HTuple(), hv_model_row_obj1 = new HTuple(), hv_model_column_obj1 = new HTuple();
            HTuple hv_Transform = new HTuple(), hv_Intensity = new HTuple(), hv_Deviation = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_match_IR_region);
            HOperatorSet.GenEmptyObj(out ho_ImageZoom);
            HOperatorSet.GenEmptyObj(out ho_obj1);
            HOperatorSet.GenEmptyObj(out ho_obj2);
            HOperatorSet.GenEmptyObj(out ho_regions_affin);
            HOperatorSet.GenEmptyObj(out ho_circle);
            HOperatorSet.GenEmptyObj(out ho_ImageZoom1);
            hv_matching_IR_info = new HTuple();
            try
            {
                hv_shape_model1.Dispose();
                hv_shape_model1 = 1;
                hv_shape_model2.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // TupleSelect is zero-based, so this takes the third model handle from the
                    // global tuple. HDevDisposeHelper releases the temporary tuples built inside
                    // the using block.
                    hv_shape_model2 = ExpGetGlobalVar_shape_models().TupleSelect(2);
                }
                ho_ImageZoom.Dispose();
                // The same factor scales both axes, and "constant" interpolation is used. With
                // zoom_factor 0.5, a 2000x1600 image becomes 1000x800, so every match coordinate
                // below is in this reduced space.
                HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_ImageZoom,
                    ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    {
                        hv_template_row.Dispose(); hv_template_column.Dispose(); hv_template_angle.Dispose(); hv_template_score.Dispose();
                        // The arguments are angle start -30°, extent 330° (covering -30° to 300°),
                        // MinScore 0.001, at most one match, MaxOverlap 0.4, no subpixel
                        // refinement, 10 pyramid levels and greediness 0.9. Because MinScore is
                        // almost zero, weak candidates are still returned, and the score test
                        // below is what accepts or rejects them.
                        HOperatorSet.FindShapeModel(ho_ImageZoom, hv_shape_model2, (new HTuple(-30)).TupleRad()
                            , (new HTuple(330)).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_template_row, out hv_template_column,
                            out hv_template_angle, out hv_template_score);
                    }
                }

                // A match is accepted only at a score of 0.1 or higher. A candidate scoring 0.05
                // goes to the else branch and yields -1.
                if ((int)(new HTuple(hv_template_score.TupleGreaterEqual(0.1))) != 0)
                {
                    ho_obj1.Dispose();
                    // SelectObj counts from 1, so these are the fifth and sixth regions of the
                    // global ROI set. ROI 5 gives the reference point and ROI 6 is the region that
                    // gets moved.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_obj1, 5);

                    ho_obj2.Dispose();
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_obj2, 6);


                    hv_model_area_obj1.Dispose(); hv_model_row_obj1.Dispose(); hv_model_column_obj1.Dispose();
                    HOperatorSet.AreaCenter(ho_obj1, out hv_model_area_obj1, out hv_model_row_obj1,
                        out hv_model_column_obj1);
                    hv_Transform.Dispose();
                    // The rigid transform maps ROI 5's centroid at angle 0 onto the match row,
                    // column and angle. Applying it to ROI 6 keeps ROI 6's offset from that
                    // centroid, rotated by the match angle. For example, with centroid (100,100),
                    // match (150,120) and angle 0, ROI 6 shifts by (+50,+20).
                    HOperatorSet.VectorAngleToRigid(hv_model_row_obj1, hv_model_column_obj1, 0,
                        hv_template_row, hv_template_column, hv_template_angle,
                        out hv_Transform);
                    ho_regions_affin.Dispose();
                    HOperatorSet.AffineTransRegion(ho_obj2, out ho_regions_affin, hv_Transform,
                        "nearest_neighbor");
                    ho_circle.Dispose();
                    HOperatorSet.GenCircle(out ho_circle, hv_template_row, hv_template_column,
                        20);
                    hv_Intensity.Dispose(); hv_Deviation.Dispose();
                    // Only the mean is used. For a byte image, a mean of exactly 255 occurs only
                    // if every pixel in the disc is 255, so any single darker pixel skips the
                    // repaint and the second search.
                    HOperatorSet.Intensity(ho_circle, ho_ImageZoom, out hv_Intensity, out hv_Deviation);
                    if ((int)(new HTuple(hv_Intensity.TupleEqual(255))) != 0)
                    {
                        {
                            HObject ExpTmpOutVar_0;
                            // This fills the mapped ROI 6 area with mean_gray so the second search
                            // runs on an image where that area is masked. The temporary output is
                            // created before the old zoomed image is disposed and replaced.
                            HOperatorSet.PaintRegion(ho_regions_affin, ho_ImageZoom, out ExpTmpOutVar_0,
                                ExpGetGlobalVar_mean_gray(), "fill");
                            ho_ImageZoom.Dispose();
                            ho_ImageZoom = ExpTmpOutVar_0;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                hv_template_row.Dispose(); hv_template_column.Dispose(); hv_template_angle.Dispose(); hv_template_score.Dispose();
                                // This uses the same model on the painted image, with the angle
                                // range narrowed to -30° to 30° (extent 60°). All other parameters
                                // match the first search.
                                HOperatorSet.FindShapeModel(ho_ImageZoom, hv_shape_model2, (new HTuple(-30)).TupleRad()
                                    , (new HTuple(60)).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_template_row,
                                    out hv_template_column, out hv_template_angle, out hv_template_score);
                            }
                        }


                        // If this score falls below 0.1, the transform and ho_regions_affin still
                        // hold the result of the first match.
                        if ((int)(new HTuple(hv_template_score.TupleGreaterEqual(0.1))) != 0)
                        {
                            ho_obj1.Dispose();
                            HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_obj1, 5);

                            ho_obj2.Dispose();
                            HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_obj2, 6);


                            hv_model_area_obj1.Dispose(); hv_model_row_obj1.Dispose(); hv_model_column_obj1.Dispose();
                            HOperatorSet.AreaCenter(ho_obj1, out hv_model_area_obj1, out hv_model_row_obj1,
                                out hv_model_column_obj1);
                            hv_Transform.Dispose();
                            HOperatorSet.VectorAngleToRigid(hv_model_row_obj1, hv_model_column_obj1,
                                0, hv_template_row, hv_template_column, hv_template_angle, out hv_Transform);
                            ho_regions_affin.Dispose();
                            HOperatorSet.AffineTransRegion(ho_obj2, out ho_regions_affin, hv_Transform,
                                "nearest_neighbor");
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_ImageZoom1.Dispose();
                        // Dividing by the zoom factor undoes the earlier enlargement or reduction.
                        // With zoom_factor 0.5 the region is scaled by 2.0, back to input-image
                        // coordinates.
                        HOperatorSet.ZoomRegion(ho_regions_affin, out ho_ImageZoom1, 1 / ExpGetGlobalVar_zoom_factor(),
                            1 / ExpGetGlobalVar_zoom_factor());
                    }
                    ho_match_IR_region.Dispose();
                    // The region is grown by the global hole_dilation radius, and the info flag 1
                    // marks success.
                    HOperatorSet.DilationCircle(ho_ImageZoom1, out ho_match_IR_region, ExpGetGlobalVar_hole_dilation()
                        );
                    hv_matching_IR_info.Dispose();
                    hv_matching_IR_info = 1;
                }
                else
                {
                    ho_match_IR_region.Dispose();
                    // With no accepted match, the output is a fresh empty object and the info flag
                    // is -1. No exception is raised.
                    HOperatorSet.GenEmptyObj(out ho_match_IR_region);
                    hv_matching_IR_info.Dispose();
                    hv_matching_IR_info = -1;
                }
                // Disposing every local here releases the HALCON memory before returning. The
                // output region and tuple are left for the caller to dispose.
                ho_ImageZoom.Dispose();
                ho_obj1.Dispose();
                ho_obj2.Dispose();
                ho_regions_affin.Dispose();
                ho_circle.Dispose();
                ho_ImageZoom1.Dispose();

                hv_shape_model1.Dispose();
                hv_shape_model2.Dispose();
                hv_template_row.Dispose();
                hv_template_column.Dispose();
                hv_template_angle.Dispose();
                hv_template_score.Dispose();
                hv_model_area_obj1.Dispose();
                hv_model_row_obj1.Dispose();
                hv_model_column_obj1.Dispose();
                hv_Transform.Dispose();
                hv_Intensity.Dispose();
                hv_Deviation.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_ImageZoom.Dispose();
                ho_obj1.Dispose();
                ho_obj2.Dispose();
                ho_regions_affin.Dispose();
                ho_circle.Dispose();
                ho_ImageZoom1.Dispose();

                hv_shape_model1.Dispose();
                hv_shape_model2.Dispose();
                hv_template_row.Dispose();
                hv_template_column.Dispose();
                hv_template_angle.Dispose();
                hv_template_score.Dispose();
                hv_model_area_obj1.Dispose();
                hv_model_row_obj1.Dispose();
                hv_model_column_obj1.Dispose();
                hv_Transform.Dispose();
                hv_Intensity.Dispose();
                hv_Deviation.Dispose();

                // Locals are released before the same HalconException is rethrown, so the caller
                // sees the original error.
                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Same pattern using model index 4 and ROIs 9 and 10, with a single search over -30° to
        /// 30° and an acceptance threshold of 0.3. A lower score also enlarges the dilation radius,
        /// so a less certain match produces a wider region.
        /// </summary>
        public void Extract_LISTEN_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_LISTEN_region,
      out HTuple hv_matching_LISTEN_info)
        {


            // Local iconic variables 

            HObject ho_ImageZoom, ho_ImageZoom1 = null;
            HObject ho_obj1 = null, ho_obj2 = null, ho_regions_affin = null;

            // Local control variables 

            HTuple hv_shape_model1 = new HTuple(), hv_shape_model2 = new HTuple();
            HTuple hv_template_row = new HTuple(), hv_template_column = new HTuple();
            HTuple hv_template_angle = new HTuple(), hv_template_score = new HTuple();
            HTuple hv_model_area_obj1 = new HTuple(), hv_model_row_obj1 = new HTuple(), hv_model_column_obj1 = new HTuple();
            HTuple hv_Transform = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_match_LISTEN_region);
            HOperatorSet.GenEmptyObj(out ho_ImageZoom);
            HOperatorSet.GenEmptyObj(out ho_obj1);
            HOperatorSet.GenEmptyObj(out ho_obj2);
            HOperatorSet.GenEmptyObj(out ho_regions_affin);
            HOperatorSet.GenEmptyObj(out ho_ImageZoom1);
            hv_matching_LISTEN_info = new HTuple();
            try
            {
                hv_shape_model1.Dispose();
                hv_shape_model1 = 1;
                hv_shape_model2.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // TupleSelect(4) takes the fifth handle from the global model tuple.
                    hv_shape_model2 = ExpGetGlobalVar_shape_models().TupleSelect(4);
                }

                ho_ImageZoom.Dispose();
                HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_ImageZoom,
                    ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_template_row.Dispose(); hv_template_column.Dispose(); hv_template_angle.Dispose(); hv_template_score.Dispose();
                    // This search uses the same parameters as the narrow second search in
                    // Extract_IR_region. MinScore 0.001 defers acceptance to the 0.3 test below.
                    HOperatorSet.FindShapeModel(ho_ImageZoom, hv_shape_model2, (new HTuple(-30)).TupleRad()
                        , (new HTuple(60)).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_template_row,
                        out hv_template_column, out hv_template_angle, out hv_template_score);
                }

                // Scores from 0.3 upward are accepted. At 0.25 the method returns an empty region
                // and -1.
                if ((int)(new HTuple(hv_template_score.TupleGreaterEqual(0.3))) != 0)
                {
                    ho_obj1.Dispose();
                    // SelectObj counts from 1, so ROI 9 provides the centroid for the transform
                    // and ROI 10 is the region moved onto the match.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_obj1, 9);

                    ho_obj2.Dispose();
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_obj2, 10);


                    hv_model_area_obj1.Dispose(); hv_model_row_obj1.Dispose(); hv_model_column_obj1.Dispose();
                    HOperatorSet.AreaCenter(ho_obj1, out hv_model_area_obj1, out hv_model_row_obj1,
                        out hv_model_column_obj1);
                    hv_Transform.Dispose();
                    HOperatorSet.VectorAngleToRigid(hv_model_row_obj1, hv_model_column_obj1, 0,
                        hv_template_row, hv_template_column, hv_template_angle,
                        out hv_Transform);
                    ho_regions_affin.Dispose();
                    HOperatorSet.AffineTransRegion(ho_obj2, out ho_regions_affin, hv_Transform,
                        "nearest_neighbor");
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_ImageZoom1.Dispose();
                        HOperatorSet.ZoomRegion(ho_regions_affin, out ho_ImageZoom1, 1 / ExpGetGlobalVar_zoom_factor(),
                            1 / ExpGetGlobalVar_zoom_factor());
                    }
                    // Strictly above 0.6 uses the plain radius. A score of exactly 0.6 takes the
                    // else branch.
                    if ((int)(new HTuple(hv_template_score.TupleGreater(0.6))) != 0)
                    {
                        ho_match_LISTEN_region.Dispose();
                        HOperatorSet.DilationCircle(ho_ImageZoom1, out ho_match_LISTEN_region,
                            ExpGetGlobalVar_hole_dilation());
                    }
                    else
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            ho_match_LISTEN_region.Dispose();
                            // The radius grows by (0.8 − score) × 100. At score 0.5 that adds 30,
                            // at 0.3 it adds 50, and at 0.6 it adds 20 to hole_dilation.
                            HOperatorSet.DilationCircle(ho_ImageZoom1, out ho_match_LISTEN_region,
                                ExpGetGlobalVar_hole_dilation() + ((new HTuple(0.8)).TupleSub(hv_template_score)) * 100);
                        }
                    }
                    hv_matching_LISTEN_info.Dispose();
                    hv_matching_LISTEN_info = 1;
                }
                else
                {
                    ho_match_LISTEN_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_match_LISTEN_region);
                    hv_matching_LISTEN_info.Dispose();
                    // The flag -1 together with an empty region tells the caller that the 0.3
                    // threshold was not reached.
                    hv_matching_LISTEN_info = -1;
                }
                ho_ImageZoom.Dispose();
                ho_obj1.Dispose();
                ho_obj2.Dispose();
                ho_regions_affin.Dispose();
                ho_ImageZoom1.Dispose();

                hv_shape_model1.Dispose();
                hv_shape_model2.Dispose();
                hv_template_row.Dispose();
                hv_template_column.Dispose();
                hv_template_angle.Dispose();
                hv_template_score.Dispose();
                hv_model_area_obj1.Dispose();
                hv_model_row_obj1.Dispose();
                hv_model_column_obj1.Dispose();
                hv_Transform.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_ImageZoom.Dispose();
                ho_obj1.Dispose();
                ho_obj2.Dispose();
                ho_regions_affin.Dispose();
                ho_ImageZoom1.Dispose();

                hv_shape_model1.Dispose();
                hv_shape_model2.Dispose();
                hv_template_row.Dispose();
                hv_template_column.Dispose();
                hv_template_angle.Dispose();
                hv_template_score.Dispose();
                hv_model_area_obj1.Dispose();
                hv_model_row_obj1.Dispose();
                hv_model_column_obj1.Dispose();
                hv_Transform.Dispose();

                // Locals are released first, then the HalconException propagates unchanged.
                throw HDevExpDefaultException;
            }
        }
    }
}
