/*
 * Locates the hole pattern in a zoomed copy of the detection image by shape matching and maps a
 * stored mask onto the match. The mask comes back at the input image's scale and is dilated;
 * hv_matching_HOLE_info is set to 1 when the best score reaches 0.4. Otherwise it is -1 and the
 * region is empty. The model, zoom factor, ROI list and dilation radius all come from global
 * variables that must be filled before the call.
 */
using HalconDotNet;

namespace Elrinia
{
	partial class UP_solution
	{


		public void Extract_HOLE_region(HObject ho_hole_or_logo_detect_image, out HObject ho_match_HOLE_region,
			out HTuple hv_matching_HOLE_info)
		{




			// Local iconic variables 

			HObject ho_zoomed_ho_hole_or_logo_detect_image;
			HObject ho_match_HOLE_rect = null, ho_pre_image_mask = null;
			HObject ho_match_HOLE_region_trans = null, ho_match_HOLE_region_zoom = null;

			// Local control variables 

			HTuple hv_HOLE_id = new HTuple(), hv_HOLE_model = new HTuple();
			HTuple hv_Score1 = new HTuple(), hv_Row2 = new HTuple();
			HTuple hv_Column2 = new HTuple(), hv_Deg = new HTuple();
			HTuple hv_rect_area = new HTuple(), hv_rect_row = new HTuple();
			HTuple hv_rect_column = new HTuple(), hv_HomMat2D_match = new HTuple();

			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_match_HOLE_region);
			HOperatorSet.GenEmptyObj(out ho_zoomed_ho_hole_or_logo_detect_image);
			HOperatorSet.GenEmptyObj(out ho_match_HOLE_rect);
			HOperatorSet.GenEmptyObj(out ho_pre_image_mask);
			HOperatorSet.GenEmptyObj(out ho_match_HOLE_region_trans);
			HOperatorSet.GenEmptyObj(out ho_match_HOLE_region_zoom);
			hv_matching_HOLE_info = new HTuple();
			try
			{
				hv_HOLE_id.Dispose();
				hv_HOLE_id = 1;
				hv_HOLE_model.Dispose();
				// TupleSelect is zero-based, so index 1 takes the second stored shape model.
				hv_HOLE_model = ExpGetGlobalVar_shape_models().TupleSelect(hv_HOLE_id);

				ho_zoomed_ho_hole_or_logo_detect_image.Dispose();
				// The image is shrunk or enlarged by the same factor on both axes. Every pose
				// found below is therefore in zoomed coordinates until the ZoomRegion step undoes
				// the scaling.
				HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ho_zoomed_ho_hole_or_logo_detect_image,
					ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");

				hv_Score1.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose(); hv_Deg.Dispose();
				// Searches a full 0–360° rotation range for at most one match, with a very low
				// minimum score of 0.001. The real acceptance test is the 0.4 check that follows.
				HOperatorSet.FindShapeModel(ho_zoomed_ho_hole_or_logo_detect_image, hv_HOLE_model,
					(new HTuple(0)).TupleRad(), (new HTuple(360)).TupleRad(), 0.001, 
					1, 0.4, "none", 10, 0.9, out hv_Row2, out hv_Column2, out hv_Deg, out hv_Score1);
				// Only a match scoring 0.4 or more builds a region; any lower score takes the else
				// branch.
				if ((int)(new HTuple(hv_Score1.TupleGreaterEqual(0.4))) != 0)
				{
					ho_match_HOLE_rect.Dispose();
					// SelectObj counts from 1, so the third global ROI is the reference rectangle
					// and the fourth is the mask that gets placed.
					HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_match_HOLE_rect,
						3);

					ho_pre_image_mask.Dispose();
					HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_pre_image_mask, 4);

					hv_rect_area.Dispose(); hv_rect_row.Dispose(); hv_rect_column.Dispose();
					HOperatorSet.AreaCenter(ho_match_HOLE_rect, out hv_rect_area, out hv_rect_row, out hv_rect_column
						);
					hv_HomMat2D_match.Dispose();
					// Builds a rigid transform that moves the reference rectangle's centre, at
					// angle 0, onto the found row, column and angle. For example, a centre at
					// (100, 150) and a match at (120, 160) with angle 0 shift the mask by (+20,
					// +10).
					HOperatorSet.VectorAngleToRigid(hv_rect_row, hv_rect_column, 0, hv_Row2, hv_Column2, hv_Deg,
						out hv_HomMat2D_match);
					ho_match_HOLE_region_trans.Dispose();
					HOperatorSet.AffineTransRegion(ho_pre_image_mask, out ho_match_HOLE_region_trans,
						hv_HomMat2D_match, "nearest_neighbor");

					ho_match_HOLE_region_zoom.Dispose();
					// Scales the placed mask by 1/zoom to return to input-image pixels. With a
					// zoom of 0.5, a mask point at (120, 160) lands at (240, 320).
					HOperatorSet.ZoomRegion(ho_match_HOLE_region_trans, out ho_match_HOLE_region_zoom,
						(new HTuple(1)) / ExpGetGlobalVar_zoom_factor(), (new HTuple(1)) / ExpGetGlobalVar_zoom_factor());
					ho_match_HOLE_region.Dispose();
					HOperatorSet.DilationCircle(ho_match_HOLE_region_zoom, out ho_match_HOLE_region,
						ExpGetGlobalVar_hole_dilation());
					hv_matching_HOLE_info.Dispose();
					// 1 tells the caller that a match was accepted and the region is valid.
					hv_matching_HOLE_info = 1;
				}
				else
				{
					ho_match_HOLE_region.Dispose();
					HOperatorSet.GenEmptyObj(out ho_match_HOLE_region);
					hv_matching_HOLE_info.Dispose();
					// -1 marks no accepted match; the caller gets an empty region rather than a
					// stale one.
					hv_matching_HOLE_info = -1;
				}

				// Every intermediate object and tuple is released on both the normal and the
				// exception path, and only the outputs survive.
				ho_zoomed_ho_hole_or_logo_detect_image.Dispose();
				ho_match_HOLE_rect.Dispose();
				ho_pre_image_mask.Dispose();
				ho_match_HOLE_region_trans.Dispose();
				ho_match_HOLE_region_zoom.Dispose();

				hv_HOLE_id.Dispose();
				hv_HOLE_model.Dispose();
				hv_Score1.Dispose();
				hv_Row2.Dispose();
				hv_Column2.Dispose();
				hv_Deg.Dispose();
				hv_rect_area.Dispose();
				hv_rect_row.Dispose();
				hv_rect_column.Dispose();
				hv_HomMat2D_match.Dispose();

				return;
			}
			catch (HalconException HDevExpDefaultException)
			{
				ho_zoomed_ho_hole_or_logo_detect_image.Dispose();
				ho_match_HOLE_rect.Dispose();
				ho_pre_image_mask.Dispose();
				ho_match_HOLE_region_trans.Dispose();
				ho_match_HOLE_region_zoom.Dispose();

				hv_HOLE_id.Dispose();
				hv_HOLE_model.Dispose();
				hv_Score1.Dispose();
				hv_Row2.Dispose();
				hv_Column2.Dispose();
				hv_Deg.Dispose();
				hv_rect_area.Dispose();
				hv_rect_row.Dispose();
				hv_rect_column.Dispose();
				hv_HomMat2D_match.Dispose();

				// The HALCON exception is passed on to the caller after the temporaries are freed.
				throw HDevExpDefaultException;
			}
		}

	}
}
