/*
 * Runs the whole inspection of one image of a DOWN part. It copies the parameter dictionary,
 * publishes each setting as a shared global, and converts the physical sizes to pixels. It then
 * runs a fixed chain of stages: preprocessing, defect segmentation, outer-contour matching,
 * serious-defect screening, extraction of ink, head, feature and edge regions, defect merging,
 * classification, and statistics for each class. Two conditions stop the chain early with empty
 * regions and zero counts and no exception: a segmentation state other than 1, or a raised serious
 * flag. On any HalconException the method releases its locals, cancels the caller's token source
 * and rethrows.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class DOWN_solution
    {
        /// <summary>
        /// Every output is set before a normal return: region outputs start as empty objects and
        /// counts as 0, so an early stop reports empty results rather than stale ones.
        /// hv_Param_DictHandle must hold every key read below. ShapeModels needs at least six
        /// entries, because index 5 is read, and DOWN_Mean_gray and DOWN_Anti_size each need at
        /// least two. cts is used only on the failure path, where Cancel runs before the exception
        /// leaves.
        /// </summary>
        public void DOWN_detection_main_function(HObject ho_Image, System.Threading.CancellationTokenSource cts, out HObject ho_Inkpart_region,
            out HObject ho_Defect_region, out HObject ho_Point_region, out HObject ho_Line_region, out HObject ho_Surface_region,
            out HObject ho_Boundary_error_region, out HObject ho_IR_error_region, out HObject ho_Text_error_region, out HObject ho_Other_region,
            out HObject ho_Serious_region, HTuple hv_Param_DictHandle, out HTuple hv_Points_Rows, out HTuple hv_Points_Columns,
            out HTuple hv_Points_Areas, out HTuple hv_Points_Dias, out HTuple hv_Points_Nums, out HTuple hv_Points_Ras,
            out HTuple hv_Points_Rbs, out HTuple hv_Points_Phis, out HTuple hv_Lines_Rows, out HTuple hv_Lines_Columns,
            out HTuple hv_Lines_Areas, out HTuple hv_Lines_Lengths, out HTuple hv_Lines_Nums, out HTuple hv_Surfaces_Rows,
            out HTuple hv_Surfaces_Columns, out HTuple hv_Surfaces_Areas, out HTuple hv_Surfaces_Dias, out HTuple hv_Surfaces_Nums,
            out HTuple hv_Surfaces_Ras, out HTuple hv_Surfaces_Rbs, out HTuple hv_Surfaces_Phis, out HTuple hv_Boundary_errors_Rows,
            out HTuple hv_Boundary_errors_Columns, out HTuple hv_Boundary_errors_Nums, out HTuple hv_IR_errors_Rows,
            out HTuple hv_IR_errors_Columns, out HTuple hv_IR_errors_Areas, out HTuple hv_IR_errors_Nums, out HTuple hv_Text_Angle_Offset,
            out HTuple hv_Text_errors_Rows, out HTuple hv_Text_errors_Columns, out HTuple hv_Text_errors_Areas, out HTuple hv_Text_errors_Nums,
            out HTuple hv_Others_Rows, out HTuple hv_Others_Columns, out HTuple hv_Others_Areas, out HTuple hv_Others_Dias,
            out HTuple hv_Others_Nums, out HTuple hv_Others_Ras, out HTuple hv_Others_Rbs, out HTuple hv_Others_Phis,
            out HTuple hv_Pic_State, out HTuple hv_Seriouss_Rows, out HTuple hv_Seriouss_Columns, out HTuple hv_Seriouss_Areas,
            out HTuple hv_Seriouss_Nums, out HTuple hv_Serious_Flag)
        {
            // Local iconic variables 
            HObject ho_shape_rois, ho_ImageReduced, ho_err_region1;

            // These locals are set to null here but are all created as empty objects below. That
            // lets the cleanup in both the try and the catch paths call Dispose on each one,
            // however far the chain got before returning or throwing.
            HObject ho_Out_parts_region12 = null, ho_Out_parts_region23 = null;
            HObject ho_certain_text_region = null, ho_Not_crossover_part_region = null;
            HObject ho_ink_part_region = null, ho_Head_part_region = null;
            HObject ho_anti_region = null, ho_head_edge = null, ho_bod_edge = null;
            HObject ho_HOLE_region = null, ho_IR_region = null, ho_IR_defect_region = null;
            HObject ho_TEXT_region = null, ho_TEXT_border_region = null, ho_TEXT_no_hole_region = null;
            HObject ho_TEXT_defect_region = null, ho_LISTEN_region = null, ho_LISTEN_anti_region = null;
            HObject ho_CAMHOLE_region = null, ho_part_no_hole_region = null;
            HObject ho_Standard_edge = null, ho_standard_bod_edge = null, ho_standard_head_edge = null;
            HObject ho_inkpart_defect_region = null, ho_dust_region = null;
            HObject ho_definitly_not_TEXT_defect_region = null, ho_crossover_defect_region = null;
            HObject ho_surface_no_defect_region = null, ho_Break_region = null;
            // Local control variables 

            HTuple hv_shape_models = new HTuple();
            // Values read from the dictionary copy. Nearly all are published right away through an
            // ExpSetGlobalVar setter, and several are later overwritten in that global with
            // pixel-scaled values.
            HTuple hv_max_threshold = new HTuple(), hv_min_threshold = new HTuple();
            HTuple hv_width_of_glass = new HTuple(), hv_height_of_glass = new HTuple();
            HTuple hv_serious_region_inner_radius_min = new HTuple();
            HTuple hv_serious_region_area = new HTuple(), hv_height_of_light_region = new HTuple();
            HTuple hv_thickness_of_light_region = new HTuple(), hv_anti_boundry_size = new HTuple();
            HTuple hv_type_of_glass = new HTuple(), hv_mean_gray = new HTuple();
            HTuple hv_head_mean_gray = new HTuple(), hv_threshold_gray = new HTuple();
            HTuple hv_Pixel_eq = new HTuple(), hv_break_inner_radius_min = new HTuple();
            HTuple hv_IR_mean_gray = new HTuple(), hv_IR_select_area = new HTuple();
            HTuple hv_TEXT_mean_gray = new HTuple(), hv_TEXT_select_area = new HTuple();
            HTuple hv_TEXT_angle = new HTuple(), hv_hole_dilation = new HTuple();
            HTuple hv_Min_Point_D = new HTuple(), hv_Max_Point_D = new HTuple();
            HTuple hv_Point_d = new HTuple(), hv_Point_N = new HTuple();
            HTuple hv_Point_Total = new HTuple(), hv_Surface_A = new HTuple();
            HTuple hv_Min_Line_L = new HTuple(), hv_Max_Line_L = new HTuple();
            HTuple hv_Min_Line_W = new HTuple(), hv_Max_Line_W = new HTuple();
            HTuple hv_Line_d = new HTuple(), hv_Line_N = new HTuple();
            HTuple hv_Line_Total = new HTuple(), hv_Cluster = new HTuple();
            HTuple hv_Line_Cluster = new HTuple(), hv_zoom_factor = new HTuple();
            HTuple hv_IgnoreLight = new HTuple();
            // dictSolution1 is a private copy of the parameter dictionary and is disposed in both
            // exit paths. hv_mean_gray_all holds the raw gray tuple until its first two elements
            // are split out below.
            HTuple dictSolution1 = new HTuple(), hv_mean_gray_all = new HTuple();
            // Tuple type codes of stored shape models 1 to 5. Each code decides whether its
            // template step runs or its region is left empty.
            HTuple hv_HOLE_model_type = new HTuple(), hv_IR_model_type = new HTuple();
            HTuple hv_TEXT_model_type = new HTuple(), hv_LISTEN_model_type = new HTuple();
            HTuple hv_CAMHOLE_model_type = new HTuple();
            // Flags passed between stages. border_flag is an input fixed at 2. broken_flag,
            // ok_region_flag, all_flag and crossover_flag are each produced by one stage and read
            // by later ones.
            HTuple hv_border_flag = new HTuple(), hv_broken_flag = new HTuple();
            HTuple hv_ok_region_flag = new HTuple(), hv_all_flag = new HTuple();
            HTuple hv_crossover_flag = new HTuple();
            HTuple hv_Rows = new HTuple(), hv_Columns = new HTuple();
            // hv_LH_S comes from Get_LH_P_S and decides whether the anti region is extracted or
            // left empty.
            HTuple hv_LH_P = new HTuple(), hv_LH_S = new HTuple();
            // Each exist flag must come back as 1 after its template step runs, or the method
            // throws and the catch block cancels cts.
            HTuple hv_exist_HOLE = new HTuple(), hv_exist_IR = new HTuple();
            HTuple hv_exist_TEXT = new HTuple(), hv_exist_LISTEN = new HTuple();
            HTuple hv_exist_CAMHOLE = new HTuple();
            // These extra results of DefectRegions_Info are locals, not outputs, and are released
            // in both cleanup blocks.
            HTuple hv_Points_Ras_temp = new HTuple(), hv_Points_Lengths = new HTuple();
            HTuple hv_Lines_Dias = new HTuple(), hv_Lines_Ras_temp = new HTuple();
            HTuple hv_Lines_Ras = new HTuple(), hv_Lines_Rbs = new HTuple();
            HTuple hv_Lines_Phis = new HTuple();
            HTuple hv_Surfaces_Ras_temp = new HTuple(), hv_Surfaces_Lengths = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Inkpart_region);
            HOperatorSet.GenEmptyObj(out ho_Defect_region);
            HOperatorSet.GenEmptyObj(out ho_Point_region);
            HOperatorSet.GenEmptyObj(out ho_Line_region);
            HOperatorSet.GenEmptyObj(out ho_Surface_region);
            HOperatorSet.GenEmptyObj(out ho_Boundary_error_region);
            HOperatorSet.GenEmptyObj(out ho_IR_error_region);
            HOperatorSet.GenEmptyObj(out ho_Text_error_region);
            HOperatorSet.GenEmptyObj(out ho_Other_region);
            HOperatorSet.GenEmptyObj(out ho_Serious_region);
            // Local regions get empty objects too. The Dispose call made before each reassignment
            // then always acts on a live object and never on null.
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_err_region1);
            HOperatorSet.GenEmptyObj(out ho_Out_parts_region12);
            HOperatorSet.GenEmptyObj(out ho_Out_parts_region23);
            HOperatorSet.GenEmptyObj(out ho_certain_text_region);
            HOperatorSet.GenEmptyObj(out ho_Not_crossover_part_region);
            HOperatorSet.GenEmptyObj(out ho_ink_part_region);
            HOperatorSet.GenEmptyObj(out ho_Head_part_region);
            HOperatorSet.GenEmptyObj(out ho_anti_region);
            HOperatorSet.GenEmptyObj(out ho_head_edge);
            HOperatorSet.GenEmptyObj(out ho_bod_edge);
            HOperatorSet.GenEmptyObj(out ho_HOLE_region);
            HOperatorSet.GenEmptyObj(out ho_IR_region);
            HOperatorSet.GenEmptyObj(out ho_IR_defect_region);
            HOperatorSet.GenEmptyObj(out ho_TEXT_region);
            HOperatorSet.GenEmptyObj(out ho_TEXT_border_region);
            HOperatorSet.GenEmptyObj(out ho_TEXT_no_hole_region);
            HOperatorSet.GenEmptyObj(out ho_TEXT_defect_region);
            HOperatorSet.GenEmptyObj(out ho_LISTEN_region);
            HOperatorSet.GenEmptyObj(out ho_LISTEN_anti_region);
            HOperatorSet.GenEmptyObj(out ho_CAMHOLE_region);
            HOperatorSet.GenEmptyObj(out ho_part_no_hole_region);
            HOperatorSet.GenEmptyObj(out ho_Standard_edge);
            HOperatorSet.GenEmptyObj(out ho_standard_bod_edge);
            HOperatorSet.GenEmptyObj(out ho_standard_head_edge);
            HOperatorSet.GenEmptyObj(out ho_inkpart_defect_region);
            HOperatorSet.GenEmptyObj(out ho_dust_region);
            HOperatorSet.GenEmptyObj(out ho_definitly_not_TEXT_defect_region);
            HOperatorSet.GenEmptyObj(out ho_crossover_defect_region);
            HOperatorSet.GenEmptyObj(out ho_surface_no_defect_region);
            HOperatorSet.GenEmptyObj(out ho_Break_region);
            // Out tuples start empty here. The reset block after parameter loading sets the counts
            // to 0 and the picture state to 1.
            hv_Points_Rows = new HTuple();
            hv_Points_Columns = new HTuple();
            hv_Points_Areas = new HTuple();
            hv_Points_Dias = new HTuple();
            hv_Points_Nums = new HTuple();
            hv_Points_Ras = new HTuple();
            hv_Points_Rbs = new HTuple();
            hv_Points_Phis = new HTuple();
            hv_Lines_Rows = new HTuple();
            hv_Lines_Columns = new HTuple();
            hv_Lines_Areas = new HTuple();
            hv_Lines_Lengths = new HTuple();
            hv_Lines_Nums = new HTuple();
            hv_Surfaces_Rows = new HTuple();
            hv_Surfaces_Columns = new HTuple();
            hv_Surfaces_Areas = new HTuple();
            hv_Surfaces_Dias = new HTuple();
            hv_Surfaces_Nums = new HTuple();
            hv_Surfaces_Ras = new HTuple();
            hv_Surfaces_Rbs = new HTuple();
            hv_Surfaces_Phis = new HTuple();
            hv_Boundary_errors_Rows = new HTuple();
            hv_Boundary_errors_Columns = new HTuple();
            hv_Boundary_errors_Nums = new HTuple();
            hv_IR_errors_Rows = new HTuple();
            hv_IR_errors_Columns = new HTuple();
            hv_IR_errors_Areas = new HTuple();
            hv_IR_errors_Nums = new HTuple();
            hv_Text_Angle_Offset = new HTuple();
            hv_Text_errors_Rows = new HTuple();
            hv_Text_errors_Columns = new HTuple();
            hv_Text_errors_Areas = new HTuple();
            hv_Text_errors_Nums = new HTuple();
            hv_Others_Rows = new HTuple();
            hv_Others_Columns = new HTuple();
            hv_Others_Areas = new HTuple();
            hv_Others_Dias = new HTuple();
            hv_Others_Nums = new HTuple();
            hv_Others_Ras = new HTuple();
            hv_Others_Rbs = new HTuple();
            hv_Others_Phis = new HTuple();
            hv_Pic_State = new HTuple();
            hv_Seriouss_Rows = new HTuple();
            hv_Seriouss_Columns = new HTuple();
            hv_Seriouss_Areas = new HTuple();
            hv_Seriouss_Nums = new HTuple();
            hv_Serious_Flag = new HTuple();
            try
            {
                //读取字典参数设定
                //防止后边写入字典改变原值
                dictSolution1.Dispose();
                // All keys below are read from this copy, not from the caller's dictionary. The
                // copy is released in both exit paths.
                HOperatorSet.CopyDict(hv_Param_DictHandle, new HTuple(), new HTuple(), out dictSolution1);

                //模板匹配所需信息
                HOperatorSet.GetDictTuple(dictSolution1, "ShapeModels", out hv_shape_models);
                // The model tuple is published whole. Entries 1 to 5 are type-checked further down
                // to decide which template steps run.
                ExpSetGlobalVar_shape_models(hv_shape_models);

                // The ROI object is taken from the dictionary copy and published alongside the
                // models.
                HOperatorSet.GetDictObject(out ho_shape_rois, dictSolution1, "ShapeROIs");
                ExpSetGlobalVar_shape_rois(ho_shape_rois);

                //二值化阈值
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Max_Threshold", out hv_max_threshold);
                // Both thresholds are published exactly as read and are not rescaled later in this
                // method.
                ExpSetGlobalVar_max_threshold(hv_max_threshold);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Min_Threshold", out hv_min_threshold);
                ExpSetGlobalVar_min_threshold(hv_min_threshold);

                //平均灰度值 
                hv_mean_gray_all.Dispose();
                // Kept local so that its elements 0 and 1 can be published separately as mean_gray
                // and head_mean_gray.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Mean_gray", out hv_mean_gray_all);

                //料盒尺寸
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Width", out hv_width_of_glass);
                // Width and height are published in their raw units first. The conversion block
                // replaces them with pixel values once Pixel_eq has been published.
                ExpSetGlobalVar_width_of_glass(hv_width_of_glass);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Height", out hv_height_of_glass);
                ExpSetGlobalVar_height_of_glass(hv_height_of_glass);

                // The serious radius is published raw and divided by Pixel_eq later. The serious
                // area is published once and never rescaled here.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Serious_R", out hv_serious_region_inner_radius_min);
                ExpSetGlobalVar_serious_region_inner_radius_min(hv_serious_region_inner_radius_min);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Serious_A", out hv_serious_region_area);
                ExpSetGlobalVar_serious_region_area(hv_serious_region_area);
                // Light-region height and thickness are published raw and both rescaled by
                // Pixel_eq further down.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_light_H", out hv_height_of_light_region);
                ExpSetGlobalVar_height_of_light_region(hv_height_of_light_region);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_light_Thick", out hv_thickness_of_light_region);
                ExpSetGlobalVar_thickness_of_light_region(hv_thickness_of_light_region);
                // The anti-boundary size is a two-element tuple. Each element is rescaled
                // separately further down.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Anti_size", out hv_anti_boundry_size);
                ExpSetGlobalVar_anti_boundry_size(hv_anti_boundry_size);
                // Pixel_eq must be published before the conversion block, which reads it back
                // through the getter as the divisor for every size.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Pixel_eq", out hv_Pixel_eq);
                ExpSetGlobalVar_Pixel_eq(hv_Pixel_eq);

                // A type value of 0 makes the chain extract certain_text_region. Any other value
                // leaves that region empty.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Type", out hv_type_of_glass);
                ExpSetGlobalVar_type_of_glass(hv_type_of_glass);
                // From DOWN_Edge_R on, every value is published exactly as read; none of them is
                // rescaled in this method.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Edge_R", out hv_break_inner_radius_min);
                ExpSetGlobalVar_break_inner_radius_min(hv_break_inner_radius_min);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_IR_Gray", out hv_IR_mean_gray);
                ExpSetGlobalVar_IR_mean_gray(hv_IR_mean_gray);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_IR_A", out hv_IR_select_area);
                ExpSetGlobalVar_IR_select_area(hv_IR_select_area);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Text_Gray", out hv_TEXT_mean_gray);
                ExpSetGlobalVar_TEXT_mean_gray(hv_TEXT_mean_gray);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Text_A", out hv_TEXT_select_area);
                ExpSetGlobalVar_TEXT_select_area(hv_TEXT_select_area);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Text_Angle", out hv_TEXT_angle);
                ExpSetGlobalVar_TEXT_angle(hv_TEXT_angle);
                
                // Point diameter limits, spacing, count and total are published unchanged.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Min_Point_D", out hv_Min_Point_D);
                ExpSetGlobalVar_Min_Point_D(hv_Min_Point_D);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Max_Point_D", out hv_Max_Point_D);
                ExpSetGlobalVar_Max_Point_D(hv_Max_Point_D);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Point_d", out hv_Point_d);
                ExpSetGlobalVar_Point_d(hv_Point_d);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Point_N", out hv_Point_N);
                ExpSetGlobalVar_Point_N(hv_Point_N);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Point_Total", out hv_Point_Total);
                ExpSetGlobalVar_Point_Total(hv_Point_Total);

                // The surface area limit is published unchanged.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Surface_A", out hv_Surface_A);
                ExpSetGlobalVar_Surface_A(hv_Surface_A);

                // Line length and width limits, spacing, count and total are published unchanged.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Min_Line_L", out hv_Min_Line_L);
                ExpSetGlobalVar_Min_Line_L(hv_Min_Line_L);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Max_Line_L", out hv_Max_Line_L);
                ExpSetGlobalVar_Max_Line_L(hv_Max_Line_L);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Min_Line_W", out hv_Min_Line_W);
                ExpSetGlobalVar_Min_Line_W(hv_Min_Line_W);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Max_Line_W", out hv_Max_Line_W);
                ExpSetGlobalVar_Max_Line_W(hv_Max_Line_W);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Line_d", out hv_Line_d);
                ExpSetGlobalVar_Line_d(hv_Line_d);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Line_N", out hv_Line_N);
                ExpSetGlobalVar_Line_N(hv_Line_N);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Line_Total", out hv_Line_Total);
                ExpSetGlobalVar_Line_Total(hv_Line_Total);

                // Both cluster settings are published unchanged.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Cluster", out hv_Cluster);
                ExpSetGlobalVar_Cluster(hv_Cluster);
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_Line_Cluster", out hv_Line_Cluster);
                ExpSetGlobalVar_Line_Cluster(hv_Line_Cluster);
                // IgnoreLight is read back near the end of the chain. Any nonzero value removes
                // Head_part_region from every defect component.
                HOperatorSet.GetDictTuple(dictSolution1, "DOWN_IgnoreLight", out hv_IgnoreLight);
                ExpSetGlobalVar_IgnoreLight(hv_IgnoreLight);

                //平均灰度与头部平均灰度
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Element 0 becomes mean_gray. It is the fill value for every PaintRegion call
                    // below and the base of threshold_2d_max.
                    hv_mean_gray = hv_mean_gray_all.TupleSelect(0);
                }
                // Publishing mean_gray here is required before the threshold sum further down,
                // which reads it back through the getter.
                ExpSetGlobalVar_mean_gray(hv_mean_gray);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Element 1 becomes head_mean_gray. Index 1 is why DOWN_Mean_gray needs at
                    // least two elements.
                    hv_head_mean_gray = hv_mean_gray_all.TupleSelect(1);
                }
                ExpSetGlobalVar_head_mean_gray(hv_head_mean_gray);

                //尺寸换算为像素
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The size is divided by Pixel_eq from the global and written back to the same
                    // global. A width of 60 with Pixel_eq 0.05 becomes 1200 pixels. The raw value
                    // was re-read from the dictionary earlier in this call, so repeated calls
                    // never divide an already-converted value.
                    hv_width_of_glass = ExpGetGlobalVar_width_of_glass() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_width_of_glass(hv_width_of_glass);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Same conversion for the height: 40 with Pixel_eq 0.05 becomes 800 pixels.
                    hv_height_of_glass = ExpGetGlobalVar_height_of_glass() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_height_of_glass(hv_height_of_glass);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The serious radius is converted the same way: 0.5 with Pixel_eq 0.05 becomes
                    // 10 pixels.
                    hv_serious_region_inner_radius_min = ExpGetGlobalVar_serious_region_inner_radius_min() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_serious_region_inner_radius_min(hv_serious_region_inner_radius_min);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The light-region height is converted to pixels the same way.
                    hv_height_of_light_region = ExpGetGlobalVar_height_of_light_region() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_height_of_light_region(hv_height_of_light_region);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The light-region thickness is converted to pixels the same way.
                    hv_thickness_of_light_region = ExpGetGlobalVar_thickness_of_light_region() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_thickness_of_light_region(hv_thickness_of_light_region);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Elements 0 and 1 are scaled separately and joined back into a two-element
                    // tuple. For example, [0.2, 0.4] with Pixel_eq 0.05 becomes [4, 8]. Any
                    // elements past index 1 are not carried over.
                    hv_anti_boundry_size = (ExpGetGlobalVar_anti_boundry_size().TupleSelect(0) / ExpGetGlobalVar_Pixel_eq()).TupleConcat(ExpGetGlobalVar_anti_boundry_size().TupleSelect(1) / ExpGetGlobalVar_Pixel_eq());
                }
                ExpSetGlobalVar_anti_boundry_size(hv_anti_boundry_size);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The threshold is the mean gray plus 25, so a mean of 100 gives 125. It is
                    // published under threshold_2d_max, which is not a dictionary key.
                    hv_threshold_gray = ExpGetGlobalVar_mean_gray() + 25;
                }
                ExpSetGlobalVar_threshold_2d_max(hv_threshold_gray);

                // This value and the zoom factor below are fixed here rather than read from the
                // dictionary, so the parameter set cannot change them.
                hv_hole_dilation = 15.5;
                ExpSetGlobalVar_hole_dilation(hv_hole_dilation);

                hv_zoom_factor = 0.25;
                ExpSetGlobalVar_zoom_factor(hv_zoom_factor);

                //各模板及roi的加载与检查
                //模板信息只有两中: ndarray 和 handle
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_HOLE_model_type.Dispose();
                    // Entry 1 holds the HOLE model. The type code is compared with 16 further
                    // down; per the note above, a model is stored either as an array or as a
                    // handle, and only the handle case enables the HOLE step.
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(1), out hv_HOLE_model_type);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_IR_model_type.Dispose();
                    // Entry 2 holds the IR model, checked the same way.
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(2), out hv_IR_model_type);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_TEXT_model_type.Dispose();
                    // Entry 3 holds the TEXT model, checked the same way.
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(3), out hv_TEXT_model_type);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_LISTEN_model_type.Dispose();
                    // Entry 4 holds the LISTEN model, checked the same way.
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(4), out hv_LISTEN_model_type);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_CAMHOLE_model_type.Dispose();
                    // Entry 5 holds the CAMHOLE model, checked the same way.
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(5), out hv_CAMHOLE_model_type);
                }

                // Outputs are disposed and recreated here. A stage the chain never reaches leaves
                // its outputs as empty regions, empty tuples and zero counts.
                ho_Inkpart_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Inkpart_region);
                ho_Defect_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Defect_region);
                ho_Point_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Point_region);
                ho_Line_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Line_region);
                ho_Surface_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Surface_region);
                ho_Boundary_error_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Boundary_error_region);
                ho_IR_error_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_IR_error_region);
                ho_Text_error_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Text_error_region);
                ho_Other_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Other_region);
                ho_Serious_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Serious_region);
                hv_Points_Rows.Dispose();
                hv_Points_Rows = new HTuple();
                hv_Points_Columns.Dispose();
                hv_Points_Columns = new HTuple();
                hv_Points_Areas.Dispose();
                hv_Points_Areas = new HTuple();
                hv_Points_Dias.Dispose();
                hv_Points_Dias = new HTuple();
                hv_Points_Nums.Dispose();
                // Counts start at 0 rather than empty, so a stop before statistics still reports a
                // numeric zero for each class.
                hv_Points_Nums = 0;
                hv_Points_Ras.Dispose();
                hv_Points_Ras = new HTuple();
                hv_Points_Rbs.Dispose();
                hv_Points_Rbs = new HTuple();
                hv_Lines_Rows.Dispose();
                hv_Lines_Rows = new HTuple();
                hv_Lines_Columns.Dispose();
                hv_Lines_Columns = new HTuple();
                hv_Lines_Areas.Dispose();
                hv_Lines_Areas = new HTuple();
                hv_Lines_Lengths.Dispose();
                hv_Lines_Lengths = new HTuple();
                hv_Lines_Nums.Dispose();
                hv_Lines_Nums = 0;
                hv_Surfaces_Rows.Dispose();
                hv_Surfaces_Rows = new HTuple();
                hv_Surfaces_Columns.Dispose();
                hv_Surfaces_Columns = new HTuple();
                hv_Surfaces_Areas.Dispose();
                hv_Surfaces_Areas = new HTuple();
                hv_Surfaces_Dias.Dispose();
                hv_Surfaces_Dias = new HTuple();
                hv_Surfaces_Nums.Dispose();
                hv_Surfaces_Nums = 0;
                hv_Surfaces_Ras.Dispose();
                hv_Surfaces_Ras = new HTuple();
                hv_Surfaces_Rbs.Dispose();
                hv_Surfaces_Rbs = new HTuple();
                hv_Surfaces_Phis.Dispose();
                hv_Surfaces_Phis = new HTuple();
                hv_Boundary_errors_Rows.Dispose();
                hv_Boundary_errors_Rows = new HTuple();
                hv_Boundary_errors_Columns.Dispose();
                hv_Boundary_errors_Columns = new HTuple();
                hv_Boundary_errors_Nums.Dispose();
                hv_Boundary_errors_Nums = 0;
                hv_IR_errors_Rows.Dispose();
                hv_IR_errors_Rows = new HTuple();
                hv_IR_errors_Columns.Dispose();
                hv_IR_errors_Columns = new HTuple();
                hv_IR_errors_Areas.Dispose();
                hv_IR_errors_Areas = new HTuple();
                hv_IR_errors_Nums.Dispose();
                hv_IR_errors_Nums = 0;
                hv_Text_errors_Rows.Dispose();
                hv_Text_errors_Rows = new HTuple();
                hv_Text_errors_Columns.Dispose();
                hv_Text_errors_Columns = new HTuple();
                hv_Text_errors_Areas.Dispose();
                hv_Text_errors_Areas = new HTuple();
                hv_Text_errors_Nums.Dispose();
                hv_Text_errors_Nums = 0;
                hv_Others_Rows.Dispose();
                hv_Others_Rows = new HTuple();
                hv_Others_Columns.Dispose();
                hv_Others_Columns = new HTuple();
                hv_Others_Areas.Dispose();
                hv_Others_Areas = new HTuple();
                hv_Others_Dias.Dispose();
                hv_Others_Dias = new HTuple();
                hv_Others_Nums.Dispose();
                hv_Others_Nums = 0;
                hv_Others_Ras.Dispose();
                hv_Others_Ras = new HTuple();
                hv_Others_Rbs.Dispose();
                hv_Others_Rbs = new HTuple();
                hv_Others_Phis.Dispose();
                hv_Others_Phis = new HTuple();
                hv_Pic_State.Dispose();
                // Pic_State starts at 1, but Error_detect overwrites it. Only the value 1 lets the
                // chain continue.
                hv_Pic_State = 1;
                hv_Seriouss_Rows.Dispose();
                hv_Seriouss_Rows = new HTuple();
                hv_Seriouss_Columns.Dispose();
                hv_Seriouss_Columns = new HTuple();
                hv_Seriouss_Areas.Dispose();
                hv_Seriouss_Areas = new HTuple();
                hv_Seriouss_Nums.Dispose();
                hv_Seriouss_Nums = 0;
                hv_Serious_Flag.Dispose();
                // A Serious_Flag of 0 means nothing serious was found. Judge_big_break overwrites
                // it on the main path.
                hv_Serious_Flag = 0;

                //主体检测函数
                hv_border_flag.Dispose();
                // The fixed value 2 is passed unchanged to Error_detect, Match_boundry,
                // Cut_coincide, Get_crossover_region, Create_standard_edge, Extract_boundry_break
                // and Extract_crossover_defects.
                hv_border_flag = 2;

                //图像预处理
                ho_ImageReduced.Dispose();
                // The old object is disposed before each out call, because the out parameter
                // replaces the reference and the earlier object would otherwise stay alive. Every
                // stage below reads ImageReduced, except the text defect step, which reads the
                // original ho_Image.
                PRE_processing(ho_Image, out ho_ImageReduced);

                //瑕疵分割
                ho_err_region1.Dispose();
                hv_Pic_State.Dispose();
                // err_region1 is reused by Extract_2d_edge, Judge_big_break, Cut_coincide,
                // Extract_TEXT_defect and Extract_crossover_defects. If Pic_State is not 1, the
                // method skips the whole chain and returns normally with the reset outputs and the
                // state that Error_detect set.
                Error_detect(ho_ImageReduced, out ho_err_region1, hv_border_flag, out hv_Pic_State);
                ////建模和匹配外边缘
                if ((int)(new HTuple(hv_Pic_State.TupleEqual(1))) != 0)
                {
                    ho_Out_parts_region12.Dispose();
                    ho_Out_parts_region23.Dispose();
                    hv_broken_flag.Dispose();
                    // Match_boundry yields two outer-part regions. region12 is used only for
                    // serious judging, while region23 later limits which defects are kept. A
                    // broken_flag other than 1 throws.
                    Match_boundry(ho_ImageReduced, out ho_Out_parts_region12, out ho_Out_parts_region23, hv_border_flag, out hv_broken_flag);

                    if ((int)(new HTuple(hv_broken_flag.TupleEqual(1))) != 0)
                    {
                        ////顶部字体
                        if ((int)(new HTuple(ExpGetGlobalVar_type_of_glass().TupleEqual(0))) != 0)
                        {
                            ho_certain_text_region.Dispose();
                            // Only glass type 0 extracts this region. It is then passed to
                            // Judge_big_break, Cut_coincide, Extract_boundry_break and
                            // Extract_crossover_defects.
                            Extract_2d_edge(ho_ImageReduced, ho_err_region1, out ho_certain_text_region);
                        }
                        else
                        {
                            ho_certain_text_region.Dispose();
                            // Other types get an empty region, so every later call that takes
                            // certain_text_region still receives a valid object.
                            HOperatorSet.GenEmptyRegion(out ho_certain_text_region);
                        }
                        ////严重缺陷判定
                        ho_Serious_region.Dispose();
                        hv_Seriouss_Rows.Dispose();
                        hv_Seriouss_Columns.Dispose();
                        hv_Seriouss_Areas.Dispose();
                        hv_Seriouss_Nums.Dispose();
                        hv_Serious_Flag.Dispose();
                        // If Serious_Flag comes back as anything but 0, only the serious outputs
                        // are filled. The method then returns with every other output as reset,
                        // and no exception is thrown.
                        Judge_big_break(ho_err_region1, ho_Out_parts_region12, ho_certain_text_region, out ho_Serious_region, out hv_Seriouss_Rows, out hv_Seriouss_Columns, out hv_Seriouss_Areas, out hv_Seriouss_Nums, out hv_Serious_Flag);
                        if ((int)(new HTuple(hv_Serious_Flag.TupleEqual(0))) != 0)
                        {
                            ////轮廓线处理
                            ho_Not_crossover_part_region.Dispose();
                            ho_ink_part_region.Dispose();
                            hv_ok_region_flag.Dispose();
                            hv_all_flag.Dispose();
                            // ink_part_region feeds Get_crossover_region, Get_LH_P_S,
                            // Extract_anti_region, Extract_head_of_glass and Create_standard_edge.
                            // ok_region_flag and all_flag are passed to several of those later
                            // calls.
                            Cut_coincide(ho_ImageReduced, ho_err_region1, ho_certain_text_region, out ho_Not_crossover_part_region, out ho_ink_part_region, hv_border_flag, out hv_ok_region_flag, out hv_all_flag);
                            ////提取crossover_region
                            ho_Head_part_region.Dispose();
                            hv_crossover_flag.Dispose();
                            // Head_part_region is used by Extract_head_of_glass, Extract_inkpart
                            // and Extract_crossover_defects. It is also subtracted from the dust
                            // region, and from the defects when IgnoreLight is set.
                            Get_crossover_region(ho_Not_crossover_part_region, ho_ink_part_region, out ho_Head_part_region, hv_ok_region_flag, hv_all_flag, hv_border_flag, out hv_crossover_flag);
                            ////提出镜面区域
                            hv_Rows.Dispose();
                            hv_Columns.Dispose();
                            hv_LH_P.Dispose();
                            hv_LH_S.Dispose();
                            Get_LH_P_S(ho_ink_part_region, out hv_Rows, out hv_Columns, out hv_LH_P, out hv_LH_S);
                            // The anti region is extracted only when LH_S is greater than 0. Zero
                            // or a negative value leaves it empty for Extract_boundry_break.
                            if ((int)(new HTuple(hv_LH_S.TupleGreater(0))) != 0)
                            {
                                ho_anti_region.Dispose();
                                Extract_anti_region(ho_ink_part_region, out ho_anti_region, hv_LH_S, hv_crossover_flag, hv_all_flag);
                            }
                            else
                            {
                                ho_anti_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_anti_region);
                            }
                            //提取头部区域
                            ho_head_edge.Dispose();
                            ho_bod_edge.Dispose();
                            // head_edge is an image that the template steps below read in order.
                            // HOLE, IR, LISTEN and CAMHOLE each paint their matched area into it
                            // with mean_gray, so each later match runs on an image where the
                            // earlier features are already filled. bod_edge goes to
                            // Extract_inkpart_defects.
                            Extract_head_of_glass(ho_ImageReduced, ho_ink_part_region, ho_Head_part_region, out ho_head_edge, out ho_bod_edge, hv_all_flag);
                            //提取HOLE区域并去除
                            if ((int)(new HTuple(hv_HOLE_model_type.TupleEqual(16))) != 0)
                            {
                                ho_HOLE_region.Dispose();
                                hv_exist_HOLE.Dispose();
                                Extract_HOLE_region(ho_head_edge, out ho_HOLE_region, out hv_exist_HOLE);
                                if ((int)(new HTuple(hv_exist_HOLE.TupleEqual(1))) != 0)
                                {
                                    HObject ExpTmpOutVar_0;
                                    // PaintRegion with "fill" writes mean_gray over the whole hole
                                    // area. The result goes to a temporary because input and
                                    // output are the same variable; the old image is disposed only
                                    // after the new one exists.
                                    HOperatorSet.PaintRegion(ho_HOLE_region, ho_head_edge, out ExpTmpOutVar_0, ExpGetGlobalVar_mean_gray(), "fill");
                                    ho_head_edge.Dispose();
                                    ho_head_edge = ExpTmpOutVar_0;
                                }
                                else
                                {
                                    // A handle model that finds no match aborts the whole
                                    // inspection. The catch block then cancels cts before
                                    // rethrowing.
                                    throw new HalconException("HOLE匹配错误");
                                }
                            }
                            else
                            {
                                ho_HOLE_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_HOLE_region);
                            }
                            //提取IR区域并去除
                            if ((int)(new HTuple(hv_IR_model_type.TupleEqual(16))) != 0)
                            {
                                ho_IR_region.Dispose();
                                hv_exist_IR.Dispose();
                                // IR matching runs on head_edge after the hole area has already
                                // been filled.
                                Extract_IR_region(ho_head_edge, out ho_IR_region, out hv_exist_IR);
                                if ((int)(new HTuple(hv_exist_IR.TupleEqual(1))) != 0)
                                {
                                    ho_IR_defect_region.Dispose();
                                    // IR defects are taken from ImageReduced, which painting never
                                    // changes. They are converted into the IR error outputs before
                                    // the IR area is painted over.
                                    Extract_IR_defect(ho_ImageReduced, ho_IR_region, out ho_IR_defect_region);
                                    ho_IR_error_region.Dispose();
                                    hv_IR_errors_Rows.Dispose();
                                    hv_IR_errors_Columns.Dispose();
                                    hv_IR_errors_Areas.Dispose();
                                    hv_IR_errors_Nums.Dispose();
                                    IR_defect_to_IR_error(ho_IR_defect_region, out ho_IR_error_region, out hv_IR_errors_Rows, out hv_IR_errors_Columns, out hv_IR_errors_Areas, out hv_IR_errors_Nums);
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.PaintRegion(ho_IR_region, ho_head_edge, out ExpTmpOutVar_0, ExpGetGlobalVar_mean_gray(), "fill");
                                    ho_head_edge.Dispose();
                                    ho_head_edge = ExpTmpOutVar_0;
                                }
                                else
                                {
                                    throw new HalconException("IR匹配错误");
                                }
                            }
                            else
                            {
                                ho_IR_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_IR_region);
                            }
                            //提取TEXT区域并去除
                            if ((int)(new HTuple(hv_TEXT_model_type.TupleEqual(16))) != 0)
                            {
                                ho_TEXT_region.Dispose();
                                ho_TEXT_border_region.Dispose();
                                ho_TEXT_no_hole_region.Dispose();
                                hv_exist_TEXT.Dispose();
                                // Text extraction returns three regions: TEXT_region joins the
                                // feature union, the border region drives defect extraction, and
                                // the no-hole region widens region23. Unlike the other features,
                                // text is not painted into head_edge.
                                Extract_TEXT_region(ho_head_edge, out ho_TEXT_region, out ho_TEXT_border_region, out ho_TEXT_no_hole_region, out hv_exist_TEXT);
                                if ((int)(new HTuple(hv_exist_TEXT.TupleEqual(1))) != 0)
                                {
                                    //提取TEXT_defect 并转换为TEXT_error区域
                                    ho_TEXT_defect_region.Dispose();
                                    hv_Text_Angle_Offset.Dispose();
                                    // Defect extraction reads the original image together with
                                    // err_region1. It also sets Text_Angle_Offset, which otherwise
                                    // stays empty.
                                    Extract_TEXT_defect(ho_Image, ho_TEXT_region, ho_TEXT_border_region, ho_err_region1, out ho_TEXT_defect_region, out hv_Text_Angle_Offset);
                                    ho_Text_error_region.Dispose();
                                    hv_Text_errors_Rows.Dispose();
                                    hv_Text_errors_Columns.Dispose();
                                    hv_Text_errors_Areas.Dispose();
                                    hv_Text_errors_Nums.Dispose();
                                    // Converting the text defects fills all four Text_errors
                                    // outputs and Text_error_region, which is appended to
                                    // Defect_region at the end.
                                    TEXT_defect_to_TEXT_error(ho_TEXT_defect_region, out ho_Text_error_region, out hv_Text_errors_Rows, out hv_Text_errors_Columns, out hv_Text_errors_Areas, out hv_Text_errors_Nums);
                                    ////匹配文字区域加入
                                    {
                                        HObject ExpTmpOutVar_0;
                                        // Adding the matched text area to region23 keeps defects
                                        // lying there when Defect_region is intersected with
                                        // region23 later.
                                        HOperatorSet.Union2(ho_Out_parts_region23, ho_TEXT_no_hole_region, out ExpTmpOutVar_0);
                                        ho_Out_parts_region23.Dispose();
                                        ho_Out_parts_region23 = ExpTmpOutVar_0;
                                    }
                                    ////对新region处理去除零碎类
                                    {
                                        HObject ExpTmpOutVar_0;
                                        // Union1 merges the combined pieces into a single region
                                        // before region23 is used as the mask for kept defects.
                                        HOperatorSet.Union1(ho_Out_parts_region23, out ExpTmpOutVar_0);
                                        ho_Out_parts_region23.Dispose();
                                        ho_Out_parts_region23 = ExpTmpOutVar_0;
                                    }
                                }
                                else
                                {
                                    throw new HalconException("TEXT匹配错误");
                                }
                            }
                            else
                            {
                                // Without a text handle model, both text regions are empty. The
                                // text error outputs stay as reset, and region23 is not widened.
                                ho_TEXT_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_TEXT_region);
                                ho_TEXT_no_hole_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_TEXT_no_hole_region);
                            }
                            //提取LISTEN 偏移区域并保存 与孔中间区域 与孔镜面反射区域
                            if ((int)(new HTuple(hv_LISTEN_model_type.TupleEqual(16))) != 0)
                            {
                                ho_LISTEN_region.Dispose();
                                hv_exist_LISTEN.Dispose();
                                Extract_LISTEN_region(ho_head_edge, out ho_LISTEN_region, out hv_exist_LISTEN);//螺纹处鼻孔
                                if ((int)(new HTuple(hv_exist_LISTEN.TupleEqual(1))) != 0)
                                {
                                    // The anti region derived from the LISTEN match is passed to
                                    // both Extract_inkpart and Extract_inkpart_defects.
                                    ho_LISTEN_anti_region.Dispose();
                                    Extract_hole_anti_region(ho_LISTEN_region, out ho_LISTEN_anti_region);//反射区域
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.PaintRegion(ho_LISTEN_region, ho_head_edge, out ExpTmpOutVar_0, ExpGetGlobalVar_mean_gray(), "fill");//将 螺纹处鼻孔 填补到 head_edge
                                    ho_head_edge.Dispose();
                                    ho_head_edge = ExpTmpOutVar_0;
                                }
                                else
                                {
                                    throw new HalconException("LISTEN匹配错误");
                                }
                            }
                            else
                            {
                                // Both LISTEN regions are made empty, so the feature union and the
                                // two ink-part calls still get valid objects.
                                ho_LISTEN_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_LISTEN_region);
                                ho_LISTEN_anti_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_LISTEN_anti_region);
                            }
                            //提取CAMHOLE 偏移区域并去除
                            if ((int)(new HTuple(hv_CAMHOLE_model_type.TupleEqual(16))) != 0)
                            {
                                ho_CAMHOLE_region.Dispose();
                                hv_exist_CAMHOLE.Dispose();
                                // CAMHOLE matching runs last, on head_edge after every earlier
                                // feature has been painted over.
                                Extract_CAMHOLE_region(ho_head_edge, out ho_CAMHOLE_region, out hv_exist_CAMHOLE);
                                if ((int)(hv_exist_CAMHOLE) == 1)
                                {
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.PaintRegion(ho_CAMHOLE_region, ho_head_edge, out ExpTmpOutVar_0, ExpGetGlobalVar_mean_gray(), "fill");
                                    ho_head_edge.Dispose();
                                    ho_head_edge = ExpTmpOutVar_0;
                                }
                                else
                                {
                                    throw new HalconException("CAMHOLE匹配错误");
                                }
                            }
                            else
                            {
                                ho_CAMHOLE_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_CAMHOLE_region);
                            }

                            //对hole相关区域进行整合
                            ho_part_no_hole_region.Dispose();
                            // The union of all five feature regions. Features whose steps were
                            // skipped contribute empty regions, so only the matched features end
                            // up in part_no_hole_region.
                            Union_all_hole_and_logo_region(ho_HOLE_region, ho_IR_region, ho_TEXT_region, ho_LISTEN_region, ho_CAMHOLE_region, out ho_part_no_hole_region);

                            //提取亮带区域
                            ho_Standard_edge.Dispose();
                            ho_standard_bod_edge.Dispose();
                            ho_standard_head_edge.Dispose();
                            // Standard_edge feeds Extract_boundry_break. The body and head
                            // standard edges feed Extract_inkpart.
                            Create_standard_edge(ho_ImageReduced, ho_ink_part_region, out ho_Standard_edge, out ho_standard_bod_edge, out ho_standard_head_edge, hv_all_flag, hv_border_flag);
                            //获取亮带区域
                            ho_Inkpart_region.Dispose();
                            // Inkpart_region is an output and is filled only on this path. Every
                            // early stop leaves it empty.
                            Extract_inkpart(ho_Head_part_region, ho_part_no_hole_region, ho_standard_bod_edge, ho_standard_head_edge, ho_LISTEN_anti_region, out ho_Inkpart_region);
                            //提取亮带缺陷
                            ho_inkpart_defect_region.Dispose();
                            // Ink-part defects are searched within Inkpart_region using bod_edge
                            // and the LISTEN anti region. The result feeds Union_all_defect.
                            Extract_inkpart_defects(ho_ImageReduced, ho_Inkpart_region, ho_bod_edge, ho_LISTEN_anti_region, out ho_inkpart_defect_region);

                            ho_dust_region.Dispose();
                            ho_definitly_not_TEXT_defect_region.Dispose();
                            // Of the two regions returned here, only dust_region flows onward into
                            // the defect merge.
                            Extract_boundry_break(ho_ImageReduced, ho_Standard_edge,
                               ho_anti_region, ho_certain_text_region, out ho_dust_region, out ho_definitly_not_TEXT_defect_region,
                               hv_border_flag, hv_ok_region_flag, hv_all_flag);

                            {
                                HObject ExpTmpOutVar_0;
                                // Dust pixels inside Head_part_region are dropped. That area is
                                // handled by Extract_crossover_defects, which receives
                                // Head_part_region.
                                HOperatorSet.Difference(ho_dust_region, ho_Head_part_region, out ExpTmpOutVar_0);
                                ho_dust_region.Dispose();
                                ho_dust_region = ExpTmpOutVar_0;
                            }
                            //提取crossover缺陷
                            ho_crossover_defect_region.Dispose();
                            // Crossover defects are searched within Head_part_region, using
                            // err_region1 and certain_text_region.
                            Extract_crossover_defects(ho_ImageReduced, ho_Head_part_region, ho_err_region1,
                                ho_certain_text_region, out ho_crossover_defect_region, hv_border_flag);
                            //将所有likecase region union
                            ho_Defect_region.Dispose();
                            ho_surface_no_defect_region.Dispose();
                            // Union_all_defect merges the ink-part, dust and crossover defects
                            // into Defect_region. It also returns surface_no_defect_region, which
                            // is turned into boundary errors next.
                            Union_all_defect(ho_ImageReduced, ho_inkpart_defect_region, ho_dust_region, ho_crossover_defect_region, out ho_Defect_region, out ho_surface_no_defect_region);
                            ho_Boundary_error_region.Dispose();
                            hv_Boundary_errors_Rows.Dispose();
                            hv_Boundary_errors_Columns.Dispose();
                            hv_Boundary_errors_Nums.Dispose();
                            // Fills the boundary error outputs. The region is appended to
                            // Defect_region only after classification, so boundary errors are
                            // never classified as points, lines or surfaces.
                            Break_to_Boundary_error(ho_surface_no_defect_region, out ho_Boundary_error_region, out hv_Boundary_errors_Rows, out hv_Boundary_errors_Columns, out hv_Boundary_errors_Nums);

                            {
                                HObject ExpTmpOutVar_0;
                                // Only defect pixels inside region23 survive, and region23 may now
                                // include the text area. A blob lying half outside region23 is cut
                                // down to its inside half.
                                HOperatorSet.Intersection(ho_Out_parts_region23, ho_Defect_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                // Connection splits the kept pixels into separate components, so
                                // classification and statistics see each blob on its own.
                                HOperatorSet.Connection(ho_Defect_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                            ////添加解除屏蔽光带的功能
                            if ((int)(ExpGetGlobalVar_IgnoreLight()) != 0)
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Difference(ho_Defect_region, ho_Head_part_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }

                            ////defect 分类
                            ho_Point_region.Dispose();
                            ho_Line_region.Dispose();
                            ho_Surface_region.Dispose();
                            ho_Break_region.Dispose();
                            ho_Other_region.Dispose();

                            // Classification spreads the components over the point, line, surface,
                            // break and other regions. Point, line, surface and other leave this
                            // method as outputs.
                            Defect_Classification(ho_ImageReduced, ho_Defect_region, out ho_Point_region, out ho_Line_region,
                                out ho_Surface_region, out ho_Break_region, out ho_Other_region);

                            //point 统计
                            hv_Points_Nums.Dispose();
                            hv_Points_Rows.Dispose();
                            hv_Points_Columns.Dispose();
                            hv_Points_Areas.Dispose();
                            hv_Points_Dias.Dispose();
                            hv_Points_Ras_temp.Dispose();
                            hv_Points_Ras.Dispose();
                            hv_Points_Rbs.Dispose();
                            hv_Points_Phis.Dispose();
                            hv_Points_Lengths.Dispose();
                            // Statistics are computed before the Union1 calls below, while each
                            // class still holds its separate components; merging first would leave
                            // a single region per class. Ras_temp and Lengths stay local for
                            // points.
                            DefectRegions_Info(ho_ImageReduced, ho_Point_region, out hv_Points_Nums,
                                out hv_Points_Rows, out hv_Points_Columns, out hv_Points_Areas,
                                out hv_Points_Dias, out hv_Points_Ras_temp, out hv_Points_Ras,
                                out hv_Points_Rbs, out hv_Points_Phis, out hv_Points_Lengths);
                            //line 统计
                            hv_Lines_Nums.Dispose();
                            hv_Lines_Rows.Dispose();
                            hv_Lines_Columns.Dispose();
                            hv_Lines_Areas.Dispose();
                            hv_Lines_Dias.Dispose();
                            hv_Lines_Ras_temp.Dispose();
                            hv_Lines_Ras.Dispose();
                            hv_Lines_Rbs.Dispose();
                            hv_Lines_Phis.Dispose();
                            hv_Lines_Lengths.Dispose();
                            // For lines, only the count, rows, columns, areas and lengths are
                            // outputs. The diameters, axes and angles go into locals.
                            DefectRegions_Info(ho_ImageReduced, ho_Line_region, out hv_Lines_Nums,
                                out hv_Lines_Rows, out hv_Lines_Columns, out hv_Lines_Areas,
                                out hv_Lines_Dias, out hv_Lines_Ras_temp, out hv_Lines_Ras, out hv_Lines_Rbs,
                                out hv_Lines_Phis, out hv_Lines_Lengths);
                            //surface 统计
                            hv_Surfaces_Nums.Dispose();
                            hv_Surfaces_Rows.Dispose();
                            hv_Surfaces_Columns.Dispose();
                            hv_Surfaces_Areas.Dispose();
                            hv_Surfaces_Dias.Dispose();
                            hv_Surfaces_Ras_temp.Dispose();
                            hv_Surfaces_Ras.Dispose();
                            hv_Surfaces_Rbs.Dispose();
                            hv_Surfaces_Phis.Dispose();
                            hv_Surfaces_Lengths.Dispose();
                            // For surfaces, every result except Ras_temp and Lengths is an output.
                            DefectRegions_Info(ho_ImageReduced, ho_Surface_region, out hv_Surfaces_Nums,
                                out hv_Surfaces_Rows, out hv_Surfaces_Columns, out hv_Surfaces_Areas,
                                out hv_Surfaces_Dias, out hv_Surfaces_Ras_temp, out hv_Surfaces_Ras,
                                out hv_Surfaces_Rbs, out hv_Surfaces_Phis, out hv_Surfaces_Lengths);
                            //defect_1
                            {
                                HObject ExpTmpOutVar_0;
                                // After statistics, each class is merged into one region for
                                // display-style output.
                                HOperatorSet.Union1(ho_Point_region, out ExpTmpOutVar_0);
                                ho_Point_region.Dispose();
                                ho_Point_region = ExpTmpOutVar_0;
                            }
                            //defect_2
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Union1(ho_Line_region, out ExpTmpOutVar_0);
                                ho_Line_region.Dispose();
                                ho_Line_region = ExpTmpOutVar_0;
                            }
                            //Defect 3
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Union1(ho_Surface_region, out ExpTmpOutVar_0);
                                ho_Surface_region.Dispose();
                                ho_Surface_region = ExpTmpOutVar_0;
                            }
                            //other region
                            {
                                HObject ExpTmpOutVar_0;
                                // The other-class components are merged into one region in the
                                // same way.
                                HOperatorSet.Union1(ho_Other_region, out ExpTmpOutVar_0);
                                ho_Other_region.Dispose();
                                ho_Other_region = ExpTmpOutVar_0;
                            }
                            //all error region
                            //Defect Region所有的缺陷
                            {
                                HObject ExpTmpOutVar_0;
                                // The boundary, IR and text error regions are appended to the
                                // classified defects. Error regions whose steps were skipped
                                // remain the reset empties, so the concatenation still succeeds.
                                HOperatorSet.ConcatObj(ho_Defect_region, ho_Boundary_error_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.ConcatObj(ho_Defect_region, ho_IR_error_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.ConcatObj(ho_Defect_region, ho_Text_error_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                // Union1 followed by Connection re-splits the combined set. Pieces
                                // from different sources that overlap or touch come out as one
                                // component; for example, a line defect touching an IR error forms
                                // a single region.
                                HOperatorSet.Union1(ho_Defect_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Connection(ho_Defect_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                        }
                    }
                    else
                    {
                        //无匹配到
                        throw new HalconException("外轮廓匹配错误");
                    }
                }
                // Normal exit: every local is released, while the outputs stay alive for the
                // caller.
                ho_ImageReduced.Dispose();
                ho_err_region1.Dispose();
                ho_Out_parts_region12.Dispose();
                ho_Out_parts_region23.Dispose();
                ho_certain_text_region.Dispose();
                ho_Not_crossover_part_region.Dispose();
                ho_ink_part_region.Dispose();
                ho_Head_part_region.Dispose();
                ho_anti_region.Dispose();
                ho_head_edge.Dispose();
                ho_bod_edge.Dispose();
                ho_HOLE_region.Dispose();
                ho_IR_region.Dispose();
                ho_IR_defect_region.Dispose();
                ho_TEXT_region.Dispose();
                ho_TEXT_border_region.Dispose();
                ho_TEXT_no_hole_region.Dispose();
                ho_TEXT_defect_region.Dispose();
                ho_LISTEN_region.Dispose();
                ho_LISTEN_anti_region.Dispose();
                ho_CAMHOLE_region.Dispose();
                ho_part_no_hole_region.Dispose();
                ho_Standard_edge.Dispose();
                ho_standard_bod_edge.Dispose();
                ho_standard_head_edge.Dispose();
                ho_inkpart_defect_region.Dispose();
                ho_dust_region.Dispose();
                ho_definitly_not_TEXT_defect_region.Dispose();
                ho_crossover_defect_region.Dispose();
                ho_surface_no_defect_region.Dispose();
                ho_Break_region.Dispose();

                // Control tuples are released here as well. The pixel-scaled globals set above
                // remain in place after return.
                dictSolution1.Dispose();
                hv_mean_gray_all.Dispose();
                hv_HOLE_model_type.Dispose();
                hv_IR_model_type.Dispose();
                hv_TEXT_model_type.Dispose();
                hv_LISTEN_model_type.Dispose();
                hv_CAMHOLE_model_type.Dispose();
                hv_border_flag.Dispose();
                hv_broken_flag.Dispose();
                hv_ok_region_flag.Dispose();
                hv_all_flag.Dispose();
                hv_crossover_flag.Dispose();
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_LH_P.Dispose();
                hv_LH_S.Dispose();
                hv_exist_HOLE.Dispose();
                hv_exist_IR.Dispose();
                hv_exist_TEXT.Dispose();
                hv_exist_LISTEN.Dispose();
                hv_exist_CAMHOLE.Dispose();
                hv_Points_Ras_temp.Dispose();
                hv_Points_Lengths.Dispose();
                hv_Lines_Dias.Dispose();
                hv_Lines_Ras_temp.Dispose();
                hv_Lines_Ras.Dispose();
                hv_Lines_Rbs.Dispose();
                hv_Lines_Phis.Dispose();
                hv_Surfaces_Ras_temp.Dispose();
                hv_Surfaces_Lengths.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The failure path repeats the same releases. The local objects were all created
                // empty at the start, so disposing them here is valid at any stage.
                ho_ImageReduced.Dispose();
                ho_err_region1.Dispose();
                ho_Out_parts_region12.Dispose();
                ho_Out_parts_region23.Dispose();
                ho_certain_text_region.Dispose();
                ho_Not_crossover_part_region.Dispose();
                ho_ink_part_region.Dispose();
                ho_Head_part_region.Dispose();
                ho_anti_region.Dispose();
                ho_head_edge.Dispose();
                ho_bod_edge.Dispose();
                ho_HOLE_region.Dispose();
                ho_IR_region.Dispose();
                ho_IR_defect_region.Dispose();
                ho_TEXT_region.Dispose();
                ho_TEXT_border_region.Dispose();
                ho_TEXT_no_hole_region.Dispose();
                ho_TEXT_defect_region.Dispose();
                ho_LISTEN_region.Dispose();
                ho_LISTEN_anti_region.Dispose();
                ho_CAMHOLE_region.Dispose();
                ho_part_no_hole_region.Dispose();
                ho_Standard_edge.Dispose();
                ho_standard_bod_edge.Dispose();
                ho_standard_head_edge.Dispose();
                ho_inkpart_defect_region.Dispose();
                ho_dust_region.Dispose();
                ho_definitly_not_TEXT_defect_region.Dispose();
                ho_crossover_defect_region.Dispose();
                ho_surface_no_defect_region.Dispose();
                ho_Break_region.Dispose();

                dictSolution1.Dispose();
                hv_mean_gray_all.Dispose();
                hv_HOLE_model_type.Dispose();
                hv_IR_model_type.Dispose();
                hv_TEXT_model_type.Dispose();
                hv_LISTEN_model_type.Dispose();
                hv_CAMHOLE_model_type.Dispose();
                hv_border_flag.Dispose();
                hv_broken_flag.Dispose();
                hv_ok_region_flag.Dispose();
                hv_all_flag.Dispose();
                hv_crossover_flag.Dispose();
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_LH_P.Dispose();
                hv_LH_S.Dispose();
                hv_exist_HOLE.Dispose();
                hv_exist_IR.Dispose();
                hv_exist_TEXT.Dispose();
                hv_exist_LISTEN.Dispose();
                hv_exist_CAMHOLE.Dispose();
                hv_Points_Ras_temp.Dispose();
                hv_Points_Lengths.Dispose();
                hv_Lines_Dias.Dispose();
                hv_Lines_Ras_temp.Dispose();
                hv_Lines_Ras.Dispose();
                hv_Lines_Rbs.Dispose();
                hv_Lines_Phis.Dispose();
                hv_Surfaces_Ras_temp.Dispose();
                hv_Surfaces_Lengths.Dispose();
                // Only a HalconException reaches this block, including the match failures thrown
                // above. cts is cancelled before the exception is rethrown, so work sharing that
                // token source learns of the failure.
                cts.Cancel();
                throw HDevExpDefaultException;
            }

        }
    }
}
