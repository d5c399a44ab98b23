/*
 * Region helpers built on HALCON: each method runs a fixed chain of HALCON operators on its input
 * regions and returns derived regions or measurement tuples. Get_LH_P_S and Handling_circle both
 * compare a region with its convex hull. The first measures a large leftover concavity, and the
 * second rebuilds the corners of the bounding box from the hull of a smoothed copy.
 * get_region_features packs shape descriptors of one region into a single tuple, while
 * IR_defect_to_IR_error and Judge_big_break turn defect regions into per-part positions, areas and
 * counts. The methods share no state. Intermediates are disposed before each reassignment and, in
 * methods with a try block, disposed again on both the return path and the rethrowing
 * HalconException path.
 */
namespace Elrinia
{
    using HalconDotNet;

    internal partial class DOWN_solution
    {
        /// <summary>
        /// Finds the concave pockets between the region and its convex hull, drops the largest
        /// pocket, and measures any sizeable remaining pocket with a smallest rotated rectangle.
        /// The outputs are that rectangle's centre and two half-lengths, or zeros when nothing of
        /// at least 40000 pixels remains.
        /// </summary>
        public void Get_LH_P_S(HObject ho_Regions, out HTuple hv_row_LH, out HTuple hv_col_LH, out HTuple hv_l_LH, out HTuple hv_w_LH)
        {
            HObject convexRegion;
            HObject gapRegion;
            HObject openedGap;
            HObject gapParts;
            HObject largestGap;
            HObject restRegion;
            HObject restParts;
            HObject selectedParts;
            HObject rectangle = null;
            HTuple gapAreas = new HTuple();
            HTuple gapRows = new HTuple();
            HTuple gapColumns = new HTuple();
            HTuple selectedAreas = new HTuple();
            HTuple selectedRows = new HTuple();
            HTuple selectedColumns = new HTuple();
            HTuple restArea = new HTuple();
            HTuple restRow = new HTuple();
            HTuple restColumn = new HTuple();
            HTuple rectRow = new HTuple();
            HTuple rectColumn = new HTuple();
            HTuple rectPhi = new HTuple();
            HTuple rectLength1 = new HTuple();
            HTuple rectLength2 = new HTuple();
            HOperatorSet.GenEmptyObj(out convexRegion);
            HOperatorSet.GenEmptyObj(out gapRegion);
            HOperatorSet.GenEmptyObj(out openedGap);
            HOperatorSet.GenEmptyObj(out gapParts);
            HOperatorSet.GenEmptyObj(out largestGap);
            HOperatorSet.GenEmptyObj(out restRegion);
            HOperatorSet.GenEmptyObj(out restParts);
            HOperatorSet.GenEmptyObj(out selectedParts);
            HOperatorSet.GenEmptyObj(out rectangle);
            hv_row_LH = new HTuple();
            hv_col_LH = new HTuple();
            hv_l_LH = new HTuple();
            hv_w_LH = new HTuple();
            try
            {
                convexRegion.Dispose();
                // Hull minus region leaves the concave pockets. Opening with radius 10 then
                // removes pockets too narrow to hold that disc, so edge noise does not count as a
                // gap.
                HOperatorSet.ShapeTrans(ho_Regions, out convexRegion, "convex");
                gapRegion.Dispose();
                HOperatorSet.Difference(convexRegion, ho_Regions, out gapRegion);
                openedGap.Dispose();
                HOperatorSet.OpeningCircle(gapRegion, out openedGap, 10);
                gapParts.Dispose();
                HOperatorSet.Connection(openedGap, out gapParts);
                gapAreas.Dispose();
                gapRows.Dispose();
                gapColumns.Dispose();
                // The areas are used only to find the maximum for the next selection.
                HOperatorSet.AreaCenter(gapParts, out gapAreas, out gapRows, out gapColumns);
                using (new HDevDisposeHelper())
                {
                    largestGap.Dispose();
                    // Keeping parts whose area lies between the maximum area and a very large cap
                    // selects the largest pocket. If several parts tie for the maximum, all of
                    // them are selected and removed below.
                    HOperatorSet.SelectShape(gapParts, out largestGap, "area", "and", gapAreas.TupleMax(), 500000000.0);
                }
                restRegion.Dispose();
                // The largest pocket is subtracted from the opened gap as a whole, so the
                // remainder must be split into components again before filtering by size.
                HOperatorSet.Difference(openedGap, largestGap, out restRegion);
                restParts.Dispose();
                HOperatorSet.Connection(restRegion, out restParts);
                selectedParts.Dispose();
                // Only remaining pockets of at least 40000 pixels count; smaller leftovers are
                // ignored.
                HOperatorSet.SelectShape(restParts, out selectedParts, "area", "and", 40000, 500000000000L);
                selectedAreas.Dispose();
                selectedRows.Dispose();
                selectedColumns.Dispose();
                HOperatorSet.AreaCenter(selectedParts, out selectedAreas, out selectedRows, out selectedColumns);
                // Branches on the area tuple of the kept parts; with nothing kept, the outputs
                // fall back to zero.
                if (selectedAreas.TupleGreater(0).I != 0)
                {
                    restArea.Dispose();
                    restRow.Dispose();
                    restColumn.Dispose();
                    HOperatorSet.AreaCenter(selectedParts, out restArea, out restRow, out restColumn);
                    rectRow.Dispose();
                    rectColumn.Dispose();
                    rectPhi.Dispose();
                    rectLength1.Dispose();
                    rectLength2.Dispose();
                    // SmallestRectangle2 returns a centre, an orientation and two half-lengths per
                    // part, so with several kept parts each output holds one entry per part.
                    // Example: a pocket enclosed by a 300 by 120 rectangle yields half-lengths 150
                    // and 60, not the full sides.
                    HOperatorSet.SmallestRectangle2(selectedParts, out rectRow, out rectColumn, out rectPhi, out rectLength1, out rectLength2);
                    rectangle.Dispose();
                    HOperatorSet.GenRectangle2(out rectangle, rectRow, rectColumn, rectPhi, rectLength1, rectLength2);
                    hv_row_LH.Dispose();
                    hv_row_LH = new HTuple(rectRow);
                    hv_col_LH.Dispose();
                    hv_col_LH = new HTuple(rectColumn);
                    hv_l_LH.Dispose();
                    // l_LH takes the second half-length and w_LH the first; the orientation is not
                    // returned.
                    hv_l_LH = new HTuple(rectLength2);
                    hv_w_LH.Dispose();
                    hv_w_LH = new HTuple(rectLength1);
                }
                else
                {
                    hv_row_LH.Dispose();
                    // Zeros in all four outputs signal that no remaining pocket passed the size
                    // filter.
                    hv_row_LH = 0;
                    hv_col_LH.Dispose();
                    hv_col_LH = 0;
                    hv_l_LH.Dispose();
                    hv_l_LH = 0;
                    hv_w_LH.Dispose();
                    hv_w_LH = 0;
                }
                // Intermediates are released before returning; the catch block repeats the same
                // releases and rethrows, so HALCON handles are freed on either path.
                convexRegion.Dispose();
                gapRegion.Dispose();
                openedGap.Dispose();
                gapParts.Dispose();
                largestGap.Dispose();
                restRegion.Dispose();
                restParts.Dispose();
                selectedParts.Dispose();
                rectangle.Dispose();
                gapAreas.Dispose();
                gapRows.Dispose();
                gapColumns.Dispose();
                selectedAreas.Dispose();
                selectedRows.Dispose();
                selectedColumns.Dispose();
                restArea.Dispose();
                restRow.Dispose();
                restColumn.Dispose();
                rectRow.Dispose();
                rectColumn.Dispose();
                rectPhi.Dispose();
                rectLength1.Dispose();
                rectLength2.Dispose();
                return;
            }
            catch (HalconException exception1)
            {
                HalconException exception = exception1;
                convexRegion.Dispose();
                gapRegion.Dispose();
                openedGap.Dispose();
                gapParts.Dispose();
                largestGap.Dispose();
                restRegion.Dispose();
                restParts.Dispose();
                selectedParts.Dispose();
                rectangle.Dispose();
                gapAreas.Dispose();
                gapRows.Dispose();
                gapColumns.Dispose();
                selectedAreas.Dispose();
                selectedRows.Dispose();
                selectedColumns.Dispose();
                restArea.Dispose();
                restRow.Dispose();
                restColumn.Dispose();
                rectRow.Dispose();
                rectColumn.Dispose();
                rectPhi.Dispose();
                rectLength1.Dispose();
                rectLength2.Dispose();
                throw exception;
            }
        }

        /// <summary>
        /// Builds a fixed-order feature vector for the first region in ho_Region. It holds 17
        /// RegionFeatures values, then the four central moment invariants, then area divided by the
        /// radius of the smallest enclosing circle, which is 22 numbers for one region.
        /// </summary>
        public void get_region_features(HObject ho_Region, out HTuple hv_Features)
        {
            HObject firstRegion;
            HTuple area = new HTuple();
            HTuple row = new HTuple();
            HTuple column = new HTuple();
            HTuple circleRow = new HTuple();
            HTuple circleColumn = new HTuple();
            HTuple circleRadius = new HTuple();
            HTuple areaPerRadius = new HTuple();
            HTuple shapeFeatures = new HTuple();
            HTuple psi1 = new HTuple();
            HTuple psi2 = new HTuple();
            HTuple psi3 = new HTuple();
            HTuple psi4 = new HTuple();
            HOperatorSet.GenEmptyObj(out firstRegion);
            hv_Features = new HTuple();
            try
            {
                firstRegion.Dispose();
                // Only the first object is measured; any further objects in ho_Region are ignored.
                HOperatorSet.SelectObj(ho_Region, out firstRegion, 1);
                area.Dispose();
                row.Dispose();
                column.Dispose();
                HOperatorSet.AreaCenter(firstRegion, out area, out row, out column);
                circleRow.Dispose();
                circleColumn.Dispose();
                circleRadius.Dispose();
                HOperatorSet.SmallestCircle(firstRegion, out circleRow, out circleColumn, out circleRadius);
                areaPerRadius.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Area over enclosing radius. For example, a filled disc of radius 10 has an
                    // area of about 314, giving about 31.4. An elongated region of the same area
                    // has a larger enclosing radius and therefore a smaller value.
                    areaPerRadius = area / circleRadius;
                }
                shapeFeatures.Dispose();
                // The order of these names fixes the order of the first 17 entries in hv_Features,
                // so anything that reads the vector by position depends on it.
                HOperatorSet.RegionFeatures(firstRegion, (((((((((((((((((new HTuple("ratio").TupleConcat("ra")).TupleConcat("rb")).TupleConcat("roundness")).TupleConcat("max_diameter")).TupleConcat("inner_width")).TupleConcat("outer_radius")).TupleConcat("inner_radius")).TupleConcat("circularity")).TupleConcat("compactness")).TupleConcat("contlength")).TupleConcat("convexity")).TupleConcat("rectangularity")).TupleConcat("anisometry")).TupleConcat("bulkiness")).TupleConcat("struct_factor")).TupleConcat("dist_mean"))), out shapeFeatures);
                psi1.Dispose();
                psi2.Dispose();
                psi3.Dispose();
                psi4.Dispose();
                HOperatorSet.MomentsRegionCentralInvar(firstRegion, out psi1, out psi2, out psi3, out psi4);
                hv_Features.Dispose();
                using (new HDevDisposeHelper())
                {
                    HTuple[] t = new HTuple[] { shapeFeatures, psi1, psi2, psi3, psi4, areaPerRadius };
                    hv_Features = new HTuple();
                    // Concatenating the array appends the groups in array order: shape features,
                    // then psi1 to psi4, then areaPerRadius.
                    hv_Features = hv_Features.TupleConcat(t);
                }
                firstRegion.Dispose();
                area.Dispose();
                row.Dispose();
                column.Dispose();
                circleRow.Dispose();
                circleColumn.Dispose();
                circleRadius.Dispose();
                areaPerRadius.Dispose();
                shapeFeatures.Dispose();
                psi1.Dispose();
                psi2.Dispose();
                psi3.Dispose();
                psi4.Dispose();
                return;
            }
            catch (HalconException exception1)
            {
                HalconException exception = exception1;
                firstRegion.Dispose();
                area.Dispose();
                row.Dispose();
                column.Dispose();
                circleRow.Dispose();
                circleColumn.Dispose();
                circleRadius.Dispose();
                areaPerRadius.Dispose();
                shapeFeatures.Dispose();
                psi1.Dispose();
                psi2.Dispose();
                psi3.Dispose();
                psi4.Dispose();
                throw exception;
            }
        }

        /// <summary>
        /// Replaces the parts of a region that fall inside the corner boxes of its bounding
        /// rectangle with the convex hull of a smoothed copy, leaving the rest of the region
        /// untouched. A region without sizeable corners is returned as a copy.
        /// </summary>
        public void Handling_circle(HObject ho_region, out HObject ho_new_region)
        {
            HObject convexRegion;
            HObject boundingBox;
            HObject cornerRegion;
            HObject openedCorners;
            HObject cornerParts = null;
            HObject cornerBoxes = null;
            HObject openedRegion = null;
            HObject openedConvex = null;
            HObject filledCorners = null;
            HObject remainingRegion = null;
            HTuple boxRow1 = new HTuple();
            HTuple boxColumn1 = new HTuple();
            HTuple boxRow2 = new HTuple();
            HTuple boxColumn2 = new HTuple();
            HTuple cornerArea = new HTuple();
            HTuple cornerRow = new HTuple();
            HTuple cornerColumn = new HTuple();
            HTuple cornerRow1 = new HTuple();
            HTuple cornerColumn1 = new HTuple();
            HTuple cornerRow2 = new HTuple();
            HTuple cornerColumn2 = new HTuple();
            HTuple cornerHeights = new HTuple();
            HTuple meanHeight = new HTuple();
            HOperatorSet.GenEmptyObj(out ho_new_region);
            HOperatorSet.GenEmptyObj(out convexRegion);
            HOperatorSet.GenEmptyObj(out boundingBox);
            HOperatorSet.GenEmptyObj(out cornerRegion);
            HOperatorSet.GenEmptyObj(out openedCorners);
            HOperatorSet.GenEmptyObj(out cornerParts);
            HOperatorSet.GenEmptyObj(out cornerBoxes);
            HOperatorSet.GenEmptyObj(out openedRegion);
            HOperatorSet.GenEmptyObj(out openedConvex);
            HOperatorSet.GenEmptyObj(out filledCorners);
            HOperatorSet.GenEmptyObj(out remainingRegion);
            try
            {
                convexRegion.Dispose();
                HOperatorSet.ShapeTrans(ho_region, out convexRegion, "convex");
                boxRow1.Dispose();
                boxColumn1.Dispose();
                boxRow2.Dispose();
                boxColumn2.Dispose();
                HOperatorSet.SmallestRectangle1(ho_region, out boxRow1, out boxColumn1, out boxRow2, out boxColumn2);
                boundingBox.Dispose();
                HOperatorSet.GenRectangle1(out boundingBox, boxRow1, boxColumn1, boxRow2, boxColumn2);
                cornerRegion.Dispose();
                // Bounding box minus convex hull gives the areas outside the hull; for a round
                // region these are the four corners of the box.
                HOperatorSet.Difference(boundingBox, convexRegion, out cornerRegion);
                openedCorners.Dispose();
                // Opening with radius 20.5 keeps only corners wide enough to hold that disc, so a
                // nearly rectangular region yields no corner area.
                HOperatorSet.OpeningCircle(cornerRegion, out openedCorners, 20.5);
                cornerArea.Dispose();
                cornerRow.Dispose();
                cornerColumn.Dispose();
                HOperatorSet.AreaCenter(openedCorners, out cornerArea, out cornerRow, out cornerColumn);
                // With no corner area left, the else branch returns an unmodified copy of the
                // input.
                if (cornerArea.TupleGreater(0).I != 0)
                {
                    cornerParts.Dispose();
                    HOperatorSet.Connection(openedCorners, out cornerParts);
                    cornerRow1.Dispose();
                    cornerColumn1.Dispose();
                    cornerRow2.Dispose();
                    cornerColumn2.Dispose();
                    // Each corner gets its own axis-parallel box, which serves both as the area to
                    // rebuild and as the source of its height.
                    HOperatorSet.SmallestRectangle1(cornerParts, out cornerRow1, out cornerColumn1, out cornerRow2, out cornerColumn2);
                    cornerBoxes.Dispose();
                    HOperatorSet.GenRectangle1(out cornerBoxes, cornerRow1, cornerColumn1, cornerRow2, cornerColumn2);
                    cornerHeights.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        cornerHeights = cornerRow2 - cornerRow1;
                    }
                    meanHeight.Dispose();
                    // Heights are row2 minus row1 for each box; for example, heights of 60, 80, 60
                    // and 40 average to 60.
                    HOperatorSet.TupleMean(cornerHeights, out meanHeight);
                    using (new HDevDisposeHelper())
                    {
                        openedRegion.Dispose();
                        // The opening radius is a quarter of the mean corner height, 15 in the
                        // example above. This removes protrusions smaller than that before the
                        // hull is taken.
                        HOperatorSet.OpeningCircle(ho_region, out openedRegion, meanHeight * 0.25);
                    }
                    openedConvex.Dispose();
                    HOperatorSet.ShapeTrans(openedRegion, out openedConvex, "convex");
                    filledCorners.Dispose();
                    // Clipping the smoothed hull to the corner boxes gives the replacement content
                    // for those boxes only.
                    HOperatorSet.Intersection(openedConvex, cornerBoxes, out filledCorners);
                    remainingRegion.Dispose();
                    HOperatorSet.Difference(ho_region, cornerBoxes, out remainingRegion);
                    ho_new_region.Dispose();
                    // The region outside the corner boxes plus the clipped hull forms the result.
                    // Region pixels inside a box but outside the smoothed hull are dropped, and
                    // hull pixels missing from the region are added.
                    HOperatorSet.Union2(remainingRegion, filledCorners, out ho_new_region);
                }
                else
                {
                    ho_new_region.Dispose();
                    ho_new_region = new HObject(ho_region);
                }
                convexRegion.Dispose();
                boundingBox.Dispose();
                cornerRegion.Dispose();
                openedCorners.Dispose();
                cornerParts.Dispose();
                cornerBoxes.Dispose();
                openedRegion.Dispose();
                openedConvex.Dispose();
                filledCorners.Dispose();
                remainingRegion.Dispose();
                boxRow1.Dispose();
                boxColumn1.Dispose();
                boxRow2.Dispose();
                boxColumn2.Dispose();
                cornerArea.Dispose();
                cornerRow.Dispose();
                cornerColumn.Dispose();
                cornerRow1.Dispose();
                cornerColumn1.Dispose();
                cornerRow2.Dispose();
                cornerColumn2.Dispose();
                cornerHeights.Dispose();
                meanHeight.Dispose();
                return;
            }
            catch (HalconException exception1)
            {
                HalconException exception = exception1;
                convexRegion.Dispose();
                boundingBox.Dispose();
                cornerRegion.Dispose();
                openedCorners.Dispose();
                cornerParts.Dispose();
                cornerBoxes.Dispose();
                openedRegion.Dispose();
                openedConvex.Dispose();
                filledCorners.Dispose();
                remainingRegion.Dispose();
                boxRow1.Dispose();
                boxColumn1.Dispose();
                boxRow2.Dispose();
                boxColumn2.Dispose();
                cornerArea.Dispose();
                cornerRow.Dispose();
                cornerColumn.Dispose();
                cornerRow1.Dispose();
                cornerColumn1.Dispose();
                cornerRow2.Dispose();
                cornerColumn2.Dispose();
                cornerHeights.Dispose();
                meanHeight.Dispose();
                throw exception;
            }
        }

        /// <summary>
        /// Applies hv_HomMat2D to the region with nearest-neighbour interpolation. No inversion
        /// happens here, so the matrix is used exactly as passed.
        /// </summary>
        public void Inverse_transform(HObject ho_ex_region, out HObject ho_adjusted_region, HTuple hv_HomMat2D, out HTuple hv_label)
        {
            HOperatorSet.GenEmptyObj(out ho_adjusted_region);
            hv_label = new HTuple();
            hv_label.Dispose();
            // hv_label is set to 0 first and to 1 after the transform. There is no catch, so a
            // failing transform throws, and a normal return always carries 1.
            hv_label = 0;
            ho_adjusted_region.Dispose();
            HOperatorSet.AffineTransRegion(ho_ex_region, out ho_adjusted_region, hv_HomMat2D, "nearest_neighbor");
            hv_label.Dispose();
            hv_label = 1;
        }

        /// <summary>
        /// Splits a defect region into connected parts and reports the inner-circle centre and area
        /// of each part, plus the part count. An empty defect leaves these tuples empty, while the
        /// region output is still a copy of the input.
        /// </summary>
        public void IR_defect_to_IR_error(HObject ho_IR_defect, out HObject ho_IR_error_region, out HTuple hv_IR_errors_Rows, out HTuple hv_IR_errors_Columns, out HTuple hv_IR_errors_Areas, out HTuple hv_IR_errors_Nums)
        {
            HObject defectParts = null;
            HTuple area = new HTuple();
            HTuple row = new HTuple();
            HTuple column = new HTuple();
            HTuple innerRadius = new HTuple();
            HTuple partRows = new HTuple();
            HTuple partColumns = new HTuple();
            HOperatorSet.GenEmptyObj(out ho_IR_error_region);
            HOperatorSet.GenEmptyObj(out defectParts);
            hv_IR_errors_Rows = new HTuple();
            hv_IR_errors_Columns = new HTuple();
            hv_IR_errors_Areas = new HTuple();
            hv_IR_errors_Nums = new HTuple();
            try
            {
                ho_IR_error_region.Dispose();
                // The error region is a copy of the input whatever happens below.
                ho_IR_error_region = new HObject(ho_IR_defect);
                area.Dispose();
                row.Dispose();
                column.Dispose();
                HOperatorSet.AreaCenter(ho_IR_error_region, out area, out row, out column);
                // Per-part measurements run only when the defect has area; otherwise Rows,
                // Columns, Areas and Nums stay empty tuples rather than zeros.
                if (area.TupleGreater(0).I != 0)
                {
                    defectParts.Dispose();
                    HOperatorSet.Connection(ho_IR_defect, out defectParts);
                    hv_IR_errors_Rows.Dispose();
                    hv_IR_errors_Columns.Dispose();
                    innerRadius.Dispose();
                    // Inner-circle centres lie inside each part even for concave shapes, unlike
                    // centroids; the radii are discarded.
                    HOperatorSet.InnerCircle(defectParts, out hv_IR_errors_Rows, out hv_IR_errors_Columns, out innerRadius);
                    hv_IR_errors_Areas.Dispose();
                    partRows.Dispose();
                    partColumns.Dispose();
                    // Areas come from the same connected parts in the same order, so index i in
                    // Rows, Columns and Areas refers to the same part; the centroids are
                    // discarded.
                    HOperatorSet.AreaCenter(defectParts, out hv_IR_errors_Areas, out partRows, out partColumns);
                    hv_IR_errors_Nums.Dispose();
                    HOperatorSet.CountObj(defectParts, out hv_IR_errors_Nums);
                }
                defectParts.Dispose();
                area.Dispose();
                row.Dispose();
                column.Dispose();
                innerRadius.Dispose();
                partRows.Dispose();
                partColumns.Dispose();
                return;
            }
            catch (HalconException exception1)
            {
                HalconException exception = exception1;
                defectParts.Dispose();
                area.Dispose();
                row.Dispose();
                column.Dispose();
                innerRadius.Dispose();
                partRows.Dispose();
                partColumns.Dispose();
                throw exception;
            }
        }

        /// <summary>
        /// Finds where the cover region extends beyond the origin region and filters those areas by
        /// area and inner radius against global thresholds. It reports their positions, areas,
        /// count, their union and a flag.
        /// </summary>
        public void Judge_big_break(HObject ho_origin_region, HObject ho_match_COVER_region, HObject ho_boundary_of_2d, out HObject ho_Serious_region, out HTuple hv_Seriouss_Rows, out HTuple hv_Seriouss_Columns, out HTuple hv_Seriouss_Areas, out HTuple hv_Seriouss_Nums, out HTuple hv_Serious_Flag)
        {
            HObject missingRegion;
            HObject candidates;
            HTuple candidateRows = new HTuple();
            HTuple candidateColumns = new HTuple();
            HTuple innerRadius = new HTuple();
            HOperatorSet.GenEmptyObj(out ho_Serious_region);
            HOperatorSet.GenEmptyObj(out missingRegion);
            HOperatorSet.GenEmptyObj(out candidates);
            hv_Seriouss_Rows = new HTuple();
            hv_Seriouss_Columns = new HTuple();
            hv_Seriouss_Areas = new HTuple();
            hv_Seriouss_Nums = new HTuple();
            hv_Serious_Flag = new HTuple();
            try
            {
                missingRegion.Dispose();
                // Cover minus origin is the part of the cover region that the origin region lacks.
                HOperatorSet.Difference(ho_match_COVER_region, ho_origin_region, out missingRegion);
                candidates.Dispose();
                // Opening with radius 3.5 strips thin slivers, such as those from small edge
                // misalignments, before the size checks.
                HOperatorSet.OpeningCircle(missingRegion, out candidates, 3.5);
                HObject insideRegion;
                // The boundary region is removed, so missing pixels lying on it are not reported.
                HOperatorSet.Difference(candidates, ho_boundary_of_2d, out insideRegion);
                // Each stage disposes the previous candidates object before adopting the new one,
                // so only the current stage's object stays alive.
                candidates.Dispose();
                candidates = insideRegion;
                HObject connectedRegions;
                HOperatorSet.Connection(candidates, out connectedRegions);
                candidates.Dispose();
                candidates = connectedRegions;
                using (new HDevDisposeHelper())
                {
                    HObject selectedRegions;
                    // Both lower limits must hold: area at least the global serious area and inner
                    // radius at least the global minimum. The thresholds are read from the getters
                    // on every call, and the very large upper bounds leave the maximum practically
                    // unbounded.
                    HOperatorSet.SelectShape(candidates, out selectedRegions, new HTuple("area").TupleConcat("inner_radius"), "and", ExpGetGlobalVar_serious_region_area().TupleConcat(ExpGetGlobalVar_serious_region_inner_radius_min()), new HTuple(9999999999999L).TupleConcat(999999));
                    candidates.Dispose();
                    candidates = selectedRegions;
                }
                hv_Seriouss_Areas.Dispose();
                candidateRows.Dispose();
                candidateColumns.Dispose();
                HOperatorSet.AreaCenter(candidates, out hv_Seriouss_Areas, out candidateRows, out candidateColumns);
                hv_Seriouss_Rows.Dispose();
                hv_Seriouss_Columns.Dispose();
                innerRadius.Dispose();
                // Positions are inner-circle centres, index-aligned with the areas above.
                HOperatorSet.InnerCircle(candidates, out hv_Seriouss_Rows, out hv_Seriouss_Columns, out innerRadius);
                hv_Seriouss_Nums.Dispose();
                HOperatorSet.CountObj(candidates, out hv_Seriouss_Nums);
                ho_Serious_region.Dispose();
                // The output region merges all survivors into one region; the per-part data stays
                // in the tuples.
                HOperatorSet.Union1(candidates, out ho_Serious_region);
                // An empty area tuple, meaning nothing survived, does not compare greater than 0,
                // so the flag is then 0.
                if (hv_Seriouss_Areas.TupleGreater(0).I != 0)
                {
                    hv_Serious_Flag.Dispose();
                    hv_Serious_Flag = 1;
                }
                else
                {
                    hv_Serious_Flag.Dispose();
                    hv_Serious_Flag = 0;
                }
                missingRegion.Dispose();
                candidates.Dispose();
                candidateRows.Dispose();
                candidateColumns.Dispose();
                innerRadius.Dispose();
            }
            catch (HalconException exception1)
            {
                HalconException exception = exception1;
                missingRegion.Dispose();
                candidates.Dispose();
                candidateRows.Dispose();
                candidateColumns.Dispose();
                innerRadius.Dispose();
                throw exception;
            }
        }
    }
}
