/*
 * Finds dark blobs inside screen regions of an image with HALCON, in three steps that the caller
 * combines. Picture_State checks a half-scale copy of an image for a large thresholded region that
 * stays clear of the image border, and reports 1 or -1. Screen_each_column walks the blocks of one
 * column in a sorted region list. It intersects each widened block with two screen ROIs and sends
 * each non-empty part to ScreenDetection with that ROI's parameter tuple. ScreenDetection works on
 * a cropped sub-image and returns hole-filled dark blobs in crop coordinates, plus a centroid that
 * Screen_each_column uses to shift them back into image coordinates before merging. Each method
 * disposes its HALCON objects and tuples both on return and before rethrowing a HalconException.
 */
using HalconDotNet;

namespace Elrinia
{
    internal partial class MID_solution
    {
        // Local procedures 
        public void Picture_State(HObject ho_Image, out HTuple hv_Pic_State)
        {



            // Local iconic variables 

            HObject ho_ImageScaled, ho_RegionROI, ho_ConnectedRegions;
            HObject ho_SelectedRegions, ho_SelectedRegions1, ho_ImageRegion;
            HObject ho_Boundary, ho_RegionIntersection;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_row = new HTuple(), hv_column = new HTuple();
            HTuple hv_WidthMax = new HTuple(), hv_HeightMax = new HTuple();
            HTuple hv_Area = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_AreaMax = new HTuple(), hv_Number1 = new HTuple();
            HTuple hv_Area1 = new HTuple(), hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_ImageScaled);
            HOperatorSet.GenEmptyObj(out ho_RegionROI);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_ImageRegion);
            HOperatorSet.GenEmptyObj(out ho_Boundary);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            hv_Pic_State = new HTuple();
            try
            {
                hv_Pic_State.Dispose();
                // Pic_State is 1 when a large region is found away from the border and -1
                // otherwise; each normal exit below overwrites this start value.
                hv_Pic_State = 1;
                ho_ImageScaled.Dispose();

                // All further work runs on a half-size copy, so the size limits below refer to the
                // scaled width and height; for example, a 2000x1500 input becomes 1000x750.
                HOperatorSet.ZoomImageFactor(ho_Image, out ho_ImageScaled, 0.5, 0.5, "constant");
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_ImageScaled, out hv_Width, out hv_Height);
                ho_RegionROI.Dispose();
                // The gray limits come from the values that ExpGetGlobalVar_Min and
                // ExpGetGlobalVar_Max return at call time, so the same image can give a different
                // state when those values change.
                HOperatorSet.Threshold(ho_ImageScaled, out ho_RegionROI, ExpGetGlobalVar_Min(), ExpGetGlobalVar_Max());
                ho_ConnectedRegions.Dispose();
                // Connection splits the thresholded pixels into separate connected regions, so
                // each one is measured on its own size below.
                HOperatorSet.Connection(ho_RegionROI, out ho_ConnectedRegions);
                ho_SelectedRegions.Dispose();
                HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
                hv_row.Dispose();
                using (new HDevDisposeHelper())
                {
                    // hv_row and hv_column hold half the width and half the height and act as
                    // lower size limits. With integer tuples HALCON truncates the division, so a
                    // width of 1001 gives 500.
                    hv_row = hv_Width / 2;
                }
                hv_column.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_column = hv_Height / 2;
                }
                hv_WidthMax.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The 99% upper limits reject a region that spans almost the whole scaled
                    // image. For 1000x750 the accepted width is 500 to 990 and the accepted height
                    // is 375 to 742.5.
                    hv_WidthMax = 0.99 * hv_Width;
                }
                hv_HeightMax.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_HeightMax = 0.99 * hv_Height;
                }
                using (new HDevDisposeHelper())
                {
                    ho_SelectedRegions.Dispose();
                    // Both features must hold ('and'): width is checked against
                    // hv_row..hv_WidthMax and height against hv_column..hv_HeightMax.
                    HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, new HTuple("width").TupleConcat(
                        "height"), "and", hv_row.TupleConcat(hv_column), hv_WidthMax.TupleConcat(
                        hv_HeightMax));
                }
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_SelectedRegions, out hv_Area, out hv_Row, out hv_Column);
                // AreaCenter gives an empty tuple when nothing passed the size filter and 0 for an
                // empty region. Either case means there is no candidate, so the method releases
                // everything and returns -1 at once. With several candidates Area has several
                // entries and this test is false.
                if ((int)((new HTuple(hv_Area.TupleEqual(new HTuple()))).TupleOr(new HTuple(hv_Area.TupleEqual(0)))) != 0)
                {
                    hv_Pic_State.Dispose();
                    hv_Pic_State = -1;
                    ho_ImageScaled.Dispose();
                    ho_RegionROI.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_SelectedRegions1.Dispose();
                    ho_ImageRegion.Dispose();
                    ho_Boundary.Dispose();
                    ho_RegionIntersection.Dispose();

                    hv_Width.Dispose();
                    hv_Height.Dispose();
                    hv_row.Dispose();
                    hv_column.Dispose();
                    hv_WidthMax.Dispose();
                    hv_HeightMax.Dispose();
                    hv_Area.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    hv_AreaMax.Dispose();
                    hv_Number1.Dispose();
                    hv_Area1.Dispose();
                    hv_Row1.Dispose();
                    hv_Column1.Dispose();

                    return;
                }
                hv_AreaMax.Dispose();
                // Keeping only regions whose area is at least the maximum leaves the largest
                // candidate, or all candidates tied for largest.
                HOperatorSet.TupleMax(hv_Area, out hv_AreaMax);
                ho_SelectedRegions1.Dispose();
                HOperatorSet.SelectShape(ho_SelectedRegions, out ho_SelectedRegions1, "area", "and",
                    hv_AreaMax, new HTuple(99999999999999));
                hv_Number1.Dispose();
                HOperatorSet.CountObj(ho_SelectedRegions1, out hv_Number1);

                ho_ImageRegion.Dispose();

                // Thresholding the scaled image over the full 0 to 255 range gives its whole
                // domain for a byte image. The inner boundary of that domain is the one-pixel
                // frame along the image edge.
                HOperatorSet.Threshold(ho_ImageScaled, out ho_ImageRegion, 0, 255);
                ho_Boundary.Dispose();
                HOperatorSet.Boundary(ho_ImageRegion, out ho_Boundary, "inner");
                ho_RegionIntersection.Dispose();
                // The intersection is empty exactly when the largest candidate does not touch that
                // frame.
                HOperatorSet.Intersection(ho_SelectedRegions1, ho_Boundary, out ho_RegionIntersection);
                hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                HOperatorSet.AreaCenter(ho_RegionIntersection, out hv_Area1, out hv_Row1, out hv_Column1);
                // State 1 needs at least one selected region and zero overlap with the frame. A
                // region touching the edge gives -1. So do tied regions, because Area1 then has
                // more than one entry and the equality test fails.
                if ((int)((new HTuple(hv_Number1.TupleGreater(0))).TupleAnd(new HTuple(hv_Area1.TupleEqual(
                    0)))) != 0)
                {
                    hv_Pic_State.Dispose();
                    hv_Pic_State = 1;
                }
                else
                {
                    hv_Pic_State.Dispose();
                    hv_Pic_State = -1;
                }
                ho_ImageScaled.Dispose();
                ho_RegionROI.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_ImageRegion.Dispose();
                ho_Boundary.Dispose();
                ho_RegionIntersection.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_row.Dispose();
                hv_column.Dispose();
                hv_WidthMax.Dispose();
                hv_HeightMax.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_AreaMax.Dispose();
                hv_Number1.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();

                return;
            }
            catch (HalconException ex)
            {
                // On a HALCON error every local is released before the exception is passed on to
                // the caller.
                ho_ImageScaled.Dispose();
                ho_RegionROI.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_ImageRegion.Dispose();
                ho_Boundary.Dispose();
                ho_RegionIntersection.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_row.Dispose();
                hv_column.Dispose();
                hv_WidthMax.Dispose();
                hv_HeightMax.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_AreaMax.Dispose();
                hv_Number1.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();

                throw ex;
            }
        }

        /// <summary>
        /// Processes the hv_m blocks that belong to column hv_which_column of ho_SortedRegions. It
        /// detects defects separately in each block's part inside ho_ScreenROI_In, using
        /// hv_Params_In, and inside ho_ScreenROI_Out, using hv_Params_Out. The index formula below
        /// expects the sorted list to run column by column with hv_m blocks per column.
        /// </summary>
        public void Screen_each_column(HObject ho_SortedRegions, HObject ho_ScreenROI_In,
            HObject ho_Image, HObject ho_DefectRegions_In, HObject ho_ScreenROI_Out, HObject ho_DefectRegions_Out,
            out HObject ho_EmptyObject1, HTuple hv_m, HTuple hv_Number, HTuple hv_Params_In,
            HTuple hv_Params_Out, HTuple hv_which_column)
        {




            // Local iconic variables 

            HObject ho_Image_DefRegion0 = null, ho_Image_DefRegion1 = null;
            HObject ho_CurrentRegion = null;
            HObject ho_Region_ScreenON = null, ho_DR_ON_part = null;
            HObject ho_Region_ScreenOFF = null, ho_DR_OFF_part = null;
            HObject ho_Image_DR_ON_part = null, ho_Image_DR_OFF_part = null;

            // Local control variables 

            HTuple hv_PixelIndex = new HTuple(), hv_BlockIndex = new HTuple();
            HTuple hv_SelectIndex = new HTuple();
            HTuple hv_Area_DR_ON = new HTuple();
            HTuple hv_Row_DR_ON = new HTuple(), hv_Column_DR_ON = new HTuple();
            HTuple hv_Row_Defect_On = new HTuple(), hv_Col_Defect_On = new HTuple();
            HTuple hv_Flag_DR_ON = new HTuple(), hv_CenterRow_Crop_On = new HTuple();
            HTuple hv_CenterCol_Crop_On = new HTuple();
            HTuple hv_Area_DR_OFF = new HTuple(), hv_Row_DR_OFF = new HTuple();
            HTuple hv_Column_DR_OFF = new HTuple();
            HTuple hv_Row_Defect_Off = new HTuple(), hv_Col_Defect_Off = new HTuple();
            HTuple hv_Flag_DR_OFF = new HTuple();
            HTuple hv_CenterRow_Crop_Off = new HTuple(), hv_CenterCol_Crop_Off = new HTuple();
            HTuple hv_MovMatrill_On = new HTuple(), hv_HomMatTrans_On = new HTuple();
            HTuple hv_MovMatrill_OFF = new HTuple(), hv_HomMatTrans_Off = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_EmptyObject1);
            HOperatorSet.GenEmptyObj(out ho_Image_DefRegion0);
            HOperatorSet.GenEmptyObj(out ho_Image_DefRegion1);
            HOperatorSet.GenEmptyObj(out ho_CurrentRegion);
            HOperatorSet.GenEmptyObj(out ho_Region_ScreenON);
            HOperatorSet.GenEmptyObj(out ho_DR_ON_part);
            HOperatorSet.GenEmptyObj(out ho_Region_ScreenOFF);
            HOperatorSet.GenEmptyObj(out ho_DR_OFF_part);
            HOperatorSet.GenEmptyObj(out ho_Image_DR_ON_part);
            HOperatorSet.GenEmptyObj(out ho_Image_DR_OFF_part);
            try
            {
                ho_Image_DefRegion0.Dispose();
                // The two running unions start from the caller's defect regions, so earlier
                // findings are kept. Results from the ON and OFF ROIs are collected separately
                // until the final merge.
                ho_Image_DefRegion0 = new HObject(ho_DefectRegions_In);
                ho_Image_DefRegion1.Dispose();
                ho_Image_DefRegion1 = new HObject(ho_DefectRegions_Out);
                HTuple end_val112 = hv_m;
                HTuple step_val112 = 1;
                // BlockIndex runs 1, 2, ... up to hv_m inclusive; if hv_m is below 1 the body
                // never runs.
                for (hv_BlockIndex = 1; hv_BlockIndex.Continue(end_val112, step_val112); hv_BlockIndex = hv_BlockIndex.TupleAdd(step_val112))
                {
                    hv_PixelIndex.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        // Maps the block to a 1-based position in ho_SortedRegions; for example,
                        // hv_m = 5 and hv_which_column = 3 give indices 11 to 15.
                        hv_PixelIndex = (hv_m * (hv_which_column - 1)) + hv_BlockIndex;
                    }
                    hv_SelectIndex.Dispose();
                    // TupleInt truncates toward zero, so SelectObj always receives a whole-number
                    // index.
                    HOperatorSet.TupleInt(hv_PixelIndex, out hv_SelectIndex);
                    // Indices outside 1..hv_Number are skipped, so a partly filled last column is
                    // handled. With hv_Number = 13 and the indices above, only 11, 12 and 13 are
                    // processed.
                    if ((int)((new HTuple(hv_SelectIndex.TupleGreater(0))).TupleAnd(new HTuple(hv_SelectIndex.TupleLess(
                        hv_Number + 1)))) != 0)
                    {
                        ho_CurrentRegion.Dispose();
                        HOperatorSet.SelectObj(ho_SortedRegions, out ho_CurrentRegion, hv_SelectIndex);
                        //扩大裁剪区域
                        HObject
                        _initVal0 = null;
                        // Dilating with a 4x4 rectangle widens the block by about two pixels on
                        // each side before it is intersected with the screen ROIs.
                        HOperatorSet.DilationRectangle1(ho_CurrentRegion, out _initVal0, 4, 4);
                        ho_CurrentRegion.Dispose();
                        ho_CurrentRegion = _initVal0;

                        //针对屏幕亮时的缺陷检测
                        ho_Region_ScreenON.Dispose();
                        // Only the part of the block inside ho_ScreenROI_In is examined here. The
                        // same block is examined again below against ho_ScreenROI_Out, so one
                        // block can add results to both unions.
                        HOperatorSet.Intersection(ho_CurrentRegion, ho_ScreenROI_In, out ho_Region_ScreenON);
                        hv_Area_DR_ON.Dispose(); hv_Row_DR_ON.Dispose(); hv_Column_DR_ON.Dispose();
                        HOperatorSet.AreaCenter(ho_Region_ScreenON, out hv_Area_DR_ON, out hv_Row_DR_ON, out hv_Column_DR_ON);
                        // Blocks that miss this ROI are skipped and add nothing to the ON union.
                        if ((int)(new HTuple(hv_Area_DR_ON.TupleGreater(0))) != 0)  // Area_ScreenON>0
                        {
                            ho_DR_ON_part.Dispose();
                            hv_Row_Defect_On.Dispose(); hv_Col_Defect_On.Dispose();
                            hv_Flag_DR_ON.Dispose(); hv_CenterRow_Crop_On.Dispose(); hv_CenterCol_Crop_On.Dispose();
                            // ScreenDetection returns its defects in the coordinates of the
                            // cropped sub-image, together with the centroid of that crop's
                            // thresholded domain.
                            ScreenDetection(ho_Image, ho_Region_ScreenON, out ho_DR_ON_part, hv_Params_In,
                                out hv_Row_Defect_On, out hv_Col_Defect_On, out hv_Flag_DR_ON, out hv_CenterRow_Crop_On,
                                out hv_CenterCol_Crop_On);
                            hv_MovMatrill_On.Dispose();
                            HOperatorSet.HomMat2dIdentity(out hv_MovMatrill_On);
                            using (new HDevDisposeHelper())
                            {
                                hv_HomMatTrans_On.Dispose();
                                // The shift is this part's centroid in the full image minus its
                                // centroid in the crop, which moves the defects back into image
                                // coordinates. For example, (120, 300) in the image and (20, 50)
                                // in the crop give a shift of (100, 250).
                                HOperatorSet.HomMat2dTranslate(hv_MovMatrill_On, hv_Row_DR_ON - hv_CenterRow_Crop_On,
                                    hv_Column_DR_ON - hv_CenterCol_Crop_On, out hv_HomMatTrans_On);
                            }
                            ho_Image_DR_ON_part.Dispose();
                            HOperatorSet.AffineTransRegion(ho_DR_ON_part, out ho_Image_DR_ON_part, hv_HomMatTrans_On,
                                "nearest_neighbor");
                            HObject _initVal1;
                            // Union2 merges the shifted defects with all earlier ON results into
                            // one region.
                            HOperatorSet.Union2(ho_Image_DefRegion0, ho_Image_DR_ON_part, out _initVal1);
                            ho_Image_DefRegion0.Dispose();
                            ho_Image_DefRegion0 = _initVal1;
                        }
                        //屏幕暗下时的缺陷检测            
                        ho_Region_ScreenOFF.Dispose();
                        HOperatorSet.Intersection(ho_CurrentRegion, ho_ScreenROI_Out, out ho_Region_ScreenOFF);
                        hv_Area_DR_OFF.Dispose(); hv_Row_DR_OFF.Dispose(); hv_Column_DR_OFF.Dispose();
                        HOperatorSet.AreaCenter(ho_Region_ScreenOFF, out hv_Area_DR_OFF, out hv_Row_DR_OFF, out hv_Column_DR_OFF);
                        if ((int)(new HTuple(hv_Area_DR_OFF.TupleGreater(0))) != 0)  // Area_ScreenOFF>0
                        {
                            ho_DR_OFF_part.Dispose();
                            hv_Row_Defect_Off.Dispose(); hv_Col_Defect_Off.Dispose();
                            hv_Flag_DR_OFF.Dispose(); hv_CenterRow_Crop_Off.Dispose(); hv_CenterCol_Crop_Off.Dispose();
                            // The OFF part uses hv_Params_Out, so the two ROIs can use different
                            // mask sizes, emphasize factors and gray limits.
                            ScreenDetection(ho_Image, ho_Region_ScreenOFF, out ho_DR_OFF_part, hv_Params_Out,
                                out hv_Row_Defect_Off, out hv_Col_Defect_Off, out hv_Flag_DR_OFF, out hv_CenterRow_Crop_Off,
                                out hv_CenterCol_Crop_Off);
                            hv_MovMatrill_OFF.Dispose();
                            HOperatorSet.HomMat2dIdentity(out hv_MovMatrill_OFF);
                            using (new HDevDisposeHelper())
                            {
                                hv_HomMatTrans_Off.Dispose();
                                HOperatorSet.HomMat2dTranslate(hv_MovMatrill_OFF, hv_Row_DR_OFF - hv_CenterRow_Crop_Off,
                                    hv_Column_DR_OFF - hv_CenterCol_Crop_Off, out hv_HomMatTrans_Off);
                            }
                            ho_Image_DR_OFF_part.Dispose();
                            HOperatorSet.AffineTransRegion(ho_DR_OFF_part, out ho_Image_DR_OFF_part, hv_HomMatTrans_Off,
                                "nearest_neighbor");
                            HObject _initVal2;
                            HOperatorSet.Union2(ho_Image_DefRegion1, ho_Image_DR_OFF_part, out _initVal2);
                            ho_Image_DefRegion1.Dispose();
                            ho_Image_DefRegion1 = _initVal2;
                        }
                        ho_EmptyObject1.Dispose();
                        // ho_EmptyObject1 is rebuilt from both running unions after each processed
                        // block, so after the loop it holds the combined result. If no index falls
                        // in range it stays the empty object created at the start, without the
                        // input defect regions.
                        HOperatorSet.Union2(ho_Image_DefRegion0, ho_Image_DefRegion1, out ho_EmptyObject1);
                    }
                }
                // Normal exit: release every local object and tuple.
                ho_Image_DefRegion0.Dispose();
                ho_Image_DefRegion1.Dispose();
                ho_CurrentRegion.Dispose();
                ho_Region_ScreenON.Dispose();
                ho_DR_ON_part.Dispose();
                ho_Image_DR_ON_part.Dispose();
                ho_Region_ScreenOFF.Dispose();
                ho_DR_OFF_part.Dispose();
                ho_Image_DR_OFF_part.Dispose();

                hv_BlockIndex.Dispose();
                hv_PixelIndex.Dispose();
                hv_SelectIndex.Dispose();
                hv_Area_DR_ON.Dispose();
                hv_Row_DR_ON.Dispose();
                hv_Column_DR_ON.Dispose();
                hv_Row_Defect_On.Dispose();
                hv_Col_Defect_On.Dispose();
                hv_Flag_DR_ON.Dispose();
                hv_CenterRow_Crop_On.Dispose();
                hv_CenterCol_Crop_On.Dispose();
                hv_MovMatrill_On.Dispose();
                hv_HomMatTrans_On.Dispose();
                hv_Area_DR_OFF.Dispose();
                hv_Row_DR_OFF.Dispose();
                hv_Column_DR_OFF.Dispose();
                hv_Row_Defect_Off.Dispose();
                hv_Col_Defect_Off.Dispose();
                hv_Flag_DR_OFF.Dispose();
                hv_CenterRow_Crop_Off.Dispose();
                hv_CenterCol_Crop_Off.Dispose();
                hv_MovMatrill_OFF.Dispose();
                hv_HomMatTrans_Off.Dispose();

                return;
            }
            catch (HalconException ex)
            {
                // On a HALCON error every local is released before the exception is passed on to
                // the caller.
                ho_Image_DefRegion0.Dispose();
                ho_Image_DefRegion1.Dispose();
                ho_CurrentRegion.Dispose();
                ho_Region_ScreenON.Dispose();
                ho_DR_ON_part.Dispose();
                ho_Image_DR_ON_part.Dispose();
                ho_Region_ScreenOFF.Dispose();
                ho_DR_OFF_part.Dispose();
                ho_Image_DR_OFF_part.Dispose();

                hv_BlockIndex.Dispose();
                hv_PixelIndex.Dispose();
                hv_SelectIndex.Dispose();
                hv_Area_DR_ON.Dispose();
                hv_Row_DR_ON.Dispose();
                hv_Column_DR_ON.Dispose();
                hv_Row_Defect_On.Dispose();
                hv_Col_Defect_On.Dispose();
                hv_Flag_DR_ON.Dispose();
                hv_CenterRow_Crop_On.Dispose();
                hv_CenterCol_Crop_On.Dispose();
                hv_MovMatrill_On.Dispose();
                hv_HomMatTrans_On.Dispose();
                hv_Area_DR_OFF.Dispose();
                hv_Row_DR_OFF.Dispose();
                hv_Column_DR_OFF.Dispose();
                hv_Row_Defect_Off.Dispose();
                hv_Col_Defect_Off.Dispose();
                hv_Flag_DR_OFF.Dispose();
                hv_CenterRow_Crop_Off.Dispose();
                hv_CenterCol_Crop_Off.Dispose();
                hv_MovMatrill_OFF.Dispose();
                hv_HomMatTrans_Off.Dispose();

                throw ex;
            }
        }


        /// <summary>
        /// Crops ho_Image to the bounding box of ho_ScreenROI, smooths and sharpens the crop, and
        /// returns the dark blobs of at least 5 pixels as one region in crop coordinates. hv_Params
        /// is read as mask width, mask height, emphasize factor and upper gray limit, at indices 0
        /// to 3.
        /// </summary>
        public void ScreenDetection(HObject ho_Image, HObject ho_ScreenROI, out HObject ho_DefectRegions,
            HTuple hv_Params, out HTuple hv_Row_Defect, out HTuple hv_Col_Defect, out HTuple hv_Flag,
            out HTuple hv_CenterRow_Crop, out HTuple hv_CenterCol_Crop)
        {




            // Local iconic variables 

            HObject ho_ImageReduced, ho_ImageCrop, ho_Region;
            HObject ho_ImageMedian = null, ho_ImageEmphasize = null, ho_ImageMedian1 = null;
            HObject ho_Region1 = null, ho_ConnectedRegions = null;

            // Local control variables 

            HTuple hv_Area = new HTuple(), hv_Width = new HTuple();
            HTuple hv_Height = new HTuple(), hv_ImageSize = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_DefectRegions);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_ImageCrop);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_ImageMedian);
            HOperatorSet.GenEmptyObj(out ho_ImageEmphasize);
            HOperatorSet.GenEmptyObj(out ho_ImageMedian1);
            HOperatorSet.GenEmptyObj(out ho_Region1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            hv_Row_Defect = new HTuple();
            hv_Col_Defect = new HTuple();
            hv_Flag = new HTuple();
            hv_CenterRow_Crop = new HTuple();
            hv_CenterCol_Crop = new HTuple();
            try
            {
                // Outputs are reset first, so a crop too small to analyze returns an empty defect
                // region and a flag of 0.
                ho_DefectRegions.Dispose();
                HOperatorSet.GenEmptyObj(out ho_DefectRegions);
                hv_Row_Defect.Dispose();
                hv_Row_Defect = new HTuple();
                hv_Col_Defect.Dispose();
                hv_Col_Defect = new HTuple();
                hv_Flag.Dispose();
                hv_Flag = 0;
                hv_CenterRow_Crop.Dispose();
                hv_CenterRow_Crop = 0;
                hv_CenterCol_Crop.Dispose();
                hv_CenterCol_Crop = 0;
                ho_ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(ho_Image, ho_ScreenROI, out ho_ImageReduced);
                ho_ImageCrop.Dispose();
                // CropDomain cuts the image to the bounding rectangle of the reduced domain. From
                // here on, coordinates have their origin at that rectangle's top-left corner.
                HOperatorSet.CropDomain(ho_ImageReduced, out ho_ImageCrop);
                ho_Region.Dispose();
                HOperatorSet.Threshold(ho_ImageCrop, out ho_Region, 0, 255);
                hv_Area.Dispose(); hv_CenterRow_Crop.Dispose(); hv_CenterCol_Crop.Dispose();
                // This centroid is the reference point the caller subtracts to shift the defects
                // back. It is returned whether or not the analysis below runs.
                HOperatorSet.AreaCenter(ho_Region, out hv_Area, out hv_CenterRow_Crop, out hv_CenterCol_Crop);
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_ImageCrop, out hv_Width, out hv_Height);
                hv_ImageSize.Dispose();
                // Crops whose shorter side is 7 pixels or less skip the analysis and return no
                // defects; a 7x50 crop is one example.
                HOperatorSet.TupleMin2(hv_Width, hv_Height, out hv_ImageSize);
                if ((int)(new HTuple(hv_ImageSize.TupleGreater(7))) != 0)
                {
                    ho_ImageMedian.Dispose();
                    // A radius-1 circular median removes isolated noisy pixels before sharpening;
                    // 'mirrored' fills the border by mirroring the image.
                    HOperatorSet.MedianImage(ho_ImageCrop, out ho_ImageMedian, "circle", 1, "mirrored");
                    // Emphasize uses the configured mask only if the crop is larger than it in
                    // both directions. Otherwise the mask becomes a square as wide as the crop's
                    // shorter side, so a 40x12 crop with a 15x15 mask uses 12x12.
                    if ((int)((new HTuple(hv_Width.TupleGreater(hv_Params.TupleSelect(0)))).TupleAnd(
                        new HTuple(hv_Height.TupleGreater(hv_Params.TupleSelect(1))))) != 0)
                    {
                        using (new HDevDisposeHelper())
                        {
                            ho_ImageEmphasize.Dispose();
                            HOperatorSet.Emphasize(ho_ImageMedian, out ho_ImageEmphasize, hv_Params.TupleSelect(
                                0), hv_Params.TupleSelect(1), hv_Params.TupleSelect(2));
                        }
                    }
                    else
                    {
                        hv_ImageSize.Dispose();
                        using (new HDevDisposeHelper())
                        {
                            hv_ImageSize = new HTuple(hv_Width.TupleMin2(hv_Height));
                        }
                        using (new HDevDisposeHelper())
                        {
                            ho_ImageEmphasize.Dispose();
                            HOperatorSet.Emphasize(ho_ImageMedian, out ho_ImageEmphasize, hv_ImageSize,
                                hv_ImageSize, hv_Params.TupleSelect(2));
                        }
                    }
                    ho_ImageMedian1.Dispose();
                    // A second median smooths the high-frequency detail that Emphasize
                    // strengthened before the gray threshold is applied.
                    HOperatorSet.MedianImage(ho_ImageEmphasize, out ho_ImageMedian1, "circle", 1, "mirrored");

                    using (new HDevDisposeHelper())
                    {
                        ho_Region1.Dispose();
                        // Only pixels from 0 up to hv_Params[3] count as defect pixels, so only
                        // dark spots are found.
                        HOperatorSet.Threshold(ho_ImageMedian1, out ho_Region1, 0, hv_Params.TupleSelect(
                            3));
                    }
                    HObject _initVal0;
                    // FillUp closes holes, so a ring-shaped dark spot becomes one solid blob.
                    HOperatorSet.FillUp(ho_Region1, out _initVal0);
                    ho_Region1.Dispose();
                    ho_Region1 = _initVal0;
                    ho_ConnectedRegions.Dispose();
                    HOperatorSet.Connection(ho_Region1, out ho_ConnectedRegions);
                    HObject _initVal1;
                    // Blobs smaller than 5 pixels are dropped; the upper limit is large enough to
                    // accept any larger blob.
                    HOperatorSet.SelectShape(ho_ConnectedRegions, out _initVal1, "area", "and", 5, 9999999999999);
                    ho_ConnectedRegions.Dispose();
                    ho_ConnectedRegions = _initVal1;
                    ho_DefectRegions.Dispose();
                    // Union1 merges the remaining blobs into the single region that the caller
                    // translates and unites.
                    HOperatorSet.Union1(ho_ConnectedRegions, out ho_DefectRegions);
                }
                // Normal exit: release every local object and tuple.
                ho_ImageReduced.Dispose();
                ho_ImageCrop.Dispose();
                ho_Region.Dispose();
                ho_ImageMedian.Dispose();
                ho_ImageEmphasize.Dispose();
                ho_ImageMedian1.Dispose();
                ho_Region1.Dispose();
                ho_ConnectedRegions.Dispose();

                hv_Area.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_ImageSize.Dispose();

                return;
            }
            catch (HalconException ex)
            {
                // On a HALCON error every local is released before the exception is passed on to
                // the caller.
                ho_ImageReduced.Dispose();
                ho_ImageCrop.Dispose();
                ho_Region.Dispose();
                ho_ImageMedian.Dispose();
                ho_ImageEmphasize.Dispose();
                ho_ImageMedian1.Dispose();
                ho_Region1.Dispose();
                ho_ConnectedRegions.Dispose();

                hv_Area.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_ImageSize.Dispose();

                throw ex;
            }
        }
    }
}
