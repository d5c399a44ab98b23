/*
 * Chains HALCON region and image operators that split a camera image of two overlapping pieces
 * into separate areas to inspect: bright defects inside the overlap, the search area for holes and
 * logos, a placed hole region from shape matching, a strip beside a matched region, and the
 * remaining surface band with all of those areas removed. The methods do not call one another; a
 * caller passes results such as the crossover region from one to the next, and the only other
 * shared state is the set of global values read through the ExpGetGlobalVar_ accessors. Every
 * method follows one pattern: each local starts as an empty object, and each operator writes to a
 * temporary that replaces the previous object only after that object is disposed. All locals are
 * released on return, and again in the catch block before the HALCON exception is rethrown. Output
 * objects stay alive and belong to the caller.
 */
namespace Elrinia
{
    internal partial class DOWN_solution
    {
        /// <summary>
        /// 对检出的两片玻璃的异物缺陷进行提取
        /// </summary>
        /// <param name="ho_pre_image">原图</param>
        /// <param name="ho_crossover_region">交领区域</param>
        /// <param name="ho_origin_region">二片玻璃区域</param>
        /// <param name="ho_boundary_of_2d">边界区域</param>
        /// <param name="ho_crossover_defect_region">缺陷区域</param>
        /// <param name="hv_Handling_direction">区分叠片方向</param>
        public void Extract_crossover_defects
        (/*input*/ HalconDotNet.HObject ho_pre_image, 
        /*input*/ HalconDotNet.HObject ho_crossover_region, 
        /*input*/ HalconDotNet.HObject ho_origin_region, 
        /*input*/ HalconDotNet.HObject ho_boundary_of_2d, 
        /*output*/ out HalconDotNet.HObject ho_crossover_defect_region, 
        /*input*/ HalconDotNet.HTuple hv_Handling_direction)
        {
            // Local control variables
            HalconDotNet.HTuple hv_global_mean_gray = new HalconDotNet.HTuple();

            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_crossover_defect_region);
            // Every local is created as an empty object before the try, so each Dispose call has
            // an object to release, both at the normal exit and in the catch block, whichever
            // operator throws.
            HalconDotNet.HObject ho_Intersection = null, ho_Rectangle = null;
            HalconDotNet.HObject ho_RegionDifference = null, ho_RegionOpening = null;
            HalconDotNet.HObject ho_ConnectedRegions = null, ho_ObjectSelected = null;
            HalconDotNet.HObject ho_RegionDilation = null, ho_RegionEx = null;
            HalconDotNet.HObject ho_Rectangle1 = null, ho_ImageReduced = null;
            HalconDotNet.HObject ho_ImageReduced9 = null, ho_Region = null;
            HalconDotNet.HObject ho_ConnectedRegions4 = null;
            HalconDotNet.HObject ho_SelectedRegions4 = null, ho_Region2 = null;
            HalconDotNet.HObject ho_RegionDifference7 = null, ho_ImageReduced8 = null;
            HalconDotNet.HObject ho_Region3 = null;
            HalconDotNet.HObject ho_ConnectedRegions6 = null, ho_SelectedRegions6 = null;
            HalconDotNet.HTuple hv_Row1 = new HalconDotNet.HTuple(), hv_Column1 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row2 = new HalconDotNet.HTuple(), hv_Column2 = new HalconDotNet.HTuple();
            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Intersection);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDilation);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionEx);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ImageReduced8);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ConnectedRegions4);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Region);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_SelectedRegions4);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Region2);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDifference7);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ImageReduced9);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Region3);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ConnectedRegions6);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_SelectedRegions6);

            try
            {
                ho_Intersection.Dispose();
                // The overlap of the crossover and origin regions sets the working box. Its
                // axis-parallel bounding rectangle (Row1, Column1)-(Row2, Column2) is reused by
                // both rectangles built below.
                HalconDotNet.HOperatorSet.Intersection(ho_crossover_region, ho_origin_region, out ho_Intersection);
                hv_Row1.Dispose(); hv_Column1.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
                HalconDotNet.HOperatorSet.SmallestRectangle1(ho_Intersection, out hv_Row1, out hv_Column1, out hv_Row2, out hv_Column2);
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // The rectangle keeps the box's columns but extends 500 rows past each end. A
                    // box spanning rows 1000..2000 gives rows 500..2500, so the band left after
                    // subtracting the overlap reaches beyond both ends.
                    HalconDotNet.HOperatorSet.GenRectangle1(out ExpTmpOutVar_0, hv_Row1 - 500, hv_Column1, hv_Row2 + 500, hv_Column2);
                    ho_Rectangle.Dispose();
                    ho_Rectangle = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Removing the overlap leaves the parts of the tall rectangle outside it.
                    // These are mainly the strips above and below, plus any gaps inside the box
                    // that the overlap does not fill.
                    HalconDotNet.HOperatorSet.Difference(ho_Rectangle, ho_Intersection, out ExpTmpOutVar_0);
                    ho_RegionDifference.Dispose();
                    ho_RegionDifference = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Opening with a radius-3.5 circle drops any piece thinner than about seven
                    // pixels, so slivers along the overlap edge do not survive as separate
                    // components.
                    HalconDotNet.HOperatorSet.OpeningCircle(ho_RegionDifference, out ExpTmpOutVar_0, 3.5);
                    ho_RegionOpening.Dispose();
                    ho_RegionOpening = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Connection splits the opened band into separate pieces, so that one of them
                    // can be picked by index on the next step.
                    HalconDotNet.HOperatorSet.Connection(ho_RegionOpening, out ExpTmpOutVar_0);
                    ho_ConnectedRegions.Dispose();
                    ho_ConnectedRegions = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // hv_Handling_direction is used as a 1-based object index, so the caller's
                    // direction value decides which connected piece becomes the band to exclude.
                    HalconDotNet.HOperatorSet.SelectObj(ho_ConnectedRegions, out ExpTmpOutVar_0, hv_Handling_direction);
                    ho_ObjectSelected.Dispose();
                    ho_ObjectSelected = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Growing the chosen piece by 5.5 pixels makes it overlap the edge of the
                    // crossover region, so the following subtraction also removes the pixels right
                    // at that border.
                    HalconDotNet.HOperatorSet.DilationCircle(ho_ObjectSelected, out ExpTmpOutVar_0, 5.5);
                    ho_RegionDilation.Dispose();
                    ho_RegionDilation = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.Difference(ho_crossover_region, ho_RegionDilation, out ExpTmpOutVar_0);
                    ho_RegionEx.Dispose();
                    ho_RegionEx = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // A second rectangle keeps the same rows but is inset 10 columns on each side.
                    // For columns 300..1300 it spans 310..1290, which trims the left and right
                    // edges of the remaining crossover area.
                    HalconDotNet.HOperatorSet.GenRectangle1(out ExpTmpOutVar_0, hv_Row1 - 500, hv_Column1 + 10, hv_Row2 + 500, hv_Column2 - 10);
                    ho_Rectangle1.Dispose();
                    ho_Rectangle1 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Despite its name, ho_ImageReduced holds a region: the crossover area with
                    // the excluded band and the side margins taken away.
                    HalconDotNet.HOperatorSet.Intersection(ho_RegionEx, ho_Rectangle1, out ExpTmpOutVar_0);
                    ho_ImageReduced.Dispose();
                    ho_ImageReduced = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Restricting the original image to that region means every threshold below
                    // sees only pixels inside it.
                    HalconDotNet.HOperatorSet.ReduceDomain(ho_pre_image, ho_ImageReduced, out ExpTmpOutVar_0);
                    ho_ImageReduced8.Dispose();
                    ho_ImageReduced8 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Pixels at gray 40 or above are collected and then closed with a radius-3.5
                    // circle to bridge small gaps. They are then split into components, so long
                    // bright structures can be measured as whole pieces.
                    HalconDotNet.HOperatorSet.Threshold(ho_ImageReduced8, out ExpTmpOutVar_0, 40, 255);
                    ho_Region.Dispose();
                    ho_Region = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.ClosingCircle(ho_Region, out ExpTmpOutVar_0, 3.5);
                    ho_Region.Dispose();
                    ho_Region = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.Connection(ho_Region, out ExpTmpOutVar_0);
                    ho_ConnectedRegions4.Dispose();
                    ho_ConnectedRegions4 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // rect2_len1 is half the length of the smallest enclosing rotated rectangle,
                    // so only components at least 100 pixels long pass. The huge upper bound
                    // simply leaves the range open. These long structures are cut out of the
                    // search domain next, so they never count as defects.
                    HalconDotNet.HOperatorSet.SelectShape(ho_ConnectedRegions4, out ExpTmpOutVar_0, "rect2_len1",
                        "and", 50, 50000000000000);
                    ho_SelectedRegions4.Dispose();
                    ho_SelectedRegions4 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // A 0..255 threshold on an 8-bit image returns every pixel of the reduced
                    // domain. This turns the domain into a region from which the long structures
                    // can be subtracted.
                    HalconDotNet.HOperatorSet.Threshold(ho_ImageReduced8, out ExpTmpOutVar_0, 0, 255);
                    ho_Region2.Dispose();
                    ho_Region2 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.Difference(ho_Region2, ho_SelectedRegions4, out ExpTmpOutVar_0);
                    ho_RegionDifference7.Dispose();
                    ho_RegionDifference7 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // The image domain is narrowed again, now without the long bright structures,
                    // before the defect threshold is applied.
                    HalconDotNet.HOperatorSet.ReduceDomain(ho_ImageReduced8, ho_RegionDifference7, out ExpTmpOutVar_0);
                    ho_ImageReduced9.Dispose();
                    ho_ImageReduced9 = ExpTmpOutVar_0;
                }
                hv_global_mean_gray.Dispose(); 
                // The defect threshold is relative to the global mean gray: 50 levels above it.
                // With a mean of 80, only pixels from 130 to 255 are kept.
                hv_global_mean_gray = this.ExpGetGlobalVar_mean_gray() + 50;
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.Threshold(ho_ImageReduced9, out ExpTmpOutVar_0, hv_global_mean_gray, 255);
                    ho_Region3.Dispose();
                    ho_Region3 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Pixels on the supplied boundary region are removed, so the edge of the
                    // pieces is not reported as a defect.
                    HalconDotNet.HOperatorSet.Difference(ho_Region3, ho_boundary_of_2d, out ExpTmpOutVar_0);
                    ho_Region3.Dispose();
                    ho_Region3 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Each remaining bright area becomes its own component, so the size filter
                    // below judges them one at a time.
                    HalconDotNet.HOperatorSet.Connection(ho_Region3, out ExpTmpOutVar_0);
                    ho_ConnectedRegions6.Dispose();
                    ho_ConnectedRegions6 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // inner_radius is the radius of the largest circle that fits inside a
                    // component. A lone pixel or a one-pixel-wide line has radius 0 and is
                    // dropped, while a 3x3 block has radius 1 and is kept.
                    HalconDotNet.HOperatorSet.SelectShape(
                        ho_ConnectedRegions6, out ExpTmpOutVar_0,
                        "inner_radius", "and", 1, 100000000);
                    ho_SelectedRegions6.Dispose();
                    ho_SelectedRegions6 = ExpTmpOutVar_0;
                }
                ho_crossover_defect_region.Dispose();
                // The surviving components are grown by 1.5 pixels and returned as separate
                // regions rather than merged into one. The caller owns and must dispose this
                // output.
                HalconDotNet.HOperatorSet.DilationCircle(ho_SelectedRegions6, out ho_crossover_defect_region, 1.5);

                // Release memory for iconic objects at the end of the procedure
                ho_Intersection.Dispose();
                ho_Rectangle.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionOpening.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RegionDilation.Dispose();
                ho_RegionEx.Dispose();
                ho_Rectangle1.Dispose();
                ho_ImageReduced.Dispose();
                ho_ImageReduced8.Dispose();
                ho_ConnectedRegions4.Dispose();
                ho_Region.Dispose();
                ho_SelectedRegions4.Dispose();
                ho_Region2.Dispose();
                ho_RegionDifference7.Dispose();
                ho_ImageReduced9.Dispose();
                ho_Region3.Dispose();
                ho_ConnectedRegions6.Dispose();
                ho_SelectedRegions6.Dispose();

                // Release memory for control parameters at the end of the procedure
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_global_mean_gray.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                // On any HALCON error, the same locals as at the normal exit are released, and
                // then the exception is rethrown so the caller sees the failure.
                ho_Intersection.Dispose();
                ho_Rectangle.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionOpening.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RegionDilation.Dispose();
                ho_RegionEx.Dispose();
                ho_Rectangle1.Dispose();
                ho_ImageReduced.Dispose();
                ho_ImageReduced8.Dispose();
                ho_ConnectedRegions4.Dispose();
                ho_Region.Dispose();
                ho_SelectedRegions4.Dispose();
                ho_Region2.Dispose();
                ho_RegionDifference7.Dispose();
                ho_ImageReduced9.Dispose();
                ho_Region3.Dispose();
                ho_ConnectedRegions6.Dispose();
                ho_SelectedRegions6.Dispose();

                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_global_mean_gray.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Builds the area in which holes and logos are searched and returns it twice: as a region,
        /// and as pre_image with its domain cut to that region. ho_ex_main_region must be in the
        /// frame that hv_HomMat2D1 maps into pre_image's frame. ho_crossover_region must already be
        /// in pre_image's frame, since it is subtracted after the transform. Both outputs are
        /// created here and must be disposed by the caller.
        /// </summary>
        public void Extract_head_of_glass
        (/*input*/ HalconDotNet.HObject ho_pre_image, 
        /*input*/ HalconDotNet.HObject ho_ex_main_region, 
        /*input*/ HalconDotNet.HObject ho_crossover_region, 
        /*output*/ out HalconDotNet.HObject ho_hole_or_logo_detect_image, 
        /*output*/ out HalconDotNet.HObject ho_hole_or_logo_detect_region, 
        /*input*/ HalconDotNet.HTuple hv_HomMat2D1)
        {
            // 提取出LOGO或HOLE可能存在区域后，将此区域变换到原始图像坐标系中，并且从原始图像中提取其完整区域
            // ho_hole_or_logo_detect_image和ho_hole_or_logo_detect_region由此可以做LOGO和孔的检测

            // Initialize local and output iconic variables
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_hole_or_logo_detect_image);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_hole_or_logo_detect_region);
            HalconDotNet.HObject ho_RegionOpening = null;
            HalconDotNet.HObject ho_Region = null;
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Region);

            try
            {
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Opening with a 500-wide, 1-high rectangle keeps only horizontal runs at
                    // least 500 pixels long. A row segment of 400 pixels vanishes, while one of
                    // 600 stays whole, so narrow or ragged parts of the main region drop out.
                    HalconDotNet.HOperatorSet.OpeningRectangle1(ho_ex_main_region, out ExpTmpOutVar_0, 500, 1);
                    ho_RegionOpening.Dispose();
                    ho_RegionOpening = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Nearest-neighbor mapping moves the opened region into pre_image coordinates.
                    // A matrix built for the opposite direction would place the search area
                    // wrongly without raising any error.
                    HalconDotNet.HOperatorSet.AffineTransRegion(ho_RegionOpening, out ExpTmpOutVar_0, hv_HomMat2D1,
                        "nearest_neighbor");
                    ho_Region.Dispose();
                    ho_Region = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // The overlap area is cut out, so the hole and logo search never runs inside
                    // it.
                    HalconDotNet.HOperatorSet.Difference(ho_Region, ho_crossover_region, out ExpTmpOutVar_0);
                    ho_hole_or_logo_detect_region.Dispose();
                    ho_hole_or_logo_detect_region = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // The image output carries exactly the domain of the region output, so any
                    // matching done on it sees only this area.
                    HalconDotNet.HOperatorSet.ReduceDomain(ho_pre_image, ho_hole_or_logo_detect_region, out ExpTmpOutVar_0);
                    ho_hole_or_logo_detect_image.Dispose();
                    ho_hole_or_logo_detect_image = ExpTmpOutVar_0;
                }
                // Release memory for iconic objects at the end of the procedure
                ho_RegionOpening.Dispose();
                ho_Region.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                ho_RegionOpening.Dispose();
                ho_Region.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Derives a strip beside a matched region. A ring about 60 pixels wide is built around the
        /// region and rotated upright. It is then clipped to the half on the low-row side, between
        /// the match's own columns, and rotated back. The result lies in the same frame as
        /// ho_match_LISTEN_region, and the caller owns it.
        /// </summary>
        public void Extract_hole_anti_region
        (/*input*/ HalconDotNet.HObject ho_match_LISTEN_region, 
        /*output*/ out HalconDotNet.HObject ho_anti_LISTEN_region)
        {
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_anti_LISTEN_region);

            // Local control variables
            HalconDotNet.HTuple hv_r = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row6 = new HalconDotNet.HTuple(), hv_Column6 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Phi2 = new HalconDotNet.HTuple(), hv_Length1 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Length2 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_HomVec = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_HomVecInvert = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row7 = new HalconDotNet.HTuple(), hv_Column7 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row8 = new HalconDotNet.HTuple(), hv_Column8 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row9 = new HalconDotNet.HTuple(), hv_Column9 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row10 = new HalconDotNet.HTuple(), hv_Column10 = new HalconDotNet.HTuple();
            HalconDotNet.HObject ho_RegionAffineTransReverse = null, ho_RegionDilation = null;
            HalconDotNet.HObject ho_Region = null, ho_LISTEN_AntiRegion_Reverse = null;
            HalconDotNet.HObject ho_LISTEN_RegionReverse = null;
            HalconDotNet.HObject ho_LISTEN_AntiRegion = null;
            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionAffineTransReverse);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDilation);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Region);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_LISTEN_AntiRegion_Reverse);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_LISTEN_RegionReverse);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_LISTEN_AntiRegion);

            try
            {
                hv_r.Dispose();
                // Radius 60.5 for the circular dilation makes the ring around the matched region
                // about 60 pixels wide.
                hv_r = 60.5;
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.DilationCircle(ho_match_LISTEN_region, out ExpTmpOutVar_0, hv_r);
                    ho_RegionDilation.Dispose();
                    ho_RegionDilation = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Dilation minus the original leaves only the ring, so the matched region
                    // itself never becomes part of the output.
                    HalconDotNet.HOperatorSet.Difference(ho_RegionDilation, ho_match_LISTEN_region, out ExpTmpOutVar_0);
                    ho_Region.Dispose();
                    ho_Region = ExpTmpOutVar_0;
                }
                hv_Row6.Dispose(); hv_Column6.Dispose(); hv_Phi2.Dispose(); hv_Length1.Dispose(); hv_Length2.Dispose();
                // The smallest rotated rectangle gives the ring's center (Row6, Column6) and its
                // orientation Phi2 in radians, which define the rotation used below.
                HalconDotNet.HOperatorSet.SmallestRectangle2(ho_Region, out hv_Row6, out hv_Column6, out hv_Phi2, out hv_Length1, out hv_Length2);
                hv_HomVec.Dispose();
                // HomVec rotates about the ring center from angle Phi2 to 0, and HomVecInvert
                // rotates about the same center from 0 back to Phi2. The two undo each other, so a
                // region passed through both returns to where it started. With Phi2 = 0.3, HomVec
                // turns by -0.3 rad and HomVecInvert by +0.3 rad.
                HalconDotNet.HOperatorSet.VectorAngleToRigid(hv_Row6, hv_Column6, hv_Phi2, hv_Row6, hv_Column6, new HalconDotNet.HTuple(0).TupleRad(), out hv_HomVec);
                hv_HomVecInvert.Dispose();
                HalconDotNet.HOperatorSet.VectorAngleToRigid(hv_Row6, hv_Column6, new HalconDotNet.HTuple(0).TupleRad(), hv_Row6, hv_Column6, hv_Phi2, out hv_HomVecInvert);
                //anti_rotation
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Ring and matched region are rotated with the same matrix, so their relative
                    // position is kept; the window built below depends on it.
                    HalconDotNet.HOperatorSet.AffineTransRegion(ho_Region, out ExpTmpOutVar_0, hv_HomVec, "nearest_neighbor");
                    ho_RegionAffineTransReverse.Dispose();
                    ho_RegionAffineTransReverse = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.AffineTransRegion(ho_match_LISTEN_region, out ExpTmpOutVar_0, hv_HomVec,
                        "nearest_neighbor");
                    ho_LISTEN_AntiRegion_Reverse.Dispose();
                    ho_LISTEN_AntiRegion_Reverse = ExpTmpOutVar_0;
                }
                hv_Row7.Dispose(); hv_Column7.Dispose(); hv_Row8.Dispose(); hv_Column8.Dispose();
                // These are axis-parallel boxes in the straightened frame. The ring spans rows
                // Row7..Row8 and columns Column7..Column8. The matched region spans rows
                // Row9..Row10 and columns Column9..Column10.
                HalconDotNet.HOperatorSet.SmallestRectangle1(ho_RegionAffineTransReverse, out hv_Row7, out hv_Column7, out hv_Row8, out hv_Column8);
                hv_Row9.Dispose(); hv_Column9.Dispose(); hv_Row10.Dispose(); hv_Column10.Dispose();
                HalconDotNet.HOperatorSet.SmallestRectangle1(ho_LISTEN_AntiRegion_Reverse, out hv_Row9, out hv_Column9, out hv_Row10, out hv_Column10);
                //以上内容是将不规则的region放正，然后提取之后在变换回去.
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // The window runs from the ring's top row to the middle of its row span, and
                    // from 10 columns inside the match's left edge to 10 inside its right edge.
                    // For a ring over rows 100..300 and a match over columns 500..700, the window
                    // is rows 100..200, columns 510..690.
                    HalconDotNet.HOperatorSet.GenRectangle1(out ExpTmpOutVar_0, hv_Row7, hv_Column9 + 10, hv_Row7 + (hv_Row8 - hv_Row7) / 2,
                        hv_Column10 - 10);
                    ho_LISTEN_RegionReverse.Dispose();
                    ho_LISTEN_RegionReverse = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Intersecting with the ring keeps only ring pixels inside that window. The
                    // result is the part of the ring on the low-row side, no wider than the match
                    // minus its 10-column insets.
                    HalconDotNet.HOperatorSet.Intersection(ho_LISTEN_RegionReverse, ho_RegionAffineTransReverse, out ExpTmpOutVar_0);
                    ho_LISTEN_AntiRegion.Dispose();
                    ho_LISTEN_AntiRegion = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Rotating back with HomVecInvert returns the strip to the original image
                    // frame, where it lines up with the input region.
                    HalconDotNet.HOperatorSet.AffineTransRegion(ho_LISTEN_AntiRegion, out ExpTmpOutVar_0, hv_HomVecInvert,
                        "nearest_neighbor");
                    ho_anti_LISTEN_region.Dispose();
                    ho_anti_LISTEN_region = ExpTmpOutVar_0;
                }

                // Release memory for iconic objects at the end of the procedure
                ho_RegionAffineTransReverse.Dispose();
                ho_RegionDilation.Dispose();
                ho_Region.Dispose();
                ho_LISTEN_AntiRegion_Reverse.Dispose();
                ho_LISTEN_RegionReverse.Dispose();
                ho_LISTEN_AntiRegion.Dispose();

                // Release memory for control parameters at the end of the procedure
                hv_r.Dispose();
                hv_Row6.Dispose();
                hv_Column6.Dispose();
                hv_Phi2.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_HomVec.Dispose();
                hv_HomVecInvert.Dispose();
                hv_Row7.Dispose();
                hv_Column7.Dispose();
                hv_Row8.Dispose();
                hv_Column8.Dispose();
                hv_Row9.Dispose();
                hv_Column9.Dispose();
                hv_Row10.Dispose();
                hv_Column10.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                // The same locals as at the normal exit are released, and then the exception is
                // rethrown.
                ho_RegionAffineTransReverse.Dispose();
                ho_RegionDilation.Dispose();
                ho_Region.Dispose();
                ho_LISTEN_AntiRegion_Reverse.Dispose();
                ho_LISTEN_RegionReverse.Dispose();
                ho_LISTEN_AntiRegion.Dispose();

                hv_r.Dispose();
                hv_Row6.Dispose();
                hv_Column6.Dispose();
                hv_Phi2.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_HomVec.Dispose();
                hv_HomVecInvert.Dispose();
                hv_Row7.Dispose();
                hv_Column7.Dispose();
                hv_Row8.Dispose();
                hv_Column8.Dispose();
                hv_Row9.Dispose();
                hv_Column9.Dispose();
                hv_Row10.Dispose();
                hv_Column10.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// 对检出的两片玻璃的孔进行提取
        /// </summary>
        /// <param name="ho_hole_or_logo_detect_image">匹配输入图像</param>
        /// <param name="ho_match_HOLE_region">输出匹配区域</param>
        /// <param name="hv_matching_HOLE_info">匹配结果数组</param>
        public void Extract_HOLE_region(
        /*input*/ HalconDotNet.HObject ho_hole_or_logo_detect_image,
        /*output*/ out HalconDotNet.HObject ho_match_HOLE_region,
        /*output*/ out HalconDotNet.HTuple hv_matching_HOLE_info)
        {
            // Local iconic variables
            HalconDotNet.HObject ho_ImageZoomed = null, ho_ModelROI = null;
            HalconDotNet.HObject ho_HoleROI = null, ho_HomRegion = null;
            HalconDotNet.HObject ho_ZoomedRegion = null;

            // Local control variables
            HalconDotNet.HTuple hv_up_down = new HalconDotNet.HTuple(), hv_ModelID = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Row = new HalconDotNet.HTuple(), hv_Column = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Phi = new HalconDotNet.HTuple(), hv_Score = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Area1 = new HalconDotNet.HTuple(), hv_Row6 = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_Col = new HalconDotNet.HTuple(), hv_HomMat2D = new HalconDotNet.HTuple();

            // Initialize local and output iconic variables
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_match_HOLE_region);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ImageZoomed);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ModelROI);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_HoleROI);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_HomRegion);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ZoomedRegion);
            // hv_matching_HOLE_info ends as 1 when a match scoring at least 0.4 was placed, and as
            // -1 otherwise; in the -1 case the region output is empty.
            hv_matching_HOLE_info = new HalconDotNet.HTuple();

            try
            {
                hv_up_down.Dispose();
                hv_up_down = 1;
                hv_ModelID.Dispose();
                // TupleSelect is 0-based, so this takes the second stored shape model; the global
                // tuple must hold at least two models.
                hv_ModelID = ExpGetGlobalVar_shape_models().TupleSelect(1);
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Matching runs on the image scaled by the global zoom factor in both
                    // directions. Match coordinates therefore stay in the zoomed frame until the
                    // placed region is scaled back below.
                    HalconDotNet.HOperatorSet.ZoomImageFactor(ho_hole_or_logo_detect_image, out ExpTmpOutVar_0,
                        ExpGetGlobalVar_zoom_factor(), ExpGetGlobalVar_zoom_factor(), "constant");
                    ho_ImageZoomed.Dispose();
                    ho_ImageZoomed = ExpTmpOutVar_0;
                }
                hv_Row.Dispose(); hv_Column.Dispose(); hv_Phi.Dispose(); hv_Score.Dispose();
                // Searches the full 0..360 degree range for at most one instance. The minimum
                // score passed here is 0.001, so almost any candidate is returned, and acceptance
                // is decided by the 0.4 check that follows. The 0.4 after the match count is the
                // maximum overlap, which cannot matter when only one match is requested.
                HalconDotNet.HOperatorSet.FindShapeModel(ho_ImageZoomed, hv_ModelID, new HalconDotNet.HTuple(0).TupleRad(),
                    new HalconDotNet.HTuple(360).TupleRad(), 0.001, 1, 0.4, "none", 10, 0.9,
                    out hv_Row, out hv_Column, out hv_Phi, out hv_Score);

                // A match scoring 0.35 falls through to the else branch and yields -1 with an
                // empty region. A score of 0.4 or more places the hole region.
                if (hv_Score.TupleGreaterEqual(0.4).I != 0)
                {
                    {
                        HalconDotNet.HObject ExpTmpOutVar_0;
                        // SelectObj indices are 1-based. The third stored ROI supplies the
                        // reference point and the fourth is the hole area to place, so the ROI
                        // collection must hold at least four objects.
                        HalconDotNet.HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ExpTmpOutVar_0, 3);
                        ho_ModelROI.Dispose();
                        ho_ModelROI = ExpTmpOutVar_0;
                    }
                    {
                        HalconDotNet.HObject ExpTmpOutVar_0;
                        HalconDotNet.HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ExpTmpOutVar_0, 4);
                        ho_HoleROI.Dispose();
                        ho_HoleROI = ExpTmpOutVar_0;
                    }
                    hv_Area1.Dispose(); hv_Row6.Dispose(); hv_Col.Dispose();
                    // The third ROI's center serves as the reference point, and VectorAngleToRigid
                    // maps it at angle 0 onto the match position and angle Phi. If the ROI center
                    // is (200, 300) and the match is at (250, 320) with Phi 0, the hole ROI moves
                    // 50 rows down and 20 columns right.
                    HalconDotNet.HOperatorSet.AreaCenter(ho_ModelROI, out hv_Area1, out hv_Row6, out hv_Col);
                    hv_HomMat2D.Dispose();
                    HalconDotNet.HOperatorSet.VectorAngleToRigid(hv_Row6, hv_Col, 0, hv_Row, hv_Column, hv_Phi, out hv_HomMat2D);
                    {
                        HalconDotNet.HObject ExpTmpOutVar_0;
                        HalconDotNet.HOperatorSet.AffineTransRegion(ho_HoleROI, out ExpTmpOutVar_0, hv_HomMat2D, "nearest_neighbor");
                        ho_HomRegion.Dispose();
                        ho_HomRegion = ExpTmpOutVar_0;
                    }
                    {
                        HalconDotNet.HObject ExpTmpOutVar_0;
                        // Scaling by the reciprocal of the zoom factor brings the placed hole
                        // region back to the scale of the detect image; with a factor of 0.5 the
                        // region is scaled by 2.
                        HalconDotNet.HOperatorSet.ZoomRegion(ho_HomRegion, out ExpTmpOutVar_0,
                            1 / ExpGetGlobalVar_zoom_factor(), 1 / ExpGetGlobalVar_zoom_factor());
                        ho_ZoomedRegion.Dispose();
                        ho_ZoomedRegion = ExpTmpOutVar_0;
                    }
                    ho_match_HOLE_region.Dispose();
                    // The placed region is grown by the global hole dilation radius before it is
                    // returned, and the info flag is set to 1.
                    HalconDotNet.HOperatorSet.DilationCircle(ho_ZoomedRegion, out ho_match_HOLE_region, ExpGetGlobalVar_hole_dilation());
                    hv_matching_HOLE_info.Dispose(); hv_matching_HOLE_info = 1;
                }
                else
                {
                    // The output is replaced by a fresh empty object, so the caller always
                    // receives a valid region it can dispose, even when no match was accepted.
                    ho_match_HOLE_region.Dispose();
                    HalconDotNet.HOperatorSet.GenEmptyObj(out ho_match_HOLE_region);
                    hv_matching_HOLE_info.Dispose(); hv_matching_HOLE_info = -1;
                }

                // Release memory for iconic objects at the end of the procedure
                ho_ImageZoomed.Dispose();
                ho_ModelROI.Dispose();
                ho_HoleROI.Dispose();
                ho_HomRegion.Dispose();
                ho_ZoomedRegion.Dispose();

                // Release memory for control parameters at the end of the procedure
                hv_up_down.Dispose();
                hv_ModelID.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Score.Dispose();
                hv_Area1.Dispose();
                hv_Row6.Dispose();
                hv_Col.Dispose();
                hv_HomMat2D.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                // Only the locals are released before rethrowing; the outputs are not disposed in
                // this block.
                ho_ImageZoomed.Dispose();
                ho_ModelROI.Dispose();
                ho_HoleROI.Dispose();
                ho_HomRegion.Dispose();
                ho_ZoomedRegion.Dispose();

                hv_up_down.Dispose();
                hv_ModelID.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Score.Dispose();
                hv_Area1.Dispose();
                hv_Row6.Dispose();
                hv_Col.Dispose();
                hv_HomMat2D.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// 将提取出的孔、LOGO缺陷和交领缺陷部分，从内表面缺陷中，并且除去轮廓缺陷
        /// </summary>
        /// <param name="ho_crossover_region">交领区域</param>
        /// <param name="ho_hole_and_logo_region">孔和LOGO区域</param>
        /// <param name="ho_inside_region">内表曲面区域</param>
        /// <param name="ho_outside_region">外表曲面区域</param>
        /// <param name="ho_anti_LISTEN_region">孔附近的区域</param>
        /// <param name="ho_inkpart_region">输出的去除缺陷后的缺陷范围</param>
        public void Extract_inkpart
        (/*input*/ HalconDotNet.HObject ho_crossover_region, 
        /*input*/ HalconDotNet.HObject ho_hole_and_logo_region, 
        /*input*/ HalconDotNet.HObject ho_inside_region, 
        /*input*/ HalconDotNet.HObject ho_outside_region, 
        /*input*/ HalconDotNet.HObject ho_anti_LISTEN_region, 
        /*output*/ out HalconDotNet.HObject ho_inkpart_region)
        {
            // The output exists as an empty object before any operator runs, and each Difference
            // below replaces it only after disposing the previous one.
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_inkpart_region);

            // Local iconic variables
            HalconDotNet.HObject ho_ErosionCircle=null, ho_ErosionCircle1=null;
            HalconDotNet.HObject ho_RegionDifference1=null;
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ErosionCircle);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ErosionCircle1);
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_RegionDifference1);
            try
            {
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // The outside region shrinks by the first global boundary size, and the inside
                    // region grows by the second; ho_ErosionCircle1 holds that dilated inside
                    // region. With sizes 20 and 15, the band loses 20 pixels along its outer edge
                    // and 15 pixels around the inside region. The global tuple must hold at least
                    // two values.
                    HalconDotNet.HOperatorSet.ErosionCircle(ho_outside_region, out ExpTmpOutVar_0, ExpGetGlobalVar_anti_boundry_size().TupleSelect(0));
                    ho_ErosionCircle.Dispose();
                    ho_ErosionCircle = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.DilationCircle(ho_inside_region, out ExpTmpOutVar_0, ExpGetGlobalVar_anti_boundry_size().TupleSelect(1));
                    ho_ErosionCircle1.Dispose();
                    ho_ErosionCircle1 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // Subtracting the grown inside region from the shrunk outside region leaves
                    // the band between the two surfaces, kept clear of both edges.
                    HalconDotNet.HOperatorSet.Difference(ho_ErosionCircle, ho_ErosionCircle1, out ExpTmpOutVar_0);
                    ho_RegionDifference1.Dispose();
                    ho_RegionDifference1 = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    // The crossover, hole-and-logo, and anti regions are subtracted one after
                    // another. Set difference makes their order irrelevant to the result, and an
                    // empty region removes nothing.
                    HalconDotNet.HOperatorSet.Difference(ho_RegionDifference1, ho_crossover_region, out ExpTmpOutVar_0);
                    ho_inkpart_region.Dispose();
                    ho_inkpart_region = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.Difference(ho_inkpart_region, ho_hole_and_logo_region, out ExpTmpOutVar_0);
                    ho_inkpart_region.Dispose();
                    ho_inkpart_region = ExpTmpOutVar_0;
                }
                {
                    HalconDotNet.HObject ExpTmpOutVar_0;
                    HalconDotNet.HOperatorSet.Difference(ho_inkpart_region, ho_anti_LISTEN_region, out ExpTmpOutVar_0);
                    ho_inkpart_region.Dispose();
                    ho_inkpart_region = ExpTmpOutVar_0;
                }

                // The intermediates are released; ho_inkpart_region is handed to the caller, who
                // owns it.
                ho_ErosionCircle.Dispose();
                ho_ErosionCircle1.Dispose();
                ho_RegionDifference1.Dispose();
                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                // The three intermediates are released before the HALCON exception is rethrown to
                // the caller.
                ho_ErosionCircle.Dispose();
                ho_ErosionCircle1.Dispose();
                ho_RegionDifference1.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
