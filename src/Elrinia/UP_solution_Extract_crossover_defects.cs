/*
 * Finds bright defects inside the crossover region, excluding a strip next to the region shared
 * with the origin region. First the crossover and origin overlap is boxed and one connected piece
 * beside it is picked by hv_Handling_direction. That piece, widened, is removed from the crossover
 * area. In what remains, long bright structures are masked out. Pixels brighter than the global
 * mean gray plus 50 are kept, the 2D boundary is subtracted, pieces that are only a line thin are
 * dropped, and the result is dilated slightly.
 */
using HalconDotNet;


namespace Elrinia
{
	partial class UP_solution
	{

		public void Extract_crossover_defects(HObject ho_pre_image, HObject ho_crossover_region,
			HObject ho_origin_region, HObject ho_boundary_of_2d, out HObject ho_crossover_defect_region,
			HTuple hv_Handling_direction)
		{



			// Local iconic variables 

			HObject ho_Rectangle1 = null;
			HObject ho_LISTEN_2d_region = null, ho_LISTEN_2d_region_rect = null;
			HObject ho_iso_region = null, ho_crossover_region_sel = null;
			HObject ho_left_part_region = null, ho_loc_rect = null, ho_crossover_restrict_region = null;
			HObject ho_reduce_ink = null, ho_threshold_ink_region = null;
			HObject ho_threshold_ink_region_closing, ho_ConnectedRegions = null;
			HObject ho_SelectedRegions = null, ho_threshodl_ink_region = null;
			HObject ho_defd_region = null, ho_defd_image = null, ho_ConnectedRegions1 = null;
			HObject ho_SelectedRegions1 = null, ho_ink_defect_region = null;

			// Local control variables 

			HTuple hv_LISTEN_2d_row1 = new HTuple(), hv_LISTEN_2d_column1 = new HTuple();
			HTuple hv_LISTEN_2d_row2 = new HTuple(), hv_LISTEN_2d_column2 = new HTuple();
			HTuple hv_mean_gray = new HTuple();

			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_crossover_defect_region);
			HOperatorSet.GenEmptyObj(out ho_Rectangle1);
			HOperatorSet.GenEmptyObj(out ho_LISTEN_2d_region);
			HOperatorSet.GenEmptyObj(out ho_LISTEN_2d_region_rect);
			HOperatorSet.GenEmptyObj(out ho_iso_region);
			HOperatorSet.GenEmptyObj(out ho_crossover_region_sel);
			HOperatorSet.GenEmptyObj(out ho_left_part_region);
			HOperatorSet.GenEmptyObj(out ho_loc_rect);
			HOperatorSet.GenEmptyObj(out ho_crossover_restrict_region);
			HOperatorSet.GenEmptyObj(out ho_reduce_ink);
			HOperatorSet.GenEmptyObj(out ho_threshold_ink_region);
			HOperatorSet.GenEmptyObj(out ho_threshold_ink_region_closing);
			HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
			HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
			HOperatorSet.GenEmptyObj(out ho_threshodl_ink_region);
			HOperatorSet.GenEmptyObj(out ho_defd_region);
			HOperatorSet.GenEmptyObj(out ho_defd_image);
			HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
			HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
			HOperatorSet.GenEmptyObj(out ho_ink_defect_region);

			try
			{
				ho_LISTEN_2d_region.Dispose();
				// The overlap of crossover and origin regions is the reference for all box
				// coordinates below.
				HOperatorSet.Intersection(ho_crossover_region, ho_origin_region, out ho_LISTEN_2d_region
					);


				hv_LISTEN_2d_row1.Dispose(); hv_LISTEN_2d_column1.Dispose(); hv_LISTEN_2d_row2.Dispose(); hv_LISTEN_2d_column2.Dispose();
				HOperatorSet.SmallestRectangle1(ho_LISTEN_2d_region, out hv_LISTEN_2d_row1, out hv_LISTEN_2d_column1, 
					out hv_LISTEN_2d_row2, out hv_LISTEN_2d_column2);
                ho_LISTEN_2d_region_rect.Dispose();
                // Takes the overlap's bounding box and extends it 500 rows up and 500 rows down,
                // keeping its columns. For example, a box with rows 1000–1200 and columns 300–900
                // becomes rows 500–1700 with columns 300–900.
                HOperatorSet.GenRectangle1(out ho_LISTEN_2d_region_rect, hv_LISTEN_2d_row1 - 500,
					hv_LISTEN_2d_column1, hv_LISTEN_2d_row2 + 500, hv_LISTEN_2d_column2);
				ho_iso_region.Dispose();
				// The extended box minus the overlap leaves the areas above and below it, and any
				// gaps inside its box.
				HOperatorSet.Difference(ho_LISTEN_2d_region_rect, ho_LISTEN_2d_region, out ho_iso_region
					);


				ho_crossover_region_sel.Dispose();
				// An opening with radius 3.5 removes slivers thinner than about 7 pixels before
				// the remaining pieces are split into components.
				HOperatorSet.OpeningCircle(ho_iso_region, out ho_crossover_region_sel, 3.5);
				ho_left_part_region.Dispose();
				HOperatorSet.Connection(ho_crossover_region_sel, out ho_left_part_region);
				ho_loc_rect.Dispose();
				// hv_Handling_direction is a 1-based component index, so the choice of side
				// depends on the order in which Connection returns the pieces.
				HOperatorSet.SelectObj(ho_left_part_region, out ho_loc_rect, hv_Handling_direction
					);
				ho_crossover_region_sel.Dispose();
				HOperatorSet.DilationCircle(ho_loc_rect, out ho_crossover_region_sel, 5.5);
				ho_crossover_restrict_region.Dispose();
				// The chosen piece, grown by 5.5 pixels, is cut out of the crossover region so
				// that its edge does not show up as a defect.
				HOperatorSet.Difference(ho_crossover_region, ho_crossover_region_sel, out ho_crossover_restrict_region
					);


				ho_Rectangle1.Dispose();
				// Uses the same extended box but pulls each column limit in by 10 pixels, so the
				// 300–900 example becomes 310–890. This keeps the left and right edges of the
				// overlap out of the search.
				HOperatorSet.GenRectangle1(out ho_Rectangle1, hv_LISTEN_2d_row1 - 500,
					hv_LISTEN_2d_column1 + 10, hv_LISTEN_2d_row2 + 500, hv_LISTEN_2d_column2 - 10);


				ho_LISTEN_2d_region_rect.Dispose();
				HOperatorSet.Intersection(ho_crossover_restrict_region, ho_Rectangle1,
					out ho_LISTEN_2d_region_rect);

				ho_reduce_ink.Dispose();
				HOperatorSet.ReduceDomain(ho_pre_image, ho_LISTEN_2d_region_rect, out ho_reduce_ink
					);


				ho_threshold_ink_region.Dispose();
				// Gray values of 40 or more form the candidate bright area. A closing with radius
				// 3.5 then bridges small gaps before the area is split into components.
				HOperatorSet.Threshold(ho_reduce_ink, out ho_threshold_ink_region, 40, 255);


				ho_threshold_ink_region_closing.Dispose();
				HOperatorSet.ClosingCircle(ho_threshold_ink_region, out ho_threshold_ink_region_closing,
					3.5);

				ho_ConnectedRegions.Dispose();
				HOperatorSet.Connection(ho_threshold_ink_region_closing, out ho_ConnectedRegions
					);


				ho_SelectedRegions.Dispose();
				// rect2_len1 is half the long side of the smallest rotated enclosing rectangle.
				// Keeping components with at least 50 keeps only structures about 100 pixels long
				// or longer.
				HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "rect2_len1",
					"and", 50, 50000000000000);

				ho_threshodl_ink_region.Dispose();
				// The range 0–255 covers every pixel of an 8-bit image, so this gives the full
				// reduced search area.
				HOperatorSet.Threshold(ho_reduce_ink, out ho_threshodl_ink_region, 0, 255);


				ho_defd_region.Dispose();
				// The search area minus the long bright structures is where defects are looked
				// for.
				HOperatorSet.Difference(ho_threshodl_ink_region, ho_SelectedRegions, out ho_defd_region
					);


				ho_defd_image.Dispose();
				HOperatorSet.ReduceDomain(ho_reduce_ink, ho_defd_region, out ho_defd_image);


				hv_mean_gray.Dispose();
				// The defect threshold is relative to a globally measured mean gray. For example,
				// a mean of 80 gives a lower limit of 130.
				hv_mean_gray = (ExpGetGlobalVar_mean_gray())+50;

				ho_ConnectedRegions.Dispose();
				// ho_ConnectedRegions is reused here for a single thresholded region, not for
				// split components.
				HOperatorSet.Threshold(ho_defd_image, out ho_ConnectedRegions, hv_mean_gray, 255);

				ho_ConnectedRegions1.Dispose();
				// The 2D boundary is removed so that its edge is not reported as a defect.
				HOperatorSet.Difference(ho_ConnectedRegions, ho_boundary_of_2d, out ho_ConnectedRegions1
					);



				ho_ink_defect_region.Dispose();
				HOperatorSet.Connection(ho_ConnectedRegions1, out ho_ink_defect_region);

				ho_SelectedRegions1.Dispose();
				// An inner radius of at least 1 drops components too thin to hold a circle of
				// radius 1, such as single-pixel lines.
				HOperatorSet.SelectShape(ho_ink_defect_region, out ho_SelectedRegions1, "inner_radius",
					"and", 1, 100000000);

				ho_crossover_defect_region.Dispose();
				// Each remaining defect is grown by 1.5 pixels to form the returned region.
				HOperatorSet.DilationCircle(ho_SelectedRegions1, out ho_crossover_defect_region,
					1.5);

				ho_Rectangle1.Dispose();
				ho_LISTEN_2d_region.Dispose();
				ho_LISTEN_2d_region_rect.Dispose();
				ho_iso_region.Dispose();
				ho_crossover_region_sel.Dispose();
				ho_left_part_region.Dispose();
				ho_loc_rect.Dispose();
				ho_crossover_restrict_region.Dispose();
				ho_reduce_ink.Dispose();
				ho_threshold_ink_region.Dispose();
				ho_threshold_ink_region_closing.Dispose();
				ho_ConnectedRegions.Dispose();
				ho_SelectedRegions.Dispose();
				ho_threshodl_ink_region.Dispose();
				ho_defd_region.Dispose();
				ho_defd_image.Dispose();
				ho_ConnectedRegions1.Dispose();
				ho_SelectedRegions1.Dispose();
				ho_ink_defect_region.Dispose();

				hv_LISTEN_2d_row1.Dispose();
				hv_LISTEN_2d_column1.Dispose();
				hv_LISTEN_2d_row2.Dispose();
				hv_LISTEN_2d_column2.Dispose();
				hv_mean_gray.Dispose();

				return;
			}
			catch (HalconException HDevExpDefaultException)
			{
				// On a HALCON error every temporary is released before the exception is passed on.
				ho_Rectangle1.Dispose();
				ho_LISTEN_2d_region.Dispose();
				ho_LISTEN_2d_region_rect.Dispose();
				ho_iso_region.Dispose();
				ho_crossover_region_sel.Dispose();
				ho_left_part_region.Dispose();
				ho_loc_rect.Dispose();
				ho_crossover_restrict_region.Dispose();
				ho_reduce_ink.Dispose();
				ho_threshold_ink_region.Dispose();
				ho_threshold_ink_region_closing.Dispose();
				ho_ConnectedRegions.Dispose();
				ho_SelectedRegions.Dispose();
				ho_threshodl_ink_region.Dispose();
				ho_defd_region.Dispose();
				ho_defd_image.Dispose();
				ho_ConnectedRegions1.Dispose();
				ho_SelectedRegions1.Dispose();
				ho_ink_defect_region.Dispose();

				hv_LISTEN_2d_row1.Dispose();
				hv_LISTEN_2d_column1.Dispose();
				hv_LISTEN_2d_row2.Dispose();
				hv_LISTEN_2d_column2.Dispose();
				hv_mean_gray.Dispose();

				throw HDevExpDefaultException;
			}
		}

	}
}
