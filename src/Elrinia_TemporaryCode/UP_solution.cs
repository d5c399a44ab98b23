/*
 * Post-processes HALCON regions from an inspection step, in three independent methods that share
 * no state. One splits a text defect into connected pieces and reports each piece's position, area
 * and the piece count. One merges ink-part and crossover defects, moves the defect parts that
 * Select_overlap_region pairs with breaks into the break result, and closes and filters the rest
 * into one region. One merges five matched hole and logo regions into a single region.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class UP_solution
    {
        /// <summary>
        /// Hands the defect region back unchanged as the error region and derives per-piece
        /// measurements from it; the four tuple outputs stay empty when the defect has no area.
        /// </summary>
        public void TEXT_defect_to_TEXT_error (HObject ho_TEXT_defect, out HObject ho_TEXT_error_region, out HTuple hv_TEXT_errors_Rows, out HTuple hv_TEXT_errors_Columns, out HTuple hv_TEXT_errors_Areas, out HTuple hv_TEXT_errors_Nums)
        {

            // Local iconic variables 

            HObject ho_TEXT_error_connect = null;
            HTuple hv_area_text = new HTuple(), hv_row_error = new HTuple();
            HTuple hv_column_error = new HTuple(), hv_text_radius = new HTuple();
            HTuple hv_row_text_error = new HTuple();
            HTuple hv_column_text_error = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_TEXT_error_connect);
            HOperatorSet.GenEmptyObj(out ho_TEXT_error_region);
            hv_TEXT_errors_Rows = new HTuple();
            hv_TEXT_errors_Columns = new HTuple();
            hv_TEXT_errors_Areas = new HTuple();
            hv_TEXT_errors_Nums = new HTuple();
            try
            {
                ho_TEXT_error_region.Dispose();
                // The error region given to the caller is built straight from the input defect; no
                // filtering is applied to it here.
                ho_TEXT_error_region = new HObject(ho_TEXT_defect);
                hv_area_text.Dispose(); hv_row_error.Dispose(); hv_column_error.Dispose();
                // Only the area is used, as a test for whether there is any defect at all; the
                // centroid row and column are discarded.
                HOperatorSet.AreaCenter(ho_TEXT_defect, out hv_area_text, out hv_row_error, 
                    out hv_column_error);
                // Zero area means there is nothing to split, so the outputs keep the empty tuples
                // set above. For example, a defect made of two blobs of 30 and 12 pixels passes
                // and later yields Areas [30, 12] and Nums 2.
                if ((int)(new HTuple(hv_area_text.TupleGreater(0))) != 0)
                {
                    ho_TEXT_error_connect.Dispose();
                    // Connection splits the defect into one region per connected blob, so every
                    // following measurement returns one value per blob in the same order.
                    HOperatorSet.Connection(ho_TEXT_defect, out ho_TEXT_error_connect);
                    hv_TEXT_errors_Rows.Dispose(); hv_TEXT_errors_Columns.Dispose(); hv_text_radius.Dispose();
                    // InnerCircle gives the center of the largest circle that fits inside each
                    // blob, which always lies on the blob. A centroid can fall outside a ring- or
                    // C-shaped piece, which makes it a poor marker position. The radius is not
                    // returned.
                    HOperatorSet.InnerCircle(ho_TEXT_error_connect, out hv_TEXT_errors_Rows, out hv_TEXT_errors_Columns, 
                        out hv_text_radius);
                    hv_TEXT_errors_Areas.Dispose(); hv_row_text_error.Dispose(); hv_column_text_error.Dispose();
                    // Only the per-blob areas are kept; these centroids are released below and not
                    // used.
                    HOperatorSet.AreaCenter(ho_TEXT_error_connect, out hv_TEXT_errors_Areas, 
                        out hv_row_text_error, out hv_column_text_error);
                    hv_TEXT_errors_Nums.Dispose();
                    HOperatorSet.CountObj(ho_TEXT_error_connect, out hv_TEXT_errors_Nums);
                }
                // Temporaries are released on the normal path while the outputs stay alive for the
                // caller, who must dispose them.
                ho_TEXT_error_connect.Dispose();
                hv_area_text.Dispose();
                hv_row_error.Dispose();
                hv_column_error.Dispose();
                hv_text_radius.Dispose();
                hv_row_text_error.Dispose();
                hv_column_text_error.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the locals are released and the same exception is rethrown;
                // the outputs keep whatever was assigned before the failure.
                ho_TEXT_error_connect.Dispose();
                hv_area_text.Dispose();
                hv_row_error.Dispose();
                hv_column_error.Dispose();
                hv_text_radius.Dispose();
                hv_row_text_error.Dispose();
                hv_column_text_error.Dispose();

                throw HDevExpDefaultException;
            }
        }

        public void Union_all_defect (HObject ho_pre_image, HObject ho_inkpart_defect_region, 
            HObject ho_break_region, HObject ho_crossover_defect_region, out HObject ho_Defect_region, 
            out HObject ho_Break_region)
        {
            // Local iconic variables 
            // Local control variables 

            HObject ho_pre_defect_region=null, ho_overlap=null;
            HObject ho_after_clos_defect = null, ho_connect_defect = null;
            HTuple hv_one = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Defect_region);
            HOperatorSet.GenEmptyObj(out ho_Break_region);
            HOperatorSet.GenEmptyObj(out ho_pre_defect_region);
            HOperatorSet.GenEmptyObj(out ho_overlap);
            HOperatorSet.GenEmptyObj(out ho_after_clos_defect);
            HOperatorSet.GenEmptyObj(out ho_connect_defect);
            try
            {
                ho_pre_defect_region.Dispose();
                // An empty starting region gives the two unions a defined base even if either
                // defect input is empty.
                HOperatorSet.GenEmptyRegion(out ho_pre_defect_region);
                //Union defect region
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union2(ho_pre_defect_region, ho_inkpart_defect_region, 
                        out ExpTmpOutVar_0);
                    ho_pre_defect_region.Dispose();
                    ho_pre_defect_region = ExpTmpOutVar_0;
                }
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union2(ho_pre_defect_region, ho_crossover_defect_region, 
                        out ExpTmpOutVar_0);
                    ho_pre_defect_region.Dispose();
                    ho_pre_defect_region = ExpTmpOutVar_0;
                }
                //Find the defect of overlap with break.
                ho_overlap.Dispose();
                // The overlap is taken from the merged defects, so it can contain both ink-part
                // and crossover pieces.
                Select_overlap_region(ho_pre_defect_region, ho_break_region, out ho_overlap);
                //Delete the overlap region.
                {
                    HObject ExpTmpOutVar_0;
                    // Removing the overlap here, and adding it to the break result below, keeps
                    // each overlapping area in the break output only.
                    HOperatorSet.Difference(ho_pre_defect_region, ho_overlap, out ExpTmpOutVar_0
                        );
                    ho_pre_defect_region.Dispose();
                    ho_pre_defect_region = ExpTmpOutVar_0;
                }
                hv_one.Dispose();
                hv_one = 1;
                //Closing
                ho_after_clos_defect.Dispose();
                // A closing with radius 1 bridges gaps of about a pixel, so nearly touching defect
                // fragments merge into one piece before splitting.
                HOperatorSet.ClosingCircle(ho_pre_defect_region, out ho_after_clos_defect, 
                    hv_one);
                ho_connect_defect.Dispose();
                HOperatorSet.Connection(ho_after_clos_defect, out ho_connect_defect);
                hv_one.Dispose();
                hv_one = 1;
                ho_Defect_region.Dispose();
                // An area range from 1 to an effectively unlimited bound keeps every component
                // with at least one pixel, so only empty components are dropped.
                HOperatorSet.SelectShape(ho_connect_defect, out ho_Defect_region, "area", 
                    "and", hv_one, 1000000000000000000L);
                {
                    HObject ExpTmpOutVar_0;
                    // The components are merged back, so Defect_region is a single region; the
                    // split above only serves the area filter.
                    HOperatorSet.Union1(ho_Defect_region, out ExpTmpOutVar_0);
                    ho_Defect_region.Dispose();
                    ho_Defect_region = ExpTmpOutVar_0;
                }
                //Union break region
                {
                    HObject ExpTmpOutVar_0;
                    // From here ho_overlap holds the original breaks plus the defect parts moved
                    // into them, not just the overlap.
                    HOperatorSet.Union2(ho_break_region, ho_overlap, out ExpTmpOutVar_0);
                    ho_overlap.Dispose();
                    ho_overlap = ExpTmpOutVar_0;
                }
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union1(ho_overlap, out ExpTmpOutVar_0);
                    ho_overlap.Dispose();
                    ho_overlap = ExpTmpOutVar_0;
                }
                ho_Break_region.Dispose();
                // Break_region is built from the merged region before ho_overlap is disposed
                // below, so the output does not depend on that local.
                ho_Break_region = new HObject(ho_overlap);
                ho_pre_defect_region.Dispose();
                ho_overlap.Dispose();
                ho_after_clos_defect.Dispose();
                ho_connect_defect.Dispose();
                hv_one.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_pre_defect_region.Dispose();
                ho_overlap.Dispose();
                ho_after_clos_defect.Dispose();
                ho_connect_defect.Dispose();
                hv_one.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Merges five matched hole and logo regions into one. There is no try/catch, so a HALCON
        /// error leaves the method with the output in whatever state it had reached.
        /// </summary>
        public void Union_all_hole_and_logo_region (HObject ho_match_HOLE_region, HObject ho_match_IR_region,
            HObject ho_match_TEXT_region, HObject ho_match_LISTEN_region, HObject ho_match_CAMHOLE_region,
             out HObject ho_hole_and_logo_region)
        {



            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_hole_and_logo_region);

            //union all hole and logo region
            ho_hole_and_logo_region.Dispose();
            // An empty starting region lets each Union2 step add one input, even when some inputs
            // are empty.
            HOperatorSet.GenEmptyRegion(out ho_hole_and_logo_region);
            {
                HObject ExpTmpOutVar_0;
                // Each step replaces the running result with the new union and releases the
                // previous one, so only one intermediate region is held at a time.
                HOperatorSet.Union2(ho_hole_and_logo_region, ho_match_HOLE_region, out ExpTmpOutVar_0
                    );
                ho_hole_and_logo_region.Dispose();
                ho_hole_and_logo_region = ExpTmpOutVar_0;
            }
            {
                HObject ExpTmpOutVar_0;
                HOperatorSet.Union2(ho_hole_and_logo_region, ho_match_IR_region, out ExpTmpOutVar_0
                    );
                ho_hole_and_logo_region.Dispose();
                ho_hole_and_logo_region = ExpTmpOutVar_0;
            }
            {
                HObject ExpTmpOutVar_0;
                HOperatorSet.Union2(ho_hole_and_logo_region, ho_match_TEXT_region, out ExpTmpOutVar_0
                    );
                ho_hole_and_logo_region.Dispose();
                ho_hole_and_logo_region = ExpTmpOutVar_0;
            }
            {
                HObject ExpTmpOutVar_0;
                HOperatorSet.Union2(ho_hole_and_logo_region, ho_match_LISTEN_region, out ExpTmpOutVar_0
                    );
                ho_hole_and_logo_region.Dispose();
                ho_hole_and_logo_region = ExpTmpOutVar_0;
            }
            {
                HObject ExpTmpOutVar_0;
                HOperatorSet.Union2(ho_hole_and_logo_region, ho_match_CAMHOLE_region, out ExpTmpOutVar_0
                    );
                ho_hole_and_logo_region.Dispose();
                ho_hole_and_logo_region = ExpTmpOutVar_0;
            }
            {
                HObject ExpTmpOutVar_0;
                // Union1 guarantees that the caller receives exactly one merged region, even if an
                // input held several objects.
                HOperatorSet.Union1(ho_hole_and_logo_region, out ExpTmpOutVar_0);
                ho_hole_and_logo_region.Dispose();
                ho_hole_and_logo_region = ExpTmpOutVar_0;
            }
            
            return;
        }
    }
    
}
