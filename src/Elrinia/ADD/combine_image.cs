/*
 * Two HALCON routines of UP_solution turn images and reference regions into result regions,
 * reading thresholds, radii, models, ROIs and a zoom factor through ExpGetGlobalVar_ accessors.
 * Extract_boundry_break thresholds the pre-image in a band around the standard edge and merges and
 * fills the result with the groove. From that it builds two merged outputs: edge pixels left
 * uncovered, and the part of the standard edge's largest concave pocket that lies outside the
 * filled area's largest pocket. Extract_CAMHOLE_region matches one stored shape model in a zoomed
 * copy of the image and, on a good enough score, carries a stored ROI to the match pose at the
 * original scale. Both release their intermediates on success and on HalconException, and rethrow
 * the exception.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class UP_solution
    {
        /// <summary>
        /// Both outputs end as one merged region each and are handed to the caller, which owns
        /// them. Handling_direction only decides to which side of the standard edge the threshold
        /// rectangle is shifted.
        /// </summary>
        public void Extract_boundry_break(HObject ho_pre_image, HObject ho_standard_edge,
            HObject ho_groove_region, HObject ho_boundary_of_2d, out HObject ho_break_region,
            out HObject ho_overpink_region, HTuple hv_Handling_direction, HTuple hv_HomMat2D,
            HTuple hv_HomMat2D1)
        {



            // Local iconic variables 

            HObject ho_rectangle, ho_region_difference, ho_region_dilation = null;
            HObject ho_region_intersection = null, ho_image_reduced_1 = null, ho_regionThresh1_2;
            HObject ho_regionUnion1 = null, ho_regionFillUp1, ho_region_difference1;
            HObject ho_OpenRegion_Outer, ho_region_difference_break_n;
            HObject ho_ConnectedRegions1_1, ho_SelectedRegions1_1;
            HObject ho_regionFillUp1_fill, ho_region_shapeTrans, ho_region_difference2;
            HObject ho_OpenRegion_Outer_overpink, ho_ConnectedRegions;
            HObject ho_ConnectedRegionsSelect, ho_region_shapeTrans_fill;
            HObject ho_region_difference4_1, ho_OpenRegion_Outer_1, ho_ConnectedRegions_1;
            HObject ho_ConnectedRegionsSelect_1, ho_region_difference_break_n_1, ho_OpenRegion_Outer_1_1;
            HObject ho_ConnectedRegions1_2, ho_SelectedRegions1_2;

            // Local control variables 

            HTuple hv_rectangle2_row_1_line_1 = new HTuple(), hv_rectangle2_col_1_line_1 = new HTuple();
            HTuple hv_rectangle2_phi_1_line_1 = new HTuple(), hv_rectangle2_len1_1_line_1 = new HTuple();
            HTuple hv_rectangle2_len2_1_line_1 = new HTuple();
            // One radius variable serves three structuring circles in turn: 50.5 for the search
            // band, 1.5 to grow break parts and 0.75 to grow overpink parts.
            HTuple hv_dymask_size1_line_1 = new HTuple();
            // Area and centroid of connected parts; only Area_1 is read, to find the largest part
            // of each pocket set.
            HTuple hv_MRow = new HTuple(), hv_MCol = new HTuple(), hv_Area_1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_break_region);
            HOperatorSet.GenEmptyObj(out ho_overpink_region);
            HOperatorSet.GenEmptyObj(out ho_rectangle);
            HOperatorSet.GenEmptyObj(out ho_region_difference);
            HOperatorSet.GenEmptyObj(out ho_region_dilation);
            HOperatorSet.GenEmptyObj(out ho_region_intersection);
            HOperatorSet.GenEmptyObj(out ho_image_reduced_1);
            HOperatorSet.GenEmptyObj(out ho_regionThresh1_2);
            HOperatorSet.GenEmptyObj(out ho_regionUnion1);
            HOperatorSet.GenEmptyObj(out ho_regionFillUp1);
            HOperatorSet.GenEmptyObj(out ho_region_difference1);
            HOperatorSet.GenEmptyObj(out ho_OpenRegion_Outer);
            HOperatorSet.GenEmptyObj(out ho_region_difference_break_n);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1_1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1_1);
            HOperatorSet.GenEmptyObj(out ho_regionFillUp1_fill);
            HOperatorSet.GenEmptyObj(out ho_region_shapeTrans);
            HOperatorSet.GenEmptyObj(out ho_region_difference2);
            HOperatorSet.GenEmptyObj(out ho_OpenRegion_Outer_overpink);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegionsSelect);
            HOperatorSet.GenEmptyObj(out ho_region_shapeTrans_fill);
            HOperatorSet.GenEmptyObj(out ho_region_difference4_1);
            HOperatorSet.GenEmptyObj(out ho_OpenRegion_Outer_1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions_1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegionsSelect_1);
            HOperatorSet.GenEmptyObj(out ho_region_difference_break_n_1);
            HOperatorSet.GenEmptyObj(out ho_OpenRegion_Outer_1_1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1_2);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1_2);
            try
            {
                //1.1 取标准边线的包围框，以及方向  
                hv_rectangle2_row_1_line_1.Dispose(); hv_rectangle2_col_1_line_1.Dispose();
                hv_rectangle2_phi_1_line_1.Dispose(); hv_rectangle2_len1_1_line_1.Dispose();
                hv_rectangle2_len2_1_line_1.Dispose();
                // The oriented bounding box of the standard edge gives the centre, the angle phi
                // and the half-lengths len1 and len2 that place the threshold window.
                HOperatorSet.SmallestRectangle2(ho_standard_edge, out hv_rectangle2_row_1_line_1,
                    out hv_rectangle2_col_1_line_1, out hv_rectangle2_phi_1_line_1,
                    out hv_rectangle2_len1_1_line_1, out hv_rectangle2_len2_1_line_1);
                // Direction 2 moves the window centre 200 rows toward larger row indices, and any
                // other value moves it 200 rows toward smaller ones; both half-lengths grow by 200
                // either way. For example, a box centred at (1000, 500) with half-lengths 300 and
                // 20 becomes, for direction 2, a box centred at (1200, 500) with half-lengths 500
                // and 220. The shift is along image rows whatever phi is.
                if ((int)(new HTuple(hv_Handling_direction.TupleEqual(2))) != 0)
                {
                    // The helper disposes the temporary tuples made by expressions such as row +
                    // 200 when the block ends.
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_rectangle.Dispose();
                        HOperatorSet.GenRectangle2(out ho_rectangle, hv_rectangle2_row_1_line_1 + 200,
                            hv_rectangle2_col_1_line_1, hv_rectangle2_phi_1_line_1, hv_rectangle2_len1_1_line_1 + 200,
                            hv_rectangle2_len2_1_line_1 + 200);
                    }
                }
                else
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_rectangle.Dispose();
                        HOperatorSet.GenRectangle2(out ho_rectangle, hv_rectangle2_row_1_line_1 - 200,
                            hv_rectangle2_col_1_line_1, hv_rectangle2_phi_1_line_1, hv_rectangle2_len1_1_line_1 + 200,
                            hv_rectangle2_len2_1_line_1 + 200);
                    }
                }
                //*扩大，多取一定范围用作阈值
                hv_dymask_size1_line_1.Dispose();
                // The band radius 50.5 sets how far from the non-groove edge gray values are
                // examined.
                hv_dymask_size1_line_1 = 50.5;
                ho_region_difference.Dispose();
                // Edge pixels outside the groove: this region seeds the search band and is also
                // the reference that break candidates are cut from in step 2.1.
                HOperatorSet.Difference(ho_standard_edge, ho_groove_region, out ho_region_difference
                    );
                ho_region_dilation.Dispose();
                HOperatorSet.DilationCircle(ho_region_difference, out ho_region_dilation,
                    hv_dymask_size1_line_1);
                ho_region_intersection.Dispose();
                // Only pixels that lie both within the dilated band and inside the shifted
                // rectangle are thresholded.
                HOperatorSet.Intersection(ho_rectangle, ho_region_dilation, out ho_region_intersection
                    );
                ho_image_reduced_1.Dispose();
                HOperatorSet.ReduceDomain(ho_pre_image, ho_region_intersection, out ho_image_reduced_1
                    );
                ho_regionThresh1_2.Dispose();
                // Gray limits come from global settings, and pixels outside the reduced domain are
                // never selected.
                HOperatorSet.Threshold(ho_image_reduced_1, out ho_regionThresh1_2, ExpGetGlobalVar_min_threshold(),
                    ExpGetGlobalVar_max_threshold());
                ho_regionUnion1.Dispose();
                // Union2 adds the groove to the thresholded pixels, and Union1 then merges
                // everything into one region. FillUp therefore sees a single region and closes
                // holes enclosed jointly by groove and thresholded pixels.
                HOperatorSet.Union2(ho_groove_region, ho_regionThresh1_2, out ho_regionUnion1);
                {
                    // The operator writes to a temporary, the old object is released, and the
                    // variable then takes the result, so nothing is leaked or left pointing at a
                    // disposed object.
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union1(ho_regionUnion1, out ExpTmpOutVar_0);
                    ho_regionUnion1.Dispose();
                    ho_regionUnion1 = ExpTmpOutVar_0;
                }
                ho_regionFillUp1.Dispose();
                HOperatorSet.FillUp(ho_regionUnion1, out ho_regionFillUp1);

                //2.1第一种断膜，只有黑色，但是是闭合的区域。
                ho_region_difference1.Dispose();
                // Filled area minus groove leaves what the thresholding and hole filling added
                // around the groove.
                HOperatorSet.Difference(ho_regionFillUp1, ho_groove_region, out ho_region_difference1
                    );
                ho_OpenRegion_Outer.Dispose();
                // Non-groove edge pixels not covered by that addition are the break candidates. If
                // the fill covers the whole edge, this is empty, every later step stays empty and
                // break_region ends as an empty region.
                HOperatorSet.Difference(ho_region_difference, ho_region_difference1, out ho_OpenRegion_Outer
                    );
                ho_region_difference_break_n.Dispose();
                // Opening with radius 1 removes strands thinner than the circle before the 2D
                // boundary is cut away.
                HOperatorSet.OpeningCircle(ho_OpenRegion_Outer, out ho_region_difference_break_n,
                    1);
                {
                    HObject ExpTmpOutVar_0;
                    // Pixels on the 2D boundary are removed, so they are never reported as breaks.
                    HOperatorSet.Difference(ho_region_difference_break_n, ho_boundary_of_2d,
                        out ExpTmpOutVar_0);
                    ho_region_difference_break_n.Dispose();
                    ho_region_difference_break_n = ExpTmpOutVar_0;
                }
                ho_ConnectedRegions1_1.Dispose();
                HOperatorSet.Connection(ho_region_difference_break_n, out ho_ConnectedRegions1_1);
                ho_SelectedRegions1_1.Dispose();
                // Keeps only parts whose largest inscribed circle has at least the global minimum
                // radius; the upper limit 5000000 places no practical cap. A thin strip below that
                // radius is dropped however long it is.
                HOperatorSet.SelectShape(ho_ConnectedRegions1_1, out ho_SelectedRegions1_1,
                    "inner_radius", "and", ExpGetGlobalVar_break_inner_radius_min(), 5000000);
                //*膨胀以膨胀最小选取阈值
                hv_dymask_size1_line_1.Dispose();
                hv_dymask_size1_line_1 = 1.5;
                ho_break_region.Dispose();
                // The selected parts grow by 1.5 pixels and Union1 below merges them, so
                // break_region is a single region even when several parts survive.
                HOperatorSet.DilationCircle(ho_SelectedRegions1_1, out ho_break_region,
                    hv_dymask_size1_line_1);
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union1(ho_break_region, out ExpTmpOutVar_0);
                    ho_break_region.Dispose();
                    ho_break_region = ExpTmpOutVar_0;
                }

                //2.2 第二种断膜，只有黑色，但是不闭合的大的
                ho_regionFillUp1_fill.Dispose();
                // Holes in the non-groove fill are closed again before its convex hull is taken.
                HOperatorSet.FillUp(ho_region_difference1, out ho_regionFillUp1_fill);
                ho_region_shapeTrans.Dispose();
                // Convex hull minus the standard edge gives the edge's concave pockets; opening
                // with 2.5 removes slivers narrower than that circle.
                HOperatorSet.ShapeTrans(ho_standard_edge, out ho_region_shapeTrans, "convex"
                    );
                ho_region_difference2.Dispose();
                HOperatorSet.Difference(ho_region_shapeTrans, ho_standard_edge, out ho_region_difference2
                    );
                ho_OpenRegion_Outer_overpink.Dispose();
                HOperatorSet.OpeningCircle(ho_region_difference2, out ho_OpenRegion_Outer_overpink,
                    2.5);
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_OpenRegion_Outer_overpink, out ho_ConnectedRegions
                    );
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Area_1.Dispose(); hv_MRow.Dispose(); hv_MCol.Dispose();
                    // Only the areas are used. SelectShape with the largest area as its lower
                    // bound and 2e12 as its upper bound keeps the biggest pocket, or every pocket
                    // tied for biggest: for areas 40, 900 and 900, both 900-pixel parts are kept.
                    HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_Area_1, out hv_MRow, out hv_MCol);
                }
                ho_ConnectedRegionsSelect.Dispose();
                HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_ConnectedRegionsSelect,
                    "area", "and", hv_Area_1.TupleMax(), 2e12);
                ho_region_shapeTrans_fill.Dispose();
                // The same pocket extraction is applied to the filled area, so the largest pockets
                // of edge and fill can be compared.
                HOperatorSet.ShapeTrans(ho_regionFillUp1_fill, out ho_region_shapeTrans_fill,
                    "convex");
                ho_region_difference4_1.Dispose();
                HOperatorSet.Difference(ho_region_shapeTrans_fill, ho_regionFillUp1_fill,
                    out ho_region_difference4_1);
                ho_OpenRegion_Outer_1.Dispose();
                HOperatorSet.OpeningCircle(ho_region_difference4_1, out ho_OpenRegion_Outer_1,
                    2.5);
                ho_ConnectedRegions_1.Dispose();
                HOperatorSet.Connection(ho_OpenRegion_Outer_1, out ho_ConnectedRegions_1);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Area_1.Dispose(); hv_MRow.Dispose(); hv_MCol.Dispose();
                    HOperatorSet.AreaCenter(ho_ConnectedRegions_1, out hv_Area_1, out hv_MRow,
                        out hv_MCol);
                }
                ho_ConnectedRegionsSelect_1.Dispose();
                HOperatorSet.SelectShape(ho_ConnectedRegions_1, out ho_ConnectedRegionsSelect_1,
                    "area", "and", hv_Area_1.TupleMax(), 2e12);
                ho_region_difference_break_n_1.Dispose();
                // Keeps the part of the edge's largest pocket that the fill's largest pocket does
                // not cover.
                HOperatorSet.Difference(ho_ConnectedRegionsSelect, ho_ConnectedRegionsSelect_1,
                    out ho_region_difference_break_n_1);
                ho_OpenRegion_Outer_1_1.Dispose();
                // The same cleanup as for breaks follows: opening with radius 1, removal of the 2D
                // boundary, splitting into parts and the inner-radius minimum.
                HOperatorSet.OpeningCircle(ho_region_difference_break_n_1, out ho_OpenRegion_Outer_1_1,
                    1);
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Difference(ho_OpenRegion_Outer_1_1, ho_boundary_of_2d, out ExpTmpOutVar_0
                        );
                    ho_OpenRegion_Outer_1_1.Dispose();
                    ho_OpenRegion_Outer_1_1 = ExpTmpOutVar_0;
                }
                ho_ConnectedRegions1_2.Dispose();
                HOperatorSet.Connection(ho_OpenRegion_Outer_1_1, out ho_ConnectedRegions1_2);
                hv_dymask_size1_line_1.Dispose();
                hv_dymask_size1_line_1 = 0.75;
                ho_SelectedRegions1_2.Dispose();
                HOperatorSet.SelectShape(ho_ConnectedRegions1_2, out ho_SelectedRegions1_2,
                    "inner_radius", "and", ExpGetGlobalVar_break_inner_radius_min(), 5000000000L);
                //*膨胀以膨胀最小选取阈值
                hv_dymask_size1_line_1.Dispose();
                // Overpink parts grow by 0.75, half the break growth, before being merged into one
                // region.
                hv_dymask_size1_line_1 = 0.75;
                ho_overpink_region.Dispose();
                HOperatorSet.DilationCircle(ho_SelectedRegions1_2, out ho_overpink_region,
                    hv_dymask_size1_line_1);
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union1(ho_overpink_region, out ExpTmpOutVar_0);
                    ho_overpink_region.Dispose();
                    ho_overpink_region = ExpTmpOutVar_0;
                }
                // Success path: every intermediate object and tuple is released, while the two
                // outputs are left to the caller.
                ho_rectangle.Dispose();
                ho_region_difference.Dispose();
                ho_region_dilation.Dispose();
                ho_region_intersection.Dispose();
                ho_image_reduced_1.Dispose();
                ho_regionThresh1_2.Dispose();
                ho_regionUnion1.Dispose();
                ho_regionFillUp1.Dispose();
                ho_region_difference1.Dispose();
                ho_OpenRegion_Outer.Dispose();
                ho_region_difference_break_n.Dispose();
                ho_ConnectedRegions1_1.Dispose();
                ho_SelectedRegions1_1.Dispose();
                ho_regionFillUp1_fill.Dispose();
                ho_region_shapeTrans.Dispose();
                ho_region_difference2.Dispose();
                ho_OpenRegion_Outer_overpink.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_ConnectedRegionsSelect.Dispose();
                ho_region_shapeTrans_fill.Dispose();
                ho_region_difference4_1.Dispose();
                ho_OpenRegion_Outer_1.Dispose();
                ho_ConnectedRegions_1.Dispose();
                ho_ConnectedRegionsSelect_1.Dispose();
                ho_region_difference_break_n_1.Dispose();
                ho_OpenRegion_Outer_1_1.Dispose();
                ho_ConnectedRegions1_2.Dispose();
                ho_SelectedRegions1_2.Dispose();

                hv_rectangle2_row_1_line_1.Dispose();
                hv_rectangle2_col_1_line_1.Dispose();
                hv_rectangle2_phi_1_line_1.Dispose();
                hv_rectangle2_len1_1_line_1.Dispose();
                hv_rectangle2_len2_1_line_1.Dispose();
                hv_dymask_size1_line_1.Dispose();
                hv_MRow.Dispose();
                hv_MCol.Dispose();
                hv_Area_1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the same intermediates are released before the exception is
                // passed on to the caller.
                ho_rectangle.Dispose();
                ho_region_difference.Dispose();
                ho_region_dilation.Dispose();
                ho_region_intersection.Dispose();
                ho_image_reduced_1.Dispose();
                ho_regionThresh1_2.Dispose();
                ho_regionUnion1.Dispose();
                ho_regionFillUp1.Dispose();
                ho_region_difference1.Dispose();
                ho_OpenRegion_Outer.Dispose();
                ho_region_difference_break_n.Dispose();
                ho_ConnectedRegions1_1.Dispose();
                ho_SelectedRegions1_1.Dispose();
                ho_regionFillUp1_fill.Dispose();
                ho_region_shapeTrans.Dispose();
                ho_region_difference2.Dispose();
                ho_OpenRegion_Outer_overpink.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_ConnectedRegionsSelect.Dispose();
                ho_region_shapeTrans_fill.Dispose();
                ho_region_difference4_1.Dispose();
                ho_OpenRegion_Outer_1.Dispose();
                ho_ConnectedRegions_1.Dispose();
                ho_ConnectedRegionsSelect_1.Dispose();
                ho_region_difference_break_n_1.Dispose();
                ho_OpenRegion_Outer_1_1.Dispose();
                ho_ConnectedRegions1_2.Dispose();
                ho_SelectedRegions1_2.Dispose();

                hv_rectangle2_row_1_line_1.Dispose();
                hv_rectangle2_col_1_line_1.Dispose();
                hv_rectangle2_phi_1_line_1.Dispose();
                hv_rectangle2_len1_1_line_1.Dispose();
                hv_rectangle2_len2_1_line_1.Dispose();
                hv_dymask_size1_line_1.Dispose();
                hv_MRow.Dispose();
                hv_MCol.Dispose();
                hv_Area_1.Dispose();

                throw HDevExpDefaultException;
            }
        }


        /// <summary>
        /// The info output is 1, with a region, when the match score reaches 0.4, and -1, with an
        /// empty region, otherwise. Callers should check it before using the region.
        /// </summary>
        public void Extract_CAMHOLE_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_CAMHOLE_region,
       out HTuple hv_matching_CAMHOLE_info)
        {




            // Local iconic variables 

            HObject ho_GrayImage5, ho_shape_roi_excute, ho_shape_roi_backup;
            HObject ho_shape_roi_aff, ho_shape_roi_zoom;

            // Local control variables 

            HTuple hv_shape_model_info = new HTuple(), hv_shape_model = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple(), hv_Angle = new HTuple();
            HTuple hv_Score = new HTuple(), hv_shape_model_center_roi_row = new HTuple();
            HTuple hv_shape_model_center_roi_col = new HTuple(), hv_vanishPoint_HomMat2D_nor_backup = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_match_CAMHOLE_region);
            HOperatorSet.GenEmptyObj(out ho_GrayImage5);
            HOperatorSet.GenEmptyObj(out ho_shape_roi_excute);
            HOperatorSet.GenEmptyObj(out ho_shape_roi_backup);
            HOperatorSet.GenEmptyObj(out ho_shape_roi_aff);
            HOperatorSet.GenEmptyObj(out ho_shape_roi_zoom);
            hv_matching_CAMHOLE_info = new HTuple();
            try
            {
                hv_shape_model_info.Dispose();
                hv_shape_model_info = 1;
                hv_shape_model.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // TupleSelect is zero-based, so this takes the sixth stored model handle.
                    hv_shape_model = ExpGetGlobalVar_shape_models().TupleSelect(5);
                }
                ho_GrayImage5.Dispose();
                // The model is searched in a copy scaled by the global zoom factor in both
                // directions, so the match pose is in zoomed coordinates until ZoomRegion below.
                HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_GrayImage5,
                    ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Row.Dispose(); hv_Column.Dispose(); hv_Angle.Dispose(); hv_Score.Dispose();
                    // Angles run from -30 to +30 degrees. The minimum score passed here is 0.001
                    // with one match requested, overlap 0.4, no subpixel refinement, 10 pyramid
                    // levels and greediness 0.9. Acceptance at 0.4 is left to the test below.
                    HOperatorSet.FindShapeModel(ho_GrayImage5, hv_shape_model, (new HTuple(-30)).TupleRad()
                        , (new HTuple(60)).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_Row,
                        out hv_Column, out hv_Angle, out hv_Score);
                }
                // A best match scoring below 0.4 is handled the same as no match.
                if ((int)(new HTuple(hv_Score.TupleGreaterEqual(0.4))) != 0)
                {
                    ho_shape_roi_excute.Dispose();
                    // SelectObj indices are one-based: object 11 supplies the reference centre,
                    // and object 12 is the region carried to the match.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_shape_roi_excute,
                        11);
                    ho_shape_roi_backup.Dispose();
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_shape_roi_backup,
                        12);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_shape_model_center_roi_row.Dispose(); hv_shape_model_center_roi_col.Dispose();
                        hv_vanishPoint_HomMat2D_nor_backup.Dispose();
                        // Only the centre is needed here; the area lands in the matrix variable
                        // and is overwritten by the rigid transform next.
                        HOperatorSet.AreaCenter(ho_shape_roi_excute, out hv_vanishPoint_HomMat2D_nor_backup,
                            out hv_shape_model_center_roi_row, out hv_shape_model_center_roi_col);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Rigid transform that takes the centre of ROI 11 at angle 0 to the found
                        // row, column and angle. For example, a centre at (100, 200) and a match
                        // at (130, 190) with angle 0 give a pure shift of +30 rows and -10
                        // columns.
                        hv_vanishPoint_HomMat2D_nor_backup.Dispose(); HOperatorSet.VectorAngleToRigid(hv_shape_model_center_roi_row,
                            hv_shape_model_center_roi_col, 0, hv_Row, hv_Column, hv_Angle, out hv_vanishPoint_HomMat2D_nor_backup);
                    }
                    ho_shape_roi_aff.Dispose();
                    HOperatorSet.AffineTransRegion(ho_shape_roi_backup, out ho_shape_roi_aff,
                        hv_vanishPoint_HomMat2D_nor_backup, "nearest_neighbor");
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_shape_roi_zoom.Dispose();
                        // Scaling by the reciprocal of the zoom factor brings the region back to
                        // the input image's scale; with a factor of 0.5 the region doubles in both
                        // directions.
                        HOperatorSet.ZoomRegion(ho_shape_roi_aff, out ho_shape_roi_zoom,
                            1 / ExpGetGlobalVar_zoom_factor(), 1 / ExpGetGlobalVar_zoom_factor());
                    }
                    ho_match_CAMHOLE_region.Dispose();
                    // The hole region is grown by the global dilation radius before it is
                    // returned.
                    HOperatorSet.DilationCircle(ho_shape_roi_zoom, out ho_match_CAMHOLE_region,
                        ExpGetGlobalVar_hole_dilation());
                    hv_matching_CAMHOLE_info.Dispose();
                    hv_matching_CAMHOLE_info = 1;
                }
                else
                {
                    // On the no-match path an empty region keeps the output a valid object for
                    // callers that dispose or combine it.
                    ho_match_CAMHOLE_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_match_CAMHOLE_region);
                    hv_matching_CAMHOLE_info.Dispose();
                    hv_matching_CAMHOLE_info = -1;
                }
                // Success path: release every intermediate, while the region and info outputs are
                // left to the caller.
                ho_GrayImage5.Dispose();
                ho_shape_roi_excute.Dispose();
                ho_shape_roi_backup.Dispose();
                ho_shape_roi_aff.Dispose();
                ho_shape_roi_zoom.Dispose();

                hv_shape_model_info.Dispose();
                hv_shape_model.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Angle.Dispose();
                hv_Score.Dispose();
                hv_shape_model_center_roi_row.Dispose();
                hv_shape_model_center_roi_col.Dispose();
                hv_vanishPoint_HomMat2D_nor_backup.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the intermediates are released and the exception is passed on.
                ho_GrayImage5.Dispose();
                ho_shape_roi_excute.Dispose();
                ho_shape_roi_backup.Dispose();
                ho_shape_roi_aff.Dispose();
                ho_shape_roi_zoom.Dispose();

                hv_shape_model_info.Dispose();
                hv_shape_model.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Angle.Dispose();
                hv_Score.Dispose();
                hv_shape_model_center_roi_row.Dispose();
                hv_shape_model_center_roi_col.Dispose();
                hv_vanishPoint_HomMat2D_nor_backup.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
