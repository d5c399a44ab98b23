/*
 * Turns grayscale images into HALCON regions of a glass piece and reports a state for it.
 * Error_detect takes the largest mid-gray body, fills it, cuts out large bright blobs, and sets
 * hv_Pic_State to 1 or -1 from the body's height and whether it touches strips along the image
 * border. Extract_2d_edge takes a second image and an ho_origin_region, the same name as
 * Error_detect's output, and returns a boundary built from the gap between that region's convex
 * hull and the largest dark area. Extract_anti_region builds a rectangle from a location tuple and
 * half the global glass width, then maps it through a given affine matrix. Thresholds and glass
 * sizes come from shared global-variable getters, and each method releases its own temporaries on
 * both the normal and the exception path.
 */
using HalconDotNet;

namespace Elrinia
{
    internal partial class DOWN_solution
    {
        /// <summary>
        /// ho_origin_region receives the filled largest mid-gray component minus filled bright
        /// blobs. hv_Pic_State is 1 only when that body is more than 200 pixels taller than the
        /// global height_of_glass and does not touch the tested border strips; it is -1 otherwise.
        /// hv_Handling_direction chooses the tested horizontal edge: 1 tests the top rows, and any
        /// other value tests the bottom rows. The left and right columns are tested in both cases.
        /// A HalconException releases the locals and is rethrown.
        /// </summary>
        public void Error_detect(HObject ho_Image, out HObject ho_origin_region, HTuple hv_Handling_direction,
            out HTuple hv_Pic_State)
        {
            // Local iconic variables 

            HObject ho_Edge, ho_back_ground, ho_connect_region = null;
            HObject ho_hands_up, ho_surplus_region, ho_region_closing = null;
            HObject ho_region_opening, ho_Co_connect, ho_regionCenter = null, ho_dilate_Region = null;
            HObject ho_s_small_region = null, ho_top_paint_Region = null, ho_left_paint_Region = null;
            HObject ho_right_paint_Region = null;

            // Local control variables 

            HTuple hv_sur_max_width = new HTuple(), hv_sur_min_width = new HTuple();
            HTuple hv_high_t = new HTuple(), hv_low_t = new HTuple(), hv_sur_area = new HTuple();
            HTuple hv_wid_Image = new HTuple(), hv_Heig_Image = new HTuple();
            HTuple hv_area = new HTuple(), hv_row = new HTuple(), hv_column = new HTuple();
            HTuple hv_Max_area = new HTuple(), hv_height_rem = new HTuple();
            HTuple hv_width_rem = new HTuple(), hv_line_height = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple(), hv_Phi = new HTuple();
            HTuple hv_Length1 = new HTuple(), hv_Length2 = new HTuple();
            HTuple hv_region_height = new HTuple();
            HTuple hv_left_paint_Aera = new HTuple();
            HTuple hv_left_paint_Row = new HTuple(), hv_left_paint_Column = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_origin_region);
            HOperatorSet.GenEmptyObj(out ho_Edge);
            HOperatorSet.GenEmptyObj(out ho_back_ground);
            HOperatorSet.GenEmptyObj(out ho_connect_region);
            HOperatorSet.GenEmptyObj(out ho_hands_up);
            HOperatorSet.GenEmptyObj(out ho_surplus_region);
            HOperatorSet.GenEmptyObj(out ho_region_closing);
            HOperatorSet.GenEmptyObj(out ho_region_opening);
            HOperatorSet.GenEmptyObj(out ho_Co_connect);
            HOperatorSet.GenEmptyObj(out ho_regionCenter);
            HOperatorSet.GenEmptyObj(out ho_dilate_Region);
            HOperatorSet.GenEmptyObj(out ho_s_small_region);
            HOperatorSet.GenEmptyObj(out ho_top_paint_Region);
            HOperatorSet.GenEmptyObj(out ho_left_paint_Region);
            HOperatorSet.GenEmptyObj(out ho_right_paint_Region);
            // Starts as an empty tuple; every branch below assigns exactly one of 1 or -1.
            hv_Pic_State = new HTuple();
            try
            {
                // 1 为碎片类型,-1为程序没有成功识别到
                hv_sur_max_width.Dispose();
                // Each HDevDisposeHelper scope disposes the temporary tuples created while
                // evaluating the expression inside it.
                using (new HDevDisposeHelper())
                {
                    hv_sur_max_width = ExpGetGlobalVar_width_of_glass() / 2 - 1000;
                }
                hv_sur_min_width.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_sur_min_width = ExpGetGlobalVar_width_of_glass() / 2 + 1000;
                }
                hv_high_t.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_high_t = 5000000.0;
                }
                hv_low_t.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_low_t = 100000000.0;
                }
                hv_sur_area.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_sur_area = 5.25;
                }

                hv_wid_Image.Dispose(); hv_Heig_Image.Dispose();
                // Width and height bound the bright-blob height filter and place the border strips
                // further down.
                HOperatorSet.GetImageSize(ho_Image, out hv_wid_Image, out hv_Heig_Image);

                ho_Edge.Dispose();
                // Pixels from the global max threshold up to 255 form the bright set. Connection
                // splits it so each blob is filtered on its own.
                HOperatorSet.Threshold(ho_Image, out ho_Edge, ExpGetGlobalVar_max_threshold(), 255);
                ho_back_ground.Dispose();
                HOperatorSet.Connection(ho_Edge, out ho_back_ground);
                using (new HDevDisposeHelper())
                {
                    ho_connect_region.Dispose();
                    // A blob is kept only when both features hold: area at least 10000, and height
                    // from 1000 up to the image height minus 10. In a 3000-row image, a blob 2500
                    // rows tall passes, while one 2995 rows tall fails. Bright areas spanning
                    // nearly the whole height are therefore never cut out of the body.
                    HOperatorSet.SelectShape(ho_back_ground, out ho_connect_region, ((new HTuple("area")).TupleConcat(
                        "height")),
                        "and", (new HTuple(10000)).TupleConcat(
                        1000), (new HTuple(1000000000000)).TupleConcat(
                        hv_Heig_Image - 10));
                }
                {
                    HObject ExpTmpLocalVar_hands_up;
                    // FillUp writes to a temporary so the unfilled set can be disposed before the
                    // variable takes the filled result. The filled blobs are what gets subtracted
                    // from the body below.
                    HOperatorSet.FillUp(ho_connect_region, out ExpTmpLocalVar_hands_up);
                    ho_connect_region.Dispose();
                    ho_connect_region = ExpTmpLocalVar_hands_up;
                }
                ho_hands_up.Dispose();
                // The band between the two global thresholds is the body candidate. Both bounds
                // are inclusive, so gray value max_threshold belongs to this band and to the
                // bright set above.
                HOperatorSet.Threshold(ho_Image, out ho_hands_up, ExpGetGlobalVar_min_threshold(), ExpGetGlobalVar_max_threshold());
                ho_surplus_region.Dispose();
                // Closing with radius 42 bridges gaps and cracks up to roughly twice that width.
                // Opening with radius 8 then removes spurs and specks thinner than about 16
                // pixels.
                HOperatorSet.ClosingCircle(ho_hands_up, out ho_surplus_region, 42);
                ho_region_closing.Dispose();
                HOperatorSet.OpeningCircle(ho_surplus_region, out ho_region_closing, 8);
                ho_region_opening.Dispose();
                HOperatorSet.Connection(ho_region_closing, out ho_region_opening);
                hv_area.Dispose(); hv_row.Dispose(); hv_column.Dispose();
                // One area per component is returned. Selecting area at least the maximum keeps
                // the largest component, or all of them if several tie; the upper bound only needs
                // to exceed any image area.
                HOperatorSet.AreaCenter(ho_region_opening, out hv_area, out hv_row, out hv_column);
                hv_Max_area.Dispose();
                HOperatorSet.TupleMax(hv_area, out hv_Max_area);
                ho_Co_connect.Dispose();
                HOperatorSet.SelectShape(ho_region_opening, out ho_Co_connect, "area", "and", hv_Max_area, 999999999999999999);
                ho_origin_region.Dispose();
                // Holes are filled before the bright blobs are subtracted. A bright blob lying
                // fully inside the body therefore leaves a hole in the final region.
                HOperatorSet.FillUp(ho_Co_connect, out ho_origin_region);
                {
                    HObject ExpTmpLocalVar_origin_region;
                    HOperatorSet.Difference(ho_origin_region, ho_connect_region, out ExpTmpLocalVar_origin_region);
                    ho_origin_region.Dispose();
                    ho_origin_region = ExpTmpLocalVar_origin_region;
                }
                hv_height_rem.Dispose(); hv_width_rem.Dispose(); hv_line_height.Dispose();
                // hv_height_rem receives the region's area, and hv_width_rem and hv_line_height
                // receive its centre row and column. Only the area is tested.
                HOperatorSet.AreaCenter(ho_origin_region, out hv_height_rem, out hv_width_rem, out hv_line_height);
                // An empty body (area 0) skips all measuring and ends with -1.
                if ((int)(new HTuple(hv_height_rem.TupleGreater(0))) != 0)
                {
                    hv_Row1.Dispose(); hv_Column1.Dispose(); hv_Phi.Dispose(); hv_Length1.Dispose(); hv_Length2.Dispose();
                    // SmallestRectangle2 fits the minimal rotated rectangle. Length2 is half of
                    // its shorter side, so Length2*4 equals twice the short side.
                    HOperatorSet.SmallestRectangle2(ho_origin_region, out hv_Row1, out hv_Column1, out hv_Phi,
                        out hv_Length1, out hv_Length2);
                    hv_region_height.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_region_height = hv_Length2 * 4;
                    }
                    // The difference must be strictly greater than 200. With Length2 = 600 the
                    // value is 2400, which passes against a height_of_glass of 2000 (difference
                    // 400) but fails against 2200 (difference exactly 200).
                    if ((int)(new HTuple(((hv_region_height - ExpGetGlobalVar_height_of_glass())).TupleGreater(
                        200))) != 0)
                    {
                        // Only the third strip differs between the branches: top rows here, bottom
                        // rows in the else branch. The left and right column strips are identical.
                        if ((int)(new HTuple(hv_Handling_direction.TupleEqual(1))) != 0)
                        {
                            //将region形状差分成区域
                            ho_regionCenter.Dispose();
                            // ho_regionCenter is the left strip (columns 0 to 5, full height),
                            // ho_dilate_Region is the right strip, and ho_s_small_region is rows 0
                            // to 5 across the full width. Their union is the frame tested against
                            // the body.
                            HOperatorSet.GenRectangle1(out ho_regionCenter, 0, 0, hv_Heig_Image, 5);
                            using (new HDevDisposeHelper())
                            {
                                ho_dilate_Region.Dispose();
                                HOperatorSet.GenRectangle1(out ho_dilate_Region, 0, hv_wid_Image - 5, hv_Heig_Image, hv_wid_Image);
                            }
                            ho_s_small_region.Dispose();
                            HOperatorSet.GenRectangle1(out ho_s_small_region, 0, 0, 5, hv_wid_Image);
                            ho_top_paint_Region.Dispose();
                            HOperatorSet.Union2(ho_regionCenter, ho_dilate_Region, out ho_top_paint_Region);
                            ho_left_paint_Region.Dispose();
                            HOperatorSet.Union2(ho_top_paint_Region, ho_s_small_region, out ho_left_paint_Region);
                            ho_right_paint_Region.Dispose();
                            // The overlap of the frame and the body; its area decides the state.
                            HOperatorSet.Intersection(ho_left_paint_Region, ho_origin_region, out ho_right_paint_Region);
                            hv_left_paint_Aera.Dispose(); hv_left_paint_Row.Dispose(); hv_left_paint_Column.Dispose();
                            HOperatorSet.AreaCenter(ho_right_paint_Region, out hv_left_paint_Aera, out hv_left_paint_Row, out hv_left_paint_Column);
                            // Zero overlap gives 1, and any overlap, even a single pixel, gives
                            // -1.
                            if ((int)(new HTuple(hv_left_paint_Aera.TupleEqual(0))) != 0)
                            {
                                hv_Pic_State.Dispose();
                                hv_Pic_State = 1;
                            }
                            else
                            {
                                hv_Pic_State.Dispose();
                                hv_Pic_State = -1;
                            }
                        }
                        else
                        {
                            //把region分区域处理，判断缺口是否存在，边缘处杂质是否过多
                            ho_regionCenter.Dispose();
                            // The same left and right strips as the direction-1 branch. The third
                            // strip covers rows height-5 to height, so the top edge is not tested
                            // in this branch.
                            HOperatorSet.GenRectangle1(out ho_regionCenter, 0, 0, hv_Heig_Image, 5);
                            using (new HDevDisposeHelper())
                            {
                                ho_dilate_Region.Dispose();
                                HOperatorSet.GenRectangle1(out ho_dilate_Region, 0, hv_wid_Image - 5, hv_Heig_Image, hv_wid_Image);
                            }
                            using (new HDevDisposeHelper())
                            {
                                ho_s_small_region.Dispose();
                                HOperatorSet.GenRectangle1(out ho_s_small_region, hv_Heig_Image - 5, 0, hv_Heig_Image, hv_wid_Image);
                            }
                            ho_top_paint_Region.Dispose();
                            HOperatorSet.Union2(ho_regionCenter, ho_dilate_Region, out ho_top_paint_Region);
                            ho_left_paint_Region.Dispose();
                            HOperatorSet.Union2(ho_top_paint_Region, ho_s_small_region, out ho_left_paint_Region);
                            ho_right_paint_Region.Dispose();
                            // The overlap of the body with the left, right and bottom strips.
                            HOperatorSet.Intersection(ho_left_paint_Region, ho_origin_region, out ho_right_paint_Region);
                            hv_left_paint_Aera.Dispose(); hv_left_paint_Row.Dispose(); hv_left_paint_Column.Dispose();
                            HOperatorSet.AreaCenter(ho_right_paint_Region, out hv_left_paint_Aera, out hv_left_paint_Row, out hv_left_paint_Column);
                            // As in the other branch, zero overlap gives 1 and any overlap gives
                            // -1.
                            if ((int)(new HTuple(hv_left_paint_Aera.TupleEqual(0))) != 0)
                            {
                                hv_Pic_State.Dispose();
                                hv_Pic_State = 1;
                            }
                            else
                            {
                                hv_Pic_State.Dispose();
                                hv_Pic_State = -1;
                            }
                        }
                    }
                    else
                    {
                        // The body is not tall enough relative to height_of_glass, so the border
                        // strips are never checked.
                        hv_Pic_State.Dispose();
                        hv_Pic_State = -1;
                    }
                }
                else
                {
                    hv_Pic_State.Dispose();
                    hv_Pic_State = -1;
                }
                // Normal-path cleanup releases every local. ho_origin_region is left alive because
                // it is the caller's output.
                ho_Edge.Dispose();
                ho_back_ground.Dispose();
                ho_connect_region.Dispose();
                ho_hands_up.Dispose();
                ho_surplus_region.Dispose();
                ho_region_closing.Dispose();
                ho_region_opening.Dispose();
                ho_Co_connect.Dispose();
                ho_regionCenter.Dispose();
                ho_dilate_Region.Dispose();
                ho_s_small_region.Dispose();
                ho_top_paint_Region.Dispose();
                ho_left_paint_Region.Dispose();
                ho_right_paint_Region.Dispose();
                hv_sur_max_width.Dispose();
                hv_sur_min_width.Dispose();
                hv_high_t.Dispose();
                hv_low_t.Dispose();
                hv_sur_area.Dispose();
                hv_wid_Image.Dispose();
                hv_Heig_Image.Dispose();
                hv_area.Dispose();
                hv_row.Dispose();
                hv_column.Dispose();
                hv_Max_area.Dispose();
                hv_height_rem.Dispose();
                hv_width_rem.Dispose();
                hv_line_height.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_region_height.Dispose();
                hv_left_paint_Aera.Dispose();
                hv_left_paint_Row.Dispose();
                hv_left_paint_Column.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Releases every local, then rethrows the same exception object so the caller sees
                // the original HALCON error.
                ho_Edge.Dispose();
                ho_back_ground.Dispose();
                ho_connect_region.Dispose();
                ho_hands_up.Dispose();
                ho_surplus_region.Dispose();
                ho_region_closing.Dispose();
                ho_region_opening.Dispose();
                ho_Co_connect.Dispose();
                ho_regionCenter.Dispose();
                ho_dilate_Region.Dispose();
                ho_s_small_region.Dispose();
                ho_top_paint_Region.Dispose();
                ho_left_paint_Region.Dispose();
                ho_right_paint_Region.Dispose();
                hv_sur_max_width.Dispose();
                hv_sur_min_width.Dispose();
                hv_high_t.Dispose();
                hv_low_t.Dispose();
                hv_sur_area.Dispose();
                hv_wid_Image.Dispose();
                hv_Heig_Image.Dispose();
                hv_area.Dispose();
                hv_row.Dispose();
                hv_column.Dispose();
                hv_Max_area.Dispose();
                hv_height_rem.Dispose();
                hv_width_rem.Dispose();
                hv_line_height.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_region_height.Dispose();
                hv_left_paint_Aera.Dispose();
                hv_left_paint_Row.Dispose();
                hv_left_paint_Column.Dispose();
                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Returns in ho_boundary_of_2d a region derived from two inputs: the largest dark
        /// component of ho_pre_image, and the convex hull of ho_origin_region. The hull minus the
        /// filled and closed dark area leaves separate pieces, and the tallest piece is kept. The
        /// convex hull of that piece, minus its largest concave pocket, is the result. A
        /// HalconException releases the locals and is rethrown.
        /// </summary>
        public void Extract_2d_edge(HObject ho_pre_image, HObject ho_origin_region, out HObject ho_boundary_of_2d)
        {
            // Local iconic variables 

            HObject ho_2d_edge, ho_connectedRegions = null;
            HObject ho_regionDifference = null, ho_OutnerBoundary = null;
            HObject ho_convex_region, ho_RegionIntersection = null, ho_OutnerBoundaryClosing = null;
            HObject ho_original_edge = null, ho_changeable_difference = null;
            HObject ho_connectedRegions1 = null, ho_flaw_region = null;
            HObject ho_largest_difference = null;

            // Local control variables 

            HTuple hv_Area = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple(), hv_Left_1_convex = new HTuple();
            HTuple hv_Top_1_convex = new HTuple(), hv_Right_1_convex = new HTuple();
            HTuple hv_Bottom_1_convex = new HTuple(), hv_Height_1_convex = new HTuple();
            HTuple hv_Area3 = new HTuple();
            HTuple hv_Row3 = new HTuple(), hv_Column3 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_boundary_of_2d);
            HOperatorSet.GenEmptyObj(out ho_2d_edge);
            HOperatorSet.GenEmptyObj(out ho_connectedRegions);
            HOperatorSet.GenEmptyObj(out ho_regionDifference);
            HOperatorSet.GenEmptyObj(out ho_OutnerBoundary);
            HOperatorSet.GenEmptyObj(out ho_convex_region);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            HOperatorSet.GenEmptyObj(out ho_OutnerBoundaryClosing);
            HOperatorSet.GenEmptyObj(out ho_original_edge);
            HOperatorSet.GenEmptyObj(out ho_changeable_difference);
            HOperatorSet.GenEmptyObj(out ho_connectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_flaw_region);
            HOperatorSet.GenEmptyObj(out ho_largest_difference);
            try
            {
                // 提取2d玻璃
                ho_2d_edge.Dispose();
                // Pixels from 0 up to the global threshold_2d_max, both inclusive, are the dark
                // candidate set.
                HOperatorSet.Threshold(ho_pre_image, out ho_2d_edge, 0, ExpGetGlobalVar_threshold_2d_max());
                ho_connectedRegions.Dispose();
                HOperatorSet.Connection(ho_2d_edge, out ho_connectedRegions);
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_connectedRegions, out hv_Area, out hv_Row, out hv_Column);
                ho_original_edge.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Keeps the largest dark component, or every component tied for the maximum
                    // area. The 5e10 bound only needs to exceed any area.
                    HOperatorSet.SelectShape(ho_connectedRegions, out ho_original_edge, "area", "and", hv_Area.TupleMax()
                       , 50000000000.0);
                }
                ho_changeable_difference.Dispose();
                // Filling and then closing with radius 30.5 removes holes and narrow notches in
                // the dark area before it is subtracted. ho_RegionIntersection holds this closing
                // result.
                HOperatorSet.FillUp(ho_original_edge, out ho_changeable_difference);
                ho_RegionIntersection.Dispose();
                HOperatorSet.ClosingCircle(ho_changeable_difference, out ho_RegionIntersection, 30.5);
                ho_convex_region.Dispose();
                // The convex hull of the body is the area that the dark region is compared
                // against.
                HOperatorSet.ShapeTrans(ho_origin_region, out ho_convex_region, "convex");
                ho_flaw_region.Dispose();
                // Hull minus the closed dark area leaves the parts of the hull the dark area does
                // not cover. Connection splits them so each piece gets its own bounding box.
                HOperatorSet.Difference(ho_convex_region, ho_RegionIntersection, out ho_flaw_region);
                ho_connectedRegions1.Dispose();
                HOperatorSet.Connection(ho_flaw_region, out ho_connectedRegions1);
                hv_Left_1_convex.Dispose(); hv_Top_1_convex.Dispose(); hv_Right_1_convex.Dispose();
                hv_Bottom_1_convex.Dispose();
                // SmallestRectangle1 returns top row, left column, bottom row and right column, in
                // that order. hv_Left_1_convex and hv_Right_1_convex therefore hold the top and
                // bottom rows, and their difference is each piece's vertical extent; rows 120 to
                // 1920 give 1800.
                HOperatorSet.SmallestRectangle1(ho_connectedRegions1, out hv_Left_1_convex, out hv_Top_1_convex,
                    out hv_Right_1_convex, out hv_Bottom_1_convex);
                hv_Height_1_convex.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_Height_1_convex = hv_Right_1_convex - hv_Left_1_convex;
                }
                ho_boundary_of_2d.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Keeps the piece or pieces whose height reaches the largest vertical extent
                    // found. This intermediate result is only used to take its hull next.
                    HOperatorSet.SelectShape(ho_connectedRegions1, out ho_boundary_of_2d, "height", "and", hv_Height_1_convex.TupleMax()
                        , 10000000000);
                }
                ho_OutnerBoundary.Dispose();
                // The hull of the kept piece minus the piece itself leaves its concave pockets.
                // Connection then splits them into separate components.
                HOperatorSet.ShapeTrans(ho_boundary_of_2d, out ho_OutnerBoundary, "convex");
                ho_OutnerBoundaryClosing.Dispose();
                HOperatorSet.Difference(ho_OutnerBoundary, ho_boundary_of_2d, out ho_OutnerBoundaryClosing);
                ho_regionDifference.Dispose();
                HOperatorSet.Connection(ho_OutnerBoundaryClosing, out ho_regionDifference);

                hv_Area3.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();

                HOperatorSet.AreaCenter(ho_regionDifference, out hv_Area3, out hv_Row3, out hv_Column3);
                using (new HDevDisposeHelper())
                {
                    ho_largest_difference.Dispose();
                    // Only the largest pocket is removed; smaller pockets stay inside the result.
                    // With pockets of 5000 and 300 pixels, the output is the hull minus the
                    // 5000-pixel pocket, with the 300-pixel one still included.
                    HOperatorSet.SelectShape(ho_regionDifference, out ho_largest_difference, "area", "and", hv_Area3.TupleMax()
                        , 50000000000.0);
                }
                // The output already holds the tallest piece from the height selection. Disposing
                // it first releases that region before the final difference replaces it.
                ho_boundary_of_2d.Dispose();
                HOperatorSet.Difference(ho_OutnerBoundary, ho_largest_difference, out ho_boundary_of_2d);


                // Releases every temporary; only ho_boundary_of_2d stays for the caller.
                ho_2d_edge.Dispose();
                ho_connectedRegions.Dispose();
                ho_regionDifference.Dispose();
                ho_OutnerBoundary.Dispose();
                ho_convex_region.Dispose();
                ho_RegionIntersection.Dispose();
                ho_OutnerBoundaryClosing.Dispose();
                ho_original_edge.Dispose();
                ho_changeable_difference.Dispose();
                ho_connectedRegions1.Dispose();
                ho_flaw_region.Dispose();
                ho_largest_difference.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Left_1_convex.Dispose();
                hv_Top_1_convex.Dispose();
                hv_Right_1_convex.Dispose();
                hv_Bottom_1_convex.Dispose();
                hv_Height_1_convex.Dispose();
                hv_Area3.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Releases every local, then rethrows the original HALCON exception.
                ho_2d_edge.Dispose();
                ho_connectedRegions.Dispose();
                ho_regionDifference.Dispose();
                ho_OutnerBoundary.Dispose();
                ho_convex_region.Dispose();
                ho_RegionIntersection.Dispose();
                ho_OutnerBoundaryClosing.Dispose();
                ho_original_edge.Dispose();
                ho_changeable_difference.Dispose();
                ho_connectedRegions1.Dispose();
                ho_flaw_region.Dispose();
                ho_largest_difference.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Left_1_convex.Dispose();
                hv_Top_1_convex.Dispose();
                hv_Right_1_convex.Dispose();
                hv_Bottom_1_convex.Dispose();
                hv_Height_1_convex.Dispose();
                hv_Area3.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();

                throw HDevExpDefaultException;
            }
        }
        /// <summary>
        /// Builds a rectangle 250 rows tall and hv_w_LH*2+300 columns wide, placed relative to the
        /// row and column in hv_ex_rectangle_location. It then maps the rectangle through
        /// hv_HomMat2D1 into ho_groove_region. hv_ex_rectangle_location must hold at least two
        /// elements: a row first, then a column.
        /// </summary>
        public void Extract_anti_region(HObject ho_ex_main_region, out HObject ho_groove_region,
           HTuple hv_w_LH, HTuple hv_ex_rectangle_location, HTuple hv_HomMat2D1)
        {

            // Local iconic variables 

            HObject ho_anti_region;

            // Local control variables 

            HTuple hv_half_image_pixel = new HTuple();
            HTuple hv_groove_pixel = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_groove_region);
            HOperatorSet.GenEmptyObj(out ho_anti_region);
            try
            {
                // 提取卡槽-----------
                hv_half_image_pixel.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Half the global glass width shifts the rectangle's centre column to the
                    // right of the location column.
                    hv_half_image_pixel = ExpGetGlobalVar_width_of_glass() / 2;
                }
                hv_groove_pixel.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The rectangle's width: twice hv_w_LH plus 300; for hv_w_LH = 100 this gives
                    // 500.
                    hv_groove_pixel = hv_w_LH * 2 + 300;
                }
                using (new HDevDisposeHelper())
                {
                    ho_anti_region.Dispose();
                    // Rows run from location row minus 50 to location row plus 200, and columns
                    // are centred on location column plus half the glass width. With location
                    // (1000, 300), glass width 4000 and a width of 500, the rows are 950 to 1200
                    // and the columns 2050 to 2550.
                    HOperatorSet.GenRectangle1(out ho_anti_region, (hv_ex_rectangle_location.TupleSelect(0)) - 50,
                        (hv_ex_rectangle_location.TupleSelect(1)) + hv_half_image_pixel - hv_groove_pixel / 2,
                        (hv_ex_rectangle_location.TupleSelect(0)) + 200, (hv_ex_rectangle_location.TupleSelect(
                        1)) + hv_half_image_pixel + hv_groove_pixel / 2);
                }
                ho_groove_region.Dispose();
                // The rectangle is built in untransformed coordinates, and hv_HomMat2D1 is applied
                // as given. Any rotation or shift comes only from that matrix.
                HOperatorSet.AffineTransRegion(ho_anti_region, out ho_groove_region, hv_HomMat2D1,
                    "nearest_neighbor");


                // Releases the untransformed rectangle and both tuples; ho_groove_region stays for
                // the caller.
                ho_anti_region.Dispose();
                hv_half_image_pixel.Dispose();
                hv_groove_pixel.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Releases the locals and rethrows the original HALCON exception.
                ho_anti_region.Dispose();
                hv_half_image_pixel.Dispose();
                hv_groove_pixel.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
