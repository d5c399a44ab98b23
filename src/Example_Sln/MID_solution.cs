/*
 * Finds severe defects on a part. It locates the part with a shape model in a half-size copy of
 * the image, compares a thresholded blob with a stored reference region, and searches for dark
 * pixels inside that region's largest hole. The model, the two reference regions, the grey limits
 * and the size limits all come from global-variable accessors, so they must be set before the
 * call. The model tuple needs an element of type code 16 at index 0, and the region collection
 * needs at least two regions of 10 or more pixels. Both searches run at half resolution with
 * scaled limits. Their results are merged, closed and scaled back to full size, then reported per
 * defect as an inscribed-circle centre and an area, with a total count.
 */
using HalconDotNet;

namespace Elrinia
{
    internal partial class MID_solution
    {
        /// <summary>
        /// ho_ImageNew and ho_Serious_region are handed back undisposed for the caller. ho_ImageNew
        /// is the full-size input restricted to the filled, pose-corrected first reference region.
        /// ho_Serious_region is the full-resolution union of defects and is empty when none are
        /// found. hv_Serious_Flag is 1 when defects are found or just before a validation
        /// exception, otherwise 0. The row and column tuples give each defect's largest
        /// inscribed-circle centre, the areas are full-resolution pixel counts, and
        /// hv_Seriouss_Nums is the number of defects.
        /// </summary>
        public void SeriousDefects_Detection(HObject ho_Image, out HObject ho_ImageNew, out HObject
                    ho_Serious_region, out HTuple hv_Serious_Flag, out HTuple hv_Seriouss_Rows, out HTuple hv_Seriouss_Columns, out HTuple hv_Seriouss_Areas,
                    out HTuple hv_Seriouss_Nums)
        {
            // Local iconic variables 

            HObject ho_ImageZoom, ho_ShapeROI_1, ho_ShapeROI_2;
            HObject ho_ModelROI = null, ho_ModelROI_Trans = null, ho_ModelROI_Zoom = null;
            HObject ho_RegionFillUp = null, ho_RegionThreshold = null, ho_ConnectedRegions = null;
            HObject ho_SelectedRegions = null, ho_RegionDifference = null, ho_RegionSymmDifference = null;
            HObject ho_RegionOpening = null, ho_SeriousRegion_1 = null, ho_ConnectedRegions1 = null;
            HObject ho_ShapeROI_2_FillUp = null, ho_RegionInner = null, ho_ConnectedRegions2 = null;
            HObject ho_SelectedRegions2 = null, ho_ImageReduced = null, ho_RegionThreshold2 = null;
            HObject ho_ConnectedRegions3 = null, ho_RegionUnion = null, ho_SeriousRegion_2 = null;
            HObject ho_ConnectedRegions4 = null, ho_SelectedRegions4 = null;

            // Local control variables 

            HTuple hv_Factor = new HTuple(), hv_AreaThreshold = new HTuple();
            HTuple hv_RadiusThreshold = new HTuple(), hv_ModelID = new HTuple();
            HTuple hv_Type = new HTuple(), hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_ModelRow = new HTuple();
            HTuple hv_ModelColumn = new HTuple(), hv_ModelAngle = new HTuple();
            HTuple hv_ModelScore = new HTuple(), hv_HomMat2D = new HTuple();
            HTuple hv_ZoomRow = new HTuple(), hv_ZoomColumn = new HTuple();
            HTuple hv_Area1 = new HTuple(), hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_MaxArea1 = new HTuple(), hv_Area2 = new HTuple(), hv_Row2 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_Area3 = new HTuple(), hv_Row3 = new HTuple();
            HTuple hv_Column3 = new HTuple(), hv_MaxArea3 = new HTuple(), hv_Area4 = new HTuple();
            HTuple hv_Row4 = new HTuple(), hv_Column4 = new HTuple(), hv_Area5 = new HTuple();
            HTuple hv_Row5 = new HTuple(), hv_Column5 = new HTuple();
            HTuple hv_Center_Row = new HTuple(), hv_Center_Column = new HTuple();
            HTuple hv_Radius = new HTuple(), hv_ErrorFlag = new HTuple();

            // Initialize local and output iconic variables 

            HOperatorSet.GenEmptyObj(out ho_ImageNew);
            HOperatorSet.GenEmptyObj(out ho_Serious_region);
            HOperatorSet.GenEmptyObj(out ho_ImageZoom);
            HOperatorSet.GenEmptyObj(out ho_ShapeROI_1);
            HOperatorSet.GenEmptyObj(out ho_ShapeROI_2);
            HOperatorSet.GenEmptyObj(out ho_ModelROI);
            HOperatorSet.GenEmptyObj(out ho_ModelROI_Trans);
            HOperatorSet.GenEmptyObj(out ho_ModelROI_Zoom);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_RegionThreshold);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_RegionSymmDifference);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HOperatorSet.GenEmptyObj(out ho_SeriousRegion_1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_ShapeROI_2_FillUp);
            HOperatorSet.GenEmptyObj(out ho_RegionInner);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_RegionThreshold2);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions3);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_SeriousRegion_2);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions4);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions4);
            hv_Serious_Flag = new HTuple();
            hv_Seriouss_Rows = new HTuple();
            hv_Seriouss_Columns = new HTuple();
            hv_Seriouss_Areas = new HTuple();
            hv_Seriouss_Nums = new HTuple();

            // Both the normal path and the catch release every local iconic and control variable
            // with two identical lists, so a new local must be added to both.
            try
            {
                ho_Serious_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Serious_region);
                hv_Seriouss_Rows.Dispose(); hv_Seriouss_Rows = new HTuple();
                hv_Seriouss_Columns.Dispose(); hv_Seriouss_Columns = new HTuple();
                hv_Seriouss_Areas.Dispose(); hv_Seriouss_Areas = new HTuple();
                // Resets the outputs, so a run with no defects returns an empty region, empty
                // position and area tuples, and a count of 0.
                hv_Seriouss_Nums.Dispose(); hv_Seriouss_Nums = 0;

                // The zoom factor 0.5 halves both image axes. The area limit, the radius limit and
                // the final rescale all derive from it, so changing it here keeps them consistent.
                hv_Factor.Dispose(); hv_Factor = 0.5;
                hv_AreaThreshold.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Area scales with the square of the zoom, so the configured full-size area
                    // limit is multiplied by 0.25; for example, 400 pixels becomes 100 at half
                    // size. Each HDevDisposeHelper block releases the temporary tuples that its
                    // arithmetic creates.
                    hv_AreaThreshold = ExpGetGlobalVar_Serious_AreaThreshold() * hv_Factor * hv_Factor;
                }
                hv_RadiusThreshold.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // A radius is a length and scales linearly, so a configured radius of 10
                    // becomes 5 at half size.
                    hv_RadiusThreshold = ExpGetGlobalVar_Serious_RadiusThreshold() * hv_Factor;
                }
                hv_Serious_Flag.Dispose();
                hv_Serious_Flag = 0;

                ho_ImageZoom.Dispose();
                // The half-size image is the working image for matching and for both threshold
                // steps. Everything measured in it stays in half-size coordinates until the zoom
                // near the end.
                HOperatorSet.ZoomImageFactor(ho_Image, out ho_ImageZoom, hv_Factor, hv_Factor, "constant");

                hv_ModelID.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Only the first element of the global model tuple is used.
                    hv_ModelID = ExpGetGlobalVar_ShapeModels().TupleSelect(0);
                }
                hv_Type.Dispose();
                HOperatorSet.TupleType(hv_ModelID, out hv_Type);
                // A first element whose tuple type code is not 16 counts as an unusable model: the
                // flag is set to 1 and the thrown HalconException passes through the catch, which
                // cleans up and rethrows.
                if ((int)(new HTuple(hv_Type.TupleNotEqual(16))) != 0)
                {
                    hv_Serious_Flag.Dispose();
                    hv_Serious_Flag = 1;
                    throw new HalconException("盖板模型创建有误！");
                }

                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                // AreaCenter over the whole collection yields one area per region. The first two
                // areas must each be at least 10 pixels, so areas of 5000 and 8 fail on the
                // second. Regions after the second are not checked.
                HOperatorSet.AreaCenter(ExpGetGlobalVar_ShapeROIs(), out hv_Area, out hv_Row, out hv_Column);
                if ((int)((new HTuple(hv_Area.TupleSelect(0).TupleLess(10))).TupleOr(new HTuple(hv_Area.TupleSelect(
                    1).TupleLess(10)))) != 0)
                {
                    hv_Serious_Flag.Dispose();
                    hv_Serious_Flag = 1;
                    throw new HalconException("盖板ROI保存有误！");
                }

                ho_ShapeROI_1.Dispose();
                // Region 1 is the reference whose centroid the match pose is measured against, and
                // region 2 is the expected part shape compared with the image. Both must be in
                // half-size coordinates, because they are moved by a pose found in the zoomed
                // image.
                HOperatorSet.SelectObj(ExpGetGlobalVar_ShapeROIs(), out ho_ShapeROI_1, 1);
                ho_ShapeROI_2.Dispose();
                HOperatorSet.SelectObj(ExpGetGlobalVar_ShapeROIs(), out ho_ShapeROI_2, 2);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ModelRow.Dispose(); hv_ModelColumn.Dispose(); hv_ModelAngle.Dispose(); hv_ModelScore.Dispose();
                    // Searches angles from -30° to +30° (start -30, extent 60) with a minimum
                    // score of 0.001. NumMatches 0 returns every match, at most 40 % overlap is
                    // allowed, there is no subpixel refinement, up to 10 pyramid levels are used,
                    // and greediness is 0.9.
                    HOperatorSet.FindShapeModel(ho_ImageZoom, hv_ModelID, (new HTuple(-30)).TupleRad(), (new HTuple(60)).TupleRad(),
                        0.001, 0, 0.4, "none", 10, 0.9, out hv_ModelRow, out hv_ModelColumn, out hv_ModelAngle,
                        out hv_ModelScore);
                }

                // An empty score tuple means the model was not found, which leads to the exception
                // in the else branch.
                if ((int)(new HTuple(hv_ModelScore.TupleLength())) != 0)
                {
                    hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    HOperatorSet.AreaCenter(ho_ShapeROI_1, out hv_Area, out hv_Row, out hv_Column);
                    hv_HomMat2D.Dispose();
                    // Builds the rigid transform that moves region 1's centroid, taken at angle 0,
                    // onto the found position and angle. For example, a centroid at (200, 300) and
                    // a match at (210, 290) with angle 0 gives a shift of +10 rows and -10
                    // columns, which lays the stored regions over the part as it lies now.
                    HOperatorSet.VectorAngleToRigid(hv_Row, hv_Column, 0, hv_ModelRow, hv_ModelColumn,
                        hv_ModelAngle, out hv_HomMat2D);
                    {
                        HObject ExpTmpOutVar_0;
                        // The moved region replaces ShapeROI_2. The old object is disposed only
                        // after the new one exists, and each in-place update below follows this
                        // same pattern.
                        HOperatorSet.AffineTransRegion(ho_ShapeROI_2, out ExpTmpOutVar_0, hv_HomMat2D, "nearest_neighbor");
                        ho_ShapeROI_2.Dispose();
                        ho_ShapeROI_2 = ExpTmpOutVar_0;
                    }
                    ho_ModelROI.Dispose();
                    // Selects the first stored region again, as a separate object from ShapeROI_1,
                    // so it can be moved and scaled independently.
                    HOperatorSet.SelectObj(ExpGetGlobalVar_ShapeROIs(), out ho_ModelROI, 1);
                    ho_ModelROI_Trans.Dispose();
                    HOperatorSet.AffineTransRegion(ho_ModelROI, out ho_ModelROI_Trans, hv_HomMat2D, "nearest_neighbor");
                    hv_ZoomRow.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // ZoomRow and ZoomColumn are both 1 / 0.5 = 2. They map half-size regions
                        // back to full size, here and again for the final defect region.
                        hv_ZoomRow = 1 / hv_Factor;
                    }
                    hv_ZoomColumn.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_ZoomColumn = 1 / hv_Factor;
                    }
                    ho_ModelROI_Zoom.Dispose();
                    // Scales the moved reference region to full-size coordinates for use on the
                    // original image.
                    HOperatorSet.ZoomRegion(ho_ModelROI_Trans, out ho_ModelROI_Zoom, hv_ZoomRow, hv_ZoomColumn);
                    ho_RegionFillUp.Dispose();
                    HOperatorSet.FillUp(ho_ModelROI_Zoom, out ho_RegionFillUp);
                    ho_ImageNew.Dispose();
                    // FillUp closes the holes of the scaled region, so ImageNew keeps the whole
                    // outlined area of the full-size input.
                    HOperatorSet.ReduceDomain(ho_Image, ho_RegionFillUp, out ho_ImageNew);
                    {
                        HObject ExpTmpOutVar_0;
                        // From here on the working image's domain is the moved first region, so
                        // the next threshold only sees pixels inside it.
                        HOperatorSet.ReduceDomain(ho_ImageZoom, ho_ModelROI_Trans, out ExpTmpOutVar_0);
                        ho_ImageZoom.Dispose();
                        ho_ImageZoom = ExpTmpOutVar_0;
                    }

                    ho_RegionThreshold.Dispose();
                    // The grey-value limits come from the global Min and Max accessors.
                    HOperatorSet.Threshold(ho_ImageZoom, out ho_RegionThreshold, ExpGetGlobalVar_Min(), ExpGetGlobalVar_Max());
                    ho_ConnectedRegions.Dispose();
                    HOperatorSet.Connection(ho_RegionThreshold, out ho_ConnectedRegions);
                    hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                    HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_Area1, out hv_Row1, out hv_Column1);
                    hv_MaxArea1.Dispose();
                    HOperatorSet.TupleMax(hv_Area1, out hv_MaxArea1);
                    ho_SelectedRegions.Dispose();
                    // The lower bound equals the largest component area, so only the biggest blob
                    // survives, with ties keeping all equal ones; the upper bound is just a very
                    // large number.
                    HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "area", "and",
                        hv_MaxArea1, 999999999999999L);
                    ho_RegionDifference.Dispose();
                    // Pixels of the expected region that the blob does not cover.
                    HOperatorSet.Difference(ho_ShapeROI_2, ho_SelectedRegions, out ho_RegionDifference);
                    ho_RegionSymmDifference.Dispose();
                    HOperatorSet.SymmDifference(ho_ShapeROI_2, ho_SelectedRegions, out ho_RegionSymmDifference);
                    {
                        HObject ExpTmpOutVar_0;
                        // The union holds every pixel lying in exactly one of the expected region
                        // and the blob: expected but missing, plus present but not expected.
                        HOperatorSet.Union2(ho_RegionDifference, ho_RegionSymmDifference, out ExpTmpOutVar_0);
                        ho_RegionDifference.Dispose();
                        ho_RegionDifference = ExpTmpOutVar_0;
                    }
                    ho_RegionOpening.Dispose();
                    // Opening with radius 4 removes parts narrower than a 9-pixel disc at half
                    // size (about 18 pixels at full size), so thin edge misalignments along the
                    // outline are not counted.
                    HOperatorSet.OpeningCircle(ho_RegionDifference, out ho_RegionOpening, 4);
                    hv_Area2.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
                    HOperatorSet.AreaCenter(ho_RegionOpening, out hv_Area2, out hv_Row2, out hv_Column2);
                    ho_SeriousRegion_1.Dispose();
                    HOperatorSet.GenEmptyRegion(out ho_SeriousRegion_1);
                    // When the opening leaves nothing, SeriousRegion_1 stays the empty region
                    // created just above, so the later union still gets a valid operand.
                    if ((int)(new HTuple(hv_Area2.TupleGreater(0))) != 0)
                    {
                        ho_ConnectedRegions1.Dispose();
                        HOperatorSet.Connection(ho_RegionOpening, out ho_ConnectedRegions1);
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            ho_SeriousRegion_1.Dispose();
                            // Each component must pass both tests ("and"): area at least
                            // AreaThreshold and inner radius at least RadiusThreshold. With limits
                            // of 100 and 5, a 300-pixel strip 4 pixels thick is dropped because
                            // its inscribed circle is too small.
                            HOperatorSet.SelectShape(ho_ConnectedRegions1, out ho_SeriousRegion_1, (new HTuple("area")).TupleConcat(
                                "inner_radius"), "and", hv_AreaThreshold.TupleConcat(hv_RadiusThreshold),
                                (new HTuple(999999999999999L)).TupleConcat(999999999999999L));
                        }
                        {
                            HObject ExpTmpOutVar_0;
                            // Merges the surviving components into one region.
                            HOperatorSet.Union1(ho_SeriousRegion_1, out ExpTmpOutVar_0);
                            ho_SeriousRegion_1.Dispose();
                            ho_SeriousRegion_1 = ExpTmpOutVar_0;
                        }
                    }

                    ho_ShapeROI_2_FillUp.Dispose();
                    // Filling region 2 and subtracting the original leaves only its holes. The
                    // largest hole is then kept by the same max-area selection as before.
                    HOperatorSet.FillUp(ho_ShapeROI_2, out ho_ShapeROI_2_FillUp);
                    ho_RegionInner.Dispose();
                    HOperatorSet.Difference(ho_ShapeROI_2_FillUp, ho_ShapeROI_2, out ho_RegionInner);
                    ho_ConnectedRegions2.Dispose();
                    HOperatorSet.Connection(ho_RegionInner, out ho_ConnectedRegions2);
                    hv_Area3.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();
                    HOperatorSet.AreaCenter(ho_ConnectedRegions2, out hv_Area3, out hv_Row3, out hv_Column3);
                    hv_MaxArea3.Dispose();
                    HOperatorSet.TupleMax(hv_Area3, out hv_MaxArea3);
                    ho_SelectedRegions2.Dispose();
                    HOperatorSet.SelectShape(ho_ConnectedRegions2, out ho_SelectedRegions2, "area", "and",
                        hv_MaxArea3, 9999999999999L);
                    {
                        HObject ExpTmpOutVar_0;
                        // An erosion radius of 100 at half size pulls the search area 100 pixels
                        // (about 200 at full size) in from the hole's border. A hole narrower than
                        // about 201 pixels vanishes entirely, and then no dark defects are found
                        // there.
                        HOperatorSet.ErosionCircle(ho_SelectedRegions2, out ExpTmpOutVar_0, 100);
                        ho_SelectedRegions2.Dispose();
                        ho_SelectedRegions2 = ExpTmpOutVar_0;
                    }
                    ho_ImageReduced.Dispose();
                    HOperatorSet.ReduceDomain(ho_ImageZoom, ho_SelectedRegions2, out ho_ImageReduced);
                    ho_RegionThreshold2.Dispose();
                    // Grey values 0 to 100 inside the eroded hole are taken as dark-defect
                    // candidates.
                    HOperatorSet.Threshold(ho_ImageReduced, out ho_RegionThreshold2, 0, 100);
                    ho_ConnectedRegions3.Dispose();
                    HOperatorSet.Connection(ho_RegionThreshold2, out ho_ConnectedRegions3);
                    ho_RegionUnion.Dispose();
                    HOperatorSet.Union1(ho_ConnectedRegions3, out ho_RegionUnion);
                    hv_Area4.Dispose(); hv_Row4.Dispose(); hv_Column4.Dispose();
                    HOperatorSet.AreaCenter(ho_RegionUnion, out hv_Area4, out hv_Row4, out hv_Column4);
                    ho_SeriousRegion_2.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_SeriousRegion_2);
                    // The union only measures the total candidate area. Selection works on the
                    // separate components, and when nothing is found SeriousRegion_2 stays empty.
                    if ((int)(new HTuple(hv_Area4.TupleGreater(0))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            ho_SeriousRegion_2.Dispose();
                            // Applies the same area and inner-radius limits as the first search.
                            HOperatorSet.SelectShape(ho_ConnectedRegions3, out ho_SeriousRegion_2, (new HTuple("area")).TupleConcat(
                                "inner_radius"), "and", hv_AreaThreshold.TupleConcat(hv_RadiusThreshold),
                                (new HTuple(999999999999999L)).TupleConcat(999999999999999L));
                        }
                        {
                            HObject ExpTmpOutVar_0;
                            HOperatorSet.Union1(ho_SeriousRegion_2, out ExpTmpOutVar_0);
                            ho_SeriousRegion_2.Dispose();
                            ho_SeriousRegion_2 = ExpTmpOutVar_0;
                        }
                    }

                    ho_Serious_region.Dispose();
                    // Combines the results of the outline comparison and the dark-pixel search.
                    HOperatorSet.Union2(ho_SeriousRegion_1, ho_SeriousRegion_2, out ho_Serious_region);
                    {
                        HObject ExpTmpOutVar_0;
                        // Closing with radius 7 joins defect pieces separated by gaps of roughly
                        // up to 14 pixels at half size, so nearby fragments count as one defect.
                        HOperatorSet.ClosingCircle(ho_Serious_region, out ExpTmpOutVar_0, 7);
                        ho_Serious_region.Dispose();
                        ho_Serious_region = ExpTmpOutVar_0;
                    }
                    hv_Area5.Dispose(); hv_Row5.Dispose(); hv_Column5.Dispose();
                    HOperatorSet.AreaCenter(ho_Serious_region, out hv_Area5, out hv_Row5, out hv_Column5);
                    // Only a non-empty result changes the outputs. Otherwise the flag and count
                    // keep their reset values of 0.
                    if ((int)(new HTuple(hv_Area5.TupleGreater(0))) != 0)
                    {
                        {
                            HObject ExpTmpOutVar_0;
                            // Doubles the region's coordinates so the defect region matches the
                            // full-size input image.
                            HOperatorSet.ZoomRegion(ho_Serious_region, out ExpTmpOutVar_0, hv_ZoomRow, hv_ZoomColumn);
                            ho_Serious_region.Dispose();
                            ho_Serious_region = ExpTmpOutVar_0;
                        }
                        hv_Serious_Flag.Dispose();
                        hv_Serious_Flag = 1;

                        ho_ConnectedRegions4.Dispose();
                        HOperatorSet.Connection(ho_Serious_region, out ho_ConnectedRegions4);
                        ho_SelectedRegions4.Dispose();
                        // A minimum area of 1 keeps every non-empty component, giving one entry
                        // per defect.
                        HOperatorSet.SelectShape(ho_ConnectedRegions4, out ho_SelectedRegions4, "area", "and", 1,
                            999999999999999999L);
                        hv_Seriouss_Areas.Dispose(); hv_Center_Row.Dispose(); hv_Center_Column.Dispose();
                        // The areas are full-resolution pixel counts. The centroids computed here
                        // are not the reported positions.
                        HOperatorSet.AreaCenter(ho_SelectedRegions4, out hv_Seriouss_Areas, out hv_Center_Row,
                            out hv_Center_Column);
                        hv_Seriouss_Rows.Dispose(); hv_Seriouss_Columns.Dispose(); hv_Radius.Dispose();
                        // The reported positions are the centres of each defect's largest
                        // inscribed circle, which lie inside the defect even for curved or
                        // ring-shaped ones.
                        HOperatorSet.InnerCircle(ho_SelectedRegions4, out hv_Seriouss_Rows, out hv_Seriouss_Columns,
                            out hv_Radius);
                        hv_Seriouss_Nums.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // The count equals the number of defect components, matching the
                            // length of the area tuple.
                            hv_Seriouss_Nums = new HTuple(hv_Seriouss_Areas.TupleLength());
                        }
                    }
                }
                else
                {
                    // No match was found. Unlike the two validation failures, Serious_Flag is left
                    // at 0 before throwing.
                    hv_ErrorFlag.Dispose();
                    hv_ErrorFlag = 1;
                    throw new HalconException("盖板模板未匹配到！");
                }

                // Normal-path cleanup of locals only. The output objects and tuples are left for
                // the caller.
                ho_ImageZoom.Dispose();
                ho_ShapeROI_1.Dispose();
                ho_ShapeROI_2.Dispose();
                ho_ModelROI.Dispose();
                ho_ModelROI_Trans.Dispose();
                ho_ModelROI_Zoom.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionThreshold.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionSymmDifference.Dispose();
                ho_RegionOpening.Dispose();
                ho_SeriousRegion_1.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_ShapeROI_2_FillUp.Dispose();
                ho_RegionInner.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_ImageReduced.Dispose();
                ho_RegionThreshold2.Dispose();
                ho_ConnectedRegions3.Dispose();
                ho_RegionUnion.Dispose();
                ho_SeriousRegion_2.Dispose();
                ho_ConnectedRegions4.Dispose();
                ho_SelectedRegions4.Dispose();

                hv_Factor.Dispose();
                hv_AreaThreshold.Dispose();
                hv_RadiusThreshold.Dispose();
                hv_ModelID.Dispose();
                hv_Type.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_ModelRow.Dispose();
                hv_ModelColumn.Dispose();
                hv_ModelAngle.Dispose();
                hv_ModelScore.Dispose();
                hv_HomMat2D.Dispose();
                hv_ZoomRow.Dispose();
                hv_ZoomColumn.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_MaxArea1.Dispose();
                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Area3.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_MaxArea3.Dispose();
                hv_Area4.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                hv_Area5.Dispose();
                hv_Row5.Dispose();
                hv_Column5.Dispose();
                hv_Center_Row.Dispose();
                hv_Center_Column.Dispose();
                hv_Radius.Dispose();
                hv_ErrorFlag.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Same cleanup list as the normal path, so locals are released whatever step
                // failed.
                ho_ImageZoom.Dispose();
                ho_ShapeROI_1.Dispose();
                ho_ShapeROI_2.Dispose();
                ho_ModelROI.Dispose();
                ho_ModelROI_Trans.Dispose();
                ho_ModelROI_Zoom.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionThreshold.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionSymmDifference.Dispose();
                ho_RegionOpening.Dispose();
                ho_SeriousRegion_1.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_ShapeROI_2_FillUp.Dispose();
                ho_RegionInner.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_ImageReduced.Dispose();
                ho_RegionThreshold2.Dispose();
                ho_ConnectedRegions3.Dispose();
                ho_RegionUnion.Dispose();
                ho_SeriousRegion_2.Dispose();
                ho_ConnectedRegions4.Dispose();
                ho_SelectedRegions4.Dispose();

                hv_Factor.Dispose();
                hv_AreaThreshold.Dispose();
                hv_RadiusThreshold.Dispose();
                hv_ModelID.Dispose();
                hv_Type.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_ModelRow.Dispose();
                hv_ModelColumn.Dispose();
                hv_ModelAngle.Dispose();
                hv_ModelScore.Dispose();
                hv_HomMat2D.Dispose();
                hv_ZoomRow.Dispose();
                hv_ZoomColumn.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_MaxArea1.Dispose();
                hv_Area2.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Area3.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_MaxArea3.Dispose();
                hv_Area4.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                hv_Area5.Dispose();
                hv_Row5.Dispose();
                hv_Column5.Dispose();
                hv_Center_Row.Dispose();
                hv_Center_Column.Dispose();
                hv_Radius.Dispose();
                hv_ErrorFlag.Dispose();

                // Rethrows after cleanup, so the caller receives the HalconException, whether it
                // was raised by an operator or thrown above.
                throw HDevExpDefaultException;
            }
        }
    }
}
