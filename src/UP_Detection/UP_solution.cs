/*
 * Finds line-shaped input regions that break width, length or count rules, and returns them merged
 * into one NG region. Candidates are input regions whose skeleton half-length exceeds a minimum
 * length. Each candidate's width (inscribed-circle diameter) and half-length are checked against
 * thresholds read through the ExpGetGlobalVar accessors and turned into pixels by dividing by
 * Pixel_eq. Too-wide or too-long candidates form one result set. The non-thin rest is either taken
 * whole, when its line count reaches Line_Total, or grouped by dilation and kept per group by line
 * count; the output is the union of both sets.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class UP_solution
    {
        /// <summary>
        /// The input region set is only read and never disposed here. On success the caller
        /// receives one region in ho_Line_region_NG and must dispose it. That region is empty when
        /// nothing is flagged.
        /// </summary>
        public void DefectStandard_Line(HObject ho_Line_region, out HObject ho_Line_region_NG)
        {



            // Local iconic variables 

            HObject ho_Line_region_NG_tmp_0, ho_Line_region_NG_tmp_1;
            // tmp_0 holds thin candidates, tmp_1 the lines kept by the count step, and tmp_2 the
            // too-wide and too-long lines. tmp_3 is an accumulator used only when the line count
            // reaches Line_Total. Only tmp_1 and tmp_2 reach the output.
            HObject ho_Line_region_NG_tmp_2, ho_Line_region_NG_tmp_3;
            HObject ho_region_area;
            HObject ho_Skeleton = null, ho_Contours_line_Skeleton = null;
            HObject ho_Lines_selected = null, ho_Lines_selected_union = null;
            HObject ho_Lines_Skeleton = null, ho_Contours_Lines_Skeleton = null;
            HObject ho_Lines_thick = null, ho_Lines_thick_union = null, ho_Lines_long = null;
            HObject ho_Line_region_NG_tmp_2_union = null, ho_Line_region_NG_tmp_0_union = null, ho_region_difference = null;
            HObject ho_difference_connected = null, ho_region_dilation = null;
            HObject ho_region_near1 = null, ho_near_lines = null, ho_near_line_n = null;
            HObject ho_near_lines_split = null, ho_near_lines_CON = null;
            HObject ho_region_defect_NG_length = null, ho_region_near_OK = null;
            HObject ho_Line_region_defect = null;
            HObject ho_Line_region_NG_union_1, ho_Line_region_NG_union_2;

            // Local control variables 

            HTuple hv_Pixel_eq = new HTuple(), hv_Min_Line_W = new HTuple();
            HTuple hv_Max_Line_W = new HTuple(), hv_Line_d = new HTuple(), hv_Max_Line_L = new HTuple();
            HTuple hv_Line_N = new HTuple(), hv_Lines_HalfLength = new HTuple();
            HTuple hv_Line_light_points_Num = new HTuple();
            HTuple hv_Line_Area = new HTuple(), hv_Line_Row = new HTuple(), hv_Line_Column = new HTuple();
            HTuple hv_Length_Skeleton = new HTuple(), hv_HalfLenth_Skeleton = new HTuple();
            HTuple hv_Num_Skeleton = new HTuple(), hv_Con_Length_Min_pix_Dim = new HTuple();
            HTuple hv_Find_a_w = new HTuple(), hv_Find_a_d = new HTuple(), hv_Tmp_a = new HTuple();
            HTuple hv_Find_a_index = new HTuple(), hv_Inner_Row = new HTuple();
            HTuple hv_Inner_Column = new HTuple(), hv_Inner_Radius = new HTuple();
            HTuple hv_Number_c = new HTuple(), hv_Min_Line_W_Dim = new HTuple();
            HTuple hv_Max_Line_W_Dim = new HTuple(), hv_Max_Line_L_Dim = new HTuple();
            HTuple hv_con_W = new HTuple(), hv_Lines_Skeleton_Length = new HTuple();
            HTuple hv_diff_tmp = new HTuple(), hv_Find_de_w = new HTuple();
            HTuple hv_Thin_num = new HTuple(), hv_Thin_ones = new HTuple(), hv_Indices_a = new HTuple();
            HTuple hv_diff_tmp_2 = new HTuple(), hv_Find_de_d = new HTuple();
            HTuple hv_Thick_num = new HTuple(), hv_Thick_ones = new HTuple(), hv_Indices_b = new HTuple();
            HTuple hv_diff_tmp_3 = new HTuple(), hv_Find_de_L = new HTuple();
            HTuple hv_Long_num = new HTuple(), hv_Long_ones = new HTuple(), hv_Indices_c = new HTuple();
            HTuple hv_difference_Area = new HTuple(), hv_difference_Row = new HTuple();
            HTuple hv_difference_Column = new HTuple(), hv_difference_Num = new HTuple();
            HTuple hv_near_lines_Number = new HTuple(), hv_near_lines_Area = new HTuple();
            HTuple hv_near_lines_Area_Y = new HTuple(), hv_near_lines_Area_X = new HTuple();
            HTuple hv_id = new HTuple(), hv_near_points_N = new HTuple();
            HTuple hv_Line_N_Dim = new HTuple(), hv_Find_e = new HTuple();
            HTuple hv_Indices_2 = new HTuple(), hv_N_No_3 = new HTuple();
            HTuple hv_Tmp_3 = new HTuple(), hv_Indices = new HTuple();

            // Initialize local and output iconic variables 
            //
            // 长线缺陷检测
            //
            // 检测步骤：
            //
            // 1、长线候选：细化后半长大于最小长度阈值的区域
            //
            // 2、对候选长线判断：
            //   1） 宽度（内切圆直径）小于最小宽度阈值的剔除
            //   2） 宽度大于最大宽度阈值的为缺陷
            //   3） 长度大于最大长度阈值的为缺陷
            //   4） 剩余长线膨胀合并后，每组长线条数少于设定条数的为缺陷
            //
            // 3、最后合并所有长线缺陷区域
            //
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG);
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_0);
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_1);
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_2);
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_3);
            HOperatorSet.GenEmptyObj(out ho_region_area);
            HOperatorSet.GenEmptyObj(out ho_Skeleton);
            HOperatorSet.GenEmptyObj(out ho_Contours_line_Skeleton);
            HOperatorSet.GenEmptyObj(out ho_Lines_selected);
            HOperatorSet.GenEmptyObj(out ho_Lines_selected_union);
            HOperatorSet.GenEmptyObj(out ho_Lines_Skeleton);
            HOperatorSet.GenEmptyObj(out ho_Contours_Lines_Skeleton);
            HOperatorSet.GenEmptyObj(out ho_Lines_thick);
            HOperatorSet.GenEmptyObj(out ho_Lines_thick_union);
            HOperatorSet.GenEmptyObj(out ho_Lines_long);
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_2_union);
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_0_union);
            HOperatorSet.GenEmptyObj(out ho_region_difference);
            HOperatorSet.GenEmptyObj(out ho_difference_connected);
            HOperatorSet.GenEmptyObj(out ho_region_dilation);
            HOperatorSet.GenEmptyObj(out ho_region_near1);
            HOperatorSet.GenEmptyObj(out ho_near_lines);
            HOperatorSet.GenEmptyObj(out ho_near_line_n);
            HOperatorSet.GenEmptyObj(out ho_near_lines_split);
            HOperatorSet.GenEmptyObj(out ho_near_lines_CON);
            HOperatorSet.GenEmptyObj(out ho_region_defect_NG_length);
            HOperatorSet.GenEmptyObj(out ho_region_near_OK);
            HOperatorSet.GenEmptyObj(out ho_Line_region_defect);
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG_union_1);
            HOperatorSet.GenEmptyObj(out ho_Line_region_NG_union_2);


            // Both the normal path and the catch block dispose every local HALCON object and
            // tuple. A new local variable therefore needs a Dispose call in both lists.
            try
            {
                //
                hv_Pixel_eq.Dispose();
                // The thresholds are read again on every call, in the same units as Pixel_eq.
                // Later steps divide them by Pixel_eq to compare with pixel measurements, so
                // Pixel_eq must be nonzero.
                hv_Pixel_eq = new HTuple(ExpGetGlobalVar_Pixel_eq());
                hv_Min_Line_W.Dispose();
                hv_Min_Line_W = new HTuple(ExpGetGlobalVar_Min_Line_W());
                hv_Max_Line_W.Dispose();
                hv_Max_Line_W = new HTuple(ExpGetGlobalVar_Max_Line_W());
                hv_Line_d.Dispose();
                hv_Line_d = new HTuple(ExpGetGlobalVar_Line_d());
                hv_Max_Line_L.Dispose();
                hv_Max_Line_L = new HTuple(ExpGetGlobalVar_Max_Line_L());
                hv_Line_N.Dispose();
                hv_Line_N = new HTuple(ExpGetGlobalVar_Line_N());

                // 初始化
                hv_Lines_HalfLength.Dispose();
                // Line_light_points_Num must start empty because the grouping loop only appends to
                // it. Its final length must equal the number of groups for the comparison at 414
                // to line up.
                hv_Lines_HalfLength = new HTuple();
                hv_Line_light_points_Num.Dispose();
                hv_Line_light_points_Num = new HTuple();
                ho_Line_region_NG_tmp_0.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_0);
                ho_Line_region_NG_tmp_1.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_1);
                ho_Line_region_NG_tmp_2.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Line_region_NG_tmp_2);
                ho_Line_region_NG_tmp_3.Dispose();
                // tmp_3 is one empty region rather than an empty object tuple. This lets Union2 at
                // 358 produce exactly the remaining-line region. The other tmp sets are empty
                // tuples that SelectObj replaces or ConcatObj extends.
                HOperatorSet.GenEmptyRegion(out ho_Line_region_NG_tmp_3);
                //
                //*****************************************************
                //------------------------------长线缺陷检测-------------------
                //*****************************************************
                //
                //获取合并区域
                ho_region_area.Dispose();
                // The whole input is merged only to test whether anything is present. The area and
                // centre are not used beyond the check below.
                HOperatorSet.Union1(ho_Line_region, out ho_region_area);
                hv_Line_Area.Dispose(); hv_Line_Row.Dispose(); hv_Line_Column.Dispose();
                HOperatorSet.AreaCenter(ho_region_area, out hv_Line_Area, out hv_Line_Row,
                    out hv_Line_Column);
                // Detection runs only when AreaCenter returns a row value. With an empty Row tuple
                // every NG set stays empty, and the merge at the end yields an empty output.
                if ((int)(new HTuple(hv_Line_Row.TupleNotEqual(new HTuple()))) != 0)
                {
                    //
                    //通过比较细化后的半长，选出长线候选
                    ho_Skeleton.Dispose();
                    // Skeleton thins each input region to one-pixel-wide lines, keeping one result
                    // per input region in input order.
                    HOperatorSet.Skeleton(ho_Line_region, out ho_Skeleton);
                    ho_Contours_line_Skeleton.Dispose();
                    // In "center" mode the contour follows the border pixel centres of the
                    // one-pixel skeleton, going out along the line and back. Its length is
                    // therefore about twice the line length. For example, a straight 100-pixel
                    // skeleton gives roughly 198, so half is about 99.
                    HOperatorSet.GenContourRegionXld(ho_Skeleton, out ho_Contours_line_Skeleton,
                        "center");
                    hv_Length_Skeleton.Dispose();
                    // One length per input region is assumed, in input order. The indices found
                    // below are applied directly to ho_Line_region.
                    HOperatorSet.LengthXld(ho_Contours_line_Skeleton, out hv_Length_Skeleton);
                    hv_HalfLenth_Skeleton.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_HalfLenth_Skeleton = hv_Length_Skeleton / 2;
                    }
                    hv_Num_Skeleton.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Num_Skeleton = new HTuple(hv_HalfLenth_Skeleton.TupleLength()
                            );
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Con_Length_Min_pix_Dim.Dispose();
                        // This builds one minimum-length threshold per contour, in pixels, so that
                        // the subtraction below works element by element. For example, Min_Line_L
                        // 1.0 and Pixel_eq 0.02 give 50 pixels.
                        HOperatorSet.TupleGenConst(hv_Num_Skeleton, ExpGetGlobalVar_Min_Line_L() / ExpGetGlobalVar_Pixel_eq(),
                            out hv_Con_Length_Min_pix_Dim);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Find_a_w.Dispose();
                        // TupleSgn maps each difference to 1, 0 or -1. Searching for 1 keeps only
                        // half-lengths strictly above the minimum; a line exactly at the minimum
                        // is not a candidate.
                        HOperatorSet.TupleSgn(hv_HalfLenth_Skeleton - hv_Con_Length_Min_pix_Dim,
                            out hv_Find_a_w);
                    }
                    hv_Find_a_d.Dispose();
                    // TupleFind returns zero-based positions, or the single value -1 when there is
                    // no match.
                    HOperatorSet.TupleFind(hv_Find_a_w, 1, out hv_Find_a_d);
                    // The whole result tuple is compared with -1. Any found index, including 0 or
                    // several indices, makes it differ, so this branch runs whenever at least one
                    // candidate exists.
                    if ((int)(new HTuple(hv_Find_a_d.TupleNotEqual(-1))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Tmp_a.Dispose();
                            HOperatorSet.TupleGenConst(new HTuple(hv_Find_a_d.TupleLength()), 1,
                                out hv_Tmp_a);
                        }
                        hv_Find_a_index.Dispose();
                        // SelectObj counts objects from 1 while TupleFind counts from 0, so each
                        // index is shifted by one. For example, found [0, 3] selects objects 1 and
                        // 4.
                        HOperatorSet.TupleAdd(hv_Find_a_d, hv_Tmp_a, out hv_Find_a_index);
                        ho_Lines_selected.Dispose();
                        HOperatorSet.SelectObj(ho_Line_region, out ho_Lines_selected, hv_Find_a_index);
                        ho_Lines_selected_union.Dispose();
                        // The merged candidates are used later twice: as the base from which thin
                        // lines are removed, and as the source of the lines kept per group.
                        HOperatorSet.Union1(ho_Lines_selected, out ho_Lines_selected_union);
                        //
                        //长线宽度：内切圆直径
                        hv_Inner_Row.Dispose(); hv_Inner_Column.Dispose(); hv_Inner_Radius.Dispose();
                        // InnerCircle gives one largest inscribed circle per candidate. Its
                        // diameter at 230 is used as the line width, so local narrowing elsewhere
                        // on the line does not lower it.
                        HOperatorSet.InnerCircle(ho_Lines_selected, out hv_Inner_Row, out hv_Inner_Column,
                            out hv_Inner_Radius);
                        hv_Number_c.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // The count of candidates sizes every threshold tuple below, so the
                            // threshold tuples match con_W and Lines_HalfLength element by
                            // element.
                            hv_Number_c = new HTuple(hv_Inner_Row.TupleLength()
                                );
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Min_Line_W_Dim.Dispose();
                            // The width and length limits are converted to pixels here. Only the
                            // element count differs from the threshold tuple built at 173.
                            HOperatorSet.TupleGenConst(hv_Number_c, hv_Min_Line_W / hv_Pixel_eq,
                                out hv_Min_Line_W_Dim);
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Max_Line_W_Dim.Dispose();
                            HOperatorSet.TupleGenConst(hv_Number_c, hv_Max_Line_W / hv_Pixel_eq,
                                out hv_Max_Line_W_Dim);
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Max_Line_L_Dim.Dispose();
                            HOperatorSet.TupleGenConst(hv_Number_c, hv_Max_Line_L / hv_Pixel_eq,
                                out hv_Max_Line_L_Dim);
                        }
                        hv_con_W.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_con_W = 2 * hv_Inner_Radius;
                        }
                        //
                        //长线长度：细化后的半长
                        ho_Lines_Skeleton.Dispose();
                        // The skeleton is measured again on the selected candidates only. This
                        // makes each half-length line up with the same candidate index as its
                        // width, which the earlier full-input lengths do not.
                        HOperatorSet.Skeleton(ho_Lines_selected, out ho_Lines_Skeleton);
                        ho_Contours_Lines_Skeleton.Dispose();
                        HOperatorSet.GenContourRegionXld(ho_Lines_Skeleton, out ho_Contours_Lines_Skeleton,
                            "center");
                        hv_Lines_Skeleton_Length.Dispose();
                        HOperatorSet.LengthXld(ho_Contours_Lines_Skeleton, out hv_Lines_Skeleton_Length);
                        hv_Lines_HalfLength.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Lines_HalfLength = hv_Lines_Skeleton_Length / 2;
                        }
                        //
                        //小于最小宽度阈值的剔除
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_diff_tmp.Dispose();
                            // Sign -1 marks candidates whose width is strictly below Min_Line_W in
                            // pixels. A width equal to the limit is not thin.
                            HOperatorSet.TupleSgn(hv_con_W - hv_Min_Line_W_Dim, out hv_diff_tmp);
                        }
                        hv_Find_de_w.Dispose();
                        HOperatorSet.TupleFind(hv_diff_tmp, -1, out hv_Find_de_w);
                        if ((int)(new HTuple(hv_Find_de_w.TupleNotEqual(-1))) != 0)
                        {
                            hv_Thin_num.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_Thin_num = new HTuple(hv_Find_de_w.TupleLength()
                                    );
                            }
                            hv_Thin_ones.Dispose();
                            HOperatorSet.TupleGenConst(hv_Thin_num, 1, out hv_Thin_ones);
                            hv_Indices_a.Dispose();
                            HOperatorSet.TupleAdd(hv_Find_de_w, hv_Thin_ones, out hv_Indices_a);
                            ho_Line_region_NG_tmp_0.Dispose();
                            // tmp_0 is replaced, not extended, with the thin candidates. It is
                            // only removed from the candidates before counting and never goes
                            // directly into the output.
                            HOperatorSet.SelectObj(ho_Lines_selected, out ho_Line_region_NG_tmp_0,
                                hv_Indices_a);
                        }
                        //
                        //大于最大宽度阈值的为缺陷
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_diff_tmp_2.Dispose();
                            // Sign 1 marks candidates strictly wider than Max_Line_W in pixels.
                            // For example, an inscribed radius of 6 gives width 12, which exceeds
                            // a 10-pixel limit.
                            HOperatorSet.TupleSgn(hv_con_W - hv_Max_Line_W_Dim, out hv_diff_tmp_2);
                        }
                        hv_Find_de_d.Dispose();
                        HOperatorSet.TupleFind(hv_diff_tmp_2, 1, out hv_Find_de_d);
                        if ((int)(new HTuple(hv_Find_de_d.TupleNotEqual(-1))) != 0)
                        {
                            hv_Thick_num.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_Thick_num = new HTuple(hv_Find_de_d.TupleLength()
                                    );
                            }
                            hv_Thick_ones.Dispose();
                            HOperatorSet.TupleGenConst(hv_Thick_num, 1, out hv_Thick_ones);
                            hv_Indices_b.Dispose();
                            HOperatorSet.TupleAdd(hv_Find_de_d, hv_Thick_ones, out hv_Indices_b);
                            ho_Lines_thick.Dispose();
                            HOperatorSet.SelectObj(ho_Lines_selected, out ho_Lines_thick, hv_Indices_b);
                            ho_Lines_thick_union.Dispose();
                            // All thick lines are merged before they are appended, so tmp_2 gains
                            // a single object for them however many there are.
                            HOperatorSet.Union1(ho_Lines_thick, out ho_Lines_thick_union);
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.ConcatObj(ho_Line_region_NG_tmp_2, ho_Lines_thick_union,
                                    out ExpTmpOutVar_0);
                                ho_Line_region_NG_tmp_2.Dispose();
                                ho_Line_region_NG_tmp_2 = ExpTmpOutVar_0;
                            }
                        }
                        //
                        //大于最大长度阈值的为缺陷
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_diff_tmp_3.Dispose();
                            // Length is judged on half the boundary contour, as at 162. For
                            // example, Max_Line_L 3.0 with Pixel_eq 0.02 flags half-lengths above
                            // 150 pixels.
                            HOperatorSet.TupleSgn(hv_Lines_HalfLength - hv_Max_Line_L_Dim, out hv_diff_tmp_3);
                        }
                        hv_Find_de_L.Dispose();
                        HOperatorSet.TupleFind(hv_diff_tmp_3, 1, out hv_Find_de_L);
                        if ((int)(new HTuple(hv_Find_de_L.TupleNotEqual(-1))) != 0)
                        {
                            hv_Long_num.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_Long_num = new HTuple(hv_Find_de_L.TupleLength()
                                    );
                            }
                            hv_Long_ones.Dispose();
                            HOperatorSet.TupleGenConst(hv_Long_num, 1, out hv_Long_ones);
                            hv_Indices_c.Dispose();
                            HOperatorSet.TupleAdd(hv_Find_de_L, hv_Long_ones, out hv_Indices_c);
                            ho_Lines_long.Dispose();
                            // Long lines are appended as separate objects, unlike the merged thick
                            // lines.
                            HOperatorSet.SelectObj(ho_Lines_selected, out ho_Lines_long, hv_Indices_c);
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.ConcatObj(ho_Line_region_NG_tmp_2, ho_Lines_long,
                                    out ExpTmpOutVar_0);
                                ho_Line_region_NG_tmp_2.Dispose();
                                ho_Line_region_NG_tmp_2 = ExpTmpOutVar_0;
                            }
                        }
                        ho_Line_region_NG_tmp_2_union.Dispose();
                        // Merging and then splitting into connected parts means a line that is
                        // both thick and long appears only once in tmp_2. Touching flagged lines
                        // become one part.
                        HOperatorSet.Union1(ho_Line_region_NG_tmp_2, out ho_Line_region_NG_tmp_2_union);
                        ho_Line_region_NG_tmp_2.Dispose();
                        HOperatorSet.Connection(ho_Line_region_NG_tmp_2_union, out ho_Line_region_NG_tmp_2);
                        //
                        //剔除过细的长线后，检查长线条数
                        ho_Line_region_NG_tmp_0_union.Dispose();
                        HOperatorSet.Union1(ho_Line_region_NG_tmp_0, out ho_Line_region_NG_tmp_0_union);
                        ho_region_difference.Dispose();
                        // The remaining lines are the candidates minus the thin ones. Thick and
                        // long candidates stay in this region and take part in the counting below.
                        HOperatorSet.Difference(ho_Lines_selected_union, ho_Line_region_NG_tmp_0_union, out ho_region_difference);
                        hv_difference_Area.Dispose(); hv_difference_Row.Dispose(); hv_difference_Column.Dispose();
                        HOperatorSet.AreaCenter(ho_region_difference, out hv_difference_Area,
                            out hv_difference_Row, out hv_difference_Column);
                        // A positive area means at least one candidate survived the thin-line
                        // removal. Without one, tmp_1 keeps the empty object from initialisation.
                        if ((int)(new HTuple(hv_difference_Area.TupleGreater(0))) != 0)
                        {
                            ho_difference_connected.Dispose();
                            HOperatorSet.Connection(ho_region_difference, out ho_difference_connected);
                            hv_difference_Num.Dispose();
                            // Lines that touch in the remaining region are counted as one
                            // connected part.
                            HOperatorSet.CountObj(ho_difference_connected, out hv_difference_Num);
                            // When the number of parts reaches Line_Total, which is read through
                            // its accessor, the grouping step is skipped. Every remaining part
                            // then goes into tmp_1 one by one.
                            if ((int)(new HTuple(hv_difference_Num.TupleGreaterEqual(ExpGetGlobalVar_Line_Total()))) != 0)
                            {
                                {
                                    HObject ExpTmpOutVar_0;
                                    // tmp_3 is still the single empty region here, so the union is
                                    // just the remaining-line region.
                                    HOperatorSet.Union2(ho_Line_region_NG_tmp_3, ho_region_difference,
                                        out ExpTmpOutVar_0);
                                    ho_Line_region_NG_tmp_3.Dispose();
                                    ho_Line_region_NG_tmp_3 = ExpTmpOutVar_0;
                                }
                                ho_Line_region_NG_tmp_1.Dispose();
                                HOperatorSet.Connection(ho_Line_region_NG_tmp_3, out ho_Line_region_NG_tmp_1);
                            }
                            else
                            {
                                //膨胀后把相邻长线合成一组
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    ho_region_dilation.Dispose();
                                    // Each remaining line grows by half of Line_d in pixels. Two
                                    // lines whose gap is up to about Line_d then touch and fall
                                    // into one group. For example, Line_d 0.4 and Pixel_eq 0.01
                                    // give a radius of 20 pixels, closing gaps up to 40 pixels.
                                    HOperatorSet.DilationCircle(ho_difference_connected, out ho_region_dilation,
                                        (hv_Line_d / hv_Pixel_eq) / 2);
                                }
                                ho_region_near1.Dispose();
                                HOperatorSet.Union1(ho_region_dilation, out ho_region_near1);
                                ho_near_lines.Dispose();
                                // Merging the dilated lines and splitting them again gives one
                                // object per group of nearby lines.
                                HOperatorSet.Connection(ho_region_near1, out ho_near_lines);
                                hv_near_lines_Number.Dispose();
                                HOperatorSet.CountObj(ho_near_lines, out hv_near_lines_Number);
                                hv_near_lines_Area.Dispose(); hv_near_lines_Area_Y.Dispose(); hv_near_lines_Area_X.Dispose();
                                HOperatorSet.AreaCenter(ho_region_near1, out hv_near_lines_Area, out hv_near_lines_Area_Y,
                                    out hv_near_lines_Area_X);
                                // Line_light_points_Num, Line_N_Dim and tmp_1 are only filled when
                                // the dilated union has area.
                                if ((int)(new HTuple(hv_near_lines_Area.TupleGreater(0))) != 0)
                                {
                                    //每组中的长线条数
                                    HTuple end_val_id = hv_near_lines_Number;
                                    HTuple step_val_id = 1;
                                    // The HTuple loop runs id from 1 to the group count inclusive,
                                    // matching SelectObj numbering.
                                    for (hv_id = 1; hv_id.Continue(end_val_id, step_val_id); hv_id = hv_id.TupleAdd(step_val_id))
                                    {
                                        ho_near_line_n.Dispose();
                                        HOperatorSet.SelectObj(ho_near_lines, out ho_near_line_n, hv_id);
                                        ho_near_lines_split.Dispose();
                                        // Intersecting a group with the undilated remaining lines
                                        // removes the dilation margin. The connected parts counted
                                        // next are the separate lines of that group, with touching
                                        // lines counted once.
                                        HOperatorSet.Intersection(ho_near_line_n, ho_region_difference,
                                            out ho_near_lines_split);
                                        ho_near_lines_CON.Dispose();
                                        HOperatorSet.Connection(ho_near_lines_split, out ho_near_lines_CON);
                                        hv_near_points_N.Dispose();
                                        HOperatorSet.CountObj(ho_near_lines_CON, out hv_near_points_N);
                                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                        {
                                            // Appending per iteration keeps the count for group id
                                            // at position id-1 of the tuple.
                                            HTuple ExpTmpLocalVar_Line_light_points_Num = hv_Line_light_points_Num.TupleConcat(
                                                hv_near_points_N);
                                            hv_Line_light_points_Num.Dispose();
                                            hv_Line_light_points_Num = ExpTmpLocalVar_Line_light_points_Num;
                                        }
                                    }
                                    hv_Line_N_Dim.Dispose();
                                    // One Line_N threshold per group lets the subtraction below
                                    // compare each group's count element by element.
                                    HOperatorSet.TupleGenConst(hv_near_lines_Number, hv_Line_N, out hv_Line_N_Dim);
                                    //条数少于设定条数的组为缺陷
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        hv_Find_e.Dispose();
                                        // Sign -1 marks groups with fewer than Line_N lines. For
                                        // example, counts [5, 2, 4] with Line_N 4 give signs [1,
                                        // -1, 0], found index [1], and after the shift group 2 is
                                        // selected.
                                        HOperatorSet.TupleSgn(hv_Line_light_points_Num - hv_Line_N_Dim, out hv_Find_e);
                                    }
                                    hv_Indices_2.Dispose();
                                    HOperatorSet.TupleFind(hv_Find_e, -1, out hv_Indices_2);
                                    if ((int)(new HTuple(hv_Indices_2.TupleNotEqual(-1))) != 0)
                                    {
                                        hv_N_No_3.Dispose();
                                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                        {
                                            hv_N_No_3 = new HTuple(hv_Indices_2.TupleLength()
                                                );
                                        }
                                        hv_Tmp_3.Dispose();
                                        HOperatorSet.TupleGenConst(hv_N_No_3, 1, out hv_Tmp_3);
                                        hv_Indices.Dispose();
                                        HOperatorSet.TupleAdd(hv_Indices_2, hv_Tmp_3, out hv_Indices);
                                        ho_region_defect_NG_length.Dispose();
                                        HOperatorSet.SelectObj(ho_near_lines, out ho_region_defect_NG_length,
                                            hv_Indices);
                                        {
                                            HObject ExpTmpOutVar_0;
                                            // The groups below Line_N are merged into one region
                                            // so they can be subtracted in a single Difference.
                                            HOperatorSet.Union1(ho_region_defect_NG_length, out ExpTmpOutVar_0);
                                            ho_region_defect_NG_length.Dispose();
                                            ho_region_defect_NG_length = ExpTmpOutVar_0;
                                        }
                                    }
                                    else
                                    {
                                        ho_region_defect_NG_length.Dispose();
                                        // With no group below Line_N the subtracted region is
                                        // empty, so the Difference at 446 keeps every dilated
                                        // group.
                                        HOperatorSet.GenEmptyObj(out ho_region_defect_NG_length);
                                    }
                                    ho_region_near_OK.Dispose();
                                    // What remains are the dilated groups holding at least Line_N
                                    // lines.
                                    HOperatorSet.Difference(ho_region_near1, ho_region_defect_NG_length,
                                        out ho_region_near_OK);
                                    ho_Line_region_defect.Dispose();
                                    // The intersection is taken with all selected candidates,
                                    // including thin ones, not only the remaining lines. Candidate
                                    // pixels inside the kept groups end up in the result, without
                                    // the dilation margin.
                                    HOperatorSet.Intersection(ho_Lines_selected_union, ho_region_near_OK, out ho_Line_region_defect);
                                    ho_Line_region_NG_tmp_1.Dispose();
                                    // tmp_1 is overwritten with these pixels split into connected
                                    // parts. This is the final value tmp_1 takes in the grouping
                                    // branch.
                                    HOperatorSet.Connection(ho_Line_region_defect, out ho_Line_region_NG_tmp_1);
                                }
                            }
                        }
                    }
                }
                //
                //区域合并
                ho_Line_region_NG.Dispose();
                // The output is rebuilt from tmp_1 and tmp_2 only. Each set is merged first, so
                // the result is always one region even when both are empty object tuples.
                HOperatorSet.GenEmptyObj(out ho_Line_region_NG);
                ho_Line_region_NG_union_1.Dispose();
                HOperatorSet.Union1(ho_Line_region_NG_tmp_1, out ho_Line_region_NG_union_1);
                ho_Line_region_NG_union_2.Dispose();
                HOperatorSet.Union1(ho_Line_region_NG_tmp_2, out ho_Line_region_NG_union_2);
                ho_Line_region_NG.Dispose();
                HOperatorSet.Union2(ho_Line_region_NG_union_1, ho_Line_region_NG_union_2,
                    out ho_Line_region_NG);

                // The output region is not in this list; ownership of it passes to the caller.
                ho_Line_region_NG_tmp_0.Dispose();
                ho_Line_region_NG_tmp_1.Dispose();
                ho_Line_region_NG_tmp_2.Dispose();
                ho_Line_region_NG_tmp_3.Dispose();
                ho_region_area.Dispose();
                ho_Skeleton.Dispose();
                ho_Contours_line_Skeleton.Dispose();
                ho_Lines_selected.Dispose();
                ho_Lines_selected_union.Dispose();
                ho_Lines_Skeleton.Dispose();
                ho_Contours_Lines_Skeleton.Dispose();
                ho_Lines_thick.Dispose();
                ho_Lines_thick_union.Dispose();
                ho_Lines_long.Dispose();
                ho_Line_region_NG_tmp_2_union.Dispose();
                ho_Line_region_NG_tmp_0_union.Dispose();
                ho_region_difference.Dispose();
                ho_difference_connected.Dispose();
                ho_region_dilation.Dispose();
                ho_region_near1.Dispose();
                ho_near_lines.Dispose();
                ho_near_line_n.Dispose();
                ho_near_lines_split.Dispose();
                ho_near_lines_CON.Dispose();
                ho_region_defect_NG_length.Dispose();
                ho_region_near_OK.Dispose();
                ho_Line_region_defect.Dispose();
                ho_Line_region_NG_union_1.Dispose();
                ho_Line_region_NG_union_2.Dispose();

                // HTuple values hold unmanaged HALCON data and are released explicitly rather than
                // left to garbage collection.
                hv_Pixel_eq.Dispose();
                hv_Min_Line_W.Dispose();
                hv_Max_Line_W.Dispose();
                hv_Line_d.Dispose();
                hv_Max_Line_L.Dispose();
                hv_Line_N.Dispose();
                hv_Lines_HalfLength.Dispose();
                hv_Line_light_points_Num.Dispose();
                hv_Line_Area.Dispose();
                hv_Line_Row.Dispose();
                hv_Line_Column.Dispose();
                hv_Length_Skeleton.Dispose();
                hv_HalfLenth_Skeleton.Dispose();
                hv_Num_Skeleton.Dispose();
                hv_Con_Length_Min_pix_Dim.Dispose();
                hv_Find_a_w.Dispose();
                hv_Find_a_d.Dispose();
                hv_Tmp_a.Dispose();
                hv_Find_a_index.Dispose();
                hv_Inner_Row.Dispose();
                hv_Inner_Column.Dispose();
                hv_Inner_Radius.Dispose();
                hv_Number_c.Dispose();
                hv_Min_Line_W_Dim.Dispose();
                hv_Max_Line_W_Dim.Dispose();
                hv_Max_Line_L_Dim.Dispose();
                hv_con_W.Dispose();
                hv_Lines_Skeleton_Length.Dispose();
                hv_diff_tmp.Dispose();
                hv_Find_de_w.Dispose();
                hv_Thin_num.Dispose();
                hv_Thin_ones.Dispose();
                hv_Indices_a.Dispose();
                hv_diff_tmp_2.Dispose();
                hv_Find_de_d.Dispose();
                hv_Thick_num.Dispose();
                hv_Thick_ones.Dispose();
                hv_Indices_b.Dispose();
                hv_diff_tmp_3.Dispose();
                hv_Find_de_L.Dispose();
                hv_Long_num.Dispose();
                hv_Long_ones.Dispose();
                hv_Indices_c.Dispose();
                hv_difference_Area.Dispose();
                hv_difference_Row.Dispose();
                hv_difference_Column.Dispose();
                hv_difference_Num.Dispose();
                hv_near_lines_Number.Dispose();
                hv_near_lines_Area.Dispose();
                hv_near_lines_Area_Y.Dispose();
                hv_near_lines_Area_X.Dispose();
                hv_id.Dispose();
                hv_near_points_N.Dispose();
                hv_Line_N_Dim.Dispose();
                hv_Find_e.Dispose();
                hv_Indices_2.Dispose();
                hv_N_No_3.Dispose();
                hv_Tmp_3.Dispose();
                hv_Indices.Dispose();

                // Returning here skips the catch-block cleanup; all locals were already disposed
                // above.
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The intermediates are released before the exception leaves the method.
                // ho_Line_region_NG is not disposed in this block.
                ho_Line_region_NG_tmp_0.Dispose();
                ho_Line_region_NG_tmp_1.Dispose();
                ho_Line_region_NG_tmp_2.Dispose();
                ho_Line_region_NG_tmp_3.Dispose();
                ho_region_area.Dispose();
                ho_Skeleton.Dispose();
                ho_Contours_line_Skeleton.Dispose();
                ho_Lines_selected.Dispose();
                ho_Lines_selected_union.Dispose();
                ho_Lines_Skeleton.Dispose();
                ho_Contours_Lines_Skeleton.Dispose();
                ho_Lines_thick.Dispose();
                ho_Lines_thick_union.Dispose();
                ho_Lines_long.Dispose();
                ho_Line_region_NG_tmp_2_union.Dispose();
                ho_Line_region_NG_tmp_0_union.Dispose();
                ho_region_difference.Dispose();
                ho_difference_connected.Dispose();
                ho_region_dilation.Dispose();
                ho_region_near1.Dispose();
                ho_near_lines.Dispose();
                ho_near_line_n.Dispose();
                ho_near_lines_split.Dispose();
                ho_near_lines_CON.Dispose();
                ho_region_defect_NG_length.Dispose();
                ho_region_near_OK.Dispose();
                ho_Line_region_defect.Dispose();
                ho_Line_region_NG_union_1.Dispose();
                ho_Line_region_NG_union_2.Dispose();

                hv_Pixel_eq.Dispose();
                hv_Min_Line_W.Dispose();
                hv_Max_Line_W.Dispose();
                hv_Line_d.Dispose();
                hv_Max_Line_L.Dispose();
                hv_Line_N.Dispose();
                hv_Lines_HalfLength.Dispose();
                hv_Line_light_points_Num.Dispose();
                hv_Line_Area.Dispose();
                hv_Line_Row.Dispose();
                hv_Line_Column.Dispose();
                hv_Length_Skeleton.Dispose();
                hv_HalfLenth_Skeleton.Dispose();
                hv_Num_Skeleton.Dispose();
                hv_Con_Length_Min_pix_Dim.Dispose();
                hv_Find_a_w.Dispose();
                hv_Find_a_d.Dispose();
                hv_Tmp_a.Dispose();
                hv_Find_a_index.Dispose();
                hv_Inner_Row.Dispose();
                hv_Inner_Column.Dispose();
                hv_Inner_Radius.Dispose();
                hv_Number_c.Dispose();
                hv_Min_Line_W_Dim.Dispose();
                hv_Max_Line_W_Dim.Dispose();
                hv_Max_Line_L_Dim.Dispose();
                hv_con_W.Dispose();
                hv_Lines_Skeleton_Length.Dispose();
                hv_diff_tmp.Dispose();
                hv_Find_de_w.Dispose();
                hv_Thin_num.Dispose();
                hv_Thin_ones.Dispose();
                hv_Indices_a.Dispose();
                hv_diff_tmp_2.Dispose();
                hv_Find_de_d.Dispose();
                hv_Thick_num.Dispose();
                hv_Thick_ones.Dispose();
                hv_Indices_b.Dispose();
                hv_diff_tmp_3.Dispose();
                hv_Find_de_L.Dispose();
                hv_Long_num.Dispose();
                hv_Long_ones.Dispose();
                hv_Indices_c.Dispose();
                hv_difference_Area.Dispose();
                hv_difference_Row.Dispose();
                hv_difference_Column.Dispose();
                hv_difference_Num.Dispose();
                hv_near_lines_Number.Dispose();
                hv_near_lines_Area.Dispose();
                hv_near_lines_Area_Y.Dispose();
                hv_near_lines_Area_X.Dispose();
                hv_id.Dispose();
                hv_near_points_N.Dispose();
                hv_Line_N_Dim.Dispose();
                hv_Find_e.Dispose();
                hv_Indices_2.Dispose();
                hv_N_No_3.Dispose();
                hv_Tmp_3.Dispose();
                hv_Indices.Dispose();

                // The original HalconException is rethrown unchanged, so callers see the operator
                // error that stopped detection.
                throw HDevExpDefaultException;
            }
        }
    }
}
