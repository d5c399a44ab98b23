/*
 * Builds the region and image for hole or logo detection. It opens the main region with a 500×1
 * rectangle and moves the result by hv_HomMat2D1. It then removes the crossover region and
 * restricts the input image to what is left.
 */
using HalconDotNet;

namespace Elrinia
{
	partial class UP_solution
	{


		public void Extract_head_of_glass(HObject ho_pre_image, HObject ho_ex_main_region,
			HObject ho_crossover_region, out HObject ho_hole_or_logo_detect_image, out HObject ho_hole_or_logo_detect_region,
			HTuple hv_HomMat2D1)
		{




			// Local iconic variables 

			HObject ho_head_face_for_check_region = null;
			HObject ho_head_face_for_check_region_trans = null;

			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_hole_or_logo_detect_image);
			HOperatorSet.GenEmptyObj(out ho_hole_or_logo_detect_region);
			HOperatorSet.GenEmptyObj(out ho_head_face_for_check_region);
			HOperatorSet.GenEmptyObj(out ho_head_face_for_check_region_trans);
			try
			{
				ho_head_face_for_check_region.Dispose();
				// A 500-wide, 1-high opening keeps only pixels that lie on a horizontal run at
				// least 500 pixels long, which removes narrow parts of the main region.
				HOperatorSet.OpeningRectangle1(ho_ex_main_region, out ho_head_face_for_check_region,
					500, 1);

				ho_head_face_for_check_region_trans.Dispose();
				// The transform is applied before the crossover region is subtracted, so the
				// crossover region must already be in the target coordinates.
				HOperatorSet.AffineTransRegion(ho_head_face_for_check_region, out ho_head_face_for_check_region_trans, hv_HomMat2D1, "nearest_neighbor");
				ho_hole_or_logo_detect_region.Dispose();
				HOperatorSet.Difference(ho_head_face_for_check_region_trans, ho_crossover_region, out ho_hole_or_logo_detect_region);


				ho_hole_or_logo_detect_image.Dispose();
				HOperatorSet.ReduceDomain(ho_pre_image, ho_hole_or_logo_detect_region, out ho_hole_or_logo_detect_image);


				ho_head_face_for_check_region.Dispose();
				ho_head_face_for_check_region_trans.Dispose();

				return;
			}
			catch (HalconException HDevExpDefaultException)
			{
				ho_head_face_for_check_region.Dispose();
				ho_head_face_for_check_region_trans.Dispose();

				throw HDevExpDefaultException;
			}
		}

	}
}
