/*
 * Computes the ink area as a band between an eroded outer region and a dilated inner region. It
 * then subtracts the crossover, hole/logo and anti-LISTEN regions in turn. The erosion and
 * dilation radii are the first and second entries of a global tuple, which must therefore hold at
 * least two values.
 */
using HalconDotNet;

namespace Elrinia
{
	partial class UP_solution
	{

		public void Extract_inkpart(HObject ho_crossover_region, HObject ho_hole_and_logo_region,
			HObject ho_inside_region, HObject ho_outside_region, HObject ho_anti_LISTEN_region,
			out HObject ho_inkpart_region)
		{



			// Local iconic variables 

			HObject ho_outside_region_erosion, ho_inside_region_dilation;
			HObject ho_inkpart_region_temp = null;

			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_inkpart_region);
			HOperatorSet.GenEmptyObj(out ho_outside_region_erosion);
			HOperatorSet.GenEmptyObj(out ho_inside_region_dilation);
			HOperatorSet.GenEmptyObj(out ho_inkpart_region_temp);
            try
            {
                ho_outside_region_erosion.Dispose();
                // The outer region shrinks by the first radius and the inner region grows by the
                // second. With radii 20.5 and 10.5, for example, the band starts about 20 pixels
                // inside the outer edge and ends about 10 pixels beyond the inner edge.
                HOperatorSet.ErosionCircle(ho_outside_region, out ho_outside_region_erosion, ExpGetGlobalVar_anti_boundry_size().TupleSelect(0));

                ho_inside_region_dilation.Dispose();
                HOperatorSet.DilationCircle(ho_inside_region, out ho_inside_region_dilation, ExpGetGlobalVar_anti_boundry_size().TupleSelect(1));
                ho_inkpart_region_temp.Dispose();
                HOperatorSet.Difference(ho_outside_region_erosion, ho_inside_region_dilation,
					out ho_inkpart_region_temp);
				ho_inkpart_region.Dispose();
				// The crossover area is removed first; the hole/logo and anti-LISTEN areas are
				// removed after it.
				HOperatorSet.Difference(ho_inkpart_region_temp, ho_crossover_region, out ho_inkpart_region
					);

				{
					HObject ExpTmpOutVar_0;
					// The result goes to a temporary and the old region is released only
					// afterwards, because the input is still being read while the operator runs.
					HOperatorSet.Difference(ho_inkpart_region, ho_hole_and_logo_region, out ExpTmpOutVar_0
						);
					ho_inkpart_region.Dispose();
					ho_inkpart_region = ExpTmpOutVar_0;
				}

				{
					HObject ExpTmpOutVar_0;
					HOperatorSet.Difference(ho_inkpart_region, ho_anti_LISTEN_region, out ExpTmpOutVar_0
						);
					ho_inkpart_region.Dispose();
					ho_inkpart_region = ExpTmpOutVar_0;
				}

				// Only the finished ink region is returned; the intermediate regions are released
				// here and on the error path.
				ho_outside_region_erosion.Dispose();
				ho_inside_region_dilation.Dispose();
				ho_inkpart_region_temp.Dispose();

				return;
			}
			catch (HalconException HDevExpDefaultException)
			{
				ho_outside_region_erosion.Dispose();
				ho_inside_region_dilation.Dispose();
				ho_inkpart_region_temp.Dispose();

				throw HDevExpDefaultException;
			}
		}

	}
}
