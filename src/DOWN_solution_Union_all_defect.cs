/*
 * Combines HALCON regions for defect reporting. TEXT_defect_to_TEXT_error splits a text-defect
 * region into connected pieces and returns each piece's inscribed-circle center, its area and the
 * piece count. Union_all_defect merges ink-part and crossover defects, removes the region produced
 * by Select_overlap_region, closes one-pixel gaps, and adds that removed region to the break
 * output. Union_all_hole_and_logo_region merges five matched regions into one. Each method creates
 * its locals with GenEmptyObj, disposes each one before reassigning it, and leaves the output
 * objects for the caller to dispose.
 */
using HalconDotNet; 

namespace Elrinia
{
    partial class DOWN_solution
    {
        /// <summary>
        /// Returns the input region unchanged, plus tuples that are index-aligned per connected
        /// piece. Rows[i], Columns[i] and Areas[i] all describe the same piece, and Nums gives the
        /// number of pieces.
        /// </summary>
        public void TEXT_defect_to_TEXT_error(HObject ho_TEXT_defect, out HObject ho_TEXT_error_region, out HTuple hv_TEXT_errors_Rows, out HTuple hv_TEXT_errors_Columns, out HTuple hv_TEXT_errors_Areas, out HTuple hv_TEXT_errors_Nums)
        {
            HObject ho_ConnectedRegions = null;
            HTuple hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Radius = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HOperatorSet.GenEmptyObj(out ho_TEXT_error_region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            hv_TEXT_errors_Rows = new HTuple();
            hv_TEXT_errors_Columns = new HTuple();
            hv_TEXT_errors_Areas = new HTuple();
            hv_TEXT_errors_Nums = new HTuple();
            try
            {
                ho_TEXT_error_region.Dispose();
                // The output is a copy of the input whether or not it holds any pixels, so callers
                // always receive the full defect region.
                ho_TEXT_error_region = new HObject(ho_TEXT_defect);

                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                // The total area decides whether any piece statistics are computed. For an empty
                // input, all four output tuples stay empty rather than being set to zero.
                HOperatorSet.AreaCenter(ho_TEXT_defect, out hv_Area, out hv_Row, out hv_Column);
                if ((int)(new HTuple(hv_Area.TupleGreater(0))) != 0)
                {
                    ho_ConnectedRegions.Dispose();
                    HOperatorSet.Connection(ho_TEXT_defect, out ho_ConnectedRegions);
                    hv_TEXT_errors_Rows.Dispose(); hv_TEXT_errors_Columns.Dispose(); hv_Radius.Dispose();
                    // InnerCircle returns the center of the largest circle inscribed in each
                    // piece. That point lies inside the piece, unlike a centroid, which can fall
                    // outside a ring- or C-shaped piece.
                    HOperatorSet.InnerCircle(ho_ConnectedRegions, out hv_TEXT_errors_Rows, out hv_TEXT_errors_Columns, 
                        out hv_Radius);

                    hv_TEXT_errors_Areas.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                    // Only the areas are kept from this call; its centroids are discarded in
                    // favour of the inner-circle centers above.
                    HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_TEXT_errors_Areas, out hv_Row1, 
                        out hv_Column1);

                    hv_TEXT_errors_Nums.Dispose();
                    // The count equals the length of the row, column and area tuples, so a caller
                    // can loop over 0 to Nums-1.
                    HOperatorSet.CountObj(ho_ConnectedRegions, out hv_TEXT_errors_Nums);

                }
                ho_ConnectedRegions.Dispose();
                // Locals are disposed before returning; the output objects are not, because they
                // pass to the caller.
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose(); hv_Radius.Dispose();
                hv_Row1.Dispose(); hv_Column1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the locals are released and the same exception is rethrown, so
                // the caller sees the original failure.
                ho_ConnectedRegions.Dispose();
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose(); hv_Radius.Dispose();
                hv_Row1.Dispose(); hv_Column1.Dispose();
                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Output region lists are ho_Defect_region, a single merged defect region, and
        /// ho_Break_region, which combines the input breaks with whatever Select_overlap_region
        /// picked from the defects.
        /// </summary>
        public void Union_all_defect(HObject ho_pre_image, HObject ho_inkpart_defect_region, HObject ho_break_region, HObject ho_crossover_defect_region, out HObject ho_Defect_region, out HObject ho_Break_region)
        {
            // Local iconic variables 

            HObject ho_Region, ho_LARGEST_break_region, ho_difference_between_ink_and_break;
            HObject ho_closing, ho_ConnectedRegions_of_defect_region;
            HObject ho_ConnectedRegions_of_break_region, ExpTmpOutVar_0;

            // Local control variables 

            HTuple hv_Matched_Radius = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Defect_region);
            HOperatorSet.GenEmptyObj(out ho_Break_region);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_LARGEST_break_region);
            HOperatorSet.GenEmptyObj(out ho_difference_between_ink_and_break);
            HOperatorSet.GenEmptyObj(out ho_closing);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions_of_defect_region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions_of_break_region);
            try
            {
                ho_Region.Dispose();
                HOperatorSet.GenEmptyRegion(out ho_Region);
                // Unioning onto an empty region yields a valid region even when either input is
                // empty.
                HOperatorSet.Union2(ho_Region, ho_inkpart_defect_region, out ExpTmpOutVar_0);
                ho_Region.Dispose();
                ho_Region = ExpTmpOutVar_0;
                HOperatorSet.Union2(ho_Region, ho_crossover_defect_region, out ExpTmpOutVar_0);
                ho_Region.Dispose();
                ho_Region = ExpTmpOutVar_0;
                ho_LARGEST_break_region.Dispose();
                // The combined defect region and the break region go to Select_overlap_region. Its
                // result is both subtracted from the defects and added to the break output, so
                // those pixels are reported as break rather than defect.
                Select_overlap_region(ho_Region, ho_break_region, out ho_LARGEST_break_region
                    );

                ho_difference_between_ink_and_break.Dispose();
                HOperatorSet.Difference(ho_Region, ho_LARGEST_break_region, out ho_difference_between_ink_and_break
                    );

                ho_Region.Dispose();
                ho_Region = new HObject(ho_difference_between_ink_and_break);

                hv_Matched_Radius.Dispose();
                hv_Matched_Radius = 1;
                ho_closing.Dispose();
                // A radius-1 closing joins defect pieces separated by about one pixel. For
                // example, two blobs with a one-pixel gap become one component after Connection.
                HOperatorSet.ClosingCircle(ho_Region, out ho_closing, hv_Matched_Radius);
                ho_ConnectedRegions_of_defect_region.Dispose();
                HOperatorSet.Connection(ho_closing, out ho_ConnectedRegions_of_defect_region
                    );
                hv_Matched_Radius.Dispose();
                hv_Matched_Radius = 1;
                ho_Defect_region.Dispose();
                // An area range from 1 up to a very large limit keeps every component with at
                // least one pixel. In effect, this drops only empty components.
                HOperatorSet.SelectShape(ho_ConnectedRegions_of_defect_region, out ho_Defect_region, "area",
                    "and", hv_Matched_Radius, (new HTuple(1000000000000000000L)).TupleLong());
                // Union1 merges the selected components back into one region object for the
                // output.
                HOperatorSet.Union1(ho_Defect_region, out ExpTmpOutVar_0);
                ho_Defect_region.Dispose();
                ho_Defect_region = ExpTmpOutVar_0;

                ho_ConnectedRegions_of_break_region.Dispose();
                HOperatorSet.Union2(ho_break_region, ho_LARGEST_break_region, out ho_ConnectedRegions_of_break_region);
                // Union1 collapses the result of Union2 into a single region, even if the break
                // input held several region objects.
                HOperatorSet.Union1(ho_ConnectedRegions_of_break_region, out ExpTmpOutVar_0);
                ho_ConnectedRegions_of_break_region.Dispose();
                ho_ConnectedRegions_of_break_region = ExpTmpOutVar_0;
                ho_Break_region.Dispose();
                ho_Break_region = new HObject(ho_ConnectedRegions_of_break_region);


                ho_Region.Dispose();
                ho_LARGEST_break_region.Dispose();
                ho_difference_between_ink_and_break.Dispose();
                ho_closing.Dispose();
                ho_ConnectedRegions_of_defect_region.Dispose();
                ho_ConnectedRegions_of_break_region.Dispose();

                hv_Matched_Radius.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Error path mirrors the normal cleanup, then rethrows the same exception.
                ho_Region.Dispose();
                ho_LARGEST_break_region.Dispose();
                ho_difference_between_ink_and_break.Dispose();
                ho_closing.Dispose();
                ho_ConnectedRegions_of_defect_region.Dispose();
                ho_ConnectedRegions_of_break_region.Dispose();

                hv_Matched_Radius.Dispose();

                throw HDevExpDefaultException;
            }
        }
        /// <summary>
        /// Returns one region covering all five matched regions. An empty input simply adds
        /// nothing.
        /// </summary>
        public void Union_all_hole_and_logo_region(HObject ho_match_HOLE_region, HObject ho_match_IR_region, HObject ho_match_TEXT_region, HObject ho_match_LISTEN_region, HObject ho_match_CAMHOLE_region, out HObject ho_hole_and_logo_region)
        {
            HObject ho_Region;
            HObject ExpTmpOutVar_0;

            // Initialize local and output iconic variables 

            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_hole_and_logo_region);

            ho_hole_and_logo_region.Dispose();
            HOperatorSet.GenEmptyRegion(out ho_hole_and_logo_region);

            ho_Region.Dispose();
            HOperatorSet.GenEmptyRegion(out ho_Region);

            // Each Union2 adds one input to the running region. Union is order-independent, so the
            // sequence does not change the result.
            HOperatorSet.Union2(ho_Region, ho_match_HOLE_region, out ExpTmpOutVar_0);
            ho_Region.Dispose();
            ho_Region = ExpTmpOutVar_0;
            HOperatorSet.Union2(ho_Region, ho_match_IR_region, out ExpTmpOutVar_0);
            ho_Region.Dispose();
            ho_Region = ExpTmpOutVar_0;
            HOperatorSet.Union2(ho_Region, ho_match_TEXT_region, out ExpTmpOutVar_0);
            ho_Region.Dispose();
            ho_Region = ExpTmpOutVar_0;
            HOperatorSet.Union2(ho_Region, ho_match_LISTEN_region, out ExpTmpOutVar_0);
            ho_Region.Dispose();
            ho_Region = ExpTmpOutVar_0;
            HOperatorSet.Union2(ho_Region, ho_match_CAMHOLE_region, out ExpTmpOutVar_0);
            ho_Region.Dispose();
            ho_Region = ExpTmpOutVar_0;
            // Union1 ensures the output is a single region object even if an input carried several
            // regions.
            HOperatorSet.Union1(ho_Region, out ExpTmpOutVar_0);
            ho_Region.Dispose();
            ho_Region = ExpTmpOutVar_0;

            ho_hole_and_logo_region.Dispose();
            // The output gets its own copy before the working region is disposed, so disposing
            // ho_Region does not affect what the caller receives.
            ho_hole_and_logo_region = new HObject(ho_Region);

            ho_Region.Dispose();

            return;
        }
    }
}
