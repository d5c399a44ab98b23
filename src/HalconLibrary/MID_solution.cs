/*
 * Three HALCON routines: one builds a fixed-order feature vector for a region, one merges nearby
 * line fragments into filled clusters, and one locates a shape model in an image and carries its
 * contours and an ROI onto the match. In the shown code they share no instance state; Line_cluster
 * reads its tuning values from the tuple returned by ExpGetGlobalVar_Line_Cluster. Each method
 * follows one pattern: create empty objects first, dispose a variable before reassigning it, and
 * release every local on both the normal and the exception path before rethrowing.
 */
using HalconDotNet;

namespace Elrinia
{
  internal partial class MID_solution
  {

    /// <summary>
    /// Builds a 22-value vector from the first region in ho_Region: 17 shape features in the order
    /// requested below, then the four central moment invariants, then area divided by the smallest
    /// enclosing circle's radius.
    /// </summary>
    public void get_region_features(HObject ho_Region, out HTuple hv_Features)
    {




      // Local iconic variables 

      HObject ho_RegionSel=null;

      // Local control variables 

      HTuple hv_Area = new HTuple(), hv_Row1 = new HTuple();
      HTuple hv_Column = new HTuple(), hv_RowC = new HTuple();
      HTuple hv_ColumnC = new HTuple(), hv_Radius = new HTuple();
      HTuple hv_RRatio = new HTuple(), hv_RegionFeatures = new HTuple();
      HTuple hv_Ia = new HTuple(), hv_Ib = new HTuple(), hv_Ic = new HTuple();
      HTuple hv_Id = new HTuple();
      // Initialize local and output iconic variables 
      HOperatorSet.GenEmptyObj(out ho_RegionSel);
      hv_Features = new HTuple();
      try
      {
        //This procedure computes 22 features per region.
        //
        ho_RegionSel.Dispose();
        // Only object 1 is used, so any further regions passed in are ignored.
        HOperatorSet.SelectObj(ho_Region, out ho_RegionSel, 1);
        //Parameter 1-3
        hv_Area.Dispose(); hv_Row1.Dispose(); hv_Column.Dispose();
        // Only the area is used later, as the numerator of the area-to-radius ratio.
        HOperatorSet.AreaCenter(ho_RegionSel, out hv_Area, out hv_Row1, out hv_Column);
        //Parameter 4
        hv_RowC.Dispose(); hv_ColumnC.Dispose(); hv_Radius.Dispose();
        HOperatorSet.SmallestCircle(ho_RegionSel, out hv_RowC, out hv_ColumnC, out hv_Radius);
        hv_RRatio.Dispose();
        using (HDevDisposeHelper dh = new HDevDisposeHelper())
        {
        // Area over enclosing-circle radius; for example, a filled disc of radius 10 has an area
        // of about 314, giving a ratio of about 31.4.
        hv_RRatio = hv_Area / hv_Radius;
        }
        //Parameter 5,6,7,10,13,20,14,15,16,17,18,21,22
        hv_RegionFeatures.Dispose();
        // The order of these 17 names fixes the first 17 entries of hv_Features, so inserting or
        // reordering a name shifts the positions of the moments and the ratio that follow.
        HOperatorSet.RegionFeatures(ho_RegionSel, ((((((((((((((((new HTuple("ratio").TupleConcat(
            "ra")).TupleConcat("rb")).TupleConcat("roundness")).TupleConcat("max_diameter")).TupleConcat(
            "inner_width")).TupleConcat("outer_radius")).TupleConcat("inner_radius")).TupleConcat(
            "circularity")).TupleConcat("compactness")).TupleConcat("contlength")).TupleConcat(
            "convexity")).TupleConcat("rectangularity")).TupleConcat("anisometry")).TupleConcat(
            "bulkiness")).TupleConcat("struct_factor")).TupleConcat("dist_mean")), out hv_RegionFeatures);
        //Param.12, 8, 11, 8.1
        hv_Ia.Dispose(); hv_Ib.Dispose(); hv_Ic.Dispose(); hv_Id.Dispose();
        // The four invariants become entries 18 to 21 (counting from 1) of the output.
        HOperatorSet.MomentsRegionCentralInvar(ho_RegionSel, out hv_Ia, out hv_Ib, out hv_Ic,
            out hv_Id);
        hv_Features.Dispose();
        using (HDevDisposeHelper dh = new HDevDisposeHelper())
        {
        hv_Features = new HTuple();
        // Final layout is 17 + 4 + 1 = 22 values, with hv_RRatio last at zero-based index 21.
        hv_Features = hv_Features.TupleConcat(hv_RegionFeatures, hv_Ia, hv_Ib, hv_Ic, hv_Id, hv_RRatio);
        }

        ho_RegionSel.Dispose();

        hv_Area.Dispose();
        hv_Row1.Dispose();
        hv_Column.Dispose();
        hv_RowC.Dispose();
        hv_ColumnC.Dispose();
        hv_Radius.Dispose();
        hv_RRatio.Dispose();
        hv_RegionFeatures.Dispose();
        hv_Ia.Dispose();
        hv_Ib.Dispose();
        hv_Ic.Dispose();
        hv_Id.Dispose();

        return;
      }
      catch (HalconException HDevExpDefaultException)
      {
        ho_RegionSel.Dispose();
        hv_Area.Dispose();
        hv_Row1.Dispose();
        hv_Column.Dispose();
        hv_RowC.Dispose();
        hv_ColumnC.Dispose();
        hv_Radius.Dispose();
        hv_RRatio.Dispose();
        hv_RegionFeatures.Dispose();
        hv_Ia.Dispose();
        hv_Ib.Dispose();
        hv_Ic.Dispose();
        hv_Id.Dispose();

        // Locals are released above before the HALCON error is passed on to the caller.
        throw HDevExpDefaultException;
      }
    }

        #region Locate

        /// <summary>
        /// Grows each fragment with a rectangle turned to its own angle and groups fragments whose
        /// grown shapes join. A group with at least the configured number of pieces is bridged by
        /// closing and then filled. The output is the union of all fragments plus these filled
        /// bridges, or just the union when no group qualifies.
        /// </summary>
        public void Line_cluster(HObject ho_Line_Region_Raw, out HObject ho_Line_Region_RawOut)
        {



            // Local iconic variables 
            HObject[] OTemp = new HObject[20];

            HObject ho_Local_Ob, ho_Region_Local, ho_Local_Ob_Zoom;
            HObject ho_ObjectSelected = null, ho_Rectangle = null, ho_Region_Rect = null;
            HObject ho_Region_RectAll = null, ho_ConnectedRegions = null, ho_SelectedRegions = null;
            HObject ho_ObjIntersection = null, ho_ConnectedRegions1 = null, ho_SortedRegions = null;
            HObject ho_Region_RectFill = null, ho_SelectedRegions1 = null, ho_Rectangle1 = null;

            // Local control variables 

            HTuple hv_LineLen = new HTuple(), hv_WidNum = new HTuple(), hv_DilationLine = new HTuple();
            HTuple hv_DilationWid = new HTuple(), hv_FlagArea = new HTuple(), hv_Row1 = new HTuple();
            HTuple hv_Column1 = new HTuple(), hv_Number = new HTuple();
            HTuple hv_i = new HTuple(), hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_phi = new HTuple(), hv_Length1 = new HTuple(), hv_Length2 = new HTuple();
            HTuple hv_Number1 = new HTuple(), hv_j = new HTuple(), hv_Area2 = new HTuple();
            HTuple hv_k = new HTuple(), hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_phi1 = new HTuple(), hv_Length11 = new HTuple(), hv_Length21 = new HTuple();
            HTuple hv_Area1 = new HTuple(), hv_Row3 = new HTuple(), hv_Column3 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Line_Region_RawOut);
            HOperatorSet.GenEmptyObj(out ho_Local_Ob);
            HOperatorSet.GenEmptyObj(out ho_Region_Local);
            HOperatorSet.GenEmptyObj(out ho_Local_Ob_Zoom);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_Region_Rect);
            HOperatorSet.GenEmptyObj(out ho_Region_RectAll);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_ObjIntersection);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SortedRegions);
            HOperatorSet.GenEmptyObj(out ho_Region_RectFill);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            try
            {
                ho_Line_Region_RawOut.Dispose();
                ho_Line_Region_RawOut = new HObject(ho_Line_Region_Raw);

                // Settings are taken by position from ExpGetGlobalVar_Line_Cluster: index 2 and
                // index 3 are the half-lengths of the growth rectangle, index 1 is the minimum
                // piece count per group, and index 0 is read into hv_DilationWid.
                hv_LineLen.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_LineLen = ExpGetGlobalVar_Line_Cluster().TupleSelect(2);
                }
                hv_WidNum.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_WidNum = ExpGetGlobalVar_Line_Cluster().TupleSelect(3);
                }
                hv_DilationLine.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_DilationLine = ExpGetGlobalVar_Line_Cluster().TupleSelect(1);
                }
                hv_DilationWid.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_DilationWid = ExpGetGlobalVar_Line_Cluster().TupleSelect(0);
                }
                // The output is reset to an empty object here and is only reassigned inside the
                // area check below, so an input with no area yields an empty output.
                ho_Line_Region_RawOut.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Line_Region_RawOut);
                ho_Local_Ob.Dispose();
                // The merged fragments serve two purposes: their area decides whether to work at
                // all, and each group is intersected with them to recover the original pixels.
                HOperatorSet.Union1(ho_Line_Region_Raw, out ho_Local_Ob);
                hv_FlagArea.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                HOperatorSet.AreaCenter(ho_Local_Ob, out hv_FlagArea, out hv_Row1, out hv_Column1);
                ho_Region_Local.Dispose();
                HOperatorSet.GenEmptyRegion(out ho_Region_Local);
                ho_Local_Ob_Zoom.Dispose();
                HOperatorSet.GenEmptyRegion(out ho_Local_Ob_Zoom);
                // Skips all clustering when the merged input has zero area, such as an empty
                // object or only empty regions.
                if ((int)(new HTuple(hv_FlagArea.TupleGreater(0))) != 0)
                {
                    hv_Number.Dispose();
                    HOperatorSet.CountObj(ho_Line_Region_Raw, out hv_Number);
                    HTuple end_val_i = hv_Number;
                    HTuple step_val_i = 1;
                    // HALCON object indices start at 1, so this visits every fragment from 1 to
                    // hv_Number.
                    for (hv_i = 1; hv_i.Continue(end_val_i, step_val_i); hv_i = hv_i.TupleAdd(step_val_i))
                    {
                        ho_ObjectSelected.Dispose();
                        HOperatorSet.SelectObj(ho_Line_Region_Raw, out ho_ObjectSelected, hv_i);
                        hv_Row.Dispose(); hv_Column.Dispose(); hv_phi.Dispose(); hv_Length1.Dispose(); hv_Length2.Dispose();
                        // Only the centre and angle of the fragment's smallest rectangle are used;
                        // its own lengths are replaced by the configured ones.
                        HOperatorSet.SmallestRectangle2(ho_ObjectSelected, out hv_Row, out hv_Column,
                            out hv_phi, out hv_Length1, out hv_Length2);
                        ho_Rectangle.Dispose();
                        // The rectangle uses half-lengths hv_LineLen along and hv_WidNum across
                        // the fragment's angle, so growth follows each fragment's own direction.
                        HOperatorSet.GenRectangle2(out ho_Rectangle, hv_Row, hv_Column, hv_phi,
                            hv_LineLen, hv_WidNum);
                        ho_Region_Rect.Dispose();
                        HOperatorSet.Dilation1(ho_ObjectSelected, ho_Rectangle, out ho_Region_Rect,
                            1);
                        {
                            HObject ExpTmpOutVar_0;
                            // Accumulates the grown copies of all fragments into one region.
                            HOperatorSet.Union2(ho_Local_Ob_Zoom, ho_Region_Rect, out ExpTmpOutVar_0
                                );
                            ho_Local_Ob_Zoom.Dispose();
                            ho_Local_Ob_Zoom = ExpTmpOutVar_0;
                        }
                    }
                    ho_Region_RectAll.Dispose();
                    HOperatorSet.Union1(ho_Local_Ob_Zoom, out ho_Region_RectAll);
                    ho_ConnectedRegions.Dispose();
                    // Each connected component is one group: fragments whose grown shapes touch or
                    // overlap land in the same component.
                    HOperatorSet.Connection(ho_Region_RectAll, out ho_ConnectedRegions);

                    hv_Number1.Dispose();
                    HOperatorSet.CountObj(ho_ConnectedRegions, out hv_Number1);
                    HTuple end_val_j = hv_Number1;
                    HTuple step_val_j = 1;
                    for (hv_j = 1; hv_j.Continue(end_val_j, step_val_j); hv_j = hv_j.TupleAdd(step_val_j))
                    {
                        ho_SelectedRegions.Dispose();
                        HOperatorSet.SelectObj(ho_ConnectedRegions, out ho_SelectedRegions, hv_j);
                        ho_ObjIntersection.Dispose();
                        // Intersecting with the ungrown fragments keeps only original pixels, and
                        // splitting the result counts how many separate pieces the group holds.
                        HOperatorSet.Intersection(ho_SelectedRegions, ho_Local_Ob, out ho_ObjIntersection
                            );
                        ho_ConnectedRegions1.Dispose();
                        HOperatorSet.Connection(ho_ObjIntersection, out ho_ConnectedRegions1);

                        hv_Area2.Dispose();
                        // hv_Area2 holds a piece count, not an area.
                        HOperatorSet.CountObj(ho_ConnectedRegions1, out hv_Area2);

                        // A group is processed only when its piece count reaches hv_DilationLine;
                        // with a value of 3, a two-piece group adds nothing beyond the original
                        // fragments.
                        if ((int)(new HTuple(hv_Area2.TupleGreaterEqual(hv_DilationLine))) != 0)
                        {
                            ho_SortedRegions.Dispose();
                            // Orders the pieces by the upper-left corner of each piece, with
                            // column as the main key and in ascending order, so bridging proceeds
                            // left to right.
                            HOperatorSet.SortRegion(ho_ConnectedRegions1, out ho_SortedRegions, "upper_left",
                                "true", "column");
                            ho_Region_RectFill.Dispose();
                            HOperatorSet.GenEmptyRegion(out ho_Region_RectFill);
                            ho_SelectedRegions1.Dispose();
                            // Seeds the fill with the leftmost piece, which is why the loop below
                            // starts at 2.
                            HOperatorSet.SelectObj(ho_SortedRegions, out ho_SelectedRegions1, 1);
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Union2(ho_Region_RectFill, ho_SelectedRegions1, out ExpTmpOutVar_0
                                    );
                                ho_Region_RectFill.Dispose();
                                ho_Region_RectFill = ExpTmpOutVar_0;
                            }
                            HTuple end_val_k = hv_Area2;
                            HTuple step_val_k = 1;
                            // Each further piece is added, and the whole accumulated region is
                            // closed with a rectangle turned to that piece's angle. If only one
                            // piece exists, the loop runs zero times and the fill is that piece
                            // alone.
                            for (hv_k = 2; hv_k.Continue(end_val_k, step_val_k); hv_k = hv_k.TupleAdd(step_val_k))
                            {
                                ho_SelectedRegions1.Dispose();
                                HOperatorSet.SelectObj(ho_SortedRegions, out ho_SelectedRegions1, hv_k);
                                {
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.Union2(ho_Region_RectFill, ho_SelectedRegions1, out ExpTmpOutVar_0
                                        );
                                    ho_Region_RectFill.Dispose();
                                    ho_Region_RectFill = ExpTmpOutVar_0;
                                }
                                hv_Row2.Dispose(); hv_Column2.Dispose(); hv_phi1.Dispose(); hv_Length11.Dispose(); hv_Length21.Dispose();
                                HOperatorSet.SmallestRectangle2(ho_SelectedRegions1, out hv_Row2, out hv_Column2,
                                    out hv_phi1, out hv_Length11, out hv_Length21);
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    ho_Rectangle1.Dispose();
                                    // Closing half-lengths are double the growth sizes, plus 100
                                    // across; with hv_LineLen 50 and hv_WidNum 5 they are 100 and
                                    // 110.
                                    HOperatorSet.GenRectangle2(out ho_Rectangle1, hv_Row2, hv_Column2, hv_phi1,
                                        2 * hv_LineLen, (2 * hv_WidNum) + 100);
                                }
                                {
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.Closing(ho_Region_RectFill, ho_Rectangle1, out ExpTmpOutVar_0
                                        );
                                    ho_Region_RectFill.Dispose();
                                    ho_Region_RectFill = ExpTmpOutVar_0;
                                }
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                // Adds this group's bridged region to the collection for all
                                // qualifying groups.
                                HOperatorSet.Union2(ho_Region_Local, ho_Region_RectFill, out ExpTmpOutVar_0
                                    );
                                ho_Region_Local.Dispose();
                                ho_Region_Local = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                // Holes are filled after every group. A hole that becomes enclosed
                                // only once several groups join is therefore also filled.
                                HOperatorSet.FillUp(ho_Region_Local, out ExpTmpOutVar_0);
                                ho_Region_Local.Dispose();
                                ho_Region_Local = ExpTmpOutVar_0;
                            }
                        }
                    }

                    hv_Area1.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();
                    HOperatorSet.AreaCenter(ho_Region_Local, out hv_Area1, out hv_Row3, out hv_Column3);
                    // A positive area means at least one group qualified. In that case the output
                    // is one region joining the original fragments and the filled bridges.
                    if ((int)(new HTuple(hv_Area1.TupleGreater(0))) != 0)
                    {
                        ho_Line_Region_RawOut.Dispose();
                        HOperatorSet.Union2(ho_Local_Ob, ho_Region_Local, out ho_Line_Region_RawOut
                            );
                    }
                    else
                    {
                        ho_Line_Region_RawOut.Dispose();
                        // With no qualifying group, the output is a copy of the merged input
                        // fragments.
                        ho_Line_Region_RawOut = new HObject(ho_Local_Ob);
                    }
                }
                // The locals are released here; ho_Line_Region_RawOut is the only object handed
                // back to the caller.
                ho_Local_Ob.Dispose();
                ho_Region_Local.Dispose();
                ho_Local_Ob_Zoom.Dispose();
                ho_ObjectSelected.Dispose();
                ho_Rectangle.Dispose();
                ho_Region_Rect.Dispose();
                ho_Region_RectAll.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_ObjIntersection.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SortedRegions.Dispose();
                ho_Region_RectFill.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle1.Dispose();

                hv_LineLen.Dispose();
                hv_WidNum.Dispose();
                hv_DilationLine.Dispose();
                hv_DilationWid.Dispose();
                hv_FlagArea.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Number.Dispose();
                hv_i.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Number1.Dispose();
                hv_j.Dispose();
                hv_Area2.Dispose();
                hv_k.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_phi1.Dispose();
                hv_Length11.Dispose();
                hv_Length21.Dispose();
                hv_Area1.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Same release as the success path, then the HALCON error is passed on.
                ho_Local_Ob.Dispose();
                ho_Region_Local.Dispose();
                ho_Local_Ob_Zoom.Dispose();
                ho_ObjectSelected.Dispose();
                ho_Rectangle.Dispose();
                ho_Region_Rect.Dispose();
                ho_Region_RectAll.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_ObjIntersection.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SortedRegions.Dispose();
                ho_Region_RectFill.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle1.Dispose();

                hv_LineLen.Dispose();
                hv_WidNum.Dispose();
                hv_DilationLine.Dispose();
                hv_DilationWid.Dispose();
                hv_FlagArea.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Number.Dispose();
                hv_i.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Number1.Dispose();
                hv_j.Dispose();
                hv_Area2.Dispose();
                hv_k.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_phi1.Dispose();
                hv_Length11.Dispose();
                hv_Length21.Dispose();
                hv_Area1.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// 模板圆形查找,寻找位置发生了偏移，可能偏移较大，因此首先需要进行模板匹配，然后得到匹配区域，在进行位置更正
        /// </summary>
        public void Model_Find(HObject ho_Image, HObject ho_Model_ROI, out HObject ho_Contour_Find,
            out HObject ho_ROI, HTuple hv_ShapeModel)
        {




            // Local iconic variables 

            HObject ho_ModelContours = null, ho_ContoursAffinTrans = null;
            HObject ho_ContoursAffinTrans1 = null;


            // Local control variables 

            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple(), hv_Angle1 = new HTuple();
            HTuple hv_Score = new HTuple(), hv_HomMat2DTrans = new HTuple();
            HTuple hv_Area = new HTuple(), hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_HomMat2D = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Contour_Find);
            HOperatorSet.GenEmptyObj(out ho_ROI);
            HOperatorSet.GenEmptyObj(out ho_ModelContours);
            HOperatorSet.GenEmptyObj(out ho_ContoursAffinTrans);
            HOperatorSet.GenEmptyObj(out ho_ContoursAffinTrans1);
            try
            {
                // Outputs start empty, then are set only when a match is found.
                ho_Contour_Find.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Contour_Find);
                ho_ROI.Dispose();
                HOperatorSet.GenEmptyObj(out ho_ROI);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Row1.Dispose(); hv_Column1.Dispose(); hv_Angle1.Dispose(); hv_Score.Dispose();
                    // Searches angles from -30° to +30° with a minimum score of 0.001, at most one
                    // match, 0.5 maximum overlap, no subpixel refinement, all pyramid levels (0)
                    // and greediness 0.9. Because of the very low minimum score, nearly any
                    // candidate counts as a match.
                    HOperatorSet.FindShapeModel(ho_Image, hv_ShapeModel, new HTuple(-30).TupleRad(),
                        new HTuple(60).TupleRad(), 0.001, 1, 0.5, "none", 0, 0.9, out hv_Row1,
                        out hv_Column1, out hv_Angle1, out hv_Score);
                }
                // An empty score tuple means no match was found.
                if ((int)(new HTuple((new HTuple(hv_Score.TupleLength())).TupleGreater(0))) != 0)
                {
                    ho_ModelContours.Dispose();
                    // Model contours come from pyramid level 1 and sit around the model origin
                    // (0,0). The rigid transform from (0,0,0) to the match row, column and angle
                    // places them onto the found instance.
                    HOperatorSet.GetShapeModelContours(out ho_ModelContours, hv_ShapeModel, 1);
                    hv_HomMat2DTrans.Dispose();
                    HOperatorSet.VectorAngleToRigid(0, 0, 0, hv_Row1, hv_Column1, hv_Angle1,
                        out hv_HomMat2DTrans);
                    ho_ContoursAffinTrans.Dispose();
                    HOperatorSet.AffineTransContourXld(ho_ModelContours, out ho_ContoursAffinTrans,
                        hv_HomMat2DTrans);
                    ho_ContoursAffinTrans1.Dispose();
                    // Joins contours whose end points lie within 10 pixels, then keeps only joined
                    // contours at least 200 pixels long; the upper bound is effectively unlimited.
                    HOperatorSet.UnionAdjacentContoursXld(ho_ContoursAffinTrans, out ho_ContoursAffinTrans1,
                        10, 1, "attr_keep");
                    ho_Contour_Find.Dispose();
                    HOperatorSet.SelectContoursXld(ho_ContoursAffinTrans1, out ho_Contour_Find, "contour_length",
                        200, 999999999999999, -0.5, 0.5);
                    hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    // Only the ROI's centre is used; its area is not needed.
                    HOperatorSet.AreaCenter(ho_Model_ROI, out hv_Area, out hv_Row, out hv_Column);
                    hv_HomMat2D.Dispose();
                    // Maps the ROI's centre onto the match position and rotates it by the match
                    // angle. For example, an ROI centred at (100,200) with a match at (130,210)
                    // and angle 0 is shifted by 30 rows and 10 columns.
                    HOperatorSet.VectorAngleToRigid(hv_Row, hv_Column, 0, hv_Row1, hv_Column1, hv_Angle1,
                        out hv_HomMat2D);
                    ho_ROI.Dispose();
                    // Nearest-neighbour interpolation keeps the moved ROI on whole pixels.
                    HOperatorSet.AffineTransRegion(ho_Model_ROI, out ho_ROI, hv_HomMat2D, "nearest_neighbor");
                }
                else
                {
                    // No match throws a HalconException, which the catch below rethrows after
                    // cleanup. On this path the shape model is not cleared.
                    throw new HalconException("孔相关模型未匹配到！");
                }

                // The caller's model handle is freed after a successful search, so that handle
                // cannot be used for another search afterwards.
                HOperatorSet.ClearShapeModel(hv_ShapeModel);
                ho_ModelContours.Dispose();
                ho_ContoursAffinTrans.Dispose();
                ho_ContoursAffinTrans1.Dispose();

                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Angle1.Dispose();
                hv_Score.Dispose();
                hv_HomMat2DTrans.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_HomMat2D.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Outputs are left to the caller; only the locals are released before the
                // exception is passed on.
                ho_ModelContours.Dispose();
                ho_ContoursAffinTrans.Dispose();
                ho_ContoursAffinTrans1.Dispose();

                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Angle1.Dispose();
                hv_Score.Dispose();
                hv_HomMat2DTrans.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_HomMat2D.Dispose();

                throw HDevExpDefaultException;
            }
        }


        #endregion

  }
}
