/*
 * Four HALCON region routines share one pattern: each creates its iconic variables as empty
 * objects, disposes every object before overwriting it, and on a HalconException releases its
 * locals and rethrows. The first groups line fragments whose oriented, grown shapes touch and
 * bridges the larger groups into solid areas. The second finds a shape model in a zoomed image and
 * projects two stored ROIs onto the match. The third narrows an image's domain by cutting away
 * dark components that span nearly the whole image, and the fourth keeps the parts of two region
 * sets that enclose their overlap. Tuning values and stored models come from the class's
 * ExpGetGlobalVar_ accessors, and the routines do not call one another here.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class DOWN_solution
    {

        // Short Description: DOWN_DETECT_LINE代码转c#版 
        public void Line_cluster(HObject ho_Line_Region_Raw, out HObject ho_Line_Region_RawOut)
        {



            // Local iconic variables 

            HObject ho_Region_Union1, ho_Blank_Region, ho_Line_Region;
            // Line_cluster returns the union of all input fragments plus filled bridge regions
            // that join fragments lying near one another along their own direction. Each fragment
            // is grown by an oriented rectangle, grown shapes that touch form one cluster, and
            // only clusters holding at least the configured number of original fragments get
            // bridged.
            HObject ho_SingleRegion = null, ho_ImgRectangle2 = null;
            HObject ho_RegionDilation = null, ho_Region1 = null;
            HObject ho_ConnectedRegions = null, ho_ConnectedRegions0 = null;
            HObject ho_Region1_connect_Union = null, ho_ConnectedRegions1 = null;
            HObject ho_SortRegion = null, ho_RegionUnion = null;
            HObject ho_SelectedRegion1 = null, ho_BondRectangle2 = null;

            // Local control variables 

            HTuple hv_line_extend_distance = new HTuple(), hv_Line_cluster_thresh = new HTuple();
            HTuple hv_RectParam = new HTuple(), hv_Settings = new HTuple();
            HTuple hv_Area = new HTuple(), hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Number3 = new HTuple(), hv_I = new HTuple(), hv_Row1 = new HTuple();
            HTuple hv_Column1 = new HTuple(), hv_Phi1 = new HTuple(), hv_Length11 = new HTuple();
            HTuple hv_Length21 = new HTuple(), hv_Number = new HTuple(), hv_I1 = new HTuple();
            HTuple hv_SelectNum = new HTuple(), hv_J = new HTuple();
            HTuple hv_RowBond = new HTuple(), hv_ColumnBond = new HTuple(), hv_PhiBond = new HTuple();
            HTuple hv_Length1Bond = new HTuple(), hv_Length2Bond = new HTuple();
            HTuple hv_Area2 = new HTuple(), hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Line_Region_RawOut);
            // Every iconic variable starts as an empty object so that the Dispose before each
            // reassignment, and the cleanup in both try and catch, never act on an unset
            // reference.
            HOperatorSet.GenEmptyObj(out ho_Region_Union1);
            HOperatorSet.GenEmptyObj(out ho_Blank_Region);
            HOperatorSet.GenEmptyObj(out ho_Line_Region);
            HOperatorSet.GenEmptyObj(out ho_SingleRegion);
            HOperatorSet.GenEmptyObj(out ho_ImgRectangle2);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation);
            HOperatorSet.GenEmptyObj(out ho_Region1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions0);
            HOperatorSet.GenEmptyObj(out ho_Region1_connect_Union);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SortRegion);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegion1);
            HOperatorSet.GenEmptyObj(out ho_BondRectangle2);
            try
            {
                ho_Line_Region_RawOut.Dispose();
                ho_Line_Region_RawOut = new HObject(ho_Line_Region_Raw);
                //写入全局变量

                hv_line_extend_distance = ExpGetGlobalVar_Line_Cluster().TupleSelect(
                    2);

                // The cluster settings tuple is read by position: index 2 is the half-length along
                // each fragment's axis, index 3 the half-width across it, index 1 the minimum
                // fragment count a cluster needs, and index 0 goes into hv_Settings.
                hv_Line_cluster_thresh = ExpGetGlobalVar_Line_Cluster().TupleSelect(
                    3);

                hv_RectParam = ExpGetGlobalVar_Line_Cluster().TupleSelect(1);

                hv_Settings = ExpGetGlobalVar_Line_Cluster().TupleSelect(0);

                ho_Line_Region_RawOut.Dispose();
                // The output is reset to an empty object here, so when the union below has zero
                // area the method returns no regions at all.
                HOperatorSet.GenEmptyObj(out ho_Line_Region_RawOut);
                ho_Region_Union1.Dispose();
                // The merged input serves three roles: the area check, the mask that recovers
                // original fragments per cluster, and the base of the final output.
                HOperatorSet.Union1(ho_Line_Region_Raw, out ho_Region_Union1);
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_Region_Union1, out hv_Area, out hv_Row, out hv_Column);
                ho_Blank_Region.Dispose();
                HOperatorSet.GenEmptyRegion(out ho_Blank_Region);
                ho_Line_Region.Dispose();
                HOperatorSet.GenEmptyRegion(out ho_Line_Region);
                // An input with no pixels skips all clustering and leaves the output empty.
                if ((int)(new HTuple(hv_Area.TupleGreater(0))) != 0)
                {
                    //计算区域数量
                    hv_Number3.Dispose();
                    HOperatorSet.CountObj(ho_Line_Region_Raw, out hv_Number3);
                    HTuple end_val6 = hv_Number3;
                    HTuple step_val6 = 1;
                    // HALCON object indices start at 1, so the loop covers 1 to Number3 inclusive;
                    // with zero objects Continue fails at once and the loop does not run.
                    for (hv_I = 1; hv_I.Continue(end_val6, step_val6); hv_I = hv_I.TupleAdd(step_val6))
                    {
                        ho_SingleRegion.Dispose();
                        HOperatorSet.SelectObj(ho_Line_Region_Raw, out ho_SingleRegion, hv_I);
                        hv_Row1.Dispose();
                        hv_Column1.Dispose();
                        hv_Phi1.Dispose();
                        hv_Length11.Dispose();
                        hv_Length21.Dispose();
                        // Only the centre and the main-axis angle Phi1 of the fragment feed the
                        // structuring element below.
                        HOperatorSet.SmallestRectangle2(ho_SingleRegion, out hv_Row1, out hv_Column1,
                            out hv_Phi1, out hv_Length11, out hv_Length21);
                        ho_ImgRectangle2.Dispose();
                        // The structuring rectangle takes the fragment's angle, with half-length
                        // line_extend_distance along the axis and half-width Line_cluster_thresh
                        // across it. For example, values 20 and 5 give a rectangle about 40 by 10
                        // px, so the fragment spreads far more along its own direction than
                        // sideways.
                        HOperatorSet.GenRectangle2(out ho_ImgRectangle2, hv_Row1, hv_Column1, hv_Phi1,
                            hv_line_extend_distance, hv_Line_cluster_thresh);
                        ho_RegionDilation.Dispose();
                        HOperatorSet.Dilation1(ho_SingleRegion, ho_ImgRectangle2, out ho_RegionDilation,
                            1);
                        {
                            HObject ExpTmpOutVar_0;
                            // Union2 writes into a temporary, and the old Line_Region is disposed
                            // before its handle is replaced; every accumulate step below repeats
                            // this pattern so that no object is lost or read after release.
                            HOperatorSet.Union2(ho_Line_Region, ho_RegionDilation, out ExpTmpOutVar_0);
                            ho_Line_Region.Dispose();
                            ho_Line_Region = ExpTmpOutVar_0;
                        }
                    }
                    ho_Region1.Dispose();
                    HOperatorSet.Union1(ho_Line_Region, out ho_Region1);
                    ho_ConnectedRegions.Dispose();
                    // Connection splits the merged grown shapes into clusters, so fragments whose
                    // grown shapes touch or overlap fall into one component.
                    HOperatorSet.Connection(ho_Region1, out ho_ConnectedRegions);
                    hv_Number.Dispose();
                    HOperatorSet.CountObj(ho_ConnectedRegions, out hv_Number);
                    HTuple end_val36 = hv_Number;
                    HTuple step_val36 = 1;
                    // Each iteration handles one cluster, again with 1-based indices.
                    for (hv_I1 = 1; hv_I1.Continue(end_val36, step_val36); hv_I1 = hv_I1.TupleAdd(step_val36))
                    {
                        //取每一个区域
                        ho_ConnectedRegions0.Dispose();
                        HOperatorSet.SelectObj(ho_ConnectedRegions, out ho_ConnectedRegions0, hv_I1);
                        //求交集
                        ho_Region1_connect_Union.Dispose();
                        // Intersecting a cluster with the ungrown union recovers only the original
                        // fragment pixels inside it. Connection then splits them into separate
                        // pieces, so SelectNum counts the fragments in the cluster, and fragments
                        // that already touched in the input count as one.
                        HOperatorSet.Intersection(ho_ConnectedRegions0, ho_Region_Union1, out ho_Region1_connect_Union);
                        ho_ConnectedRegions1.Dispose();
                        HOperatorSet.Connection(ho_Region1_connect_Union, out ho_ConnectedRegions1);
                        hv_SelectNum.Dispose();
                        HOperatorSet.CountObj(ho_ConnectedRegions1, out hv_SelectNum);
                        // Clusters with fewer than RectParam fragments are not bridged, but their
                        // fragments still reach the output through Region_Union1. For example,
                        // with RectParam 3 a cluster of two fragments is left as it is.
                        if ((int)(new HTuple(hv_SelectNum.TupleGreaterEqual(hv_RectParam))) != 0)
                        {
                            ho_SortRegion.Dispose();
                            // Sorting by the column of each upper-left point, ascending ("true"),
                            // makes the bridging run from the leftmost fragment to the rightmost.
                            HOperatorSet.SortRegion(ho_ConnectedRegions1, out ho_SortRegion, "upper_left",
                                "true", "column");
                            ho_RegionUnion.Dispose();
                            HOperatorSet.GenEmptyRegion(out ho_RegionUnion);
                            ho_SelectedRegion1.Dispose();
                            // The first fragment seeds the accumulated union. The loop below
                            // starts at index 2, so with a SelectNum of 1 it does not run and the
                            // cluster is just that fragment.
                            HOperatorSet.SelectObj(ho_SortRegion, out ho_SelectedRegion1, 1);
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Union2(ho_RegionUnion, ho_SelectedRegion1, out ExpTmpOutVar_0);
                                ho_RegionUnion.Dispose();
                                ho_RegionUnion = ExpTmpOutVar_0;
                            }
                            HTuple end_val50 = hv_SelectNum;
                            HTuple step_val50 = 1;
                            for (hv_J = 2; hv_J.Continue(end_val50, step_val50); hv_J = hv_J.TupleAdd(step_val50))
                            {
                                ho_SelectedRegion1.Dispose();
                                HOperatorSet.SelectObj(ho_SortRegion, out ho_SelectedRegion1, hv_J);
                                {
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.Union2(ho_RegionUnion, ho_SelectedRegion1, out ExpTmpOutVar_0);
                                    ho_RegionUnion.Dispose();
                                    ho_RegionUnion = ExpTmpOutVar_0;
                                }
                                hv_RowBond.Dispose();
                                hv_ColumnBond.Dispose();
                                hv_PhiBond.Dispose();
                                hv_Length1Bond.Dispose();
                                hv_Length2Bond.Dispose();
                                // The newly added fragment's own angle orients the closing
                                // element, so each bridge follows the direction of that fragment.
                                HOperatorSet.SmallestRectangle2(ho_SelectedRegion1, out hv_RowBond, out hv_ColumnBond,
                                    out hv_PhiBond, out hv_Length1Bond, out hv_Length2Bond);
                                ho_BondRectangle2.Dispose();
                                // The closing rectangle has half-lengths of twice
                                // line_extend_distance along the axis and 2*Line_cluster_thresh +
                                // 100 across it. With 20 and 5 that is about 80 by 220 px. This is
                                // much wider than the grouping element, so it can bridge fragments
                                // lying side by side as well as end to end.
                                HOperatorSet.GenRectangle2(out ho_BondRectangle2, hv_RowBond, hv_ColumnBond,
                                    hv_PhiBond, 2 * hv_line_extend_distance, 2 * hv_Line_cluster_thresh + 100);
                                {
                                    HObject ExpTmpOutVar_0;
                                    // Closing is a dilation followed by an erosion with the same
                                    // element, and it is applied to the whole accumulated union.
                                    // Gaps narrower than the element are filled, and earlier
                                    // bridges are closed again with the newest fragment's
                                    // orientation.
                                    HOperatorSet.Closing(ho_RegionUnion, ho_BondRectangle2, out ExpTmpOutVar_0);
                                    ho_RegionUnion.Dispose();
                                    ho_RegionUnion = ExpTmpOutVar_0;
                                }
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                // Bridged clusters accumulate in Blank_Region across all clusters.
                                HOperatorSet.Union2(ho_Blank_Region, ho_RegionUnion, out ExpTmpOutVar_0);
                                ho_Blank_Region.Dispose();
                                ho_Blank_Region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                // FillUp makes any area enclosed by the bridges solid, so pockets
                                // between bridged fragments become part of the result.
                                HOperatorSet.FillUp(ho_Blank_Region, out ExpTmpOutVar_0);
                                ho_Blank_Region.Dispose();
                                ho_Blank_Region = ExpTmpOutVar_0;
                            }
                        }
                    }
                    hv_Area2.Dispose();
                    hv_Row2.Dispose();
                    hv_Column2.Dispose();
                    // Blank_Region has area only if at least one cluster passed the count check.
                    HOperatorSet.AreaCenter(ho_Blank_Region, out hv_Area2, out hv_Row2, out hv_Column2);
                    // When no cluster was bridged, the output is the union of the input fragments
                    // alone; otherwise the bridges are added to that union.
                    if ((int)(new HTuple(hv_Area2.TupleGreater(0))) != 0)
                    {
                        ho_Line_Region_RawOut.Dispose();
                        HOperatorSet.Union2(ho_Region_Union1, ho_Blank_Region, out ho_Line_Region_RawOut);
                    }
                    else
                    {
                        ho_Line_Region_RawOut.Dispose();
                        ho_Line_Region_RawOut = new HObject(ho_Region_Union1);
                    }
                }
                // Locals are released on the success path, but not the output object, which the
                // caller then holds.
                ho_Region_Union1.Dispose();
                ho_Blank_Region.Dispose();
                ho_Line_Region.Dispose();
                ho_SingleRegion.Dispose();
                ho_ImgRectangle2.Dispose();
                ho_RegionDilation.Dispose();
                ho_Region1.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_ConnectedRegions0.Dispose();
                ho_Region1_connect_Union.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SortRegion.Dispose();
                ho_RegionUnion.Dispose();
                ho_SelectedRegion1.Dispose();
                ho_BondRectangle2.Dispose();

                hv_line_extend_distance.Dispose();
                hv_Line_cluster_thresh.Dispose();
                hv_RectParam.Dispose();
                hv_Settings.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Number3.Dispose();
                hv_I.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Phi1.Dispose();
                hv_Length11.Dispose();
                hv_Length21.Dispose();
                hv_Number.Dispose();
                hv_I1.Dispose();
                hv_SelectNum.Dispose();
                hv_J.Dispose();
                hv_RowBond.Dispose();
                hv_ColumnBond.Dispose();
                hv_PhiBond.Dispose();
                hv_Length1Bond.Dispose();
                hv_Length2Bond.Dispose();
                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error every local is released before the exception is rethrown; the
                // output object is not disposed here.
                ho_Region_Union1.Dispose();
                ho_Blank_Region.Dispose();
                ho_Line_Region.Dispose();
                ho_SingleRegion.Dispose();
                ho_ImgRectangle2.Dispose();
                ho_RegionDilation.Dispose();
                ho_Region1.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_ConnectedRegions0.Dispose();
                ho_Region1_connect_Union.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SortRegion.Dispose();
                ho_RegionUnion.Dispose();
                ho_SelectedRegion1.Dispose();
                ho_BondRectangle2.Dispose();

                hv_line_extend_distance.Dispose();
                hv_Line_cluster_thresh.Dispose();
                hv_RectParam.Dispose();
                hv_Settings.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Number3.Dispose();
                hv_I.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Phi1.Dispose();
                hv_Length11.Dispose();
                hv_Length21.Dispose();
                hv_Number.Dispose();
                hv_I1.Dispose();
                hv_SelectNum.Dispose();
                hv_J.Dispose();
                hv_RowBond.Dispose();
                hv_ColumnBond.Dispose();
                hv_PhiBond.Dispose();
                hv_Length1Bond.Dispose();
                hv_Length2Bond.Dispose();
                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();

                throw HDevExpDefaultException;
            }
        }

        public void Match_boundry(HObject ho_pre_image, out HObject ho_match_COVER_region,
            out HObject ho_match_COVER_rectangle_region, HTuple hv_Handling_direction, out HTuple hv_matching_COVER_info)
        {




            // Local iconic variables 
            HObject ho_ImageZoom, ho_ROI_0 = null, ho_ROI_1 = null;
            // Match_boundry searches for one instance of the first stored shape model in a zoomed
            // copy of the image. When the best score is at least 0.4, it maps two stored ROIs onto
            // the match and scales them back to the unzoomed image. hv_matching_COVER_info returns
            // 1 for an accepted match and -1 otherwise.
            HObject ho_Horizontal_ROI = null, ho_COVER_ROI = null, ho_Covers0 = null;

            // Local control variables 

            HTuple model_handle = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column4 = new HTuple(), hv_Phi3 = new HTuple();
            HTuple hv_Score1 = new HTuple();
            HTuple hv_CenterRow = new HTuple(), hv_CenterCol = new HTuple(), hv_Area3 = new HTuple();
            HTuple hv_SmallMatchHomMat2D = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_match_COVER_region);
            HOperatorSet.GenEmptyObj(out ho_match_COVER_rectangle_region);
            HOperatorSet.GenEmptyObj(out ho_ImageZoom);
            HOperatorSet.GenEmptyObj(out ho_ROI_0);
            HOperatorSet.GenEmptyObj(out ho_ROI_1);
            HOperatorSet.GenEmptyObj(out ho_Horizontal_ROI);
            HOperatorSet.GenEmptyObj(out ho_COVER_ROI);
            HOperatorSet.GenEmptyObj(out ho_Covers0);
            hv_matching_COVER_info = new HTuple();
            try
            {
                //*****************************
                ho_ImageZoom.Dispose();
                // The image is scaled by the global zoom factor in both directions with constant
                // interpolation. The model and the stored ROIs must be in this zoomed frame,
                // because the pose is found here. For example, a factor of 0.5 turns a 2000 by
                // 1000 image into 1000 by 500.
                HOperatorSet.ZoomImageFactor(ho_pre_image, out ho_ImageZoom,
                    1 * ExpGetGlobalVar_zoom_factor(),
                    1 * ExpGetGlobalVar_zoom_factor() ,
                    "constant");
                //*****************************
                //模板匹配
                model_handle.Dispose();
                // Only the first handle in the stored model tuple is used.
                model_handle = ExpGetGlobalVar_shape_models().TupleSelect(0);
                hv_Row2.Dispose();
                hv_Column4.Dispose();
                hv_Phi3.Dispose();
                hv_Score1.Dispose();
                // The angle start of -30° and extent of 60° cover rotations from -30° to +30°. The
                // call asks for one match with a minimum score of 0.001, a maximum overlap of 0.4,
                // no subpixel refinement, 10 pyramid levels and greediness 0.9.
                HOperatorSet.FindShapeModel(ho_ImageZoom, model_handle, new HTuple(-30).TupleRad(), 
                    new HTuple(60).TupleRad(), 0.001,
                    1, 0.4, "none", 10, 0.9, out hv_Row2, out hv_Column4,
                    out hv_Phi3, out hv_Score1);
                // The very low search minimum lets a weak best match come back, and this check is
                // what accepts or rejects it at 0.4.
                if ((int)(new HTuple(hv_Score1.TupleGreaterEqual(0.4))) != 0)
                {
                    ho_ROI_0.Dispose();
                    // The first stored ROI, with its holes filled, supplies the reference point:
                    // its area centre is treated as where the model sits at angle 0.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_ROI_0, 1);
                    ho_ROI_1.Dispose();
                    HOperatorSet.FillUp(ho_ROI_0, out ho_ROI_1);
                    
                    ho_Horizontal_ROI.Dispose();
                    // The second stored ROI is the region projected onto the match as the cover
                    // region.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_Horizontal_ROI, 2);
                    hv_Area3.Dispose();
                    hv_CenterRow.Dispose();
                    hv_CenterCol.Dispose();
                    HOperatorSet.AreaCenter(ho_ROI_1, out hv_Area3, out hv_CenterRow, out hv_CenterCol);
                    hv_SmallMatchHomMat2D.Dispose();
                    // VectorAngleToRigid builds the rotation and translation that move the ROI
                    // centre at angle 0 to the found row, column and angle, so both ROIs land
                    // where the model was found.
                    HOperatorSet.VectorAngleToRigid(hv_CenterRow, hv_CenterCol, 0, hv_Row2,
                        hv_Column4, hv_Phi3, out hv_SmallMatchHomMat2D);
                    
                    ho_COVER_ROI.Dispose();
                    HOperatorSet.AffineTransRegion(ho_Horizontal_ROI, out ho_COVER_ROI, hv_SmallMatchHomMat2D, "nearest_neighbor");
                    ho_match_COVER_region.Dispose();
                    // Zooming by the reciprocal of the factor returns the region to original image
                    // coordinates; with a factor of 0.5 the region is scaled by 2.
                    HOperatorSet.ZoomRegion(ho_COVER_ROI, out ho_match_COVER_region, 1 / ExpGetGlobalVar_zoom_factor(), 1 / ExpGetGlobalVar_zoom_factor());
                    hv_matching_COVER_info.Dispose();
                    hv_matching_COVER_info = 1;

                    ho_Covers0.Dispose();
                    // The first ROI without hole filling is moved by the same transform and scaled
                    // back in the same way, giving the rectangle output.
                    HOperatorSet.AffineTransRegion(ho_ROI_0, out ho_Covers0, hv_SmallMatchHomMat2D, "nearest_neighbor");
                    ho_match_COVER_rectangle_region.Dispose();
                    HOperatorSet.ZoomRegion(ho_Covers0, out ho_match_COVER_rectangle_region, 1 / ExpGetGlobalVar_zoom_factor(), 1 / ExpGetGlobalVar_zoom_factor());
                }
                else
                {
                    // On a rejected match the cover region is reset to empty and the flag set to
                    // -1, while the rectangle output keeps its initial empty object.
                    ho_match_COVER_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_match_COVER_region);
                    hv_matching_COVER_info.Dispose();
                    hv_matching_COVER_info = -1;
                }
                

                ho_ImageZoom.Dispose();
                ho_ROI_0.Dispose();
                ho_ROI_1.Dispose();
                ho_Horizontal_ROI.Dispose();
                ho_COVER_ROI.Dispose();
                ho_Covers0.Dispose();

                model_handle.Dispose();
                hv_Row2.Dispose();
                hv_Column4.Dispose();
                hv_Phi3.Dispose();
                hv_Score1.Dispose();
                hv_CenterRow.Dispose();
                hv_CenterCol.Dispose();
                hv_SmallMatchHomMat2D.Dispose();
                hv_Area3.Dispose();
                
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_ImageZoom.Dispose();
                ho_ROI_0.Dispose();
                ho_ROI_1.Dispose();
                ho_Horizontal_ROI.Dispose();
                ho_COVER_ROI.Dispose();
                ho_Covers0.Dispose();

                model_handle.Dispose();
                hv_Row2.Dispose();
                hv_Column4.Dispose();
                hv_Phi3.Dispose();
                hv_Score1.Dispose();
                hv_CenterRow.Dispose();
                hv_CenterCol.Dispose();
                hv_SmallMatchHomMat2D.Dispose();
                hv_Area3.Dispose();
                
                throw HDevExpDefaultException;
            }
        }

        public void PRE_processing(HObject ho_Image, out HObject ho_pre_image)
        {




            // Local iconic variables 

            HObject ho_Region1, ho_ConnectedRegions = null, ho_RegionFillUp = null;
            // PRE_processing returns the input image with its domain reduced. It cuts away
            // components with gray values 0 to 230 that span almost the full width or height of
            // the image, after smoothing them with a circular closing.
            HObject ho_SelectedRegions = null, ho_RegionClosing = null;
            HObject ho_Rectangle = null, ho_ObjectsConcat = null;

            // Local control variables 

            HTuple hv_A = new HTuple(), hv_B = new HTuple(), hv_Width = new HTuple();
            HTuple hv_Height = new HTuple(), hv_CloseSize = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_pre_image);
            HOperatorSet.GenEmptyObj(out ho_Region1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionClosing);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_ObjectsConcat);

            try
            {
                hv_A.Dispose();
                hv_A = 0;
                hv_B.Dispose();
                hv_B = 230;
                hv_Width.Dispose();
                hv_Height.Dispose();
                // The image size sets both the span filter and the full-image rectangle below.
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                ho_Region1.Dispose();
                // Threshold keeps pixels with gray values from 0 through 230 inclusive.
                HOperatorSet.Threshold(ho_Image, out ho_Region1, hv_A, hv_B);
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_Region1, out ho_ConnectedRegions);
                ho_RegionFillUp.Dispose();
                // FillUp fills the holes in each component, so brighter spots enclosed by a dark
                // component count as part of it.
                HOperatorSet.FillUp(ho_ConnectedRegions, out ho_RegionFillUp);

                ho_SelectedRegions.Dispose();
                // A component is kept if its width lies in [Width-10, Width] or its height in
                // [Height-10, Height]. For a 2000 by 1500 image, that means widths of 1990 to 2000
                // or heights of 1490 to 1500.
                HOperatorSet.SelectShape(ho_RegionFillUp, out ho_SelectedRegions, new HTuple("width").TupleConcat(
                    "height"), "or", new HTuple(hv_Width - 10).TupleConcat(hv_Height - 10), new HTuple(hv_Width).TupleConcat(
                    hv_Height));
                hv_CloseSize.Dispose();
                hv_CloseSize = 50.5;
                ho_RegionClosing.Dispose();
                // A circular closing with radius 50.5 fills gaps and notches narrower than about
                // 101 px in the selected components, so the cut-out area has smoothed edges.
                HOperatorSet.ClosingCircle(ho_SelectedRegions, out ho_RegionClosing, hv_CloseSize);
                ho_Rectangle.Dispose();
                HOperatorSet.GenRectangle1(out ho_Rectangle, 0, 0, hv_Height, hv_Width);

                ho_ObjectsConcat.Dispose();
                // Subtracting the closed components from the full-image rectangle leaves the area
                // to keep. If no component was selected, the whole rectangle remains and the
                // domain is the full image.
                HOperatorSet.Difference(ho_Rectangle, ho_RegionClosing, out ho_ObjectsConcat);
                ho_pre_image.Dispose();
                // ReduceDomain keeps the pixel data but limits later operators on ho_pre_image to
                // the kept area.
                HOperatorSet.ReduceDomain(ho_Image, ho_ObjectsConcat, out ho_pre_image);
                ho_Region1.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();

                ho_SelectedRegions.Dispose();
                ho_RegionClosing.Dispose();
                ho_Rectangle.Dispose();
                ho_ObjectsConcat.Dispose();

                hv_A.Dispose();
                hv_B.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_CloseSize.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Region1.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();

                ho_SelectedRegions.Dispose();
                ho_RegionClosing.Dispose();
                ho_Rectangle.Dispose();
                ho_ObjectsConcat.Dispose();

                hv_A.Dispose();
                hv_B.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_CloseSize.Dispose();

                throw HDevExpDefaultException;
            }
        }

        // Local procedures 
        public void Select_overlap_region(HObject ho_region1, HObject ho_region2, out HObject ho_overlap_region)
        {


            // Local iconic variables 

            HObject ho_RegionUnion1 = null, ho_RegionUnion2 = null;
            // Select_overlap_region returns, as one region, the filled components of the combined
            // inputs that fully enclose part of the area where the two inputs overlap.
            HObject ho_RegionUnion = null, ho_RegionFillUp = null;
            HObject ho_RegionIntersection = null, ho_RegionErosion = null;
            HObject ho_RegionDifference = null, ho_ConnectedRegions = null;
            HObject ho_SelectedRegions1 = null, ho_RegionFillUp1 = null;

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_overlap_region);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion1);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion2);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            HOperatorSet.GenEmptyObj(out ho_RegionErosion);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp1);
            try
            {
                ho_RegionUnion1.Dispose();
                // Each input may hold several objects, so each is merged into a single region
                // before the two are compared.
                HOperatorSet.Union1(ho_region1, out ho_RegionUnion1);
                ho_RegionUnion2.Dispose();
                HOperatorSet.Union1(ho_region2, out ho_RegionUnion2);
                ho_RegionUnion.Dispose();
                HOperatorSet.Union2(ho_RegionUnion1, ho_RegionUnion2, out ho_RegionUnion);

                ho_RegionFillUp.Dispose();
                // FillUp removes every hole from the combined region, so any hole in the
                // difference below can only come from the subtracted overlap.
                HOperatorSet.FillUp(ho_RegionUnion, out ho_RegionFillUp);
                ho_RegionIntersection.Dispose();
                HOperatorSet.Intersection(ho_RegionUnion1, ho_RegionUnion2, out ho_RegionIntersection);
                ho_RegionErosion.Dispose();
                // The overlap is eroded with a circle of radius 0.5 before it is subtracted.
                HOperatorSet.ErosionCircle(ho_RegionIntersection, out ho_RegionErosion, 0.5);
                ho_RegionDifference.Dispose();
                // Removing the overlap from the filled union creates holes where the overlap lies
                // strictly inside the union; overlap that reaches the outer boundary only cuts
                // notches and leaves no hole.
                HOperatorSet.Difference(ho_RegionFillUp, ho_RegionErosion, out ho_RegionDifference);
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_RegionDifference, out ho_ConnectedRegions);
                ho_SelectedRegions1.Dispose();
                // Keeping components with 1 to 1000 holes selects just those that surround some
                // overlap. If the inputs do not overlap, nothing is selected and the result is an
                // empty region.
                HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions1, "holes_num", "and",
                    1, 1000);
                ho_RegionFillUp1.Dispose();
                // FillUp puts the enclosed overlap back, so each kept component is returned solid
                // before Union1 merges them into one region.
                HOperatorSet.FillUp(ho_SelectedRegions1, out ho_RegionFillUp1);
                ho_overlap_region.Dispose();
                HOperatorSet.Union1(ho_RegionFillUp1, out ho_overlap_region);
                ho_RegionUnion1.Dispose();
                ho_RegionUnion2.Dispose();
                ho_RegionUnion.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionIntersection.Dispose();
                ho_RegionErosion.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_RegionFillUp1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_RegionUnion1.Dispose();
                ho_RegionUnion2.Dispose();
                ho_RegionUnion.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionIntersection.Dispose();
                ho_RegionErosion.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_RegionFillUp1.Dispose();

                throw HDevExpDefaultException;
            }
        }

    }
}
