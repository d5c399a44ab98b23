/*
 * Builds a strip next to the matched region that later steps exclude. It grows the match region by
 * a 60.5-pixel ring and rotates the ring by its own orientation so that it is axis-aligned. It
 * then keeps the part of the ring in the upper half of its box and within the match region's
 * column span, and rotates that part back. The two rigid transforms are exact inverses around the
 * same centre, so the output sits in the original image coordinates.
 */
using HalconDotNet;

namespace Elrinia
{
	partial class UP_solution
	{


		public void Extract_hole_anti_region(HObject ho_match_LISTEN_region, out HObject ho_anti_LISTEN_region
			)
		{



			// Local iconic variables 

			HObject ho_match_LISTEN_region_dila, ho_match_LISTEN_region_dif;
			HObject ho_region_trans, ho_match_LISTEN_region_trans;
			HObject ho_Rectangle, ho_match_LISTEN_region_rect_intersection;

			// Local control variables 

			HTuple hv_anti_LISTEN_boundry_size = new HTuple();
			HTuple hv_Row11 = new HTuple(), hv_Column11 = new HTuple();
			HTuple hv_Phi = new HTuple(), hv_Length1 = new HTuple();
			HTuple hv_Length2 = new HTuple(), hv_HomMat2DRotate = new HTuple();
			HTuple hv_HomMat2DRotateBack = new HTuple(), hv_Row1 = new HTuple();
			HTuple hv_Column1 = new HTuple(), hv_Row2 = new HTuple();
			HTuple hv_Column2 = new HTuple(), hv_Row12 = new HTuple();
			HTuple hv_Column12 = new HTuple(), hv_Row21 = new HTuple();
			HTuple hv_Column21 = new HTuple();

			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_anti_LISTEN_region);
			HOperatorSet.GenEmptyObj(out ho_match_LISTEN_region_dila);
			HOperatorSet.GenEmptyObj(out ho_match_LISTEN_region_dif);
			HOperatorSet.GenEmptyObj(out ho_region_trans);
			HOperatorSet.GenEmptyObj(out ho_match_LISTEN_region_trans);
			HOperatorSet.GenEmptyObj(out ho_Rectangle);
			HOperatorSet.GenEmptyObj(out ho_match_LISTEN_region_rect_intersection);

			try
			{
				hv_anti_LISTEN_boundry_size.Dispose();
				// A radius of 60.5 gives a band roughly 60 pixels wide around the match region.
				hv_anti_LISTEN_boundry_size = (new HTuple(60)) + 0.5;

				ho_match_LISTEN_region_dila.Dispose();
				HOperatorSet.DilationCircle(ho_match_LISTEN_region, out ho_match_LISTEN_region_dila,
					hv_anti_LISTEN_boundry_size);

				ho_match_LISTEN_region_dif.Dispose();
				// Subtracting the original region leaves only the ring.
				HOperatorSet.Difference(ho_match_LISTEN_region_dila, ho_match_LISTEN_region, out ho_match_LISTEN_region_dif
					);


				hv_Row11.Dispose(); hv_Column11.Dispose(); hv_Phi.Dispose(); hv_Length1.Dispose(); hv_Length2.Dispose();
				HOperatorSet.SmallestRectangle2(ho_match_LISTEN_region_dif, out hv_Row11, out hv_Column11,
					out hv_Phi, out hv_Length1, out hv_Length2);

				hv_HomMat2DRotate.Dispose();
				// Rotates about the ring's centre from its orientation Phi to 0. In that frame,
				// rows and columns follow the ring's long and short axes.
				HOperatorSet.VectorAngleToRigid(hv_Row11, hv_Column11, hv_Phi, hv_Row11, hv_Column11,
					(new HTuple(0)).TupleRad(), out hv_HomMat2DRotate);

				hv_HomMat2DRotateBack.Dispose();
				// This is the inverse rotation, from 0 back to Phi, about the same centre. It is
				// used at the end to return the strip to image coordinates.
				HOperatorSet.VectorAngleToRigid(hv_Row11, hv_Column11, (new HTuple(0)).TupleRad(),
					hv_Row11, hv_Column11, hv_Phi, out hv_HomMat2DRotateBack);

				ho_region_trans.Dispose();
				HOperatorSet.AffineTransRegion(ho_match_LISTEN_region_dif, out ho_region_trans,
					hv_HomMat2DRotate, "nearest_neighbor");

				ho_match_LISTEN_region_trans.Dispose();
				HOperatorSet.AffineTransRegion(ho_match_LISTEN_region, out ho_match_LISTEN_region_trans,
					hv_HomMat2DRotate, "nearest_neighbor");

				hv_Row1.Dispose(); hv_Column1.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
				HOperatorSet.SmallestRectangle1(ho_region_trans, out hv_Row1, out hv_Column1, 
					out hv_Row2, out hv_Column2);
				hv_Row12.Dispose(); hv_Column12.Dispose(); hv_Row21.Dispose(); hv_Column21.Dispose();
				// The match region is rotated with the same transform, so its column limits can be
				// compared with the ring's bounds.
				HOperatorSet.SmallestRectangle1(ho_match_LISTEN_region_trans, out hv_Row12, out hv_Column12,
					out hv_Row21, out hv_Column21);

				ho_Rectangle.Dispose();
				// Covers rows from the ring's top to halfway down its height, and the match
				// region's columns pulled in by 10 on each side. For example, ring rows 100–400
				// and match columns 200–600 give rows 100–250 and columns 210–590.
				HOperatorSet.GenRectangle1(out ho_Rectangle, hv_Row1, hv_Column12 + 10,
					hv_Row1 + ((hv_Row2 - hv_Row1) / 2), hv_Column21 - 10);

				ho_match_LISTEN_region_rect_intersection.Dispose();
				// The intersection keeps only ring pixels inside that rectangle. This is the band
				// beside the match region, without its side corners.
				HOperatorSet.Intersection(ho_Rectangle, ho_region_trans, out ho_match_LISTEN_region_rect_intersection
					);

				ho_anti_LISTEN_region.Dispose();
				// Rotating back by the inverse transform places the strip over the original match
				// region.
				HOperatorSet.AffineTransRegion(ho_match_LISTEN_region_rect_intersection, out ho_anti_LISTEN_region,
					hv_HomMat2DRotateBack, "nearest_neighbor");

				ho_match_LISTEN_region_dila.Dispose();
				ho_match_LISTEN_region_dif.Dispose();
				ho_region_trans.Dispose();
				ho_match_LISTEN_region_trans.Dispose();
				ho_Rectangle.Dispose();
				ho_match_LISTEN_region_rect_intersection.Dispose();

				hv_anti_LISTEN_boundry_size.Dispose();
				hv_Row11.Dispose();
				hv_Column11.Dispose();
				hv_Phi.Dispose();
				hv_Length1.Dispose();
				hv_Length2.Dispose();
				hv_HomMat2DRotate.Dispose();
				hv_HomMat2DRotateBack.Dispose();
				hv_Row1.Dispose();
				hv_Column1.Dispose();
				hv_Row2.Dispose();
				hv_Column2.Dispose();
				hv_Row12.Dispose();
				hv_Column12.Dispose();
				hv_Row21.Dispose();
				hv_Column21.Dispose();

				return;
			}
			catch (HalconException HDevExpDefaultException)
			{
				ho_match_LISTEN_region_dila.Dispose();
				ho_match_LISTEN_region_dif.Dispose();
				ho_region_trans.Dispose();
				ho_match_LISTEN_region_trans.Dispose();
				ho_Rectangle.Dispose();
				ho_match_LISTEN_region_rect_intersection.Dispose();

				hv_anti_LISTEN_boundry_size.Dispose();
				hv_Row11.Dispose();
				hv_Column11.Dispose();
				hv_Phi.Dispose();
				hv_Length1.Dispose();
				hv_Length2.Dispose();
				hv_HomMat2DRotate.Dispose();
				hv_HomMat2DRotateBack.Dispose();
				hv_Row1.Dispose();
				hv_Column1.Dispose();
				hv_Row2.Dispose();
				hv_Column2.Dispose();
				hv_Row12.Dispose();
				hv_Column12.Dispose();
				hv_Row21.Dispose();
				hv_Column21.Dispose();

				throw HDevExpDefaultException;
			}
		}

	}
}
