/*
 * Finds the inspection regions of one image. The image is thresholded with the limits from
 * ExpGetGlobalVar_Min and ExpGetGlobalVar_Max, and the largest part is kept as the printed area.
 * The biggest hole left open in that area becomes the screen region, whose cleaned outline is
 * passed to EdgeRef_Creation. Positions 1, 2, 4 and 5 of the ExpGetGlobalVar_ShapeModels tuple are
 * then checked for entries of type code 16. If none is found, the method returns with Hole_Flag 0;
 * otherwise each found model is matched on a half-size image inside its ROI, and the results are
 * scaled back up to build the hole outputs. Every local HALCON object and tuple is disposed on
 * each return path and on a HalconException, which is rethrown.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class MID_solution
    {
        /// <summary>
        /// Outputs Printed_Region, ScreenROI and EdgeDetectionRef are always computed. Hole_Region,
        /// HoleDetectionRef and Cam_region are only filled when Hole_Flag is 1.
        /// ExpGetGlobalVar_ShapeModels must hold at least six entries, because position 5 is
        /// selected. ExpGetGlobalVar_ShapeROIs must hold at least 2*ModelID+1 objects for every
        /// model that is matched.
        /// </summary>
        public void Detection_ROI(HObject ho_Image, out HObject ho_Printed_Region,
                  out HObject ho_ScreenROI, out HObject ho_Hole_Region,
                  out HObject ho_EdgeDetectionRef, out HObject ho_HoleDetectionRef,
                  out HObject ho_Cam_region, out HTuple hv_Hole_Flag)
        {
            // Local iconic variables 

            HObject ho_Region = null, ho_ConnectedRegions = null;
            HObject ho_SelectedRegions = null, ho_RegionOpening = null;
            HObject ho_RegularPattern, ho_RegionFillUp1 = null;
            HObject ho_RegionOpening1 = null;
            HObject ho_RegionClosing = null, ho_Boundary = null;
            HObject ho_Difference = null;
            HObject ho_ConnectedRegions1 = null, ho_SelectedRegions3 = null;
            HObject ho_RegionClosing2 = null, ho_RegionOpening2 = null;
            HObject ho_RegionOpening3 = null, ho_Boundary2 = null;
            HObject ho_ReduceDomainRegion = null, ho_Region5 = null;
            HObject ho_Image_Zoom = null, ho_DefectRegion = null;
            HObject ho_Region4 = null, ho_Struct = null, ho_ModelContours = null;
            HObject ho_ModelReg = null, ho_Region1 = null, ho_RegionZoom = null;
            // Local control variables 

            HTuple hv_Index = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_PointOrder = new HTuple();
            HTuple hv_Area = new HTuple(), hv_Row1 = new HTuple();
            HTuple hv_Column1 = new HTuple(), hv_Area2 = new HTuple();
            HTuple hv_MaxArea = new HTuple(), hv_Phi1 = new HTuple();
            HTuple hv_Phi2 = new HTuple(), hv_Length1_COPY_INP_TMP = new HTuple();
            HTuple hv_Length2_COPY_INP_TMP = new HTuple(), hv_Row2 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_PointOrder1 = new HTuple();
            HTuple hv_Phi = new HTuple();
            HTuple hv_Type = new HTuple(), hv_Type2 = new HTuple();
            HTuple hv_Type4 = new HTuple(), hv_Type5 = new HTuple();
            HTuple hv_WholeType = new HTuple(), hv_Find = new HTuple();
            HTuple hv_Scale = new HTuple();
            HTuple hv_i = new HTuple(), hv_ModelID = new HTuple();
            HTuple hv_temp_find = new HTuple(), hv_Index1 = new HTuple();
            HTuple hv_Zoom_ratio_row = new HTuple(), hv_Zoom_Ratio_col = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Printed_Region);
            HOperatorSet.GenEmptyObj(out ho_ScreenROI);
            HOperatorSet.GenEmptyObj(out ho_Hole_Region);
            HOperatorSet.GenEmptyObj(out ho_EdgeDetectionRef);
            HOperatorSet.GenEmptyObj(out ho_HoleDetectionRef);
            HOperatorSet.GenEmptyObj(out ho_Cam_region);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HOperatorSet.GenEmptyObj(out ho_RegularPattern);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp1);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening1);
            HOperatorSet.GenEmptyObj(out ho_RegionClosing);
            HOperatorSet.GenEmptyObj(out ho_Boundary);
            HOperatorSet.GenEmptyObj(out ho_Difference);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions3);
            HOperatorSet.GenEmptyObj(out ho_RegionClosing2);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening2);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening3);
            HOperatorSet.GenEmptyObj(out ho_Boundary2);
            HOperatorSet.GenEmptyObj(out ho_ReduceDomainRegion);
            HOperatorSet.GenEmptyObj(out ho_Region5);
            HOperatorSet.GenEmptyObj(out ho_Image_Zoom);
            HOperatorSet.GenEmptyObj(out ho_DefectRegion);
            HOperatorSet.GenEmptyObj(out ho_Region4);
            HOperatorSet.GenEmptyObj(out ho_Struct);
            HOperatorSet.GenEmptyObj(out ho_ModelContours);
            HOperatorSet.GenEmptyObj(out ho_ModelReg);
            HOperatorSet.GenEmptyObj(out ho_Region1);
            HOperatorSet.GenEmptyObj(out ho_RegionZoom);
            hv_Hole_Flag = new HTuple();
            try
            {

                ho_Cam_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Cam_region);

                ho_Printed_Region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Printed_Region);

                ho_RegularPattern.Dispose();
                HOperatorSet.GenEmptyObj(out ho_RegularPattern);

                ho_ScreenROI.Dispose();
                HOperatorSet.GenEmptyObj(out ho_ScreenROI);

                ho_Hole_Region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Hole_Region);

                ho_EdgeDetectionRef.Dispose();
                HOperatorSet.GenEmptyObj(out ho_EdgeDetectionRef);

                ho_HoleDetectionRef.Dispose();
                HOperatorSet.GenEmptyObj(out ho_HoleDetectionRef);

                hv_Hole_Flag.Dispose();
                // Hole_Flag stays 0 unless at least one shape model entry of type code 16 is found
                // further down.
                hv_Hole_Flag = 0;

                ho_Region.Dispose();
                // Threshold keeps the pixels whose gray value lies within the global minimum and
                // maximum, inclusive, as a single region that may have many disjoint parts.
                HOperatorSet.Threshold(ho_Image, out ho_Region, ExpGetGlobalVar_Min(), ExpGetGlobalVar_Max());
                HOperatorSet.AreaCenter(ho_Region, out hv_Row, out hv_Column, out hv_PointOrder);

                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_Region, out ho_ConnectedRegions);
                // The area of every connected part is measured so that the largest one can be
                // picked out below.
                HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_Area, out hv_Row1, out hv_Column1);
                HOperatorSet.TupleMax(hv_Area, out hv_Area2);

                ho_SelectedRegions.Dispose();
                // A lower bound equal to the maximum area and a very large upper bound keep only
                // the largest part. If several parts tie, all of them are kept; for example, areas
                // [120, 5000, 5000] keep both 5000-pixel parts.
                HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "area",
                    "and", hv_Area2, 9999999999999999L);

                ho_RegionOpening.Dispose();
                // Opening with a radius-7 disc removes specks and thin bridges that such a disc
                // cannot fit into before any holes are filled.
                HOperatorSet.OpeningCircle(ho_SelectedRegions, out ho_RegionOpening, 7);

                ho_Printed_Region.Dispose();
                // Only holes with an area between 1 and 20000 pixels are filled. A 15000-pixel
                // hole is closed, while a 400000-pixel cutout stays open, so ho_Printed_Region
                // keeps its large openings for the difference step below.
                HOperatorSet.FillUpShape(ho_RegionOpening, out ho_Printed_Region, "area",
                    1, 20000);

                ho_RegionFillUp1.Dispose();
                // FillUp closes every hole regardless of size. ho_RegionFillUp1 is the solid outer
                // shape that is used for both the bounding rectangle and the difference.
                HOperatorSet.FillUp(ho_Printed_Region, out ho_RegionFillUp1);

                ho_RegionOpening1.Dispose();
                HOperatorSet.OpeningCircle(ho_RegionFillUp1, out ho_RegionOpening1, 31);

                ho_RegionClosing.Dispose();
                HOperatorSet.ClosingCircle(ho_RegionOpening1, out ho_RegionClosing, 95);

                ho_Boundary.Dispose();
                HOperatorSet.Boundary(ho_RegionClosing, out ho_Boundary, "inner");

                // SmallestRectangle2 returns half-lengths of the tightest rotated rectangle around
                // the solid shape, with Length1 along the main axis. Length1 and Length2 size the
                // rectangular openings applied to the screen region later.
                HOperatorSet.SmallestRectangle2(ho_RegionFillUp1, out hv_Row, out hv_Column,
                    out hv_Phi, out hv_Length1_COPY_INP_TMP, out hv_Length2_COPY_INP_TMP);
                if ((int)(new HTuple(hv_Phi.TupleGreater(0))) != 0)
                {
                    using (new HDevDisposeHelper())
                    {
                        HTuple ExpTmpOutVar_0;
                        HOperatorSet.VectorAngleToRigid(hv_Row, hv_Column, hv_Phi,
                            hv_Row, hv_Column, new HTuple(90).TupleRad(), out ExpTmpOutVar_0);
                        hv_Phi1.Dispose();
                        hv_Phi1 = ExpTmpOutVar_0;
                    }
                    using (new HDevDisposeHelper())
                    {
                        HTuple ExpTmpOutVar_0;
                        HOperatorSet.VectorAngleToRigid(hv_Row, hv_Column, new HTuple(90).TupleRad(),
                            hv_Row, hv_Column, hv_Phi, out ExpTmpOutVar_0);
                        hv_Phi2.Dispose();
                        hv_Phi2 = ExpTmpOutVar_0;
                    }
                }
                else
                {
                    using (new HDevDisposeHelper())
                    {
                        HTuple ExpTmpOutVar_0;
                        HOperatorSet.VectorAngleToRigid(hv_Row, hv_Column, hv_Phi,
                            hv_Row, hv_Column, (new HTuple(90).TupleRad()) * (-1), out ExpTmpOutVar_0);
                        hv_Phi1.Dispose();
                        hv_Phi1 = ExpTmpOutVar_0;
                    }
                    using (new HDevDisposeHelper())
                    {
                        HTuple ExpTmpOutVar_0;
                        HOperatorSet.VectorAngleToRigid(hv_Row, hv_Column, (new HTuple(90).TupleRad()) * (-1),
                            hv_Row, hv_Column, hv_Phi, out ExpTmpOutVar_0);
                        hv_Phi2.Dispose();
                        hv_Phi2 = ExpTmpOutVar_0;
                    }
                }

                ho_Difference.Dispose();
                // The solid shape minus the printed region leaves exactly the holes that were too
                // large for FillUpShape, such as the large cutout in the example above.
                HOperatorSet.Difference(ho_RegionFillUp1, ho_Printed_Region, out ho_Difference);
                HOperatorSet.AreaCenter(ho_RegionFillUp1, out hv_Area, out hv_Row1, out hv_Column1);
                HOperatorSet.AreaCenter(ho_Printed_Region, out hv_Row2, out hv_Column2, out hv_PointOrder1);
                HOperatorSet.AreaCenter(ho_Difference, out hv_Area2, out hv_Row1, out hv_Column1);

                ho_ConnectedRegions1.Dispose();
                HOperatorSet.Connection(ho_Difference, out ho_ConnectedRegions1);
                HOperatorSet.AreaCenter(ho_ConnectedRegions1, out hv_Area, out hv_Row2, out hv_Column2);
                // As with the printed area, only the largest remaining hole is kept, together with
                // any hole that ties with it.
                HOperatorSet.TupleMax(hv_Area, out hv_MaxArea);

                ho_SelectedRegions3.Dispose();
                HOperatorSet.SelectShape(ho_ConnectedRegions1, out ho_SelectedRegions3,
                    "area", "and", hv_MaxArea, 99999999999999999L);

                ho_ScreenROI.Dispose();
                // Filling the hole also absorbs any printed islands inside it, so ho_ScreenROI is
                // one solid area.
                HOperatorSet.FillUp(ho_SelectedRegions3, out ho_ScreenROI);
                HOperatorSet.AreaCenter(ho_ScreenROI, out hv_Area2, out hv_Row1, out hv_Column1);

                ho_RegionClosing2.Dispose();
                // Closing with a radius-21 disc bridges small notches and gaps along the screen
                // outline before the rectangular openings are applied.
                HOperatorSet.ClosingCircle(ho_ScreenROI, out ho_RegionClosing2, 21);

                using (new HDevDisposeHelper())
                {
                    ho_RegionOpening2.Dispose();
                    // This opening keeps only horizontal runs at least Length2/20 pixels wide. For
                    // example, Length2 = 600 gives a 30-by-1 rectangle, which trims thin spurs
                    // that stick out sideways.
                    HOperatorSet.OpeningRectangle1(ho_RegionClosing2, out ho_RegionOpening2,
                        hv_Length2_COPY_INP_TMP / 20, 1);
                }
                using (new HDevDisposeHelper())
                {
                    ho_RegionOpening3.Dispose();
                    // This opening keeps only vertical runs at least Length1/30 pixels tall. For
                    // example, Length1 = 1200 gives a 1-by-40 rectangle, which trims thin vertical
                    // spurs.
                    HOperatorSet.OpeningRectangle1(ho_RegionOpening2, out ho_RegionOpening3,
                        1, hv_Length1_COPY_INP_TMP / 30);
                }

                ho_Boundary2.Dispose();
                // An inner boundary is the one-pixel outline lying inside the cleaned screen
                // region. That outline, not the filled area, is what EdgeRef_Creation receives.
                HOperatorSet.Boundary(ho_RegionOpening3, out ho_Boundary2, "inner");

                ho_ReduceDomainRegion.Dispose();
                // Union1 makes sure a single region object is passed on, even if the boundary step
                // produced several objects.
                HOperatorSet.Union1(ho_Boundary2, out ho_ReduceDomainRegion);

                ho_EdgeDetectionRef.Dispose();
                EdgeRef_Creation(ho_ReduceDomainRegion, out ho_EdgeDetectionRef);
                using (new HDevDisposeHelper())
                {
                    // Type codes are read for entries 1, 2, 4 and 5 of the global model tuple.
                    // Selecting position 5 raises a HalconException if the tuple is shorter than
                    // six entries.
                    HOperatorSet.TupleType(ExpGetGlobalVar_ShapeModels().TupleSelect(
                        1), out hv_Type);
                }
                using (new HDevDisposeHelper())
                {
                    HOperatorSet.TupleType(ExpGetGlobalVar_ShapeModels().TupleSelect(
                        2), out hv_Type2);
                }
                using (new HDevDisposeHelper())
                {
                    HOperatorSet.TupleType(ExpGetGlobalVar_ShapeModels().TupleSelect(
                        4), out hv_Type4);
                }
                using (new HDevDisposeHelper())
                {
                    HOperatorSet.TupleType(ExpGetGlobalVar_ShapeModels().TupleSelect(
                        5), out hv_Type5);
                }
                hv_WholeType.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The fixed value 1 at positions 0 and 3 keeps every position in hv_WholeType
                    // equal to the same position in the model tuple. Those two slots never equal
                    // 16. For example, if only entries 2 and 5 have type code 16, TupleFind yields
                    // [2, 5].
                    hv_WholeType = new HTuple();
                    hv_WholeType[0] = 1;
                    hv_WholeType = hv_WholeType.TupleConcat(hv_Type, hv_Type2);
                    hv_WholeType = hv_WholeType.TupleConcat(1);
                    hv_WholeType = hv_WholeType.TupleConcat(hv_Type4, hv_Type5);
                }
                // TupleFind returns every position holding 16, or the single value -1 when none
                // does.
                HOperatorSet.TupleFind(hv_WholeType, 16, out hv_Find);
                if ((int)(new HTuple(hv_Find.TupleEqual(-1))) != 0)
                {
                    // No model entry qualifies, so every local is disposed and the method returns
                    // early. Hole_Region, HoleDetectionRef and Cam_region keep the empty objects
                    // created at the start.
                    hv_Hole_Flag.Dispose();
                    hv_Hole_Flag = 0;

                    ho_Region.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_RegionOpening.Dispose();
                    ho_RegularPattern.Dispose();
                    ho_RegionFillUp1.Dispose();
                    ho_RegionOpening1.Dispose();
                    ho_RegionClosing.Dispose();
                    ho_Boundary.Dispose();
                    ho_Difference.Dispose();
                    ho_ConnectedRegions1.Dispose();
                    ho_SelectedRegions3.Dispose();
                    ho_RegionClosing2.Dispose();
                    ho_RegionOpening2.Dispose();
                    ho_RegionOpening3.Dispose();
                    ho_Boundary2.Dispose();
                    ho_ReduceDomainRegion.Dispose();
                    ho_Region5.Dispose();
                    ho_Image_Zoom.Dispose();
                    ho_DefectRegion.Dispose();
                    ho_Region4.Dispose();
                    ho_Struct.Dispose();
                    ho_ModelContours.Dispose();
                    ho_ModelReg.Dispose();
                    ho_Region1.Dispose();
                    ho_RegionZoom.Dispose();

                    hv_Index.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    hv_PointOrder.Dispose();
                    hv_Area.Dispose();
                    hv_Row1.Dispose();
                    hv_Column1.Dispose();
                    hv_Area2.Dispose();
                    hv_MaxArea.Dispose();
                    hv_Phi1.Dispose();
                    hv_Phi2.Dispose();
                    hv_Length1_COPY_INP_TMP.Dispose();
                    hv_Length2_COPY_INP_TMP.Dispose();
                    hv_Row2.Dispose();
                    hv_Column2.Dispose();
                    hv_PointOrder1.Dispose();
                    hv_Phi.Dispose();
                    hv_Type.Dispose();
                    hv_Type2.Dispose();
                    hv_Type4.Dispose();
                    hv_Type5.Dispose();
                    hv_WholeType.Dispose();
                    hv_Find.Dispose();
                    hv_Scale.Dispose();
                    hv_i.Dispose();
                    hv_ModelID.Dispose();
                    hv_temp_find.Dispose();
                    hv_Index1.Dispose();
                    hv_Zoom_ratio_row.Dispose();
                    hv_Zoom_Ratio_col.Dispose();

                    return;
                }
                else
                {
                    //Hole Detection Reference
                    hv_Hole_Flag.Dispose();
                    // At least one model is present, so the hole outputs are built.
                    hv_Hole_Flag = 1;
                    hv_Scale.Dispose();
                    // Matching runs on an image halved in both directions. Every region and
                    // contour found in the loop is therefore in half-size coordinates until the
                    // zoom at the end.
                    hv_Scale = 0.5;
                    ho_Image_Zoom.Dispose();
                    HOperatorSet.ZoomImageFactor(ho_Image, out ho_Image_Zoom, hv_Scale,
                        hv_Scale, "constant");
                    ho_DefectRegion.Dispose();
                    // ho_DefectRegion gathers the matched regions of all models, and ho_Region4
                    // gathers their outline regions.
                    HOperatorSet.GenEmptyObj(out ho_DefectRegion);
                    ho_Region4.Dispose();
                    HOperatorSet.GenEmptyRegion(out ho_Region4);

                    // hv_i counts from 1 to the number of found positions, and each pass handles
                    // one model.
                    for (hv_i = 1; (int)hv_i <= (int)(new HTuple(hv_Find.TupleLength())); hv_i = (int)hv_i + 1)
                    {
                        hv_ModelID.Dispose();
                        using (new HDevDisposeHelper())
                        {
                            // hv_Find holds zero-based positions into the model tuple. With the
                            // loop counting from 1, element hv_i - 1 is read; for example, hv_i =
                            // 2 with hv_Find = [2, 5] gives ModelID 5.
                            hv_ModelID = hv_Find.TupleSelect(hv_i - 1);
                        }
                        hv_temp_find.Dispose();
                        using (new HDevDisposeHelper())
                        {
                            HTuple hv_SerializedItem;
                            // Serializing and deserializing produces a separate copy of the global
                            // model. The serialized buffer is cleared right away, and the copy can
                            // be cleared after matching without affecting the global tuple.
                            HOperatorSet.SerializeShapeModel(ExpGetGlobalVar_ShapeModels().TupleSelect(hv_ModelID), out hv_SerializedItem);
                            HOperatorSet.DeserializeShapeModel(hv_SerializedItem, out hv_temp_find);
                            HOperatorSet.ClearSerializedItem(hv_SerializedItem);
                        }
                        ho_Struct.Dispose();
                        HOperatorSet.GenEmptyObj(out ho_Struct);
                        hv_Index1.Dispose();
                        using (new HDevDisposeHelper())
                        {
                            // SelectObj counts from 1, and the ROI for a model sits at object
                            // 2*ModelID+1. For example, ModelID 2 selects object 5 and ModelID 5
                            // selects object 11; TupleInt turns the index into an integer.
                            hv_Index1 = (2 * hv_ModelID) + 1;
                        }
                        hv_Index.Dispose();
                        HOperatorSet.TupleInt(hv_Index1, out hv_Index);
                        ho_Struct.Dispose();
                        HOperatorSet.SelectObj(ExpGetGlobalVar_ShapeROIs(), out ho_Struct,
                            hv_Index);

                        // Model_Find searches the half-size image within ho_Struct using the
                        // copied model. It returns the matched contours in ho_ModelContours and a
                        // region in ho_ModelReg.
                        ho_ModelContours.Dispose();ho_ModelReg.Dispose();Model_Find(ho_Image_Zoom, ho_Struct, out ho_ModelContours, out ho_ModelReg, hv_temp_find);
                        // Only the deserialized copy is cleared here, which frees it before the
                        // next pass creates a new one.
                        HOperatorSet.ClearShapeModel(hv_temp_find);
                        // Only the model at position 5 supplies ho_Region5. If 5 is not among the
                        // found positions, ho_Region5 keeps the empty object created at the start,
                        // and Cam_region is derived from that.
                        if ((int)(new HTuple(hv_ModelID.TupleEqual(5))) != 0)
                        {
                            ho_Region5.Dispose();
                            HOperatorSet.CopyObj(ho_ModelReg, out ho_Region5, 1, 1);
                        }
                        {
                            HObject ExpTmpOutVar_0;
                            // The regions of all models are merged into one accumulated region,
                            // which becomes Hole_Region after scaling.
                            HOperatorSet.Union2(ho_ModelReg, ho_DefectRegion, out ExpTmpOutVar_0
                                );
                            ho_DefectRegion.Dispose();
                            ho_DefectRegion = ExpTmpOutVar_0;
                        }

                        ho_Region1.Dispose();
                        // ChoseMax_Xld reduces the contours to ho_Region1. The "margin" mode then
                        // turns them into a region made only of the contour's line pixels, not its
                        // filled interior.
                        ChoseMax_Xld(ho_ModelContours, out ho_Region1);
                        ho_Region.Dispose();
                        HOperatorSet.GenRegionContourXld(ho_Region1, out ho_Region, "margin");
                        {
                            HObject ExpTmpOutVar_0;
                            // The outline regions of all models are merged, giving the input for
                            // HoleDetectionRef.
                            HOperatorSet.Union2(ho_Region4, ho_Region, out ExpTmpOutVar_0);
                            ho_Region4.Dispose();
                            ho_Region4 = ExpTmpOutVar_0;
                        }

                    }

                    using (new HDevDisposeHelper())
                    {
                        hv_Zoom_ratio_row.Dispose();
                        // With a scale of 0.5, both ratios are 2, which maps half-size coordinates
                        // back to the original image.
                        hv_Zoom_ratio_row = 1 / hv_Scale;
                    }
                    using (new HDevDisposeHelper())
                    {
                        hv_Zoom_Ratio_col.Dispose();
                        hv_Zoom_Ratio_col = 1 / hv_Scale;
                    }

                    ho_Hole_Region.Dispose();
                    // Scaling by 2 doubles every coordinate; for example, a pixel at row 100,
                    // column 200 in the half-size image ends up at row 200, column 400.
                    HOperatorSet.ZoomRegion(ho_DefectRegion, out ho_Hole_Region, hv_Zoom_ratio_row,
                        hv_Zoom_Ratio_col);

                    ho_Cam_region.Dispose();
                    // Cam_region is the region found by model 5, scaled back to full size.
                    HOperatorSet.ZoomRegion(ho_Region5, out ho_Cam_region, hv_Zoom_ratio_row,
                        hv_Zoom_Ratio_col);
                    using (new HDevDisposeHelper())
                    {
                        ho_RegionZoom.Dispose();
                        // The merged outlines are scaled by the same factor of 2 before
                        // EdgeRef_Creation builds HoleDetectionRef from them. This mirrors how
                        // EdgeDetectionRef is built from the screen outline.
                        HOperatorSet.ZoomRegion(ho_Region4, out ho_RegionZoom, 1 / hv_Scale,
                            1 / hv_Scale);
                    }

                    ho_HoleDetectionRef.Dispose();
                    EdgeRef_Creation(ho_RegionZoom, out ho_HoleDetectionRef);
                }

                // Normal exit: HALCON objects and tuples hold unmanaged memory, so every local is
                // disposed before returning. The out parameters are left for the caller to
                // dispose.
                ho_Region.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionOpening.Dispose();
                ho_RegularPattern.Dispose();
                ho_RegionFillUp1.Dispose();
                ho_RegionOpening1.Dispose();
                ho_RegionClosing.Dispose();
                ho_Boundary.Dispose();
                ho_Difference.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SelectedRegions3.Dispose();
                ho_RegionClosing2.Dispose();
                ho_RegionOpening2.Dispose();
                ho_RegionOpening3.Dispose();
                ho_Boundary2.Dispose();
                ho_ReduceDomainRegion.Dispose();
                ho_Region5.Dispose();
                ho_Image_Zoom.Dispose();
                ho_DefectRegion.Dispose();
                ho_Region4.Dispose();
                ho_Struct.Dispose();
                ho_ModelContours.Dispose();
                ho_ModelReg.Dispose();
                ho_Region1.Dispose();
                ho_RegionZoom.Dispose();

                hv_Index.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_PointOrder.Dispose();
                hv_Area.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Area2.Dispose();
                hv_MaxArea.Dispose();
                hv_Phi1.Dispose();
                hv_Phi2.Dispose();
                hv_Length1_COPY_INP_TMP.Dispose();
                hv_Length2_COPY_INP_TMP.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_PointOrder1.Dispose();
                hv_Phi.Dispose();
                hv_Type.Dispose();
                hv_Type2.Dispose();
                hv_Type4.Dispose();
                hv_Type5.Dispose();
                hv_WholeType.Dispose();
                hv_Find.Dispose();
                hv_Scale.Dispose();
                hv_i.Dispose();
                hv_ModelID.Dispose();
                hv_temp_find.Dispose();
                hv_Index1.Dispose();
                hv_Zoom_ratio_row.Dispose();
                hv_Zoom_Ratio_col.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Any HALCON error inside the try block lands here. All locals are disposed the
                // same way as on the normal path, and the exception is then passed on to the
                // caller.
                ho_Region.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionOpening.Dispose();
                ho_RegularPattern.Dispose();
                ho_RegionFillUp1.Dispose();
                ho_RegionOpening1.Dispose();
                ho_RegionClosing.Dispose();
                ho_Boundary.Dispose();
                ho_Difference.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SelectedRegions3.Dispose();
                ho_RegionClosing2.Dispose();
                ho_RegionOpening2.Dispose();
                ho_RegionOpening3.Dispose();
                ho_Boundary2.Dispose();
                ho_ReduceDomainRegion.Dispose();
                ho_Region5.Dispose();
                ho_Image_Zoom.Dispose();
                ho_DefectRegion.Dispose();
                ho_Region4.Dispose();
                ho_Struct.Dispose();
                ho_ModelContours.Dispose();
                ho_ModelReg.Dispose();
                ho_Region1.Dispose();
                ho_RegionZoom.Dispose();

                hv_Index.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_PointOrder.Dispose();
                hv_Area.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Area2.Dispose();
                hv_MaxArea.Dispose();
                hv_Phi1.Dispose();
                hv_Phi2.Dispose();
                hv_Length1_COPY_INP_TMP.Dispose();
                hv_Length2_COPY_INP_TMP.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_PointOrder1.Dispose();
                hv_Phi.Dispose();
                hv_Type.Dispose();
                hv_Type2.Dispose();
                hv_Type4.Dispose();
                hv_Type5.Dispose();
                hv_WholeType.Dispose();
                hv_Find.Dispose();
                hv_Scale.Dispose();
                hv_i.Dispose();
                hv_ModelID.Dispose();
                hv_temp_find.Dispose();
                hv_Index1.Dispose();
                hv_Zoom_ratio_row.Dispose();
                hv_Zoom_Ratio_col.Dispose();

                // The caught exception is rethrown unchanged. Outputs already assigned before the
                // error are not disposed here.
                throw HDevExpDefaultException;
            }
        }
    }
}
