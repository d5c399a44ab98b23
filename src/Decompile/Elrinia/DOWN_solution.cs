/*
 * Finds edge defects on a part and locates a hole region by shape matching, using HALCON region
 * and matching operators. Extract_boundry_break builds a band around a standard edge region,
 * thresholds the image inside it and compares the result with the edge. It returns two merged
 * regions: gaps where no thresholded material covers the edge, and material that fills the edge's
 * largest concavity. Extract_CAMHOLE_region matches a stored shape model in a zoomed copy of the
 * image, moves a stored ROI onto the match and scales it back to the original image size. Both
 * methods read thresholds, models and ROIs through global-variable accessors, dispose their local
 * intermediates whether they succeed or throw, and rethrow any HalconException.
 */
using System.Collections.Generic;
using HalconDotNet;

namespace Elrinia
{
    partial class DOWN_solution
    {
        /// <summary>
        /// Writes both outputs as single merged regions. ho_standard_edge is the expected edge,
        /// ho_groove_region is excluded from the edge and later added back as known material, and
        /// ho_boundary_of_2d is cut out of both results before components are selected.
        /// </summary>
        public void Extract_boundry_break(HObject ho_pre_image, HObject ho_standard_edge, HObject ho_groove_region, HObject ho_boundary_of_2d, out HObject ho_break_region, out HObject ho_overpink_region, HTuple hv_Handling_direction, HTuple hv_HomMat2D, HTuple hv_HomMat2D1)
        {
            // Stack for temporary objects 
            HObject[] OTemp = new HObject[20];

            // Local iconic variables 

            HObject ho_ROI_0 = null;
            HObject ho_RegionDifference, ho_RegionDilation = null, ho_ImageReduced = null;
            HObject ho_Regions = null, ho_RegionUnion = null, ho_RegionFillUp = null;
            HObject ho_RegionDifference1 = null, ho_RegionDifference2 = null;
            HObject ho_RegionOpening = null, ho_ConnectedRegions = null;
            HObject ho_SelectedRegions = null, ho_RegionFillUp1 = null, ho_regionConvex = null;
            HObject ho_RegionDifference4 = null, ho_RegionOpening1 = null, ho_ConnectedRegions1 = null;
            HObject ho_RegionFeatures = null, ho_regionConvex1 = null;
            HObject ho_RegionDifference5 = null, ho_RegionOpening2 = null, ho_ConnectedRegions2 = null;
            HObject ho_RegionFeatures1 = null, ho_RegionDifference6 = null, ho_RegionOpening3 = null;
            HObject ho_ConnectedRegions3 = null;
            HObject ho_SelectedRegions2 = null;

            // Local control variables 

            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Phi = new HTuple(), hv_Length1 = new HTuple();
            HTuple hv_Length2 = new HTuple(), hv_Area = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_Area1 = new HTuple(), hv_Row2 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_Area2 = new HTuple();
            HTuple hv_Area3 = new HTuple(), hv_Area4 = new HTuple();
            HTuple hv_Area5 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_break_region);
            HOperatorSet.GenEmptyObj(out ho_overpink_region);
            HOperatorSet.GenEmptyObj(out ho_ROI_0);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference1);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference2);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp1);
            HOperatorSet.GenEmptyObj(out ho_regionConvex);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference4);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_RegionFeatures);
            HOperatorSet.GenEmptyObj(out ho_regionConvex1);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference5);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening2);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_RegionFeatures1);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference6);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening3);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions3);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions2);
            try
            {
                // Each HTuple is disposed before an operator writes to it through an out
                // parameter, because the old tuple would otherwise keep its unmanaged memory until
                // finalization.
                hv_Row.Dispose(); hv_Column.Dispose(); hv_Phi.Dispose(); hv_Length1.Dispose(); hv_Length2.Dispose();
                HOperatorSet.SmallestRectangle2(ho_standard_edge, out hv_Row, out hv_Column,
                    out hv_Phi, out hv_Length1, out hv_Length2);
                // The search ROI is the edge's smallest enclosing rotated rectangle, shifted 200
                // rows and widened by 200 on each half-length. With direction 2 and an edge
                // centred at row 500, the ROI is centred at row 700; any other direction centres
                // it at row 300.
                if ((int)(new HTuple(hv_Handling_direction.TupleEqual(2))) != 0)
                {
                    // The helper disposes the temporary tuples made by expressions such as hv_Row
                    // + 200 when the block ends.
                    using (new HDevDisposeHelper())
                    {
                        ho_ROI_0.Dispose();
                        HOperatorSet.GenRectangle2(out ho_ROI_0, hv_Row + 200, hv_Column, hv_Phi, hv_Length1 + 200,
                          hv_Length2 + 200);
                    }
                }
                else
                {
                    using (new HDevDisposeHelper())
                    {
                        ho_ROI_0.Dispose();
                        HOperatorSet.GenRectangle2(out ho_ROI_0, hv_Row - 200, hv_Column, hv_Phi, hv_Length1 + 200,
                          hv_Length2 + 200);
                    }
                }
                hv_Area.Dispose();
                // Despite its name, this value is used only as the dilation radius that turns the
                // edge into a band about 50 pixels wide on each side.
                hv_Area = 50.5;
                //1包全部区域
                ho_RegionDifference.Dispose();
                // The edge without the groove is the reference that the break check compares
                // against later.
                HOperatorSet.Difference(ho_standard_edge, ho_groove_region, out ho_RegionDifference
                    );
                ho_RegionDilation.Dispose();
                HOperatorSet.DilationCircle(ho_RegionDifference, out ho_RegionDilation, hv_Area);
                ho_RegionDifference1.Dispose();
                // The result is an intersection, not a difference: the band is clipped to the
                // shifted ROI so that only one side of the edge is searched.
                HOperatorSet.Intersection(ho_ROI_0, ho_RegionDilation, out ho_RegionDifference1
                    );
                ho_ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(ho_pre_image, ho_RegionDifference1, out ho_ImageReduced
                    );
                ho_Regions.Dispose();
                // Pixels whose gray values lie within the global min and max threshold inside the
                // clipped band count as material.
                HOperatorSet.Threshold(ho_ImageReduced, out ho_Regions, ExpGetGlobalVar_min_threshold(),
                    ExpGetGlobalVar_max_threshold());
                ho_RegionUnion.Dispose();
                // The groove is added to the material so that a hole bounded partly by the groove
                // can still be closed by the fill step.
                HOperatorSet.Union2(ho_groove_region, ho_Regions, out ho_RegionUnion);
                {
                    HObject ExpTmpOutVar_0;
                    // Union1 merges all parts into one region. FillUp then closes its holes as a
                    // whole, rather than filling each part separately.
                    HOperatorSet.Union1(ho_RegionUnion, out ExpTmpOutVar_0);
                    ho_RegionUnion.Dispose();
                    ho_RegionUnion = ExpTmpOutVar_0;
                }
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.FillUp(ho_RegionUnion, out ExpTmpOutVar_0);
                    ho_RegionUnion.Dispose();
                    ho_RegionUnion = ExpTmpOutVar_0;
                }
                ho_RegionFillUp.Dispose();
                // Removing the groove again leaves only the filled material outside it. This
                // region feeds both the break check and, after another fill, the concavity check.
                HOperatorSet.Difference(ho_RegionUnion, ho_groove_region, out ho_RegionFillUp);
                ho_RegionDifference2.Dispose();
                // Edge pixels not covered by filled material are the candidate breaks. For
                // example, a 3-pixel gap in the material along a covered edge stays here as a
                // short piece of edge.
                HOperatorSet.Difference(ho_RegionDifference, ho_RegionFillUp, out ho_RegionDifference2
                    );
                ho_RegionOpening.Dispose();
                // An opening with radius 1.0 removes pieces narrower than about two pixels before
                // components are measured.
                HOperatorSet.OpeningCircle(ho_RegionDifference2, out ho_RegionOpening, 1.0);
                {
                    HObject ExpTmpOutVar_0;
                    // The 2D boundary is removed after the opening, so its pixels can never appear
                    // in the break output.
                    HOperatorSet.Difference(ho_RegionOpening, ho_boundary_of_2d, out ExpTmpOutVar_0
                        );
                    ho_RegionOpening.Dispose();
                    ho_RegionOpening = ExpTmpOutVar_0;
                }
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_RegionOpening, out ho_ConnectedRegions);
                ho_SelectedRegions.Dispose();
                // Only components whose largest inscribed circle reaches the global minimum radius
                // are kept. The upper bound of 5000000 is far larger than any region, so in
                // practice it sets no limit.
                HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "inner_radius",
                    "and", ExpGetGlobalVar_break_inner_radius_min(), 5000000);
                hv_Area1.Dispose();
                hv_Area1 = 1.5;
                ho_break_region.Dispose();
                // Kept breaks are grown by 1.5 pixels and merged into one region. If no component
                // passes the selection, the output is an empty region.
                HOperatorSet.DilationCircle(ho_SelectedRegions, out ho_break_region, hv_Area1);
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union1(ho_break_region, out ExpTmpOutVar_0);
                    ho_break_region.Dispose();
                    ho_break_region = ExpTmpOutVar_0;
                }
                ho_RegionFillUp1.Dispose();
                // A second fill is applied to the material region before its convex hull is taken.
                // This keeps interior holes from being counted as concavities.
                HOperatorSet.FillUp(ho_RegionFillUp, out ho_RegionFillUp1);
                ho_regionConvex.Dispose();
                // The convex hull minus the edge gives the edge's concave pockets. The opening
                // with radius 2.5 removes thin slivers along straight sides.
                HOperatorSet.ShapeTrans(ho_standard_edge, out ho_regionConvex, "convex");
                ho_RegionDifference4.Dispose();
                HOperatorSet.Difference(ho_regionConvex, ho_standard_edge, out ho_RegionDifference4
                    );
                ho_RegionOpening1.Dispose();
                HOperatorSet.OpeningCircle(ho_RegionDifference4, out ho_RegionOpening1, 2.5);
                ho_ConnectedRegions1.Dispose();
                HOperatorSet.Connection(ho_RegionOpening1, out ho_ConnectedRegions1);
                hv_Area2.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                // Areas of all pockets are measured, and the selection keeps those whose area is
                // at least the maximum. So only the largest pocket survives, or several if they
                // tie.
                HOperatorSet.AreaCenter(ho_ConnectedRegions1, out hv_Area2, out hv_Row1, out hv_Column1);
                using (new HDevDisposeHelper())
                {
                    ho_RegionFeatures.Dispose();
                    HOperatorSet.SelectShape(ho_ConnectedRegions1, out ho_RegionFeatures, "area",
                        "and", hv_Area2.TupleMax(), 2000000000000);
                }
                ho_regionConvex1.Dispose();
                // The same largest-pocket extraction is repeated on the filled material, so the
                // edge's largest pocket can be compared with the material's largest pocket.
                HOperatorSet.ShapeTrans(ho_RegionFillUp1, out ho_regionConvex1, "convex");
                ho_RegionDifference5.Dispose();
                HOperatorSet.Difference(ho_regionConvex1, ho_RegionFillUp1, out ho_RegionDifference5
                    );
                ho_RegionOpening2.Dispose();
                HOperatorSet.OpeningCircle(ho_RegionDifference5, out ho_RegionOpening2, 2.5);
                ho_ConnectedRegions2.Dispose();
                HOperatorSet.Connection(ho_RegionOpening2, out ho_ConnectedRegions2);
                hv_Area3.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
                HOperatorSet.AreaCenter(ho_ConnectedRegions2, out hv_Area3, out hv_Row2, out hv_Column2);
                using (new HDevDisposeHelper())
                {
                    ho_RegionFeatures1.Dispose();
                    HOperatorSet.SelectShape(ho_ConnectedRegions2, out ho_RegionFeatures1, "area",
                        "and", hv_Area3.TupleMax(), 2000000000000);
                }
                ho_RegionDifference6.Dispose();
                // What remains of the edge's pocket after removing the material's pocket is space
                // the material fills where the edge expects a gap.
                HOperatorSet.Difference(ho_RegionFeatures, ho_RegionFeatures1, out ho_RegionDifference6
                    );
                ho_RegionOpening3.Dispose();
                HOperatorSet.OpeningCircle(ho_RegionDifference6, out ho_RegionOpening3, 1.0);
                {
                    HObject ExpTmpOutVar_0;
                    // As in the break path, the opening and boundary removal come first and the 2D
                    // boundary is subtracted last, before components are split.
                    HOperatorSet.Difference(ho_RegionOpening3, ho_boundary_of_2d, out ExpTmpOutVar_0
                        );
                    ho_RegionOpening3.Dispose();
                    ho_RegionOpening3 = ExpTmpOutVar_0;
                }
                ho_ConnectedRegions3.Dispose();
                HOperatorSet.Connection(ho_RegionOpening3, out ho_ConnectedRegions3);
                hv_Area4.Dispose();
                hv_Area4 = 0.75;
                ho_SelectedRegions2.Dispose();
                // The same global minimum inner radius as for breaks filters these components. The
                // much larger upper bound still sets no practical limit.
                HOperatorSet.SelectShape(ho_ConnectedRegions3, out ho_SelectedRegions2, "inner_radius",
                    "and", ExpGetGlobalVar_break_inner_radius_min(), 5000000000);
                hv_Area5.Dispose();
                hv_Area5 = 0.75;
                ho_overpink_region.Dispose();
                // This dilation uses 0.75 pixels, not the 1.5 used for breaks, so overpink regions
                // grow less before being merged into one output region.
                HOperatorSet.DilationCircle(ho_SelectedRegions2, out ho_overpink_region, hv_Area5
                    );
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union1(ho_overpink_region, out ExpTmpOutVar_0);
                    ho_overpink_region.Dispose();
                    ho_overpink_region = ExpTmpOutVar_0;
                }
                // Only locals are released here. The two outputs stay alive and must be disposed
                // by the caller.
                ho_ROI_0.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionDilation.Dispose();
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_RegionUnion.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionDifference1.Dispose();
                ho_RegionDifference2.Dispose();
                ho_RegionOpening.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionFillUp1.Dispose();
                ho_regionConvex.Dispose();
                ho_RegionDifference4.Dispose();
                ho_RegionOpening1.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_RegionFeatures.Dispose();
                ho_regionConvex1.Dispose();
                ho_RegionDifference5.Dispose();
                ho_RegionOpening2.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_RegionFeatures1.Dispose();
                ho_RegionDifference6.Dispose();
                ho_RegionOpening3.Dispose();
                ho_ConnectedRegions3.Dispose();
                ho_SelectedRegions2.Dispose();

                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Area.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Area1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Area2.Dispose();
                hv_Area3.Dispose();
                hv_Area4.Dispose();
                hv_Area5.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the same locals are released before rethrowing. The outputs
                // keep whatever they held when the failure happened.
                ho_ROI_0.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionDilation.Dispose();
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_RegionUnion.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionDifference1.Dispose();
                ho_RegionDifference2.Dispose();
                ho_RegionOpening.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionFillUp1.Dispose();
                ho_regionConvex.Dispose();
                ho_RegionDifference4.Dispose();
                ho_RegionOpening1.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_RegionFeatures.Dispose();
                ho_regionConvex1.Dispose();
                ho_RegionDifference5.Dispose();
                ho_RegionOpening2.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_RegionFeatures1.Dispose();
                ho_RegionDifference6.Dispose();
                ho_RegionOpening3.Dispose();
                ho_ConnectedRegions3.Dispose();
                ho_SelectedRegions2.Dispose();

                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Area.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Area1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Area2.Dispose();
                hv_Area3.Dispose();
                hv_Area4.Dispose();
                hv_Area5.Dispose();

                throw HDevExpDefaultException;
            }
        }

        //拍照位修边找点位匹配
        public void Extract_CAMHOLE_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_CAMHOLE_region, out HTuple hv_matching_CAMHOLE_info)
        {

            // Local iconic variables 

            HObject ho_ImageZoomed, ho_Rectangle1 = null, ho_Rectangle2 = null;
            HObject ho_RegionAffineTrans = null;
            HObject ho_RegionZoom = null;

            // Local control variables 

            HTuple hv_model_use_shape_id = new HTuple(), hv_ShapeModelID = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_Angle = new HTuple(), hv_Score = new HTuple();
            HTuple hv_Area = new HTuple(), hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_HomMat2D = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_match_CAMHOLE_region);
            HOperatorSet.GenEmptyObj(out ho_ImageZoomed);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            HOperatorSet.GenEmptyObj(out ho_Rectangle2);
            HOperatorSet.GenEmptyObj(out ho_RegionAffineTrans);
            HOperatorSet.GenEmptyObj(out ho_RegionZoom);
            hv_matching_CAMHOLE_info = new HTuple();
            try
            {
                hv_model_use_shape_id.Dispose();
                hv_model_use_shape_id = 1;
                hv_ShapeModelID.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The model is taken from index 5, the sixth entry, of the global shape model
                    // tuple.
                    hv_ShapeModelID = ExpGetGlobalVar_shape_models().TupleSelect(5);
                }
                ho_ImageZoomed.Dispose();
                // The image is scaled by the global zoom factor in both directions, so all match
                // coordinates below are in zoomed-image pixels.
                HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_ImageZoomed, ExpGetGlobalVar_zoom_factor(),
                    ExpGetGlobalVar_zoom_factor(), "constant");
                //获取模板进行匹配（必须中间小， 外面大的结构才可以）
                using (new HDevDisposeHelper())
                {
                    hv_Row1.Dispose(); hv_Column1.Dispose(); hv_Angle.Dispose(); hv_Score.Dispose();
                    // Matching searches angles from -30 to +30 degrees for a single match, with
                    // minimum score 0.001, max overlap 0.4, no subpixel refinement, 10 pyramid
                    // levels and greediness 0.9. The real acceptance test is the 0.4 score check
                    // below.
                    HOperatorSet.FindShapeModel(ho_ImageZoomed, hv_ShapeModelID, (new HTuple(-30)).TupleRad()
                        , (new HTuple(60)).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9, out hv_Row1,
                        out hv_Column1, out hv_Angle, out hv_Score);
                }
                //匹配上之后便利出匹配到的区域进行赋值
                if ((int)(new HTuple(hv_Score.TupleGreaterEqual(0.4))) != 0)
                {
                    //匹配到了
                    ho_Rectangle1.Dispose();
                    // SelectObj counts from 1, so these are the 11th and 12th global shape ROIs.
                    // The first provides the reference point, and the second is the region that
                    // gets moved.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_Rectangle1, 11);
                    ho_Rectangle2.Dispose();
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_Rectangle2, 12);
                    hv_Row.Dispose(); hv_Column.Dispose(); hv_Area.Dispose();
                    // The centroid of the first ROI at angle 0 is the reference pose. The rigid
                    // transform maps it onto the matched row, column and angle, so the second ROI
                    // keeps its offset from the first ROI after moving.
                    HOperatorSet.AreaCenter(ho_Rectangle1, out hv_Area, out hv_Row, out hv_Column);
                    hv_HomMat2D.Dispose();
                    HOperatorSet.VectorAngleToRigid(hv_Row, hv_Column, 0, hv_Row1, hv_Column1,
                        hv_Angle, out hv_HomMat2D);
                    ho_RegionAffineTrans.Dispose();
                    // The ROIs are moved in zoomed-image coordinates, because that is where the
                    // match was found.
                    HOperatorSet.AffineTransRegion(ho_Rectangle2, out ho_RegionAffineTrans, hv_HomMat2D,
                        "nearest_neighbor");
                    using (new HDevDisposeHelper())
                    {
                        ho_RegionZoom.Dispose();
                        // Scaling by the reciprocal zoom factor returns the region to the original
                        // image scale. For example, with a factor of 0.5 the region is scaled by
                        // 2.
                        HOperatorSet.ZoomRegion(ho_RegionAffineTrans, out ho_RegionZoom, 1 / ExpGetGlobalVar_zoom_factor(),
                          1 / ExpGetGlobalVar_zoom_factor());
                    }

                    ho_match_CAMHOLE_region.Dispose();
                    // The mapped region is grown by the global hole dilation radius to form the
                    // returned match region.
                    HOperatorSet.DilationCircle(ho_RegionZoom, out ho_match_CAMHOLE_region, ExpGetGlobalVar_hole_dilation()
                        );
                    hv_matching_CAMHOLE_info.Dispose();
                    // Info is 1 on a match and -1 otherwise. Callers can tell the two cases apart
                    // this way, since a failed match also returns an empty region.
                    hv_matching_CAMHOLE_info = 1;
                }
                else
                {
                    //没匹配上
                    ho_match_CAMHOLE_region.Dispose();
                    // The earlier empty region is replaced with a new empty one, so the output is
                    // always a fresh object on this path.
                    HOperatorSet.GenEmptyObj(out ho_match_CAMHOLE_region);

                    hv_matching_CAMHOLE_info.Dispose();
                    hv_matching_CAMHOLE_info = -1;
                }
                // The zoomed image and intermediate regions are released on success. The match
                // region and info tuple belong to the caller.
                ho_ImageZoomed.Dispose();
                ho_Rectangle1.Dispose();
                ho_Rectangle2.Dispose();
                ho_RegionAffineTrans.Dispose();
                ho_RegionZoom.Dispose();

                hv_model_use_shape_id.Dispose();
                hv_ShapeModelID.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Angle.Dispose();
                hv_Score.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_HomMat2D.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the locals are released and the exception is rethrown. The
                // outputs keep whatever they held when the error occurred.
                ho_ImageZoomed.Dispose();
                ho_Rectangle1.Dispose();
                ho_Rectangle2.Dispose();
                ho_RegionAffineTrans.Dispose();
                ho_RegionZoom.Dispose();

                hv_model_use_shape_id.Dispose();
                hv_ShapeModelID.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Angle.Dispose();
                hv_Score.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_HomMat2D.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
