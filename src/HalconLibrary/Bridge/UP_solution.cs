/*
 * Runs three HALCON region steps for a glass image. Error_detect thresholds the image into a
 * bright band and a glass band. It keeps the largest cleaned glass blob with the filled bright
 * blobs removed as ho_origin_region, and rates the image 1 or -1 from that region's length and
 * whether it reaches chosen image borders. Extract_2d_edge cuts the largest dark blob of a second
 * image out of the convex hull of a given region and returns the tallest remaining piece with its
 * smaller concavities filled. Extract_anti_region builds one rectangle from a location, a width
 * and a global glass width, then maps it with an affine matrix. Each method creates its own
 * locals, disposes them before returning or rethrowing a HalconException, and hands its out
 * objects to the caller to dispose.
 */
using HalconDotNet;
namespace Elrinia
{
    partial class UP_solution
    {
        /// <summary>
        /// Produces ho_origin_region and hv_Pic_State from ho_Image. hv_Handling_direction equal to
        /// 1 tests the top border strip, and any other value tests the bottom one. ho_origin_region
        /// is filled in whether the state ends as 1 or -1.
        /// </summary>
        public void Error_detect(HObject ho_Image, out HObject ho_origin_region, HTuple hv_Handling_direction, out HTuple hv_Pic_State)
        {


            // Local iconic variables 

            HObject ho_no_glass;

            HObject ho_ConnectedRegions, ho_SelectedRegions, ho_RegionFillUp;

            HObject ho_Region, ho_ConnectedRegions1, ho_SelectedRegions1;

            HObject ho_SelectedRegions2;

            HObject ho_option_left;

            HObject ho_temp_1, ho_temp_2, ho_temp_3, ho_temp_4, ho_temp_5;

            // Local control variables 

            HTuple hv_deviation_left = new HTuple(), hv_deviation_right = new HTuple();
            HTuple hv_towside = new HTuple(), hv_width = new HTuple();
            HTuple hv_height = new HTuple(), hv_Area = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Max = new HTuple(), hv_Row3 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_PointOrder = new HTuple();
            HTuple hv_width3 = new HTuple(), hv_Area2 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column3 = new HTuple();
            HTuple hv_factor = new HTuple(), hv_Area1 = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_height3 = new HTuple(), hv_Area3 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_origin_region);
            HOperatorSet.GenEmptyObj(out ho_no_glass);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_temp_1);
            HOperatorSet.GenEmptyObj(out ho_temp_2);
            HOperatorSet.GenEmptyObj(out ho_temp_3);
            HOperatorSet.GenEmptyObj(out ho_temp_4);
            HOperatorSet.GenEmptyObj(out ho_temp_5);
            HOperatorSet.GenEmptyObj(out ho_option_left);
            // hv_Pic_State starts as an empty tuple, and each branch of the if chain below sets it
            // to 1 or -1.
            hv_Pic_State = new HTuple();
            //此子程序的作用为将原图像的无玻璃区域去除，并且将有玻璃区域修补平整，以便后续模板匹配操作。
            try
            {
                hv_deviation_left.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_deviation_left = ExpGetGlobalVar_width_of_glass() / 2 - 1000;
                }
                hv_deviation_right.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_deviation_right = ExpGetGlobalVar_width_of_glass() / 2 + 1000;
                }
                //硬编码
                //超过5mm认为过切或者欠切
                hv_towside.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_towside = 5000000.0;
                }
                //异常面积
                hv_Max.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_Max = 100000000.0;
                }
                hv_factor.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_factor = 5.25;
                }
                hv_width.Dispose(); hv_height.Dispose();
                // The image size sets the height limit of the bright selection and the position of
                // the 5 pixel border strips.
                HOperatorSet.GetImageSize(ho_Image, out hv_width, out hv_height);
                //去除无玻璃区域操作
                //阈值分割达到30以及以上得到的区域为玻璃区域和少部分噪点，并且对区域进行整体得到有玻璃区域和浆料区域
                ho_no_glass.Dispose();
                // The glass threshold further down uses the same global max_threshold as its upper
                // limit, and Threshold includes both limits, so the two bands overlap only at that
                // exact grey value.
                HOperatorSet.Threshold(ho_Image, out ho_no_glass, ExpGetGlobalVar_max_threshold(),
                    255);
                //连通结果
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_no_glass, out ho_ConnectedRegions);
                //筛选面积不小于10000并且高度在1000到图像高度减10之间的区域
                using (new HDevDisposeHelper())
                {
                    ho_SelectedRegions.Dispose();
                    // Both limits must hold because of "and". Example: in a 1500 row image the
                    // height window is 1000 to 1490, so a bright blob 1495 rows tall is dropped
                    // even if its area is large.
                    HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, ((new HTuple("area")).TupleConcat(
                        "height")), "and", ((new HTuple(10000)).TupleConcat(1000)), ((new HTuple(1000000000000L)).TupleConcat(
                        hv_height - 10)));
                }
                //填补整体有玻璃区域和浆料区域
                {
                    HObject ExpTmpOutVar_1;
                    // Holes inside the kept bright blobs are filled, so the Difference further
                    // down removes their whole outlined area and not only their bright pixels.
                    HOperatorSet.FillUp(ho_SelectedRegions, out ExpTmpOutVar_1);
                    ho_SelectedRegions.Dispose();
                    ho_SelectedRegions = ExpTmpOutVar_1;
                }
                //获取原图像中仅包含玻璃的区域，并且对玻璃上的噪点等其他区域去除，但是有玻璃的少部分区域会因为缺少和对象角点之间的联系而被去除
                //获取玻璃区域
                ho_Region.Dispose();
                HOperatorSet.Threshold(ho_Image, out ho_Region, ExpGetGlobalVar_min_threshold(),
                    ExpGetGlobalVar_max_threshold());
                //闭对象操作，联系玻璃上的区域，保留整体玻璃区域
                ho_ConnectedRegions1.Dispose();
                // Closing with radius 42 runs before opening with radius 8, so nearby glass pieces
                // are joined first and only then are thin specks removed. In the reverse order,
                // small glass fragments could vanish before they were joined.
                HOperatorSet.ClosingCircle(ho_Region, out ho_ConnectedRegions1, 42);
                //开对象操作，减去玻璃上的噪点区域
                ho_SelectedRegions1.Dispose();
                HOperatorSet.OpeningCircle(ho_ConnectedRegions1, out ho_SelectedRegions1, 8);
                //分割连通域
                ho_RegionFillUp.Dispose();
                // Despite its name, ho_RegionFillUp holds the separate connected components here.
                // The filling happens at the FillUp call below.
                HOperatorSet.Connection(ho_SelectedRegions1, out ho_RegionFillUp);

                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_RegionFillUp, out hv_Area, out hv_Row, out hv_Column);
                //去除其他面积小于总体面积的区域,只保留面积大于或等于Max的区域
                hv_Max.Dispose();
                // The largest component area becomes the lower bound of the next selection. Only
                // the biggest glass component is kept, together with any component that has
                // exactly the same area.
                HOperatorSet.TupleMax(hv_Area, out hv_Max);
                ho_SelectedRegions2.Dispose();
                HOperatorSet.SelectShape(ho_RegionFillUp, out ho_SelectedRegions2, "area", "and",
                    hv_Max, 999999999999999999L);
                //填补连通域内部的空洞，将提出来的玻璃区域进行整体化
                ho_origin_region.Dispose();
                // The hole filling makes the blob solid, so the subtraction that follows removes
                // only the bright areas and not holes left by the thresholds.
                HOperatorSet.FillUp(ho_SelectedRegions2, out ho_origin_region);
                //差分操作，将整体玻璃区域减去之前提取出来的玻璃区域，剩下的区域为玻璃上的噪点区域，而玻璃缺失的区域被留了出来
                {
                    HObject ExpTmpOutVar_0;
                    // The bright selection (ho_SelectedRegions) is subtracted from the filled
                    // glass blob. If the bright blobs cover it entirely, the result is empty and
                    // the area check below yields -1.
                    HOperatorSet.Difference(ho_origin_region, ho_SelectedRegions, out ExpTmpOutVar_0
                        );
                    ho_origin_region.Dispose();
                    ho_origin_region = ExpTmpOutVar_0;
                }
                hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                HOperatorSet.AreaCenter(ho_origin_region, out hv_Area1, out hv_Row1, out hv_Column1);
                // An empty remainder has area 0 and goes straight to state -1.
                if ((int)(new HTuple(hv_Area1.TupleGreater(0))) != 0)
                {
                    //获取无玻璃区域的最小外接矩形
                    hv_Row3.Dispose(); hv_Column2.Dispose(); hv_PointOrder.Dispose(); hv_width3.Dispose(); hv_height3.Dispose();
                    // SmallestRectangle2 returns centre row, centre column, orientation angle and
                    // two half lengths. hv_PointOrder therefore holds the angle, and hv_width3
                    // holds half of the longer side.
                    HOperatorSet.SmallestRectangle2(ho_origin_region, out hv_Row3, out hv_Column2,
                        out hv_PointOrder, out hv_width3, out hv_height3);
                    hv_Area2.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        // Four half lengths equal twice the long side. Example: a half length of
                        // 1200 gives 4800, and with a global height_of_glass of 4500 the excess is
                        // 300. That is above 200, so the border test runs. A half length of 1100
                        // gives 4400, and the state becomes -1.
                        hv_Area2 = hv_width3 * 4;
                    }
                    if ((int)(new HTuple((hv_Area2 - ExpGetGlobalVar_height_of_glass()).TupleGreater(
                        200))) != 0)
                    {
                        // Both branches build left and right strips 5 pixels wide. Direction 1
                        // adds the top strip, and any other value adds the bottom strip, so only
                        // three of the four borders are ever tested together.
                        if ((int)(new HTuple(hv_Handling_direction.TupleEqual(1))) != 0)
                        {
                            ho_temp_1.Dispose();
                            // GenRectangle1 takes row1, column1, row2, column2. Example: for a
                            // 2048 by 1500 image this strip spans rows 0 to 1500 and columns 0 to
                            // 5, and the next one spans columns 2043 to 2048.
                            HOperatorSet.GenRectangle1(out ho_temp_1, 0, 0, hv_height, 5);
                            ho_temp_2.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                HOperatorSet.GenRectangle1(out ho_temp_2, 0, hv_width - 5, hv_height, hv_width);
                            }
                            ho_temp_3.Dispose();
                            HOperatorSet.GenRectangle1(out ho_temp_3, 0, 0, 5, hv_width);
                            ho_temp_4.Dispose();
                            HOperatorSet.Union2(ho_temp_1, ho_temp_2, out ho_temp_4);
                            ho_temp_5.Dispose();
                            HOperatorSet.Union2(ho_temp_4, ho_temp_3, out ho_temp_5);
                            ho_option_left.Dispose();
                            // The intersection keeps only the parts of ho_origin_region that lie
                            // inside the three strips, so its area shows whether the region
                            // reaches those borders.
                            HOperatorSet.Intersection(ho_temp_5, ho_origin_region, out ho_option_left);
                        }
                        else
                        {
                            ho_temp_1.Dispose();
                            HOperatorSet.GenRectangle1(out ho_temp_1, 0, 0, hv_height, 5);
                            ho_temp_2.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                HOperatorSet.GenRectangle1(out ho_temp_2, 0, hv_width - 5, hv_height, hv_width);
                            }
                            ho_temp_3.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                // The bottom strip covers rows height-5 to height. For a 1500 row
                                // image that is rows 1495 to 1500.
                                HOperatorSet.GenRectangle1(out ho_temp_3, hv_height - 5, 0, hv_height, hv_width);
                            }
                            ho_temp_4.Dispose();
                            HOperatorSet.Union2(ho_temp_1, ho_temp_2, out ho_temp_4);
                            ho_temp_5.Dispose();
                            HOperatorSet.Union2(ho_temp_4, ho_temp_3, out ho_temp_5);
                            ho_option_left.Dispose();
                            HOperatorSet.Intersection(ho_temp_5, ho_origin_region, out ho_option_left);
                        }
                        hv_Area3.Dispose(); hv_Row2.Dispose(); hv_Column3.Dispose();
                        HOperatorSet.AreaCenter(ho_option_left, out hv_Area3, out hv_Row2, out hv_Column3);
                        // State 1 needs the region to be long enough and to stay clear of all
                        // three strips. Even one pixel inside any strip gives -1.
                        if ((int)(new HTuple(hv_Area3.TupleEqual(0))) != 0)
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
                        hv_Pic_State.Dispose();
                        hv_Pic_State = -1;
                    }
                }
                else
                {
                    hv_Pic_State.Dispose();
                    hv_Pic_State = -1;
                }
                // Only locals are released here. ho_origin_region and hv_Pic_State are out values
                // owned by the caller and stay alive.
                ho_no_glass.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Region.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_temp_1.Dispose();
                ho_temp_2.Dispose();
                ho_temp_3.Dispose();
                ho_temp_4.Dispose();
                ho_temp_5.Dispose();
                ho_option_left.Dispose();

                hv_deviation_left.Dispose();
                hv_deviation_right.Dispose();
                hv_towside.Dispose();
                hv_Max.Dispose();
                hv_factor.Dispose();
                hv_width.Dispose();
                hv_height.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row3.Dispose();
                hv_Column2.Dispose();
                hv_PointOrder.Dispose();
                hv_width3.Dispose();
                hv_height3.Dispose();
                hv_Area2.Dispose();
                hv_Area3.Dispose();
                hv_Row2.Dispose();
                hv_Column3.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The error path releases the same locals as the normal path and then rethrows the
                // caught HalconException object to the caller.
                ho_no_glass.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Region.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_temp_1.Dispose();
                ho_temp_2.Dispose();
                ho_temp_3.Dispose();
                ho_temp_4.Dispose();
                ho_temp_5.Dispose();
                ho_option_left.Dispose();

                hv_deviation_left.Dispose();
                hv_deviation_right.Dispose();
                hv_towside.Dispose();
                hv_Max.Dispose();
                hv_factor.Dispose();
                hv_width.Dispose();
                hv_height.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row3.Dispose();
                hv_Column2.Dispose();
                hv_PointOrder.Dispose();
                hv_width3.Dispose();
                hv_height3.Dispose();
                hv_Area2.Dispose();
                hv_Area3.Dispose();
                hv_Row2.Dispose();
                hv_Column3.Dispose();

                throw HDevExpDefaultException;
            }
        }
        /// <summary>
        /// Returns ho_boundary_of_2d, computed from a thresholded ho_pre_image and the convex hull
        /// of ho_origin_region. The caller must dispose the returned region.
        /// </summary>
        public void Extract_2d_edge(HObject ho_pre_image, HObject ho_origin_region, out HObject ho_boundary_of_2d)
        {




            HObject ho_Region, ho_Region1, ho_ConnectedRegions;

            HObject ho_RegionFillUp, ho_RegionClosing;

            HObject ho_diff_Region, ho_ConnectedRegions1;

            HObject ho_convex_1, ho_convex_2, ho_diff_convex, ho_ConnectedRegions2, ho_SelectedRegions3;

            HTuple hv_Area1 = new HTuple(), hv_Row1 = new HTuple();
            HTuple hv_Column1 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_min = new HTuple(), hv_max = new HTuple();
            HTuple hv_height = new HTuple(), hv_Area = new HTuple();
            HTuple hv_Row3 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_boundary_of_2d);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_Region1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_RegionClosing);
            HOperatorSet.GenEmptyObj(out ho_convex_1);
            HOperatorSet.GenEmptyObj(out ho_diff_Region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_convex_2);
            HOperatorSet.GenEmptyObj(out ho_diff_convex);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions3);
            //此子程序的功能是将2D边明显处区分出来，因为有些折弯后的玻璃，会有2D角比较明显
            try
            {
                //获取2D角
                ho_Region.Dispose();
                // Grey values from 0 up to the global threshold_2d_max, both limits included, form
                // the dark region.
                HOperatorSet.Threshold(ho_pre_image, out ho_Region, 0, ExpGetGlobalVar_threshold_2d_max());
                ho_Region1.Dispose();
                //连通域程序，将2D角单独区分出来
                HOperatorSet.Connection(ho_Region, out ho_Region1);
                hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                HOperatorSet.AreaCenter(ho_Region1, out hv_Area1, out hv_Row1, out hv_Column1);
                using (new HDevDisposeHelper())
                {
                    ho_ConnectedRegions.Dispose();
                    // The largest dark component area is the lower bound, so only the biggest
                    // component and any exact ties survive. It is then filled and closed with
                    // radius 30.5 to smooth its outline before the subtraction.
                    HOperatorSet.SelectShape(ho_Region1, out ho_ConnectedRegions, "area", "and", hv_Area1.TupleMax(),
                        5e10);
                }
                ho_RegionFillUp.Dispose();
                HOperatorSet.FillUp(ho_ConnectedRegions, out ho_RegionFillUp);
                ho_RegionClosing.Dispose();
                HOperatorSet.ClosingCircle(ho_RegionFillUp, out ho_RegionClosing, 30.5);
                //获取原图像区域的凸壳
                ho_convex_1.Dispose();
                // The hull of ho_origin_region is used instead of the region itself, so its
                // notches and concave edges count as covered area in the subtraction below.
                HOperatorSet.ShapeTrans(ho_origin_region, out ho_convex_1, "convex");
                //将凸壳区域减去闭运算后的区域
                ho_diff_Region.Dispose();
                HOperatorSet.Difference(ho_convex_1, ho_RegionClosing, out ho_diff_Region);
                //对差分后的玻璃区域在进行一次连通域操作
                ho_ConnectedRegions1.Dispose();
                HOperatorSet.Connection(ho_diff_Region, out ho_ConnectedRegions1);
                //获取2D角外接矩形的左上角和右下角坐标
                hv_min.Dispose(); hv_max.Dispose(); hv_height.Dispose(); hv_Column2.Dispose();
                // SmallestRectangle1 outputs row1, column1, row2, column2 for each component.
                // hv_min receives the top row, hv_max the left column, hv_height the bottom row
                // and hv_Column2 the right column.
                HOperatorSet.SmallestRectangle1(ho_ConnectedRegions1, out hv_min, out hv_max, out hv_height,
                    out hv_Column2);
                //坐标相减可以得到2D角的外接矩形的大小
                hv_Row3.Dispose();
                using (new HDevDisposeHelper())
                {
                    // This is bottom row minus top row per component. Example: rows 120 to 980
                    // give 860. Only the maximum of these values is used afterwards.
                    hv_Row3 = hv_height - hv_min;
                }
                //在相减以后，判定这个外接矩形高度，或者说是宽度最大的对象作为2D角
                using (new HDevDisposeHelper())
                {
                    ho_boundary_of_2d.Dispose();
                    // The "height" feature counts rows inclusively, so it is one more than
                    // hv_Row3. Any component with the maximal height therefore passes this lower
                    // bound, together with any exact ties.
                    HOperatorSet.SelectShape(ho_ConnectedRegions1, out ho_boundary_of_2d, "height", "and", hv_Row3.TupleMax(),
                        10000000000L);
                }
                //获取2D角的凸壳
                ho_convex_2.Dispose();
                // The hull of the tallest piece is built so that its concavities can be found by
                // subtracting the piece from the hull.
                HOperatorSet.ShapeTrans(ho_boundary_of_2d, out ho_convex_2, "convex");
                //相减操作，剩下的就只有2D角部分
                ho_diff_convex.Dispose();
                HOperatorSet.Difference(ho_convex_2, ho_boundary_of_2d, out ho_diff_convex);
                //连通域程序
                ho_ConnectedRegions2.Dispose();
                HOperatorSet.Connection(ho_diff_convex, out ho_ConnectedRegions2);
                //获取各连通域的面积
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                // Each concavity area is measured so that only the largest one can be picked out
                // below.
                HOperatorSet.AreaCenter(ho_ConnectedRegions2, out hv_Area, out hv_Row, out hv_Column);
                using (new HDevDisposeHelper())
                {
                    ho_SelectedRegions3.Dispose();
                    HOperatorSet.SelectShape(ho_ConnectedRegions2, out ho_SelectedRegions3, "area", "and", hv_Area.TupleMax(),
                        5e10);
                }
                //再次进行差分运算，只需要2D角部分
                ho_boundary_of_2d.Dispose();
                // Only the largest concavity is taken out of the hull, so smaller notches become
                // part of the result. Example: with concavities of 8000 and 300 pixels, the output
                // is the hull minus the 8000 pixel part, and the 300 pixel notch is filled.
                HOperatorSet.Difference(ho_convex_2, ho_SelectedRegions3, out ho_boundary_of_2d);
                //释放内存
                ho_Region.Dispose();
                ho_Region1.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionClosing.Dispose();
                ho_convex_1.Dispose();
                ho_diff_Region.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_convex_2.Dispose();
                ho_diff_convex.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_SelectedRegions3.Dispose();

                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_min.Dispose();
                hv_max.Dispose();
                hv_height.Dispose();
                hv_Column2.Dispose();
                hv_Row3.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Region.Dispose();
                ho_Region1.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionClosing.Dispose();
                ho_convex_1.Dispose();
                ho_diff_Region.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_convex_2.Dispose();
                ho_diff_convex.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_SelectedRegions3.Dispose();

                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_min.Dispose();
                hv_max.Dispose();
                hv_height.Dispose();
                hv_Column2.Dispose();
                hv_Row3.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();

                throw HDevExpDefaultException;
            }
        }
        /// <summary>
        /// Builds ho_groove_region as a 250 row rectangle placed from hv_ex_rectangle_location and
        /// mapped by hv_HomMat2D1. Its width is 2 * hv_w_LH + 300, centred half a glass width to
        /// the right of the location's column.
        /// </summary>
        public void Extract_anti_region(HObject ho_ex_main_region, out HObject ho_groove_region,
            HTuple hv_w_LH, HTuple hv_ex_rectangle_location, HTuple hv_HomMat2D1)
        {




            // Local iconic variables 

            HObject ho_Rectangle;

            // Local control variables 

            HTuple hv_width_of_gv = new HTuple(), hv_valueth = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_groove_region);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            try
            {
                hv_width_of_gv.Dispose();
                using (new HDevDisposeHelper())
                {
                    // With integer tuples, HALCON divides as integers, so an odd global
                    // width_of_glass drops the half pixel. The same applies to hv_valueth / 2
                    // below.
                    hv_width_of_gv = ExpGetGlobalVar_width_of_glass() / 2;
                }
                hv_valueth.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Example: hv_w_LH of 100 gives a width of 500, so the rectangle extends 250
                    // columns on each side of its centre.
                    hv_valueth = hv_w_LH * 2 + 300;
                }
                using (new HDevDisposeHelper())
                {
                    ho_Rectangle.Dispose();
                    // Rows run from location row minus 50 to location row plus 200. Example: a
                    // location of (1000, 200) with a global width_of_glass of 3000 and the width
                    // of 500 above gives rows 950 to 1200 and columns 1450 to 1950.
                    HOperatorSet.GenRectangle1(out ho_Rectangle, hv_ex_rectangle_location.TupleSelect(
                        0) - 50, (hv_ex_rectangle_location.TupleSelect(1)) + hv_width_of_gv - (hv_valueth / 2),
                        hv_ex_rectangle_location.TupleSelect(0) + 200, (hv_ex_rectangle_location.TupleSelect(
                        1)) + hv_width_of_gv + (hv_valueth / 2));
                }
                ho_groove_region.Dispose();
                // The rectangle is built in the untransformed frame and only then mapped by
                // hv_HomMat2D1. Any location given to this method must therefore be in that frame,
                // and nearest_neighbor keeps the mapped region on whole pixels.
                HOperatorSet.AffineTransRegion(ho_Rectangle, out ho_groove_region, hv_HomMat2D1,
                    "nearest_neighbor");
                ho_Rectangle.Dispose();

                hv_width_of_gv.Dispose();
                hv_valueth.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Rectangle.Dispose();

                hv_width_of_gv.Dispose();
                hv_valueth.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
