/*
 * Finds defective dots in a tuple of dot regions and returns them merged into one region. Each
 * region's smallest enclosing circle gives a diameter, which is compared in pixels with a minimum
 * and a maximum taken from global settings. Oversize regions are always marked defective, while
 * undersize ones are set aside. If the remaining in-range dots number at least the Point_Total
 * setting, all of them are marked defective. Otherwise the dots are grouped by dilating them by
 * half the spacing setting, and only dots in groups that hold at least Point_N dots are marked.
 * All intermediate HALCON objects and tuples are disposed on both the normal path and the
 * exception path.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class DOWN_solution
    {
        /// <summary>
        /// ho_Point_region is read as a tuple of regions, one per dot, whose order matches the
        /// per-region tuples computed below. ho_Point_region_NG receives a single region, or an
        /// empty one when nothing is marked.
        /// </summary>
        public void DefectStandard_Point(HObject ho_Point_region, out HObject ho_Point_region_NG)
        {

            // Local iconic variables 

            HObject ho_Selected_Point_region, ho_Point_connect;
            HObject ho_ClosestRegion, ho_Point_gather;
            HObject ho_one_point_goundtruth, ho_Point_union;
            HObject ho_Point_no_area_1;
            HObject ho_ConnectedRegions7_DOWN = null, ho_point_one_Dialation = null;
            HObject ho_one_point_UnionTogether = null, ho_Point_Result = null;
            HObject ho_Point_no_area_2 = null, ho_one_point_ToGather = null;
            HObject ho_one_point_Intersection = null, ho_one_point_connect = null;
            HObject ho_Point_region_one_match_goundtruth = null, ho_Point_match_union = null;
            HObject ho_Point_difference = null, ho_Point_intersection = null;
            HObject ho_Point_NG_union, ho_Point_big_union;
            // Local control variables 

            HTuple hv_pixel_value = new HTuple(), hv_point_size = new HTuple();
            HTuple hv_point_big_size = new HTuple(), hv_point_distance = new HTuple();
            // hv_vector_num_u starts as an empty tuple because the grouping loop builds it by
            // appending one count per group.
            HTuple hv_point_num = new HTuple(), hv_vector_num_u = new HTuple();
            HTuple hv_Row47 = new HTuple(), hv_Column47 = new HTuple();
            HTuple hv_Radius47 = new HTuple(), hv_double_diameter = new HTuple();
            HTuple hv_vector_num = new HTuple(), hv_small_value = new HTuple();
            HTuple hv_big_value = new HTuple(), hv_Sign_less = new HTuple();
            HTuple hv_Find_less_num = new HTuple(), hv_Selection_num_lt = new HTuple();
            HTuple hv_Selecion_small_indices = new HTuple(), hv_Indices_less = new HTuple();
            HTuple hv_Sign_more = new HTuple(), hv_Indices_more = new HTuple();
            HTuple hv_Selection_num_mt = new HTuple(), hv_Intervals_s = new HTuple();
            HTuple hv_select_indices = new HTuple(), hv_Area4 = new HTuple();
            HTuple hv_Row4 = new HTuple(), hv_Column4 = new HTuple();
            HTuple hv_count_one = new HTuple(), hv_select_array = new HTuple();
            HTuple hv_vector_num_d = new HTuple(), hv_Index = new HTuple();
            HTuple hv_vector_num_e = new HTuple(), hv_Intervals_u = new HTuple();
            HTuple hv_vector_num_dif = new HTuple(), hv_Intervals_dif = new HTuple();
            HTuple hv_Selection_num_dif_dilation = new HTuple();
            HTuple hv_Selection_indices_dif_dilation = new HTuple();
            HTuple hv_select_indices_union = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Point_region_NG);
            HOperatorSet.GenEmptyObj(out ho_Selected_Point_region);
            HOperatorSet.GenEmptyObj(out ho_Point_connect);
            HOperatorSet.GenEmptyObj(out ho_ClosestRegion);
            // Point_gather is an empty region rather than an empty object, so the Union2 at the
            // gather step has a region to merge the in-range dots into.
            HOperatorSet.GenEmptyRegion(out ho_Point_gather);
            HOperatorSet.GenEmptyObj(out ho_one_point_goundtruth);
            HOperatorSet.GenEmptyObj(out ho_Point_union);
            HOperatorSet.GenEmptyObj(out ho_Point_no_area_1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions7_DOWN);
            HOperatorSet.GenEmptyObj(out ho_point_one_Dialation);
            HOperatorSet.GenEmptyObj(out ho_one_point_UnionTogether);
            HOperatorSet.GenEmptyObj(out ho_Point_Result);
            HOperatorSet.GenEmptyObj(out ho_Point_no_area_2);
            HOperatorSet.GenEmptyObj(out ho_one_point_ToGather);
            HOperatorSet.GenEmptyObj(out ho_one_point_Intersection);
            HOperatorSet.GenEmptyObj(out ho_one_point_connect);
            HOperatorSet.GenEmptyObj(out ho_Point_region_one_match_goundtruth);
            HOperatorSet.GenEmptyObj(out ho_Point_match_union);
            HOperatorSet.GenEmptyObj(out ho_Point_difference);
            HOperatorSet.GenEmptyObj(out ho_Point_intersection);
            HOperatorSet.GenEmptyObj(out ho_Point_NG_union);
            HOperatorSet.GenEmptyObj(out ho_Point_big_union);
            try
            {
                //Caculate Parameters
                hv_pixel_value.Dispose();
                // The pixel value divides the three length settings below, which converts them
                // from their setting units into pixels.
                hv_pixel_value = new HTuple(ExpGetGlobalVar_Pixel_eq());
                hv_point_size.Dispose();
                using (new HDevDisposeHelper())
                {
                    // For example, Min_Point_D 0.3 with a pixel value of 0.05 gives a minimum
                    // diameter of 6 pixels.
                    hv_point_size = ExpGetGlobalVar_Min_Point_D() / hv_pixel_value;
                }
                hv_point_big_size.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_point_big_size = ExpGetGlobalVar_Max_Point_D() / hv_pixel_value;
                }
                hv_point_distance.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_point_distance = ExpGetGlobalVar_Point_d() / hv_pixel_value;
                }
                hv_point_num.Dispose();
                // Point_N is a dot count, not a length, so it is not divided by the pixel value.
                hv_point_num = new HTuple(ExpGetGlobalVar_Point_N());

                hv_Row47.Dispose();
                hv_Column47.Dispose();
                hv_Radius47.Dispose();
                // SmallestCircle returns one radius per input region, in object order. Radius47
                // element i therefore belongs to object i+1.
                HOperatorSet.SmallestCircle(ho_Point_region, out hv_Row47, out hv_Column47, out hv_Radius47);
                hv_double_diameter.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_double_diameter = 2 * hv_Radius47;
                }
                hv_vector_num.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The region count sets the length of the constant tuples below, so that the
                    // subtractions work element by element.
                    hv_vector_num = new HTuple(hv_Radius47.TupleLength());
                }
                hv_small_value.Dispose();
                HOperatorSet.TupleGenConst(hv_vector_num, hv_point_size, out hv_small_value);
                hv_big_value.Dispose();
                HOperatorSet.TupleGenConst(hv_vector_num, hv_point_big_size, out hv_big_value);
                using (new HDevDisposeHelper())
                {
                    hv_Sign_less.Dispose();
                    // A sign of -1 marks a diameter below the minimum, and an exact match gives 0,
                    // which is not selected. For example, diameters [4, 8, 20] with a minimum of 6
                    // give [-2, 2, 14] and then signs [-1, 1, 1].
                    HOperatorSet.TupleSgn(hv_double_diameter - hv_small_value, out hv_Sign_less);
                }
                hv_Find_less_num.Dispose();
                // TupleFind returns 0-based positions, or -1 when nothing matches. The example
                // above yields [0].
                HOperatorSet.TupleFind(hv_Sign_less, -1, out hv_Find_less_num);
                // The whole result is compared with -1, so this branch runs only when at least one
                // undersize region exists. Otherwise Selected_Point_region stays the empty object
                // created at the start.
                if ((int)(new HTuple(hv_Find_less_num.TupleNotEqual(-1))) != 0)
                {
                    hv_Selection_num_lt.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_Selection_num_lt = new HTuple(hv_Find_less_num.TupleLength());
                    }
                    hv_Selecion_small_indices.Dispose();
                    HOperatorSet.TupleGenConst(hv_Selection_num_lt, 1, out hv_Selecion_small_indices);
                    hv_Indices_less.Dispose();
                    // Adding 1 turns the 0-based tuple positions into the 1-based object indices
                    // that SelectObj expects, so [0] becomes [1].
                    HOperatorSet.TupleAdd(hv_Find_less_num, hv_Selecion_small_indices, out hv_Indices_less);
                    ho_Selected_Point_region.Dispose();
                    HOperatorSet.SelectObj(ho_Point_region, out ho_Selected_Point_region, hv_Indices_less);
                }

                using (new HDevDisposeHelper())
                {
                    hv_Sign_more.Dispose();
                    // With a maximum of 15 pixels, diameters [4, 8, 20] give signs [-1, -1, 1].
                    // Only object 3 counts as oversize, and a diameter exactly equal to the
                    // maximum does not count.
                    HOperatorSet.TupleSgn(hv_double_diameter - hv_big_value, out hv_Sign_more);
                }
                hv_Indices_more.Dispose();
                HOperatorSet.TupleFind(hv_Sign_more, 1, out hv_Indices_more);
                if ((int)(new HTuple(hv_Indices_more.TupleNotEqual(-1))) != 0)
                {
                    hv_Selection_num_mt.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_Selection_num_mt = new HTuple(hv_Indices_more.TupleLength());
                    }
                    hv_Intervals_s.Dispose();
                    HOperatorSet.TupleGenConst(hv_Selection_num_mt, 1, out hv_Intervals_s);
                    hv_select_indices.Dispose();
                    HOperatorSet.TupleAdd(hv_Indices_more, hv_Intervals_s, out hv_select_indices);
                    ho_ClosestRegion.Dispose();
                    // ClosestRegion holds the oversize regions, which go straight into the
                    // defective result at the end, regardless of grouping.
                    HOperatorSet.SelectObj(ho_Point_region, out ho_ClosestRegion, hv_select_indices);
                }

                ho_one_point_goundtruth.Dispose();
                // The undersize and oversize regions are combined so that both can be removed from
                // the total dot area in one step.
                HOperatorSet.Union2(ho_Selected_Point_region, ho_ClosestRegion, out ho_one_point_goundtruth);
                ho_Point_union.Dispose();
                HOperatorSet.Union1(ho_Point_region, out ho_Point_union);
                ho_Point_no_area_1.Dispose();
                // Point_no_area_1 is the area of all dots minus the out-of-range ones, so it is
                // the in-range dots held as a single region.
                HOperatorSet.Difference(ho_Point_union, ho_one_point_goundtruth, out ho_Point_no_area_1);

                hv_Area4.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                HOperatorSet.AreaCenter(ho_Point_no_area_1, out hv_Area4, out hv_Row4, out hv_Column4);
                // Area4 is 0 when no in-range area remains. Point_connect then stays empty, and
                // only oversize regions reach the output.
                if ((int)(new HTuple(hv_Area4.TupleGreater(0))) != 0)
                {
                    ho_ConnectedRegions7_DOWN.Dispose();
                    // Connection splits the single in-range region back into separate dots. Dots
                    // that touch each other become one component.
                    HOperatorSet.Connection(ho_Point_no_area_1, out ho_ConnectedRegions7_DOWN);
                    hv_count_one.Dispose();
                    HOperatorSet.CountObj(ho_ConnectedRegions7_DOWN, out hv_count_one);
                    // When the in-range dot count reaches the Point_Total setting, every in-range
                    // dot is marked defective without any grouping.
                    if ((int)(new HTuple(hv_count_one.TupleGreaterEqual(ExpGetGlobalVar_Point_Total()))) != 0)
                    {
                        {
                            HObject ExpTmpOutVar_0;
                            // Point_gather starts empty, so this union equals Point_no_area_1, and
                            // Point_connect holds its components.
                            HOperatorSet.Union2(ho_Point_gather, ho_Point_no_area_1, out ExpTmpOutVar_0);
                            ho_Point_gather.Dispose();
                            ho_Point_gather = ExpTmpOutVar_0;
                        }
                        ho_Point_connect.Dispose();
                        HOperatorSet.Connection(ho_Point_gather, out ho_Point_connect);
                    }
                    else
                    {
                        using (new HDevDisposeHelper())
                        {
                            hv_select_array.Dispose();
                            // The dilation radius is the integer part of half the dot spacing. For
                            // example, a spacing of 11.6 pixels gives 5.8, which becomes 5, so
                            // dots whose gap is up to about twice that radius merge into one
                            // group.
                            HOperatorSet.TupleInt(hv_point_distance / 2, out hv_select_array);
                        }
                        ho_point_one_Dialation.Dispose();
                        HOperatorSet.DilationCircle(ho_ConnectedRegions7_DOWN, out ho_point_one_Dialation, hv_select_array);
                        ho_one_point_UnionTogether.Dispose();
                        HOperatorSet.Union1(ho_point_one_Dialation, out ho_one_point_UnionTogether);
                        ho_Point_Result.Dispose();
                        // The dilated dots are merged and then split again, so that overlapping
                        // dilations join. Each component of Point_Result is one group of nearby
                        // dots.
                        HOperatorSet.Connection(ho_one_point_UnionTogether, out ho_Point_Result);
                        hv_vector_num_d.Dispose();
                        HOperatorSet.CountObj(ho_Point_Result, out hv_vector_num_d);
                        ho_Point_no_area_2.Dispose();
                        // Point_no_area_2 is the undilated in-range dots as one region, used to
                        // count how many real dots each dilated group covers.
                        HOperatorSet.Union1(ho_ConnectedRegions7_DOWN, out ho_Point_no_area_2);

                        HTuple end_val = hv_vector_num_d;
                        HTuple step_val = 1;
                        // Groups are visited from 1 to vector_num_d in object order, so element
                        // k-1 of vector_num_u belongs to group k. With no groups, the loop body
                        // never runs.
                        for (hv_Index = 1; hv_Index.Continue(end_val, step_val); hv_Index = hv_Index.TupleAdd(step_val))
                        {
                            ho_one_point_ToGather.Dispose();
                            HOperatorSet.SelectObj(ho_Point_Result, out ho_one_point_ToGather, hv_Index);
                            ho_one_point_Intersection.Dispose();
                            // Intersecting a dilated group with the undilated dots clips the group
                            // back to its own dots, and the component count gives the number of
                            // dots in that group.
                            HOperatorSet.Intersection(ho_one_point_ToGather, ho_Point_no_area_2, out ho_one_point_Intersection);
                            ho_one_point_connect.Dispose();
                            HOperatorSet.Connection(ho_one_point_Intersection, out ho_one_point_connect);
                            hv_vector_num_e.Dispose();
                            HOperatorSet.CountObj(ho_one_point_connect, out hv_vector_num_e);
                            using (new HDevDisposeHelper())
                            {
                                // Each group's dot count is appended, which keeps vector_num_u
                                // aligned with the group order.
                                HTuple ExpTmpLocalVar_vector_num_u = hv_vector_num_u.TupleConcat(hv_vector_num_e);
                                hv_vector_num_u.Dispose();
                                hv_vector_num_u = ExpTmpLocalVar_vector_num_u;
                            }
                        }
                        hv_Intervals_u.Dispose();
                        // The constant tuple of Point_N values has one element per group, for the
                        // element-wise comparison that follows.
                        HOperatorSet.TupleGenConst(hv_vector_num_d, hv_point_num, out hv_Intervals_u);
                        using (new HDevDisposeHelper())
                        {
                            hv_vector_num_dif.Dispose();
                            // With Point_N 3 and group counts [1, 4, 2], the differences [-2, 1,
                            // -1] give signs [-1, 1, -1].
                            HOperatorSet.TupleSgn(hv_vector_num_u - hv_Intervals_u, out hv_vector_num_dif);
                        }
                        hv_Intervals_dif.Dispose();
                        // In that example the search returns [0, 2], so groups 1 and 3 are
                        // selected as groups with fewer than Point_N dots. A group with exactly
                        // Point_N dots gives sign 0 and is kept as defective.
                        HOperatorSet.TupleFind(hv_vector_num_dif, -1, out hv_Intervals_dif);
                        if ((int)(new HTuple(hv_Intervals_dif.TupleNotEqual(-1))) != 0)
                        {
                            hv_Selection_num_dif_dilation.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                hv_Selection_num_dif_dilation = new HTuple(hv_Intervals_dif.TupleLength());
                            }
                            hv_Selection_indices_dif_dilation.Dispose();
                            HOperatorSet.TupleGenConst(hv_Selection_num_dif_dilation, 1, out hv_Selection_indices_dif_dilation);
                            hv_select_indices_union.Dispose();
                            HOperatorSet.TupleAdd(hv_Intervals_dif, hv_Selection_indices_dif_dilation, out hv_select_indices_union);
                            ho_Point_region_one_match_goundtruth.Dispose();
                            // The small groups are selected as their dilated shapes. This lets the
                            // subtraction below remove every dot inside them completely.
                            HOperatorSet.SelectObj(ho_Point_Result, out ho_Point_region_one_match_goundtruth, hv_select_indices_union);
                            ho_Point_match_union.Dispose();
                            HOperatorSet.Union1(ho_Point_region_one_match_goundtruth, out ho_Point_match_union);
                        }
                        else
                        {
                            ho_Point_match_union.Dispose();
                            // When no group is small, an empty region is used so that the
                            // subtraction below leaves all in-range dots unchanged.
                            HOperatorSet.GenEmptyRegion(out ho_Point_match_union);
                        }

                        ho_Point_difference.Dispose();
                        // Subtracting the dilated small groups from the undilated dots leaves only
                        // the dots of the large groups. In the example, only the four dots of
                        // group 2 remain.
                        HOperatorSet.Difference(ho_Point_no_area_2, ho_Point_match_union, out ho_Point_difference);
                        ho_Point_intersection.Dispose();
                        // Intersecting again with the undilated dots keeps the result inside the
                        // actual dot area before it is split back into single dots.
                        HOperatorSet.Intersection(ho_Point_difference, ho_Point_no_area_2, out ho_Point_intersection);
                        ho_Point_connect.Dispose();
                        // In this branch, Point_connect ends up holding one component per
                        // remaining dot.
                        HOperatorSet.Connection(ho_Point_intersection, out ho_Point_connect);
                    }
                }

                ho_Point_region_NG.Dispose();
                // The output is recreated here because it is overwritten by the union below.
                // Undersize regions are never part of it.
                HOperatorSet.GenEmptyObj(out ho_Point_region_NG);
                ho_Point_NG_union.Dispose();
                // Union1 reduces each tuple to a single region, so Union2 joins exactly one region
                // from each side. This applies even when either tuple is empty.
                HOperatorSet.Union1(ho_Point_connect, out ho_Point_NG_union);
                ho_Point_big_union.Dispose();
                HOperatorSet.Union1(ho_ClosestRegion, out ho_Point_big_union);
                ho_Point_region_NG.Dispose();
                // The result is the large-group dots, or all in-range dots when Point_Total was
                // reached, combined with every oversize region.
                HOperatorSet.Union2(ho_Point_NG_union, ho_Point_big_union, out ho_Point_region_NG);

                // Every local is disposed before returning, but the output region is not, because
                // the caller owns it.
                ho_Selected_Point_region.Dispose();
                ho_Point_connect.Dispose();
                ho_ClosestRegion.Dispose();
                ho_Point_gather.Dispose();
                ho_one_point_goundtruth.Dispose();
                ho_Point_union.Dispose();
                ho_Point_no_area_1.Dispose();
                ho_ConnectedRegions7_DOWN.Dispose();
                ho_point_one_Dialation.Dispose();
                ho_one_point_UnionTogether.Dispose();
                ho_Point_Result.Dispose();
                ho_Point_no_area_2.Dispose();
                ho_one_point_ToGather.Dispose();
                ho_one_point_Intersection.Dispose();
                ho_one_point_connect.Dispose();
                ho_Point_region_one_match_goundtruth.Dispose();
                ho_Point_match_union.Dispose();
                ho_Point_difference.Dispose();
                ho_Point_intersection.Dispose();
                ho_Point_NG_union.Dispose();
                ho_Point_big_union.Dispose();

                hv_pixel_value.Dispose();
                hv_point_size.Dispose();
                hv_point_big_size.Dispose();
                hv_point_distance.Dispose();
                hv_point_num.Dispose();
                hv_vector_num_u.Dispose();
                hv_Row47.Dispose();
                hv_Column47.Dispose();
                hv_Radius47.Dispose();
                hv_double_diameter.Dispose();
                hv_vector_num.Dispose();
                hv_small_value.Dispose();
                hv_big_value.Dispose();
                hv_Sign_less.Dispose();
                hv_Find_less_num.Dispose();
                hv_Selection_num_lt.Dispose();
                hv_Selecion_small_indices.Dispose();
                hv_Indices_less.Dispose();
                hv_Sign_more.Dispose();
                hv_Indices_more.Dispose();
                hv_Selection_num_mt.Dispose();
                hv_Intervals_s.Dispose();
                hv_select_indices.Dispose();
                hv_Area4.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                hv_count_one.Dispose();
                hv_select_array.Dispose();
                hv_vector_num_d.Dispose();
                hv_Index.Dispose();
                hv_vector_num_e.Dispose();
                hv_Intervals_u.Dispose();
                hv_vector_num_dif.Dispose();
                hv_Intervals_dif.Dispose();
                hv_Selection_num_dif_dilation.Dispose();
                hv_Selection_indices_dif_dilation.Dispose();
                hv_select_indices_union.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // A HALCON error frees the same locals and rethrows the original exception, and
                // the output object is left in whatever state it had reached.
                ho_Selected_Point_region.Dispose();
                ho_Point_connect.Dispose();
                ho_ClosestRegion.Dispose();
                ho_Point_gather.Dispose();
                ho_one_point_goundtruth.Dispose();
                ho_Point_union.Dispose();
                ho_Point_no_area_1.Dispose();
                ho_ConnectedRegions7_DOWN.Dispose();
                ho_point_one_Dialation.Dispose();
                ho_one_point_UnionTogether.Dispose();
                ho_Point_Result.Dispose();
                ho_Point_no_area_2.Dispose();
                ho_one_point_ToGather.Dispose();
                ho_one_point_Intersection.Dispose();
                ho_one_point_connect.Dispose();
                ho_Point_region_one_match_goundtruth.Dispose();
                ho_Point_match_union.Dispose();
                ho_Point_difference.Dispose();
                ho_Point_intersection.Dispose();
                ho_Point_NG_union.Dispose();
                ho_Point_big_union.Dispose();

                hv_pixel_value.Dispose();
                hv_point_size.Dispose();
                hv_point_big_size.Dispose();
                hv_point_distance.Dispose();
                hv_point_num.Dispose();
                hv_vector_num_u.Dispose();
                hv_Row47.Dispose();
                hv_Column47.Dispose();
                hv_Radius47.Dispose();
                hv_double_diameter.Dispose();
                hv_vector_num.Dispose();
                hv_small_value.Dispose();
                hv_big_value.Dispose();
                hv_Sign_less.Dispose();
                hv_Find_less_num.Dispose();
                hv_Selection_num_lt.Dispose();
                hv_Selecion_small_indices.Dispose();
                hv_Indices_less.Dispose();
                hv_Sign_more.Dispose();
                hv_Indices_more.Dispose();
                hv_Selection_num_mt.Dispose();
                hv_Intervals_s.Dispose();
                hv_select_indices.Dispose();
                hv_Area4.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                hv_count_one.Dispose();
                hv_select_array.Dispose();
                hv_vector_num_d.Dispose();
                hv_Index.Dispose();
                hv_vector_num_e.Dispose();
                hv_Intervals_u.Dispose();
                hv_vector_num_dif.Dispose();
                hv_Intervals_dif.Dispose();
                hv_Selection_num_dif_dilation.Dispose();
                hv_Selection_indices_dif_dilation.Dispose();
                hv_select_indices_union.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
