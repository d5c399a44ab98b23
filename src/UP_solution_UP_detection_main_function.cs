/*
 * Runs one UP-face defect inspection on a glass image. It first copies the parameter dictionary
 * into class-level globals and converts physical sizes to pixels. It then runs a gated pipeline:
 * image-state check, outer-contour match, serious-break check, and segmentation into boundary,
 * crossover, head and logo areas. Logo areas are painted out of the head image one after another,
 * and IR and text areas are checked for their own faults. Ink, boundary and crossover defects are
 * merged, clipped, classified and measured, and then returned as connected blobs together with the
 * boundary, IR and text errors.
 */
using HalconDotNet;
using System.Threading;

namespace Elrinia
{
    partial class UP_solution
    {

        /**
         * @brief UP面隔棱镜缺陷检测
         */

        public void UP_detection_main_function(HObject ho_Image, CancellationTokenSource cts, out HObject ho_Inkpart_region, out HObject ho_Defect_region,
      out HObject ho_Point_region, out HObject ho_Line_region, out HObject ho_Surface_region, out HObject ho_Boundary_error_region,
      out HObject ho_IR_error_region, out HObject ho_Text_error_region, out HObject ho_Other_region, out HObject ho_Serious_region, HTuple hv_Param_DictHandle,
      out HTuple hv_Points_Rows, out HTuple hv_Points_Columns, out HTuple hv_Points_Areas,
      out HTuple hv_Points_Dias, out HTuple hv_Points_Nums, out HTuple hv_Points_Ras, out HTuple hv_Points_Rbs,
      out HTuple hv_Points_Phis, out HTuple hv_Lines_Rows, out HTuple hv_Lines_Columns, out HTuple hv_Lines_Areas,
      out HTuple hv_Lines_Lengths, out HTuple hv_Lines_Nums, out HTuple hv_Surfaces_Rows, out HTuple hv_Surfaces_Columns,
      out HTuple hv_Surfaces_Areas, out HTuple hv_Surfaces_Dias, out HTuple hv_Surfaces_Nums, out HTuple hv_Surfaces_Ras,
      out HTuple hv_Surfaces_Rbs, out HTuple hv_Surfaces_Phis, out HTuple hv_Boundary_errors_Rows, out HTuple hv_Boundary_errors_Columns,
      out HTuple hv_Boundary_errors_Nums, out HTuple hv_IR_errors_Rows, out HTuple hv_IR_errors_Columns, out HTuple hv_IR_errors_Areas,
      out HTuple hv_IR_errors_Nums, out HTuple hv_Text_Angle_Offset, out HTuple hv_Text_errors_Rows,
      out HTuple hv_Text_errors_Columns, out HTuple hv_Text_errors_Areas, out HTuple hv_Text_errors_Nums, out HTuple hv_Others_Rows,
      out HTuple hv_Others_Columns, out HTuple hv_Others_Areas, out HTuple hv_Others_Dias,
      out HTuple hv_Others_Nums, out HTuple hv_Others_Ras, out HTuple hv_Others_Rbs, out HTuple hv_Others_Phis,
      out HTuple hv_Pic_State, out HTuple hv_Seriouss_Rows, out HTuple hv_Seriouss_Columns,
      out HTuple hv_Seriouss_Areas, out HTuple hv_Seriouss_Nums, out HTuple hv_Serious_Flag)
        {

            // Local iconic variables 

            HObject ho_pattern_regions, ho_pre_image, ho_image_area;
            // These iconic locals start as null but each is replaced by an empty object before the
            // try block, so the Dispose calls on both exit paths always have an object to release.
            HObject ho_whole_region = null, ho_Search_Regions = null, ho_edge_2d = null;
            HObject ho_Surface_Region = null, ho_Buondary_Region = null, ho_crossover_region = null;
            HObject ho_Anti_region = null, ho_head_image = null, ho_head_region = null;
            HObject ho_HOLE_region_of_glass = null, ho_IR_region_of_glass = null, ho_IR_defect_regions = null;
            HObject ho_TEXT_region_of_glass = null, ho_Big_TEXT_region = null, ho_Big_TEXT_region_regions = null;
            HObject ho_TEXT_defect_regions = null, ho_LISTEN_region_of_glass = null, ho_LISTEN_anti_region = null;
            HObject ho_CAMHOLE_region_of_glass = null, ho_UnionAll_holes_and_logos = null;
            HObject ho_upper_edge_of_light_region = null, ho_upper_edge_of_glass = null, ho_lower_edge_of_glass = null;
            HObject ho_inkpart_defects = null, ho_Boundary_breaks = null, ho_Boundary_break_regions = null;
            HObject ho_crossover_defects = null, ho_whole_defects = null, ho_Surface_selected = null;

            // Local control variables 

            HTuple hv_shape_models = new HTuple(), hv_max_threshold = new HTuple();
            // Control locals start as empty tuples so that each Dispose before reassignment, and
            // in both exit paths, acts on an object. Names ending in an underscore hold values
            // used only inside this method: the working dictionary, the constant state flag passed
            // to helpers, and helper outputs that are not returned.
            HTuple hv_min_threshold = new HTuple(), hv_width_std = new HTuple();
            HTuple hv_height_std = new HTuple(), hv_serious_r = new HTuple();
            HTuple hv_serious_area_std = new HTuple(), hv_loght_h_std = new HTuple();
            HTuple hv_loght_thick_std = new HTuple(), hv_Anti_size_std = new HTuple();
            HTuple hv_type_std = new HTuple(), hv_mean_gray = new HTuple();
            HTuple hv_head_mean_gray = new HTuple(), hv_threshold_2d_max = new HTuple();
            HTuple hv_Pixel_eq = new HTuple(), hv_Edge_R_std = new HTuple();
            HTuple hv_IR_gray_std = new HTuple(), hv_IR_area_std = new HTuple();
            HTuple hv_TEXT_gray_std = new HTuple(), hv_TEXT_area_std = new HTuple();
            HTuple hv_TEXT_angle_std = new HTuple(), hv_hole_dilation = new HTuple();
            HTuple hv_Min_Point_D = new HTuple(), hv_Max_Point_D = new HTuple();
            HTuple hv_Point_d = new HTuple(), hv_Point_N = new HTuple();
            HTuple hv_Point_Total = new HTuple(), hv_Surface_A = new HTuple();
            HTuple hv_Min_Line_L = new HTuple(), hv_Max_Line_L = new HTuple();
            HTuple hv_Min_Line_W = new HTuple(), hv_Max_Line_W = new HTuple();
            HTuple hv_Line_d = new HTuple(), hv_Line_N = new HTuple();
            HTuple hv_Line_Total = new HTuple(), hv_Cluster = new HTuple();
            HTuple hv_Line_Cluster = new HTuple(), hv_Zoom_factor = new HTuple();
            HTuple hv_IgnoreLight = new HTuple(), hv_DictHandle_ = new HTuple();
            HTuple hv_light_H_std = new HTuple(), hv_Points_Phis_ = new HTuple();
            HTuple hv_HOLE_model_type = new HTuple(), hv_IR_model_type = new HTuple();
            HTuple hv_TEXT_model_type = new HTuple(), hv_LISTEN_model_type = new HTuple();
            HTuple hv_CAMHOLE_model_type = new HTuple(), hv_Pic_State_ = new HTuple();
            HTuple hv_Match_State = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_crossover_value = new HTuple();
            HTuple hv_Light_H = new HTuple(), hv_Light_P = new HTuple();
            HTuple hv_Light_S = new HTuple(), hv_Light_Num = new HTuple();
            HTuple hv_HOLE_present = new HTuple(), hv_IR_present = new HTuple();
            HTuple hv_TEXT_present = new HTuple(), hv_LISTEN_present = new HTuple();
            HTuple hv_CAMHOLE_present = new HTuple(), hv_Points_Areas_ = new HTuple();
            HTuple hv_Points_Lengths_ = new HTuple(), hv_Lines_Dias_ = new HTuple();
            HTuple hv_Lines_Areas_ = new HTuple(), hv_Lines_Ras_ = new HTuple();
            HTuple hv_Lines_Rbs_ = new HTuple(), hv_Lines_Phis_ = new HTuple();
            HTuple hv_Surfaces_Areas_ = new HTuple(), hv_Surfaces_Lengths_ = new HTuple();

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
            HOperatorSet.GenEmptyObj(out ho_pre_image);
            HOperatorSet.GenEmptyObj(out ho_image_area);
            HOperatorSet.GenEmptyObj(out ho_whole_region);
            HOperatorSet.GenEmptyObj(out ho_Search_Regions);
            HOperatorSet.GenEmptyObj(out ho_edge_2d);
            HOperatorSet.GenEmptyObj(out ho_Surface_Region);
            HOperatorSet.GenEmptyObj(out ho_Buondary_Region);
            HOperatorSet.GenEmptyObj(out ho_crossover_region);
            HOperatorSet.GenEmptyObj(out ho_Anti_region);
            HOperatorSet.GenEmptyObj(out ho_head_image);
            HOperatorSet.GenEmptyObj(out ho_head_region);
            HOperatorSet.GenEmptyObj(out ho_HOLE_region_of_glass);
            HOperatorSet.GenEmptyObj(out ho_IR_region_of_glass);
            HOperatorSet.GenEmptyObj(out ho_IR_defect_regions);
            HOperatorSet.GenEmptyObj(out ho_TEXT_region_of_glass);
            HOperatorSet.GenEmptyObj(out ho_Big_TEXT_region);
            HOperatorSet.GenEmptyObj(out ho_Big_TEXT_region_regions);
            HOperatorSet.GenEmptyObj(out ho_TEXT_defect_regions);
            HOperatorSet.GenEmptyObj(out ho_LISTEN_region_of_glass);
            HOperatorSet.GenEmptyObj(out ho_LISTEN_anti_region);
            HOperatorSet.GenEmptyObj(out ho_CAMHOLE_region_of_glass);
            HOperatorSet.GenEmptyObj(out ho_UnionAll_holes_and_logos);
            HOperatorSet.GenEmptyObj(out ho_upper_edge_of_light_region);
            HOperatorSet.GenEmptyObj(out ho_upper_edge_of_glass);
            HOperatorSet.GenEmptyObj(out ho_lower_edge_of_glass);
            HOperatorSet.GenEmptyObj(out ho_inkpart_defects);
            HOperatorSet.GenEmptyObj(out ho_Boundary_breaks);
            HOperatorSet.GenEmptyObj(out ho_Boundary_break_regions);
            HOperatorSet.GenEmptyObj(out ho_crossover_defects);
            HOperatorSet.GenEmptyObj(out ho_whole_defects);
            HOperatorSet.GenEmptyObj(out ho_Surface_selected);
            // Control outputs start as empty tuples here; inside the try they are set again, with
            // counts becoming 0 and the two state flags getting their defaults.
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
            // All work that allocates HALCON objects runs in this try, so the catch can release
            // the locals before it rethrows any HalconException, including the match errors this
            // method raises itself.
            try
            {
                hv_DictHandle_.Dispose();
                // The method works on a copy of the caller's dictionary, so the caller's handle is
                // left untouched; the copy is released on both exit paths.
                HOperatorSet.CopyDict(hv_Param_DictHandle, new HTuple(), new HTuple(), out hv_DictHandle_);
                // Each key is read and immediately stored through its ExpSetGlobalVar_ setter.
                // Because these globals are rewritten on every call, they carry this call's
                // values, not the previous image's. The ShapeModels tuple is indexed at positions
                // 1 to 5 further down, so it must hold at least six elements.
                HOperatorSet.GetDictTuple(hv_DictHandle_, "ShapeModels", out hv_shape_models);
                ExpSetGlobalVar_shape_models(hv_shape_models);
                // ShapeROIs is an iconic dictionary entry, which is why it is fetched with
                // GetDictObject instead of GetDictTuple.
                HOperatorSet.GetDictObject(out ho_pattern_regions, hv_DictHandle_, "ShapeROIs");
                ExpSetGlobalVar_shape_rois(ho_pattern_regions);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Max_Threshold", out hv_max_threshold);
                ExpSetGlobalVar_max_threshold(hv_max_threshold);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Min_Threshold", out hv_min_threshold);
                ExpSetGlobalVar_min_threshold(hv_min_threshold);
                // UP_Mean_gray gets no global of its own. It is split below: element 0 becomes
                // mean_gray and element 1 becomes head_mean_gray, so the entry must contain at
                // least two values.
                hv_light_H_std.Dispose();
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Mean_gray", out hv_light_H_std);
                // Width, height, light-region height, light thickness and anti-boundary size are
                // stored here in dictionary units. Further down they are read back, divided by
                // Pixel_eq and stored again, so after this block those globals hold pixel values.
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Width", out hv_width_std);
                ExpSetGlobalVar_width_of_glass(hv_width_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Height", out hv_height_std);
                ExpSetGlobalVar_height_of_glass(hv_height_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Serious_R", out hv_serious_r);
                ExpSetGlobalVar_serious_region_inner_radius_min(hv_serious_r);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Serious_A", out hv_serious_area_std);
                ExpSetGlobalVar_serious_region_area(hv_serious_area_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_light_H", out hv_loght_h_std);
                ExpSetGlobalVar_height_of_light_region(hv_loght_h_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_light_Thick", out hv_loght_thick_std);
                ExpSetGlobalVar_thickness_of_light_region(hv_loght_thick_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Anti_size", out hv_Anti_size_std);
                ExpSetGlobalVar_anti_boundry_size(hv_Anti_size_std);
                // Pixel_eq is the divisor for every size conversion below, so it has to be stored
                // before any of them run.
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Pixel_eq", out hv_Pixel_eq);
                ExpSetGlobalVar_Pixel_eq(hv_Pixel_eq);
                // type_of_glass is compared with 0 after matching. Value 0 extracts the 2D edge;
                // any other value passes an empty edge region instead.
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Type", out hv_type_std);
                ExpSetGlobalVar_type_of_glass(hv_type_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Edge_R", out hv_Edge_R_std);
                ExpSetGlobalVar_break_inner_radius_min(hv_Edge_R_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_IR_Gray", out hv_IR_gray_std);
                ExpSetGlobalVar_IR_mean_gray(hv_IR_gray_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_IR_A", out hv_IR_area_std);
                ExpSetGlobalVar_IR_select_area(hv_IR_area_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Text_Gray", out hv_TEXT_gray_std);
                ExpSetGlobalVar_TEXT_mean_gray(hv_TEXT_gray_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Text_A", out hv_TEXT_area_std);
                ExpSetGlobalVar_TEXT_select_area(hv_TEXT_area_std);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Text_Angle", out hv_TEXT_angle_std);
                ExpSetGlobalVar_TEXT_angle(hv_TEXT_angle_std);
                // These point, line, surface and cluster limits are only published as globals;
                // this method never reads them back itself.
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Min_Point_D", out hv_Min_Point_D);
                ExpSetGlobalVar_Min_Point_D(hv_Min_Point_D);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Max_Point_D", out hv_Max_Point_D);
                ExpSetGlobalVar_Max_Point_D(hv_Max_Point_D);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Point_d", out hv_Point_d);
                ExpSetGlobalVar_Point_d(hv_Point_d);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Point_N", out hv_Point_N);
                ExpSetGlobalVar_Point_N(hv_Point_N);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Point_Total", out hv_Point_Total);
                ExpSetGlobalVar_Point_Total(hv_Point_Total);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Surface_A", out hv_Surface_A);
                ExpSetGlobalVar_Surface_A(hv_Surface_A);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Min_Line_L", out hv_Min_Line_L);
                ExpSetGlobalVar_Min_Line_L(hv_Min_Line_L);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Max_Line_L", out hv_Max_Line_L);
                ExpSetGlobalVar_Max_Line_L(hv_Max_Line_L);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Min_Line_W", out hv_Min_Line_W);
                ExpSetGlobalVar_Min_Line_W(hv_Min_Line_W);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Max_Line_W", out hv_Max_Line_W);
                ExpSetGlobalVar_Max_Line_W(hv_Max_Line_W);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Line_d", out hv_Line_d);
                ExpSetGlobalVar_Line_d(hv_Line_d);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Line_N", out hv_Line_N);
                ExpSetGlobalVar_Line_N(hv_Line_N);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Line_Total", out hv_Line_Total);
                ExpSetGlobalVar_Line_Total(hv_Line_Total);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Cluster", out hv_Cluster);
                ExpSetGlobalVar_Cluster(hv_Cluster);
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_Line_Cluster", out hv_Line_Cluster);
                ExpSetGlobalVar_Line_Cluster(hv_Line_Cluster);
                // IgnoreLight is read back twice near the end. Any nonzero value removes the
                // crossover region, first from the boundary breaks and then from the clipped
                // defect region.
                HOperatorSet.GetDictTuple(hv_DictHandle_, "UP_IgnoreLight", out hv_IgnoreLight);
                ExpSetGlobalVar_IgnoreLight(hv_IgnoreLight);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Element 0 of UP_Mean_gray becomes mean_gray. It serves as the base of
                    // threshold_2d_max and as the gray value used to paint matched logo areas out
                    // of the head image.
                    hv_mean_gray = hv_light_H_std.TupleSelect(
                        0);
                }
                ExpSetGlobalVar_mean_gray(hv_mean_gray);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Element 1 of the same tuple becomes head_mean_gray, which this method only
                    // publishes as a global.
                    hv_head_mean_gray = hv_light_H_std.TupleSelect(
                        1);
                }
                ExpSetGlobalVar_head_mean_gray(hv_head_mean_gray);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The conversion reads the value back from the global rather than from the
                    // local set earlier. For example, a width of 70 with Pixel_eq 0.05 gives 1400,
                    // and that pixel value replaces the stored one. The height, light height and
                    // thickness conversions that follow work the same way.
                    hv_width_std = ExpGetGlobalVar_width_of_glass() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_width_of_glass(hv_width_std);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_height_std = ExpGetGlobalVar_height_of_glass() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_height_of_glass(hv_height_std);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_loght_h_std = ExpGetGlobalVar_height_of_light_region() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_height_of_light_region(hv_loght_h_std);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_loght_thick_std = ExpGetGlobalVar_thickness_of_light_region() / ExpGetGlobalVar_Pixel_eq();
                }
                ExpSetGlobalVar_thickness_of_light_region(hv_loght_thick_std);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The anti-boundary size is a pair, and each element is divided on its own
                    // before the pair is rebuilt with TupleConcat. For example, [0.5, 1.0] with
                    // Pixel_eq 0.05 becomes [10, 20]. Any elements beyond index 1 are dropped.
                    hv_Anti_size_std = (ExpGetGlobalVar_anti_boundry_size().TupleSelect(0) / ExpGetGlobalVar_Pixel_eq()).TupleConcat(
                        ExpGetGlobalVar_anti_boundry_size().TupleSelect(1) / ExpGetGlobalVar_Pixel_eq());
                }
                ExpSetGlobalVar_anti_boundry_size(hv_Anti_size_std);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // threshold_2d_max is always mean_gray plus 25; a mean gray of 120, for
                    // example, gives 145. This line must run after mean_gray has been stored.
                    hv_threshold_2d_max = ExpGetGlobalVar_mean_gray() + 25;
                }
                ExpSetGlobalVar_threshold_2d_max(hv_threshold_2d_max);
                // hole_dilation and the zoom factor are fixed in code rather than read from the
                // dictionary, so changing them means editing this method.
                hv_hole_dilation = 15.5;
                ExpSetGlobalVar_hole_dilation(hv_hole_dilation);
                //缩放系数为四分之一
                hv_Zoom_factor = 0.25;
                ExpSetGlobalVar_zoom_factor(hv_Zoom_factor);

                // All outputs are reset here: regions become empty, tuples become empty, counts
                // become 0, Pic_State becomes 1 and Serious_Flag becomes 0. A caller receives
                // exactly these values whenever a later gate stops the pipeline without throwing,
                // such as a rejected image or a serious break.
                ho_Inkpart_region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Inkpart_region);
                //最终返回的膜面缺陷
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
                //最终返回的点的参数结果集
                hv_Points_Rows.Dispose();
                hv_Points_Rows = new HTuple();
                hv_Points_Columns.Dispose();
                hv_Points_Columns = new HTuple();
                hv_Points_Areas.Dispose();
                hv_Points_Areas = new HTuple();
                hv_Points_Dias.Dispose();
                hv_Points_Dias = new HTuple();
                hv_Points_Nums.Dispose();
                hv_Points_Nums = 0;
                hv_Points_Ras.Dispose();
                hv_Points_Ras = new HTuple();
                hv_Points_Rbs.Dispose();
                hv_Points_Rbs = new HTuple();
                hv_Points_Phis_.Dispose();
                hv_Points_Phis_ = new HTuple();
                //最终返回的线的参数结果集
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
                //最终返回的面的参数结果集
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
                //其他结果集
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
                // This 1 is replaced by Error_detect below whenever that call is reached.
                hv_Pic_State = 1;
                //判断是不是严重破边使用
                hv_Seriouss_Rows.Dispose();
                hv_Seriouss_Rows = new HTuple();
                hv_Seriouss_Columns.Dispose();
                hv_Seriouss_Columns = new HTuple();
                hv_Seriouss_Areas.Dispose();
                hv_Seriouss_Areas = new HTuple();
                hv_Seriouss_Nums.Dispose();
                hv_Seriouss_Nums = 0;
                hv_Serious_Flag.Dispose();
                // Serious_Flag stays 0 unless Judge_big_break runs and sets it.
                hv_Serious_Flag = 0;
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_HOLE_model_type.Dispose();
                    // HALCON's tuple_type reports 16 for a handle. Each of these five checks
                    // therefore records whether the model slot at that index, 1 to 5, holds a
                    // handle. Later, each logo extraction runs only when its type equals 16;
                    // otherwise an empty region is used.
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(
                        1), out hv_HOLE_model_type);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_IR_model_type.Dispose();
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(
                        2), out hv_IR_model_type);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_TEXT_model_type.Dispose();
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(
                        3), out hv_TEXT_model_type);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_LISTEN_model_type.Dispose();
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(
                        4), out hv_LISTEN_model_type);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_CAMHOLE_model_type.Dispose();
                    HOperatorSet.TupleType(ExpGetGlobalVar_shape_models().TupleSelect(
                        5), out hv_CAMHOLE_model_type);
                }
                // hv_Pic_State_ is the constant 1 passed as input to several helpers. Unlike the
                // returned hv_Pic_State, it is never changed here.
                hv_Pic_State_.Dispose();
                hv_Pic_State_ = 1;
                //执行预处理
                ho_pre_image.Dispose();
                // Every later step works on this pre-processed image, with one exception:
                // Extract_TEXT_defect receives the raw input image.
                PRE_processing(ho_Image, out ho_pre_image);
                ho_image_area.Dispose();
                hv_Pic_State.Dispose();
                // Error_detect yields the image area used as a mask by later steps and sets the
                // returned Pic_State.
                Error_detect(ho_pre_image, out ho_image_area, hv_Pic_State_, out hv_Pic_State);
                // When Pic_State is anything other than 1, all detection is skipped without an
                // exception. The outputs keep their reset defaults, so callers must read Pic_State
                // to tell a rejected image from one with no defects.
                if ((int)(new HTuple(hv_Pic_State.TupleEqual(1))) != 0)
                {
                    //*
                    //* 匹配
                    //*
                    ho_whole_region.Dispose();
                    ho_Search_Regions.Dispose();
                    hv_Match_State.Dispose();
                    // Match_boundry supplies two results: the whole glass region, used by
                    // Judge_big_break, and the search regions, which later clip the defect region.
                    Match_boundry(ho_pre_image, out ho_whole_region, out ho_Search_Regions, hv_Pic_State_,
                        out hv_Match_State);
                    // A failed outer-contour match is not reported through an output. It throws
                    // instead, and the catch rethrows it after cleanup.
                    if ((int)(new HTuple(hv_Match_State.TupleEqual(1))) != 0)
                    {
                        // Whichever branch runs, ho_edge_2d holds a valid region, so
                        // Judge_big_break, Cut_coincide, Extract_boundry_break and
                        // Extract_crossover_defects can always take it.
                        if ((int)(new HTuple(ExpGetGlobalVar_type_of_glass().TupleEqual(0))) != 0)
                        {
                            ho_edge_2d.Dispose();
                            Extract_2d_edge(ho_pre_image, ho_image_area, out ho_edge_2d);
                        }
                        else
                        {
                            ho_edge_2d.Dispose();
                            HOperatorSet.GenEmptyRegion(out ho_edge_2d);
                        }
                        ho_Serious_region.Dispose();
                        hv_Seriouss_Rows.Dispose();
                        hv_Seriouss_Columns.Dispose();
                        hv_Seriouss_Areas.Dispose();
                        hv_Seriouss_Nums.Dispose();
                        hv_Serious_Flag.Dispose();
                        // Judge_big_break writes the serious-region outputs directly. If it sets
                        // Serious_Flag to 1, the rest of the pipeline is skipped: only the serious
                        // outputs are filled and every other defect output stays at its empty
                        // default.
                        Judge_big_break(ho_image_area, ho_whole_region, ho_edge_2d, out ho_Serious_region, out hv_Seriouss_Rows,
                            out hv_Seriouss_Columns, out hv_Seriouss_Areas, out hv_Seriouss_Nums, out hv_Serious_Flag);
                        //Serious_Flag 0表示无特殊破边 |1有特殊破边
                        if ((int)(new HTuple(hv_Serious_Flag.TupleEqual(0))) != 0)
                        {
                            ho_Surface_Region.Dispose();
                            ho_Buondary_Region.Dispose();
                            hv_Row.Dispose();
                            hv_Column.Dispose();
                            // Cut_coincide splits the image into a surface region and a boundary
                            // region. Its Row and Column outputs are reused by the crossover,
                            // anti-region, head, standard-edge and boundary-break steps.
                            Cut_coincide(ho_pre_image, ho_image_area, ho_edge_2d, out ho_Surface_Region, out ho_Buondary_Region,
                                hv_Pic_State_, out hv_Row, out hv_Column);
                            ho_crossover_region.Dispose();
                            hv_crossover_value.Dispose();
                            // The crossover region is built from the surface and boundary regions.
                            // The crossover value it returns is used only by Extract_anti_region.
                            Get_crossover_region(ho_Surface_Region, ho_Buondary_Region, out ho_crossover_region, hv_Row, hv_Column,
                                hv_Pic_State_, out hv_crossover_value);
                            hv_Light_H.Dispose();
                            hv_Light_P.Dispose();
                            hv_Light_S.Dispose();
                            hv_Light_Num.Dispose();
                            // Of the four light measurements taken on the boundary region, only
                            // Light_Num is used in this method.
                            Get_LH_P_S(ho_Buondary_Region, out hv_Light_H, out hv_Light_P, out hv_Light_S, out hv_Light_Num);
                            // With a light count of 0 or less, no anti region is extracted and an
                            // empty region goes to Extract_boundry_break instead.
                            if ((int)(new HTuple(hv_Light_Num.TupleGreater(0))) != 0)
                            {
                                ho_Anti_region.Dispose();
                                Extract_anti_region(ho_Buondary_Region, out ho_Anti_region, hv_Light_Num, hv_crossover_value, hv_Column);
                            }
                            else
                            {
                                ho_Anti_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_Anti_region);
                            }
                            ho_head_image.Dispose();
                            ho_head_region.Dispose();
                            // The head image produced here is edited in place by the logo steps
                            // below. The head region, by contrast, goes unchanged to
                            // Extract_inkpart_defects.
                            Extract_head_of_glass(ho_pre_image, ho_Buondary_Region, ho_crossover_region, out ho_head_image,
                                out ho_head_region, hv_Column);
                            //*
                            //* 标识符的分割
                            //* *******************************
                            //提取HOLE区域
                            if ((int)(new HTuple(hv_HOLE_model_type.TupleEqual(16))) != 0)
                            {
                                // When the HOLE slot holds a model, the hole must be found; a
                                // present flag other than 1 throws. The found region is filled
                                // with mean_gray in the head image, so the IR, TEXT, LISTEN and
                                // CAMHOLE searches that follow run on an image with the hole
                                // already blanked.
                                ho_HOLE_region_of_glass.Dispose();
                                hv_HOLE_present.Dispose();
                                Extract_HOLE_region(ho_head_image, out ho_HOLE_region_of_glass, out hv_HOLE_present);
                                if ((int)(new HTuple(hv_HOLE_present.TupleEqual(1))) != 0)
                                {
                                    {
                                        HObject ExpTmpOutVar_0;
                                        // PaintRegion writes a new image. The old head image is
                                        // disposed only after the call, because the operator still
                                        // reads it while painting; every later paint, union and
                                        // difference step follows the same pattern.
                                        HOperatorSet.PaintRegion(ho_HOLE_region_of_glass, ho_head_image, out ExpTmpOutVar_0,
                                            ExpGetGlobalVar_mean_gray(), "fill");
                                        ho_head_image.Dispose();
                                        ho_head_image = ExpTmpOutVar_0;
                                    }
                                }
                                else
                                {
                                    throw new HalconException("HOLE匹配错误");
                                }
                            }
                            else
                            {
                                // Without a HOLE model an empty region is set, so
                                // Union_all_hole_and_logo_region always receives five valid
                                // regions.
                                ho_HOLE_region_of_glass.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_HOLE_region_of_glass);
                            }
                            //IR区域提取
                            if ((int)(new HTuple(hv_IR_model_type.TupleEqual(16))) != 0)
                            {
                                ho_IR_region_of_glass.Dispose();
                                hv_IR_present.Dispose();
                                // The IR area is searched in the head image, which at this point
                                // already has any hole painted out.
                                Extract_IR_region(ho_head_image, out ho_IR_region_of_glass, out hv_IR_present);
                                if ((int)(new HTuple(hv_IR_present.TupleEqual(1))) != 0)
                                {
                                    ho_IR_defect_regions.Dispose();
                                    // IR defects are searched in the pre-processed image inside
                                    // the IR region, not in the painted head image.
                                    Extract_IR_defect(ho_pre_image, ho_IR_region_of_glass, out ho_IR_defect_regions);
                                    ho_IR_error_region.Dispose();
                                    hv_IR_errors_Rows.Dispose();
                                    hv_IR_errors_Columns.Dispose();
                                    hv_IR_errors_Areas.Dispose();
                                    hv_IR_errors_Nums.Dispose();
                                    // The IR defects are turned into the IR error outputs first;
                                    // the IR area is blanked in the head image only afterwards, so
                                    // the TEXT search below does not see it.
                                    IR_defect_to_IR_error(ho_IR_defect_regions, out ho_IR_error_region, out hv_IR_errors_Rows,
                                out hv_IR_errors_Columns, out hv_IR_errors_Areas, out hv_IR_errors_Nums);
                                    {
                                        HObject ExpTmpOutVar_0;
                                        HOperatorSet.PaintRegion(ho_IR_region_of_glass, ho_head_image, out ExpTmpOutVar_0,
                                            ExpGetGlobalVar_mean_gray(), "fill");
                                        ho_head_image.Dispose();
                                        ho_head_image = ExpTmpOutVar_0;
                                    }
                                }
                                else
                                {
                                    throw new HalconException("IR匹配错误");
                                }
                            }
                            else
                            {
                                ho_IR_region_of_glass.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_IR_region_of_glass);
                            }
                            //TEXT区域提取
                            if ((int)(new HTuple(hv_TEXT_model_type.TupleEqual(16))) != 0)
                            {
                                ho_TEXT_region_of_glass.Dispose();
                                ho_Big_TEXT_region.Dispose();
                                ho_Big_TEXT_region_regions.Dispose();
                                hv_TEXT_present.Dispose();
                                // Three regions come back: the text region, a larger text region,
                                // and a set of regions. Only that last set is later merged into
                                // the search regions.
                                Extract_TEXT_region(ho_head_image, out ho_TEXT_region_of_glass, out ho_Big_TEXT_region,
                                    out ho_Big_TEXT_region_regions, out hv_TEXT_present);
                                if ((int)(new HTuple(hv_TEXT_present.TupleEqual(1))) != 0)
                                {
                                    ho_TEXT_defect_regions.Dispose();
                                    hv_Text_Angle_Offset.Dispose();
                                    // Text defects are checked on the raw input image, limited by
                                    // both text regions and the image area. The same call fills
                                    // the Text_Angle_Offset output, which otherwise stays an empty
                                    // tuple.
                                    Extract_TEXT_defect(ho_Image, ho_TEXT_region_of_glass, ho_Big_TEXT_region, ho_image_area, out ho_TEXT_defect_regions,
                                        out hv_Text_Angle_Offset);
                                    ho_Text_error_region.Dispose();
                                    hv_Text_errors_Rows.Dispose();
                                    hv_Text_errors_Columns.Dispose();
                                    hv_Text_errors_Areas.Dispose();
                                    hv_Text_errors_Nums.Dispose();
                                    TEXT_defect_to_TEXT_error(ho_TEXT_defect_regions, out ho_Text_error_region, out hv_Text_errors_Rows,
                                out hv_Text_errors_Columns, out hv_Text_errors_Areas, out hv_Text_errors_Nums);
                                    //膜下text区域并入文本
                                    {
                                        HObject ExpTmpOutVar_0;
                                        // Adding the big text regions to the search regions widens
                                        // the area the defect region is clipped to, so defects
                                        // inside those text parts survive the clip. Union1 then
                                        // fuses everything into one region.
                                        HOperatorSet.Union2(ho_Search_Regions, ho_Big_TEXT_region_regions, out ExpTmpOutVar_0);
                                        ho_Search_Regions.Dispose();
                                        ho_Search_Regions = ExpTmpOutVar_0;
                                    }
                                    {
                                        HObject ExpTmpOutVar_0;
                                        HOperatorSet.Union1(ho_Search_Regions, out ExpTmpOutVar_0);
                                        ho_Search_Regions.Dispose();
                                        ho_Search_Regions = ExpTmpOutVar_0;
                                    }
                                }
                                else
                                {
                                    throw new HalconException("TEXT匹配错误");
                                }
                            }
                            else
                            {
                                // Without a TEXT model both text regions used later are empty, and
                                // Big_TEXT_region keeps its initial empty value.
                                ho_TEXT_region_of_glass.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_TEXT_region_of_glass);
                                ho_Big_TEXT_region_regions.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_Big_TEXT_region_regions);
                            }
                            //listen区域提取
                            if ((int)(new HTuple(hv_LISTEN_model_type.TupleEqual(16))) != 0)
                            {
                                // When a LISTEN model exists, the found region also yields an anti
                                // region through Extract_hole_anti_region. That anti region is
                                // passed to both ink-part steps before the LISTEN area is painted
                                // out.
                                ho_LISTEN_region_of_glass.Dispose();
                                hv_LISTEN_present.Dispose();
                                Extract_LISTEN_region(ho_head_image, out ho_LISTEN_region_of_glass, out hv_LISTEN_present);
                                if ((int)(new HTuple(hv_LISTEN_present.TupleEqual(1))) != 0)
                                {
                                    ho_LISTEN_anti_region.Dispose();
                                    Extract_hole_anti_region(ho_LISTEN_region_of_glass, out ho_LISTEN_anti_region);
                                    {
                                        HObject ExpTmpOutVar_0;
                                        HOperatorSet.PaintRegion(ho_LISTEN_region_of_glass, ho_head_image, out ExpTmpOutVar_0,
                                            ExpGetGlobalVar_mean_gray(), "fill");
                                        ho_head_image.Dispose();
                                        ho_head_image = ExpTmpOutVar_0;
                                    }
                                }
                                else
                                {
                                    throw new HalconException("LISTEN匹配错误");
                                }
                            }
                            else
                            {
                                // Without a LISTEN model, both the region and its anti region are
                                // empty, so the ink-part steps still receive valid objects.
                                ho_LISTEN_region_of_glass.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_LISTEN_region_of_glass);
                                ho_LISTEN_anti_region.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_LISTEN_anti_region);
                            }
                            //CAMHOLE区域提取
                            if ((int)(new HTuple(hv_CAMHOLE_model_type.TupleEqual(16))) != 0)
                            {
                                ho_CAMHOLE_region_of_glass.Dispose();
                                hv_CAMHOLE_present.Dispose();
                                Extract_CAMHOLE_region(ho_head_image, out ho_CAMHOLE_region_of_glass, out hv_CAMHOLE_present);
                                // Here the flag is cast to int rather than compared with
                                // TupleEqual, but the rule matches the other logos: 1 paints the
                                // area out, and any other value throws.
                                if ((int)hv_CAMHOLE_present == 1)
                                {
                                    {
                                        HObject ExpTmpOutVar_0;
                                        HOperatorSet.PaintRegion(ho_CAMHOLE_region_of_glass, ho_head_image, out ExpTmpOutVar_0,
                                            ExpGetGlobalVar_mean_gray(), "fill");
                                        ho_head_image.Dispose();
                                        ho_head_image = ExpTmpOutVar_0;
                                    }
                                }
                                else
                                {
                                    throw new HalconException("CAMHOLE匹配错误");
                                }
                            }
                            else
                            {
                                ho_CAMHOLE_region_of_glass.Dispose();
                                HOperatorSet.GenEmptyRegion(out ho_CAMHOLE_region_of_glass);
                            }
                            //******************************************************************
                            //* 提取各种边界特征
                            ho_UnionAll_holes_and_logos.Dispose();
                            // The five logo regions, each either found or empty, are merged into
                            // one region that is handed to Extract_inkpart.
                            Union_all_hole_and_logo_region(ho_HOLE_region_of_glass, ho_IR_region_of_glass, ho_TEXT_region_of_glass, ho_LISTEN_region_of_glass,
                                ho_CAMHOLE_region_of_glass, out ho_UnionAll_holes_and_logos);
                            ho_upper_edge_of_light_region.Dispose();
                            ho_upper_edge_of_glass.Dispose();
                            ho_lower_edge_of_glass.Dispose();
                            // Standard edges are derived from the boundary region. The upper and
                            // lower glass edges go to Extract_inkpart, and the light-region edge
                            // goes to Extract_boundry_break.
                            Create_standard_edge(ho_pre_image, ho_Buondary_Region, out ho_upper_edge_of_light_region,
                                out ho_upper_edge_of_glass, out ho_lower_edge_of_glass, hv_Column, hv_Pic_State_);
                            //对膜面信息进行分割
                            ho_Inkpart_region.Dispose();
                            // The ink part is both a returned output and the search area for ink
                            // defects in the next call.
                            Extract_inkpart(ho_crossover_region, ho_UnionAll_holes_and_logos, ho_upper_edge_of_glass, ho_lower_edge_of_glass,
                                ho_LISTEN_anti_region, out ho_Inkpart_region);
                            ho_inkpart_defects.Dispose();
                            Extract_inkpart_defects(ho_pre_image, ho_Inkpart_region, ho_head_region, ho_LISTEN_anti_region, out ho_inkpart_defects);
                            ho_Boundary_breaks.Dispose();
                            ho_Boundary_break_regions.Dispose();
                            // Boundary breaks are searched in the pre-processed image from the
                            // light-region edge, the anti region and the 2D edge. Only
                            // Boundary_breaks is merged further.
                            Extract_boundry_break(ho_pre_image, ho_upper_edge_of_light_region, ho_Anti_region, ho_edge_2d,
                                out ho_Boundary_breaks, out ho_Boundary_break_regions, hv_Pic_State_, hv_Row, hv_Column);
                            // When IgnoreLight is nonzero, anything inside the crossover region is
                            // cut from the breaks before they join the other defects.
                            if ((int)(ExpGetGlobalVar_IgnoreLight()) != 0)
                            {
                                {
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.Difference(ho_Boundary_breaks, ho_crossover_region, out ExpTmpOutVar_0);
                                    ho_Boundary_breaks.Dispose();
                                    ho_Boundary_breaks = ExpTmpOutVar_0;
                                }
                            }
                            ho_crossover_defects.Dispose();
                            // Crossover defects come from the pre-processed image inside the
                            // crossover region, using the image area and the 2D edge.
                            Extract_crossover_defects(ho_pre_image, ho_crossover_region, ho_image_area, ho_edge_2d, out ho_crossover_defects,
                                hv_Pic_State_);
                            ho_Defect_region.Dispose();
                            ho_whole_defects.Dispose();
                            // Union_all_defect merges ink, boundary and crossover defects into
                            // Defect_region, and also returns whole_defects, which feeds the
                            // boundary errors.
                            Union_all_defect(ho_pre_image, ho_inkpart_defects, ho_Boundary_breaks, ho_crossover_defects, out ho_Defect_region,
                out ho_whole_defects);
                            ho_Boundary_error_region.Dispose();
                            hv_Boundary_errors_Rows.Dispose();
                            hv_Boundary_errors_Columns.Dispose();
                            hv_Boundary_errors_Nums.Dispose();
                            // Boundary errors are taken from whole_defects before Defect_region is
                            // clipped below, so the search regions do not limit them.
                            Break_to_Boundary_error(ho_whole_defects, out ho_Boundary_error_region, out hv_Boundary_errors_Rows, out hv_Boundary_errors_Columns,
                out hv_Boundary_errors_Nums);
                            {
                                HObject ExpTmpOutVar_0;
                                // Clipping keeps only the defect parts that lie inside the search
                                // regions. Connection then splits the result so that each blob
                                // reaches Defect_Classification as its own region.
                                HOperatorSet.Intersection(ho_Search_Regions, ho_Defect_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Connection(ho_Defect_region, out ExpTmpOutVar_0);
                                ho_Defect_region.Dispose();
                                ho_Defect_region = ExpTmpOutVar_0;
                            }
                            // When IgnoreLight is set, the crossover region is removed again after
                            // clipping, so no defect inside it reaches classification.
                            if ((int)(ExpGetGlobalVar_IgnoreLight()) != 0)
                            {
                                {
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.Difference(ho_Defect_region, ho_crossover_region, out ExpTmpOutVar_0);
                                    ho_Defect_region.Dispose();
                                    ho_Defect_region = ExpTmpOutVar_0;
                                }
                            }

                            //收集缺陷信息
                            ho_Point_region.Dispose();
                            ho_Line_region.Dispose();
                            ho_Surface_region.Dispose();
                            ho_Surface_selected.Dispose();
                            ho_Other_region.Dispose();
                            // The separate blobs are sorted into point, line, surface and other
                            // regions, which are still lists of individual blobs at this point.
                            Defect_Classification(ho_pre_image, ho_Defect_region, out ho_Point_region, out ho_Line_region, out ho_Surface_region,
                                out ho_Surface_selected, out ho_Other_region);
                            hv_Points_Nums.Dispose();
                            hv_Points_Rows.Dispose(); hv_Points_Columns.Dispose(); hv_Points_Areas.Dispose(); hv_Points_Dias.Dispose(); hv_Points_Areas_.Dispose(); hv_Points_Ras.Dispose(); hv_Points_Rbs.Dispose(); hv_Points_Phis.Dispose(); hv_Points_Lengths_.Dispose();
                            // DefectRegions_Info runs once per class on the still-separate blobs,
                            // so its tuples hold one entry per blob and the count gives their
                            // number. For points, the second area value and the lengths go into
                            // underscore locals and are not returned.
                            DefectRegions_Info(ho_pre_image, ho_Point_region, out hv_Points_Nums, out hv_Points_Rows, out hv_Points_Columns, out hv_Points_Areas,
                                out hv_Points_Dias, out hv_Points_Areas_, out hv_Points_Ras, out hv_Points_Rbs, out hv_Points_Phis, out hv_Points_Lengths_);
                            hv_Lines_Nums.Dispose();
                            hv_Lines_Rows.Dispose(); hv_Lines_Columns.Dispose(); hv_Lines_Areas.Dispose(); hv_Lines_Dias_.Dispose(); hv_Lines_Areas_.Dispose(); hv_Lines_Ras_.Dispose(); hv_Lines_Rbs_.Dispose(); hv_Lines_Phis_.Dispose(); hv_Lines_Lengths.Dispose();
                            // For lines, only rows, columns, areas, lengths and count are
                            // returned. The Dias, second area, Ras, Rbs and Phis values are kept
                            // in locals and dropped.
                            DefectRegions_Info(ho_pre_image, ho_Line_region, out hv_Lines_Nums, out hv_Lines_Rows, out hv_Lines_Columns, out hv_Lines_Areas,
                                out hv_Lines_Dias_, out hv_Lines_Areas_, out hv_Lines_Ras_, out hv_Lines_Rbs_, out hv_Lines_Phis_, out hv_Lines_Lengths);
                            hv_Surfaces_Nums.Dispose();
                            hv_Surfaces_Rows.Dispose(); hv_Surfaces_Columns.Dispose(); hv_Surfaces_Areas.Dispose(); hv_Surfaces_Dias.Dispose(); hv_Surfaces_Areas_.Dispose(); hv_Surfaces_Ras.Dispose(); hv_Surfaces_Rbs.Dispose(); hv_Surfaces_Phis.Dispose(); hv_Surfaces_Lengths_.Dispose();
                            // Surfaces return the same set of values as points; their second area
                            // value and lengths are dropped.
                            DefectRegions_Info(ho_pre_image, ho_Surface_region, out hv_Surfaces_Nums, out hv_Surfaces_Rows, out hv_Surfaces_Columns,
                                out hv_Surfaces_Areas, out hv_Surfaces_Dias, out hv_Surfaces_Areas_, out hv_Surfaces_Ras, out hv_Surfaces_Rbs, out hv_Surfaces_Phis, out hv_Surfaces_Lengths_);
                            {
                                HObject ExpTmpOutVar_0;
                                // Each class is fused into a single region only after measuring.
                                // The tuples keep one entry per blob, while the returned region is
                                // one object. Other_region is fused too, though no measurements
                                // are taken from it here.
                                HOperatorSet.Union1(ho_Point_region, out ExpTmpOutVar_0);
                                ho_Point_region.Dispose();
                                ho_Point_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Union1(ho_Line_region, out ExpTmpOutVar_0);
                                ho_Line_region.Dispose();
                                ho_Line_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Union1(ho_Surface_region, out ExpTmpOutVar_0);
                                ho_Surface_region.Dispose();
                                ho_Surface_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Union1(ho_Other_region, out ExpTmpOutVar_0);
                                ho_Other_region.Dispose();
                                ho_Other_region = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                // The boundary, IR and text error regions are appended to the
                                // clipped, classified defects, so the final defect region covers
                                // all sources.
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
                                // Union1 fuses all collected regions, overlapping ones included,
                                // and Connection splits the result back into connected components.
                                // A text error touching a surface blob, for example, is returned
                                // as one region.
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
                        // This HalconException reaches the catch below, which disposes the locals
                        // and rethrows it to the caller.
                        throw new HalconException("外轮廓匹配错误");
                    }
                }
                // On the normal path every local region and image is released here. The out
                // objects are not, since the caller receives them.
                ho_pre_image.Dispose();
                ho_image_area.Dispose();
                ho_whole_region.Dispose();
                ho_Search_Regions.Dispose();
                ho_edge_2d.Dispose();
                ho_Surface_Region.Dispose();
                ho_Buondary_Region.Dispose();
                ho_crossover_region.Dispose();
                ho_Anti_region.Dispose();
                ho_head_image.Dispose();
                ho_head_region.Dispose();
                ho_HOLE_region_of_glass.Dispose();
                ho_IR_region_of_glass.Dispose();
                ho_IR_defect_regions.Dispose();
                ho_TEXT_region_of_glass.Dispose();
                ho_Big_TEXT_region.Dispose();
                ho_Big_TEXT_region_regions.Dispose();
                ho_TEXT_defect_regions.Dispose();
                ho_LISTEN_region_of_glass.Dispose();
                ho_LISTEN_anti_region.Dispose();
                ho_CAMHOLE_region_of_glass.Dispose();
                ho_UnionAll_holes_and_logos.Dispose();
                ho_upper_edge_of_light_region.Dispose();
                ho_upper_edge_of_glass.Dispose();
                ho_lower_edge_of_glass.Dispose();
                ho_inkpart_defects.Dispose();
                ho_Boundary_breaks.Dispose();
                ho_Boundary_break_regions.Dispose();
                ho_crossover_defects.Dispose();
                ho_whole_defects.Dispose();
                ho_Surface_selected.Dispose();

                // The dictionary copy and the internal tuples are released as well. The tuples
                // handed to the ExpSetGlobalVar_ setters are not in this list.
                hv_DictHandle_.Dispose();
                hv_light_H_std.Dispose();
                hv_Points_Phis_.Dispose();
                hv_HOLE_model_type.Dispose();
                hv_IR_model_type.Dispose();
                hv_TEXT_model_type.Dispose();
                hv_LISTEN_model_type.Dispose();
                hv_CAMHOLE_model_type.Dispose();
                hv_Pic_State_.Dispose();
                hv_Match_State.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_crossover_value.Dispose();
                hv_Light_H.Dispose();
                hv_Light_P.Dispose();
                hv_Light_S.Dispose();
                hv_Light_Num.Dispose();
                hv_HOLE_present.Dispose();
                hv_IR_present.Dispose();
                hv_TEXT_present.Dispose();
                hv_LISTEN_present.Dispose();
                hv_CAMHOLE_present.Dispose();
                hv_Points_Areas_.Dispose();
                hv_Points_Lengths_.Dispose();
                hv_Lines_Dias_.Dispose();
                hv_Lines_Areas_.Dispose();
                hv_Lines_Ras_.Dispose();
                hv_Lines_Rbs_.Dispose();
                hv_Lines_Phis_.Dispose();
                hv_Surfaces_Areas_.Dispose();
                hv_Surfaces_Lengths_.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The catch releases the same locals as the normal path. The out parameters keep
                // whatever had been assigned before the failure.
                ho_pre_image.Dispose();
                ho_image_area.Dispose();
                ho_whole_region.Dispose();
                ho_Search_Regions.Dispose();
                ho_edge_2d.Dispose();
                ho_Surface_Region.Dispose();
                ho_Buondary_Region.Dispose();
                ho_crossover_region.Dispose();
                ho_Anti_region.Dispose();
                ho_head_image.Dispose();
                ho_head_region.Dispose();
                ho_HOLE_region_of_glass.Dispose();
                ho_IR_region_of_glass.Dispose();
                ho_IR_defect_regions.Dispose();
                ho_TEXT_region_of_glass.Dispose();
                ho_Big_TEXT_region.Dispose();
                ho_Big_TEXT_region_regions.Dispose();
                ho_TEXT_defect_regions.Dispose();
                ho_LISTEN_region_of_glass.Dispose();
                ho_LISTEN_anti_region.Dispose();
                ho_CAMHOLE_region_of_glass.Dispose();
                ho_UnionAll_holes_and_logos.Dispose();
                ho_upper_edge_of_light_region.Dispose();
                ho_upper_edge_of_glass.Dispose();
                ho_lower_edge_of_glass.Dispose();
                ho_inkpart_defects.Dispose();
                ho_Boundary_breaks.Dispose();
                ho_Boundary_break_regions.Dispose();
                ho_crossover_defects.Dispose();
                ho_whole_defects.Dispose();
                ho_Surface_selected.Dispose();

                hv_DictHandle_.Dispose();
                hv_light_H_std.Dispose();
                hv_Points_Phis_.Dispose();
                hv_HOLE_model_type.Dispose();
                hv_IR_model_type.Dispose();
                hv_TEXT_model_type.Dispose();
                hv_LISTEN_model_type.Dispose();
                hv_CAMHOLE_model_type.Dispose();
                hv_Pic_State_.Dispose();
                hv_Match_State.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_crossover_value.Dispose();
                hv_Light_H.Dispose();
                hv_Light_P.Dispose();
                hv_Light_S.Dispose();
                hv_Light_Num.Dispose();
                hv_HOLE_present.Dispose();
                hv_IR_present.Dispose();
                hv_TEXT_present.Dispose();
                hv_LISTEN_present.Dispose();
                hv_CAMHOLE_present.Dispose();
                hv_Points_Areas_.Dispose();
                hv_Points_Lengths_.Dispose();
                hv_Lines_Dias_.Dispose();
                hv_Lines_Areas_.Dispose();
                hv_Lines_Ras_.Dispose();
                hv_Lines_Rbs_.Dispose();
                hv_Lines_Phis_.Dispose();
                hv_Surfaces_Areas_.Dispose();
                hv_Surfaces_Lengths_.Dispose();

                // The exception is rethrown after cleanup, so the caller still receives every
                // HalconException, including the match errors raised above.
                throw HDevExpDefaultException;
            }
        }


    }
}
