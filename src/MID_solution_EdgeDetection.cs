/*
 * Finds edge defects on an inspected part by comparing its extracted outline with ring-shaped
 * reference bands built around a reference edge. EdgeRef_Creation turns a reference edge region
 * into two bands, stored as objects 1 and 2 of one object tuple. EdgeDetection intersects a given
 * outline with those bands and returns enlarged circles around the clusters that fall into band 1.
 * EdgeDetection_All extracts the outer outline from the image and runs EdgeDetection on it; when
 * the hole flag is set, it runs EdgeDetection again on outlines produced per hole by Border_Hole.
 * get_hole_flaw thresholds bright blobs inside an ROI and shifts the regions returned by
 * ScreenDetection onto the blobs' centroid, while thresholds, tolerances and pixel scale come from
 * the ExpGetGlobalVar_ accessors.
 */
namespace Elrinia
{
    partial class MID_solution
    {

        /// <summary>
        /// Checks one outline region against a two-object reference tuple and returns, in
        /// ho_DefectRegions, a single region made of circles around defect clusters. If no outline
        /// pixel falls into reference object 1, ho_DefectRegions is left as the empty object tuple
        /// created at the start, not as an empty region.
        /// </summary>
        public void EdgeDetection
          (HalconDotNet.HObject ho_Edge_Original_Region, HalconDotNet.HObject ho_DetectionRef,
          out HalconDotNet.HObject ho_DefectRegions)
        {

            // Local iconic variables

            HalconDotNet.HObject ho_Edge_Original_Region_COPY_INP_TMP;
            // All work is done on this separate handle, which Union1 later replaces. Because the
            // Dispose calls at the end and in the catch block act on this handle, the caller's
            // ho_Edge_Original_Region handle is never disposed by this method.
            ho_Edge_Original_Region_COPY_INP_TMP = new HalconDotNet.HObject(ho_Edge_Original_Region);

            HalconDotNet.HObject ho_EdgeRegion_eq, ho_EdgeRegion2 = null;
            HalconDotNet.HObject ho_EdgeRegion3 = null, ho_RegionClosing = null;
            HalconDotNet.HObject ho_ConnectedRegions = null, ho_EdgeRegion4 = null;
            HalconDotNet.HObject ho_RegionClosing1 = null, ho_ConnectedRegions1 = null;

            // Local control variables 

            HalconDotNet.HTuple hv_Col = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Area2 = new HalconDotNet.HTuple(), hv_Row = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Area3 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Count = new HalconDotNet.HTuple(), hv_Area4 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row1 = new HalconDotNet.HTuple(), hv_Column = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Count1 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Radius = new HalconDotNet.HTuple(), hv_Number = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Number1 = new HalconDotNet.HTuple(), hv_Circle_Radius = new HalconDotNet.HTuple();

            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_DefectRegions);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_EdgeRegion_eq);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_EdgeRegion2);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_EdgeRegion3);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionClosing);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_EdgeRegion4);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionClosing1);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            try
            {


                ho_DefectRegions.Dispose();
                HalconDotNet.HOperatorSet.GenEmptyObj(out ho_DefectRegions);

                //Edge low threshold region
                hv_Col.Dispose();
                hv_Col = 0;
                ho_EdgeRegion_eq.Dispose();
                // SelectObj indices start at 1, so ho_DetectionRef must hold at least two objects
                // or these calls raise a HalconException. When the tuple comes from
                // EdgeRef_Creation, object 1 is the band outside the Edge_Tolerance1 dilation and
                // object 2 is the band outside the Edge_Tolerance2 dilation.
                HalconDotNet.HOperatorSet.SelectObj(ho_DetectionRef, out ho_EdgeRegion_eq, 1);
                //Edge high threshold region
                ho_EdgeRegion2.Dispose();
                HalconDotNet.HOperatorSet.SelectObj(ho_DetectionRef, out ho_EdgeRegion2, 2);

                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Merging every outline piece into one region makes Intersection and
                    // AreaCenter below yield exactly one area value. The TupleGreater test that
                    // follows therefore compares a single number rather than a tuple.
                    HalconDotNet.HOperatorSet.Union1(ho_Edge_Original_Region_COPY_INP_TMP, out ExpTmpOutVar_0);
                    ho_Edge_Original_Region_COPY_INP_TMP.Dispose();
                    ho_Edge_Original_Region_COPY_INP_TMP = ExpTmpOutVar_0;
                }
                ho_EdgeRegion3.Dispose();
                // Keeps only the outline pixels that lie inside reference object 1. With a
                // reference from EdgeRef_Creation, these are pixels farther than the first
                // tolerance from the reference edge but within the 120-pixel outer dilation.
                HalconDotNet.HOperatorSet.Intersection(ho_Edge_Original_Region_COPY_INP_TMP, ho_EdgeRegion_eq,
                    out ho_EdgeRegion3);
                hv_Area2.Dispose();
                hv_Row.Dispose();
                hv_Area3.Dispose();
                HalconDotNet.HOperatorSet.AreaCenter(ho_EdgeRegion3, out hv_Area2, out hv_Row,
                    out hv_Area3);
                //Edge low threshold region
                hv_Count.Dispose();
                hv_Count = 0;

                //*修改，粗精两次通过孔洞外切圆检测边缺陷
                if ((int)(new HalconDotNet.HTuple(hv_Area2.TupleGreater(0))) != 0)
                {
                    ho_RegionClosing.Dispose();
                    // Closing with a radius-50 circle bridges gaps between nearby outline
                    // fragments. Connection then splits the result into clusters, so hv_Count is
                    // the number of separate defect clusters rather than the number of raw pixel
                    // fragments.
                    HalconDotNet.HOperatorSet.ClosingCircle(ho_EdgeRegion3, out ho_RegionClosing, 50);
                    ho_ConnectedRegions.Dispose();
                    HalconDotNet.HOperatorSet.Connection(ho_RegionClosing, out ho_ConnectedRegions
                        );
                    hv_Count.Dispose();
                    HalconDotNet.HOperatorSet.CountObj(ho_ConnectedRegions, out hv_Count);

                    ho_EdgeRegion4.Dispose();
                    // Same steps as above, repeated for the part of the first-band outline that
                    // also lies inside reference object 2.
                    HalconDotNet.HOperatorSet.Intersection(ho_EdgeRegion3, ho_EdgeRegion2,
                        out ho_EdgeRegion4);
                    hv_Area4.Dispose();
                    hv_Row1.Dispose();
                    hv_Column.Dispose();
                    HalconDotNet.HOperatorSet.AreaCenter(ho_EdgeRegion4, out hv_Area4,
                        out hv_Row1, out hv_Column);

                    //Edge high threshold region

                    if ((int)(new HalconDotNet.HTuple(hv_Area4.TupleGreater(0))) != 0)
                    {

                        ho_RegionClosing1.Dispose();
                        HalconDotNet.HOperatorSet.ClosingCircle(ho_EdgeRegion4, out ho_RegionClosing1,
                            50);
                        ho_ConnectedRegions1.Dispose();
                        HalconDotNet.HOperatorSet.Connection(ho_RegionClosing1, out ho_ConnectedRegions1
                            );
                        hv_Count1.Dispose();
                        HalconDotNet.HOperatorSet.CountObj(ho_ConnectedRegions1, out hv_Count1);
                    }
                }

                //粗检测出缺陷hv_Count>0,则精密检测
                if ((int)(new HalconDotNet.HTuple(hv_Count.TupleGreater(0))) != 0)
                {
                    //缺陷外切圆
                    hv_Radius.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    // SmallestCircle returns one row, column and radius per cluster, in the same
                    // order as ho_ConnectedRegions. It overwrites the hv_Row and hv_Column values
                    // left by the earlier AreaCenter calls.
                    HalconDotNet.HOperatorSet.SmallestCircle(ho_ConnectedRegions, out hv_Row,
                        out hv_Column, out hv_Radius);
                    hv_Number.Dispose();
                    using (new HalconDotNet.HDevDisposeHelper())
                    {
                        hv_Number = new HalconDotNet.HTuple(hv_Radius.TupleLength()
                            );
                    }
                    hv_Number1.Dispose();
                    using (new HalconDotNet.HDevDisposeHelper())
                    {
                        // Builds a tuple holding hv_Number copies of 30 so that TupleAdd adds 30
                        // pixels to every radius element-wise. For example, radii [12.5, 40] give
                        // hv_Number 2, hv_Number1 [30, 30] and circle radii [42.5, 70].
                        hv_Number1 = HalconDotNet.HTuple.TupleGenConst(
                            hv_Number, 30);
                    }

                    hv_Circle_Radius.Dispose();
                    HalconDotNet.HOperatorSet.TupleAdd(hv_Radius, hv_Number1, out hv_Circle_Radius);
                    ho_DefectRegions.Dispose();
                    // Tuple arguments make GenCircle produce one circle per cluster. Union1 then
                    // merges them, so the caller receives a single region instead of one object
                    // per cluster.
                    HalconDotNet.HOperatorSet.GenCircle(out ho_DefectRegions, hv_Row, hv_Column,
                        hv_Circle_Radius);


                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.Union1(ho_DefectRegions, out ExpTmpOutVar_0);
                    ho_DefectRegions.Dispose();
                    ho_DefectRegions = ExpTmpOutVar_0;
                }

                // ho_DefectRegions is not disposed on this list because it is handed back to the
                // caller, who owns it from here on.
                ho_Edge_Original_Region_COPY_INP_TMP.Dispose();
                ho_EdgeRegion_eq.Dispose();
                ho_EdgeRegion2.Dispose();
                ho_EdgeRegion3.Dispose();
                ho_RegionClosing.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_EdgeRegion4.Dispose();
                ho_RegionClosing1.Dispose();
                ho_ConnectedRegions1.Dispose();

                hv_Col.Dispose();
                hv_Area2.Dispose();
                hv_Row.Dispose();
                hv_Area3.Dispose();
                hv_Count.Dispose();
                hv_Area4.Dispose();
                hv_Row1.Dispose();
                hv_Column.Dispose();
                hv_Count1.Dispose();
                hv_Radius.Dispose();
                hv_Number.Dispose();
                hv_Number1.Dispose();
                hv_Circle_Radius.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                // On a HALCON error, the same temporaries are released and the exception is passed
                // on to the caller. ho_DefectRegions is not disposed here either.
                ho_Edge_Original_Region_COPY_INP_TMP.Dispose();
                ho_EdgeRegion_eq.Dispose();
                ho_EdgeRegion2.Dispose();
                ho_EdgeRegion3.Dispose();
                ho_RegionClosing.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_EdgeRegion4.Dispose();
                ho_RegionClosing1.Dispose();
                ho_ConnectedRegions1.Dispose();

                hv_Col.Dispose();
                hv_Area2.Dispose();
                hv_Row.Dispose();
                hv_Area3.Dispose();
                hv_Count.Dispose();
                hv_Area4.Dispose();
                hv_Row1.Dispose();
                hv_Column.Dispose();
                hv_Count1.Dispose();
                hv_Radius.Dispose();
                hv_Number.Dispose();
                hv_Number1.Dispose();
                hv_Circle_Radius.Dispose();

                throw HDevExpDefaultException;
            }
        }

        //*修改检测外边缘函数
        public void EdgeDetection_All
          (HalconDotNet.HObject ho_Image, HalconDotNet.HObject ho_EdgeROI_Frame,
          HalconDotNet.HObject ho_EdgeROI_Hole, HalconDotNet.HObject ho_DetectionRef_Frame,
          HalconDotNet.HObject ho_DetectionRef_Hole, out HalconDotNet.HObject ho_DefectRegions,
          HalconDotNet.HTuple hv_Hole_Flag, out HalconDotNet.HTuple hv_Thread_Label)
        {

            // Local iconic variables

            HalconDotNet.HObject ho_EdgeROI_Frame_COPY_INP_TMP;
            // EdgeDetection_All extracts the outer outline of the largest thresholded blob near
            // ho_EdgeROI_Frame and checks it against ho_DetectionRef_Frame. It optionally checks
            // each hole outline against ho_DetectionRef_Hole, then returns both results united
            // into one region. The copy lets the frame ROI be dilated and disposed without
            // touching the caller's handle.
            ho_EdgeROI_Frame_COPY_INP_TMP = new HalconDotNet.HObject(ho_EdgeROI_Frame);

            HalconDotNet.HObject ho_EdgeBoard, ho_BorderRegion = null;
            HalconDotNet.HObject ho_ConnectedRegions = null, ho_SelectedRegions = null;
            HalconDotNet.HObject ho_RegionFillUp = null, ho_RegionBorder = null;
            HalconDotNet.HObject ho_DefectRegionBorder_Hole = null;
            HalconDotNet.HObject ho_DefectRegions_Hole = null, ho_ConnectedRegions1 = null;
            HalconDotNet.HObject ho_ObjectSelected = null, ho_DefectRegionBorder_Hole_1 = null;

            // Local control variables 

            HalconDotNet.HTuple hv_Area2 = new HalconDotNet.HTuple(), hv_Row2 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Column2 = new HalconDotNet.HTuple(), hv_Area1 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row = new HalconDotNet.HTuple(), hv_Column = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Area4 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_I = new HalconDotNet.HTuple();
            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_DefectRegions);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_EdgeBoard);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_BorderRegion);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionBorder);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_DefectRegions_Hole);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_DefectRegionBorder_Hole);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_DefectRegionBorder_Hole_1);
            hv_Thread_Label = new HalconDotNet.HTuple();
            try
            {

                //二维显示图像
                if (HalconDotNet.HDevWindowStack.IsOpen())
                {
                    // Display only happens when an HDevelop-style window is open. It has no effect
                    // on the computed regions.
                    HalconDotNet.HOperatorSet.DispObj(ho_Image, HalconDotNet.HDevWindowStack.GetActive()
                        );
                }

                ho_DefectRegions.Dispose();
                HalconDotNet.HOperatorSet.GenEmptyObj(out ho_DefectRegions);
                hv_Thread_Label.Dispose();
                // hv_Thread_Label stays 0 until every step has run and is set to 1 only just
                // before the normal return. If an exception occurs, it propagates before the label
                // changes.
                hv_Thread_Label = 0;
                //1.外边缘检测
                //获得外边缘ROI区域


                //外边缘ROI
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // The frame ROI is widened by 120 pixels, the same radius EdgeRef_Creation
                    // uses for its outer dilation. This way the grey-value search covers the whole
                    // area that the reference bands can reach.
                    HalconDotNet.HOperatorSet.DilationCircle(ho_EdgeROI_Frame_COPY_INP_TMP, out ExpTmpOutVar_0, 120);
                    ho_EdgeROI_Frame_COPY_INP_TMP.Dispose();
                    ho_EdgeROI_Frame_COPY_INP_TMP = ExpTmpOutVar_0;
                }
                ho_EdgeBoard.Dispose();
                HalconDotNet.HOperatorSet.ReduceDomain(ho_Image, ho_EdgeROI_Frame_COPY_INP_TMP, out ho_EdgeBoard
                    );

                //粗检测
                ho_BorderRegion.Dispose();
                // Pixels whose grey values lie within the global Min..Max range form the candidate
                // part region. Connection splits it into separate blobs.
                HalconDotNet.HOperatorSet.Threshold(ho_EdgeBoard, out ho_BorderRegion, ExpGetGlobalVar_Min(),
                    ExpGetGlobalVar_Max());
                ho_ConnectedRegions.Dispose();
                HalconDotNet.HOperatorSet.Connection(ho_BorderRegion, out ho_ConnectedRegions
                    );
                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                HalconDotNet.HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_Area2, out hv_Row2,
                    out hv_Column2);
                hv_Area1.Dispose();
                // TupleMax picks the largest blob area, and SelectShape with that value as the
                // lower bound keeps only blobs of exactly that size, so equal-sized largest blobs
                // are all kept. For example, areas [500, 12000, 300] give hv_Area1 12000, and only
                // the second blob survives.
                HalconDotNet.HOperatorSet.TupleMax(hv_Area2, out hv_Area1);
                ho_SelectedRegions.Dispose();
                HalconDotNet.HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions,
                    "area", "and", hv_Area1, 999999999999L);

                //填充孔洞
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Filling holes with areas from 0 up to the blob's own area closes every
                    // interior hole the blob can contain. This leaves only the outer contour to be
                    // traced by Boundary.
                    HalconDotNet.HOperatorSet.FillUpShape(ho_SelectedRegions, out ExpTmpOutVar_0,
                        "area", 0, hv_Area1);
                    ho_SelectedRegions.Dispose();
                    ho_SelectedRegions = ExpTmpOutVar_0;
                }

                ho_RegionFillUp.Dispose();
                // The "inner" boundary is a one-pixel-wide contour made of the region's own
                // outermost pixels. This contour is the outline handed to EdgeDetection.
                HalconDotNet.HOperatorSet.Boundary(ho_SelectedRegions, out ho_RegionFillUp, "inner");

                //*以下图像基准匹配反射理对齐修改
                ho_RegionBorder.Dispose();
                HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionBorder);
                ho_RegionBorder.Dispose();
                // The empty object generated just before is disposed and replaced by
                // EdgeDetection's result for the outer frame outline.
                EdgeDetection(ho_RegionFillUp, ho_DetectionRef_Frame, out ho_RegionBorder);
                ho_DefectRegions_Hole.Dispose();
                HalconDotNet.HOperatorSet.GenEmptyObj(out ho_DefectRegions_Hole);

                //孔洞存在时检测孔洞外边缘

                //Hole_Flag即hv_Hole_Flag孔洞标识
                if ((int)(hv_Hole_Flag) != 0)
                {
                    //提取外边缘ROI区域
                    ho_DefectRegionBorder_Hole.Dispose();
                    // GenEmptyRegion creates a real, empty region object, so the first Union2
                    // inside the loop has a region to merge the first hole result into.
                    HalconDotNet.HOperatorSet.GenEmptyRegion(out ho_DefectRegionBorder_Hole);
                    ho_ConnectedRegions1.Dispose();
                    HalconDotNet.HOperatorSet.Connection(ho_EdgeROI_Hole, out ho_ConnectedRegions1
                        );
                    hv_Area4.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    HalconDotNet.HOperatorSet.AreaCenter(ho_ConnectedRegions1, out hv_Area4,
                        out hv_Row, out hv_Column);
                    //对单个孔洞的外边缘进行缺陷检测
                    {
                        // The number of hole components equals the length of the area tuple. The
                        // HDevelop-style loop runs hv_I from 1 to that count inclusive, matching
                        // SelectObj's 1-based indexing; with no components it does not run, and
                        // the accumulator stays an empty region.
                        HalconDotNet.HTuple end_val152 = new HalconDotNet.HTuple(hv_Area4.TupleLength()
                            );
                        HalconDotNet.HTuple step_val152 = 1;
                        for (hv_I = 1; hv_I.Continue(end_val152, step_val152); hv_I = hv_I.TupleAdd(step_val152))
                        {
                            //提取单个孔洞区域
                            ho_ObjectSelected.Dispose();
                            // Each hole component is handed to Border_Hole on its own. Union2 then
                            // merges that hole's result into the running accumulator.
                            HalconDotNet.HOperatorSet.SelectObj(ho_ConnectedRegions1, out ho_ObjectSelected,
                                hv_I);
                            //外边缘缺陷处理
                            ho_DefectRegionBorder_Hole_1.Dispose();
                            //*修改检测外边缘函数Border_Hole，实现图像基准匹配反射理对齐
                            Border_Hole(ho_Image, ho_ObjectSelected, out ho_DefectRegionBorder_Hole_1
                                );
                            {
                                HalconDotNet.HObject ExpTmpOutVar_0;
                                HalconDotNet.HOperatorSet.Union2(ho_DefectRegionBorder_Hole, ho_DefectRegionBorder_Hole_1,
                                    out ExpTmpOutVar_0);
                                ho_DefectRegionBorder_Hole.Dispose();
                                ho_DefectRegionBorder_Hole = ExpTmpOutVar_0;
                            }

                        }
                    }


                    ho_DefectRegions_Hole.Dispose();
                    // All accumulated hole outlines are checked in one call against the hole
                    // reference tuple, which must also hold at least two objects.
                    EdgeDetection(ho_DefectRegionBorder_Hole, ho_DetectionRef_Hole, out ho_DefectRegions_Hole
                        );
                }

                //获得缺陷区域
                ho_DefectRegions.Dispose();
                // Frame defects and hole defects are merged into the single output region.
                HalconDotNet.HOperatorSet.Union2(ho_RegionBorder, ho_DefectRegions_Hole,
                    out ho_DefectRegions);
                hv_Thread_Label.Dispose();
                hv_Thread_Label = 1;

                ho_EdgeROI_Frame_COPY_INP_TMP.Dispose();
                ho_EdgeBoard.Dispose();
                ho_BorderRegion.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionBorder.Dispose();
                ho_DefectRegions_Hole.Dispose();
                ho_DefectRegionBorder_Hole.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_ObjectSelected.Dispose();
                ho_DefectRegionBorder_Hole_1.Dispose();

                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Area1.Dispose();
                hv_Area4.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_I.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                ho_EdgeROI_Frame_COPY_INP_TMP.Dispose();
                ho_EdgeBoard.Dispose();
                ho_BorderRegion.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionBorder.Dispose();
                ho_DefectRegions_Hole.Dispose();
                ho_DefectRegionBorder_Hole.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_ObjectSelected.Dispose();
                ho_DefectRegionBorder_Hole_1.Dispose();

                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Area1.Dispose();
                hv_Area4.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_I.Dispose();

                throw HDevExpDefaultException;
            }
        }

        // Local procedures 

        public void get_hole_flaw
          (HalconDotNet.HObject ho_Image, HalconDotNet.HObject ho_ROI_0, out HalconDotNet.HObject ho_RegionAffineTrans
          )
        {
            // Local iconic variables 

            HalconDotNet.HObject ho_ImageReduced, ho_Regions, ho_RegionConnect;
            // get_hole_flaw finds bright blobs inside ho_ROI_0 and computes their combined
            // centroid. It passes the blob region to ScreenDetection and translates the returned
            // ho_HoleRegions so that ScreenDetection's reference point lands on that centroid; if
            // no blob survives filtering, it returns an empty region.
            HalconDotNet.HObject ho_SelectedRegions, ho_RegionClosing, ho_RegionErosion;
            HalconDotNet.HObject ho_UnionRegion, ho_HoleRegions;

            // Local control variables 

            HalconDotNet.HTuple hv_Emphasize = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Area2 = new HalconDotNet.HTuple(), hv_Row2 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Column2 = new HalconDotNet.HTuple(), hv_Area1B = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row1B = new HalconDotNet.HTuple(), hv_Column1B = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_EdgeRowTemp = new HalconDotNet.HTuple(), hv_EdgeColumnTemp = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_HomMat2DEstimate = new HalconDotNet.HTuple();
            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionAffineTrans);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Regions);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionConnect);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionClosing);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionErosion);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_UnionRegion);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_HoleRegions);
            try
            {
                {
                    HalconDotNet.HTuple ExpTmpOutVar_0;
                    hv_Emphasize.Dispose();
                    using (new HalconDotNet.HDevDisposeHelper())
                    {
                        ExpTmpOutVar_0 = new HalconDotNet.HTuple();
                        // Only elements 0 to 3 of the global Emphasize tuple are copied, so that
                        // tuple must hold at least four elements for TupleSelect to succeed.
                        ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(
                            ExpGetGlobalVar_Emphasize().TupleSelect(0));
                        ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(
                            ExpGetGlobalVar_Emphasize().TupleSelect(1));
                        ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(
                            ExpGetGlobalVar_Emphasize().TupleSelect(2));
                        ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(
                            ExpGetGlobalVar_Emphasize().TupleSelect(3));
                    }
                    hv_Emphasize.Dispose();
                    hv_Emphasize = ExpTmpOutVar_0;
                }

                ho_ImageReduced.Dispose();
                HalconDotNet.HOperatorSet.ReduceDomain(ho_Image, ho_ROI_0, out ho_ImageReduced);
                ho_Regions.Dispose();
                // The lower threshold is the same global Max used as the upper bound in
                // EdgeDetection_All. As a result, only pixels from that value up to 255 are kept
                // here.
                HalconDotNet.HOperatorSet.Threshold(ho_ImageReduced, out ho_Regions,
                    ExpGetGlobalVar_Max(), 255);
                ho_RegionConnect.Dispose();
                HalconDotNet.HOperatorSet.Connection(ho_Regions, out ho_RegionConnect);
                ho_SelectedRegions.Dispose();
                // Blobs under 2000 pixels are dropped. Closing with radius 20 then bridges small
                // gaps, and erosion by 8 pulls the borders inward before all blobs are merged.
                HalconDotNet.HOperatorSet.SelectShape(ho_RegionConnect, out ho_SelectedRegions,
                    "area", "and", 2000, 99999999999999);
                ho_RegionClosing.Dispose();
                HalconDotNet.HOperatorSet.ClosingCircle(ho_SelectedRegions, out ho_RegionClosing,
                    20);
                ho_RegionErosion.Dispose();
                HalconDotNet.HOperatorSet.ErosionCircle(ho_RegionClosing, out ho_RegionErosion,
                    8);

                ho_UnionRegion.Dispose();
                HalconDotNet.HOperatorSet.Union1(ho_RegionErosion, out ho_UnionRegion);
                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                // The area tells whether any blob survived. The row and column give the centroid
                // that later serves as the translation target.
                HalconDotNet.HOperatorSet.AreaCenter(ho_UnionRegion, out hv_Area2,
                    out hv_Row2, out hv_Column2);
                // With no surviving blob, an empty region is returned early. This skips
                // ScreenDetection and the transform, which would otherwise work on an empty input.
                if ((int)(new HalconDotNet.HTuple(new HalconDotNet.HTuple(hv_Area2
                    ).TupleEqual(0))) != 0)
                {
                    ho_RegionAffineTrans.Dispose();
                    HalconDotNet.HOperatorSet.GenEmptyRegion(out ho_RegionAffineTrans);
                    ho_ImageReduced.Dispose();
                    ho_Regions.Dispose();
                    ho_RegionConnect.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_RegionClosing.Dispose();
                    ho_RegionErosion.Dispose();
                    ho_UnionRegion.Dispose();
                    ho_HoleRegions.Dispose();
                    hv_Emphasize.Dispose();
                    hv_Area2.Dispose();
                    hv_Row2.Dispose();
                    hv_Column2.Dispose();
                    hv_Area1B.Dispose();
                    hv_Row1B.Dispose();
                    hv_Column1B.Dispose();
                    hv_EdgeRowTemp.Dispose();
                    hv_EdgeColumnTemp.Dispose();
                    hv_HomMat2DEstimate.Dispose();

                    return;
                }
                ho_HoleRegions.Dispose();
                hv_Area1B.Dispose();
                hv_Row1B.Dispose();
                hv_Column1B.Dispose();
                hv_EdgeRowTemp.Dispose();
                hv_EdgeColumnTemp.Dispose();
                ScreenDetection(ho_Image, ho_UnionRegion, out ho_HoleRegions, hv_Emphasize,
                    out hv_Area1B, out hv_Row1B, out hv_Column1B,
                    out hv_EdgeRowTemp, out hv_EdgeColumnTemp);

                hv_HomMat2DEstimate.Dispose();
                // Both angles are 0, so the rigid transform is a pure translation from
                // (hv_EdgeRowTemp, hv_EdgeColumnTemp) to (hv_Row2, hv_Column2). For example, (100,
                // 200) mapped to (110, 195) shifts regions by +10 rows and -5 columns.
                HalconDotNet.HOperatorSet.VectorAngleToRigid(hv_EdgeRowTemp, hv_EdgeColumnTemp,
                    0, hv_Row2, hv_Column2, 0, out hv_HomMat2DEstimate);
                //检测图像对模板图像进行仿射变换
                ho_RegionAffineTrans.Dispose();
                // Nearest-neighbour mode keeps the transformed region pixel-aligned without
                // interpolation.
                HalconDotNet.HOperatorSet.AffineTransRegion(ho_HoleRegions, out ho_RegionAffineTrans,
                    hv_HomMat2DEstimate, "nearest_neighbor");
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_RegionConnect.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionClosing.Dispose();
                ho_RegionErosion.Dispose();
                ho_UnionRegion.Dispose();
                ho_HoleRegions.Dispose();
                hv_Emphasize.Dispose();
                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Area1B.Dispose();
                hv_Row1B.Dispose();
                hv_Column1B.Dispose();
                hv_EdgeRowTemp.Dispose();
                hv_EdgeColumnTemp.Dispose();
                hv_HomMat2DEstimate.Dispose();


                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_RegionConnect.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionClosing.Dispose();
                ho_RegionErosion.Dispose();
                ho_UnionRegion.Dispose();
                ho_HoleRegions.Dispose();
                hv_Emphasize.Dispose();
                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Area1B.Dispose();
                hv_Row1B.Dispose();
                hv_Column1B.Dispose();
                hv_EdgeRowTemp.Dispose();
                hv_EdgeColumnTemp.Dispose();
                hv_HomMat2DEstimate.Dispose();


                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Builds the two-object reference tuple consumed by EdgeDetection from a reference edge
        /// region. Object 1 is the ring between the tolerance-1 dilation and the 120-pixel
        /// dilation, and object 2 is the ring between the tolerance-2 dilation and the 120-pixel
        /// dilation.
        /// </summary>
        public void EdgeRef_Creation(HalconDotNet.HObject ho_EdgeRegions, out HalconDotNet.HObject ho_EdgeDetectionRef
          )
        {
            // Local iconic variables 

            HalconDotNet.HObject ho_RegionDilation1 = null, ho_RegionDilation2 = null;
            HalconDotNet.HObject ho_RegionDilation3 = null, ho_RegionDifference_eq = null;
            HalconDotNet.HObject ho_RegionDifference_bright = null;

            // Local control variables 

            HalconDotNet.HTuple ExpTmpLocalVar_CaliperTolerance1 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple ExpTmpLocalVar_CaliperTolerance2 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_EdgeRef_w1 = new HalconDotNet.HTuple(), hv_EdgeRef_w2 = new HalconDotNet.HTuple();
            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_EdgeDetectionRef);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDilation1);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDilation2);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDilation3);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDifference_eq);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDifference_bright);
            try
            {


                ho_EdgeDetectionRef.Dispose();
                HalconDotNet.HOperatorSet.GenEmptyObj(out ho_EdgeDetectionRef);

                //创建边缘检测基准

                {
                    HalconDotNet.HTuple ExpTmpOutVar_1;
                    ExpTmpLocalVar_CaliperTolerance1.Dispose();
                    using (new HalconDotNet.HDevDisposeHelper())
                    {
                        // Dividing the tolerance by Pixel_eq converts it into a pixel count, and
                        // TupleInt then truncates the fraction. For example, 0.45 / 0.02 = 22.5
                        // gives a dilation radius of 22 pixels.
                        ExpTmpLocalVar_CaliperTolerance1 = ExpGetGlobalVar_Edge_Tolerance1() / ExpGetGlobalVar_Pixel_eq();
                    }
                    hv_EdgeRef_w1.Dispose();
                    HalconDotNet.HOperatorSet.TupleInt(ExpTmpLocalVar_CaliperTolerance1, out ExpTmpOutVar_1);
                    hv_EdgeRef_w1.Dispose();
                    hv_EdgeRef_w1 = ExpTmpOutVar_1;
                }
                {
                    HalconDotNet.HTuple ExpTmpOutVar_0;
                    ExpTmpLocalVar_CaliperTolerance2.Dispose();
                    using (new HalconDotNet.HDevDisposeHelper())
                    {
                        ExpTmpLocalVar_CaliperTolerance2 = ExpGetGlobalVar_Edge_Tolerance2() / ExpGetGlobalVar_Pixel_eq();
                    }
                    hv_EdgeRef_w2.Dispose();
                    HalconDotNet.HOperatorSet.TupleInt(ExpTmpLocalVar_CaliperTolerance2, out ExpTmpOutVar_0);
                    hv_EdgeRef_w2.Dispose();
                    hv_EdgeRef_w2 = ExpTmpOutVar_0;
                }
                ho_RegionDilation1.Dispose();
                // Three dilations of the same reference edge are made: by the first tolerance, by
                // the second tolerance, and by a fixed 120 pixels. The fixed radius bounds the
                // outer edge of both bands.
                HalconDotNet.HOperatorSet.DilationCircle(ho_EdgeRegions, out ho_RegionDilation1,
                    hv_EdgeRef_w1);
                ho_RegionDilation2.Dispose();
                HalconDotNet.HOperatorSet.DilationCircle(ho_EdgeRegions, out ho_RegionDilation2,
                    hv_EdgeRef_w2);
                ho_RegionDilation3.Dispose();
                HalconDotNet.HOperatorSet.DilationCircle(ho_EdgeRegions, out ho_RegionDilation3,
                    120);
                ho_RegionDifference_eq.Dispose();
                // Removing the tolerance-1 dilation from the 120-pixel dilation leaves a ring of
                // pixels farther than the tolerance from the reference edge. If the tolerance
                // radius reaches 120 or more, this ring is empty.
                HalconDotNet.HOperatorSet.Difference(ho_RegionDilation3, ho_RegionDilation1,
                    out ho_RegionDifference_eq);
                //边缘亮的基准
                ho_RegionDifference_bright.Dispose();
                HalconDotNet.HOperatorSet.Difference(ho_RegionDilation3, ho_RegionDilation2,
                    out ho_RegionDifference_bright);
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Concatenation order sets the object indices: the ho_RegionDifference_eq ring
                    // becomes object 1 and the ho_RegionDifference_bright ring becomes object 2.
                    // EdgeDetection selects them by these indices, so swapping the two calls would
                    // change which band decides whether circles are produced.
                    HalconDotNet.HOperatorSet.ConcatObj(ho_EdgeDetectionRef, ho_RegionDifference_eq,
                        out ExpTmpOutVar_0);
                    ho_EdgeDetectionRef.Dispose();
                    ho_EdgeDetectionRef = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.ConcatObj(ho_EdgeDetectionRef, ho_RegionDifference_bright,
                        out ExpTmpOutVar_0);
                    ho_EdgeDetectionRef.Dispose();
                    ho_EdgeDetectionRef = ExpTmpOutVar_0;
                }

                // The temporary dilations and differences are released. ho_EdgeDetectionRef is
                // kept because it is returned to the caller.
                ho_RegionDilation1.Dispose();
                ho_RegionDilation2.Dispose();
                ho_RegionDilation3.Dispose();
                ho_RegionDifference_eq.Dispose();
                ho_RegionDifference_bright.Dispose();

                ExpTmpLocalVar_CaliperTolerance1.Dispose();
                hv_EdgeRef_w1.Dispose();
                ExpTmpLocalVar_CaliperTolerance2.Dispose();
                hv_EdgeRef_w2.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                // On a HALCON error, the temporaries are released and the exception is passed on,
                // without disposing ho_EdgeDetectionRef.
                ho_RegionDilation1.Dispose();
                ho_RegionDilation2.Dispose();
                ho_RegionDilation3.Dispose();
                ho_RegionDifference_eq.Dispose();
                ho_RegionDifference_bright.Dispose();

                ExpTmpLocalVar_CaliperTolerance1.Dispose();
                hv_EdgeRef_w1.Dispose();
                ExpTmpLocalVar_CaliperTolerance2.Dispose();
                hv_EdgeRef_w2.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
