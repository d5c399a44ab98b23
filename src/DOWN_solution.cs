/*
 * Holds tuning values and one region as instance fields behind paired get/set methods, and
 * provides two HALCON-based region routines. Each setter disposes whatever the field held before
 * it stores the new reference, so the class owns every value passed in. Each getter hands back
 * that same stored reference without cloning it. Break_to_Boundary_error splits a region into
 * connected pieces and reports one inner-circle center per piece, plus the number of pieces.
 * classify walks a region set one element at a time, builds a feature vector for each region and
 * collects the MLP's best class ID per region into one tuple.
 */
namespace Elrinia
{
    internal partial class DOWN_solution
    {
        /// <summary>
        /// This is a region object rather than a tuple, the only HObject among these fields, and
        /// its setter disposes it the same way the tuple setters dispose theirs.
        /// </summary>
        private HalconDotNet.HObject shape_rois;
        /// <summary>
        /// These fields are not initialized in their declarations, so each is null until it is
        /// assigned, and the matching get method returns whatever is stored, including null.
        /// </summary>
        private HalconDotNet.HTuple height_of_glass;
        private HalconDotNet.HTuple max_threshold;
        private HalconDotNet.HTuple min_threshold;
        private HalconDotNet.HTuple type_of_glass;
        private HalconDotNet.HTuple Surface_A;
        private HalconDotNet.HTuple Cluster;
        private HalconDotNet.HTuple Area_Selected;
        private HalconDotNet.HTuple Number_Selected;
        private HalconDotNet.HTuple Radius_Selected;
        private HalconDotNet.HTuple Pixel_eq;
        private HalconDotNet.HTuple Min_Line_L;
        private HalconDotNet.HTuple Max_Line_L;
        private HalconDotNet.HTuple Min_Line_W;
        private HalconDotNet.HTuple Max_Line_W;
        private HalconDotNet.HTuple Line_d;
        private HalconDotNet.HTuple Line_N;
        private HalconDotNet.HTuple Line_Total;
        private HalconDotNet.HTuple Min_Point_D;
        private HalconDotNet.HTuple Max_Point_D;
        private HalconDotNet.HTuple Point_d;
        private HalconDotNet.HTuple Point_N;
        private HalconDotNet.HTuple Point_Total;
        private HalconDotNet.HTuple shape_models;
        private HalconDotNet.HTuple width_of_glass;
        private HalconDotNet.HTuple serious_region_inner_radius_min;
        private HalconDotNet.HTuple serious_region_area;
        private HalconDotNet.HTuple height_of_light_region;
        private HalconDotNet.HTuple thickness_of_light_region;
        private HalconDotNet.HTuple anti_boundry_size;
        private HalconDotNet.HTuple mean_gray;
        private HalconDotNet.HTuple head_mean_gray;
        private HalconDotNet.HTuple threshold_2d_max;
        private HalconDotNet.HTuple break_inner_radius_min;
        private HalconDotNet.HTuple IR_mean_gray;
        private HalconDotNet.HTuple IR_select_area;
        private HalconDotNet.HTuple TEXT_mean_gray;
        private HalconDotNet.HTuple TEXT_select_area;
        private HalconDotNet.HTuple TEXT_angle;
        private HalconDotNet.HTuple hole_dilation;
        private HalconDotNet.HTuple Line_Cluster;
        private HalconDotNet.HTuple zoom_factor;
        private HalconDotNet.HTuple IgnoreLight;
        /// <summary>
        /// Returns the stored reference itself. Disposing the result from outside would also
        /// invalidate the field, so callers should treat it as borrowed.
        /// </summary>
        private HalconDotNet.HObject ExpGetGlobalVar_shape_rois()
        {
            return this.shape_rois;
        }
        /// <summary>
        /// Takes ownership of obj by disposing the previously stored region first, so any other
        /// reference to the old value becomes unusable after this call. The null check lets the
        /// first assignment pass with nothing to free.
        /// </summary>
        private void ExpSetGlobalVar_shape_rois(HalconDotNet.HObject obj)
        {
            if (this.shape_rois != null)
            {
                this.shape_rois.Dispose();
            }
            this.shape_rois = obj;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_height_of_glass()
        {
            return this.height_of_glass;
        }
        /// <summary>
        /// Uses the same replace-and-dispose pattern as the region setter, applied to a tuple.
        /// Passing null frees the old tuple and leaves the field null.
        /// </summary>
        private void ExpSetGlobalVar_height_of_glass(HalconDotNet.HTuple val)
        {
            if (this.height_of_glass != null)
            {
                this.height_of_glass.Dispose();
            }
            this.height_of_glass = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_max_threshold()
        {
            return this.max_threshold;
        }
        private void ExpSetGlobalVar_max_threshold(HalconDotNet.HTuple val)
        {
            if (this.max_threshold != null)
            {
                this.max_threshold.Dispose();
            }
            this.max_threshold = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_min_threshold()
        {
            return this.min_threshold;
        }
        /// <summary>
        /// The min and max threshold values are stored independently, and nothing here checks that
        /// the minimum stays below the maximum.
        /// </summary>
        private void ExpSetGlobalVar_min_threshold(HalconDotNet.HTuple val)
        {
            if (this.min_threshold != null)
            {
                this.min_threshold.Dispose();
            }
            this.min_threshold = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_type_of_glass()
        {
            return this.type_of_glass;
        }
        private void ExpSetGlobalVar_type_of_glass(HalconDotNet.HTuple val)
        {
            if (this.type_of_glass != null)
            {
                this.type_of_glass.Dispose();
            }
            this.type_of_glass = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Surface_A()
        {
            return this.Surface_A;
        }
        private void ExpSetGlobalVar_Surface_A(HalconDotNet.HTuple val)
        {
            if (this.Surface_A != null)
            {
                this.Surface_A.Dispose();
            }
            this.Surface_A = val;
        }
        /// <summary>
        /// Cluster and Line_Cluster are separate fields with separate accessors, so setting one
        /// does not change the other.
        /// </summary>
        private HalconDotNet.HTuple ExpGetGlobalVar_Cluster()
        {
            return this.Cluster;
        }
        private void ExpSetGlobalVar_Cluster(HalconDotNet.HTuple val)
        {
            if (this.Cluster != null)
            {
                this.Cluster.Dispose();
            }
            this.Cluster = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Area_Selected()
        {
            return this.Area_Selected;
        }
        private void ExpSetGlobalVar_Area_Selected(HalconDotNet.HTuple val)
        {
            if (this.Area_Selected != null)
            {
                this.Area_Selected.Dispose();
            }
            this.Area_Selected = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Number_Selected()
        {
            return this.Number_Selected;
        }
        private void ExpSetGlobalVar_Number_Selected(HalconDotNet.HTuple val)
        {
            if (this.Number_Selected != null)
            {
                this.Number_Selected.Dispose();
            }
            this.Number_Selected = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Radius_Selected()
        {
            return this.Radius_Selected;
        }
        private void ExpSetGlobalVar_Radius_Selected(HalconDotNet.HTuple val)
        {
            if (this.Radius_Selected != null)
            {
                this.Radius_Selected.Dispose();
            }
            this.Radius_Selected = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Pixel_eq()
        {
            return this.Pixel_eq;
        }
        private void ExpSetGlobalVar_Pixel_eq(HalconDotNet.HTuple val)
        {
            if (this.Pixel_eq != null)
            {
                this.Pixel_eq.Dispose();
            }
            this.Pixel_eq = val;
        }
        /// <summary>
        /// Each Min_/Max_ pair, such as Min_Line_L and Max_Line_L, lives in separate fields with
        /// separate setters, so updating one bound leaves the other untouched.
        /// </summary>
        private HalconDotNet.HTuple ExpGetGlobalVar_Min_Line_L()
        {
            return this.Min_Line_L;
        }
        private void ExpSetGlobalVar_Min_Line_L(HalconDotNet.HTuple val)
        {
            if (this.Min_Line_L != null)
            {
                this.Min_Line_L.Dispose();
            }
            this.Min_Line_L = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Max_Line_L()
        {
            return this.Max_Line_L;
        }
        private void ExpSetGlobalVar_Max_Line_L(HalconDotNet.HTuple val)
        {
            if (this.Max_Line_L != null)
            {
                this.Max_Line_L.Dispose();
            }
            this.Max_Line_L = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Min_Line_W()
        {
            return this.Min_Line_W;
        }
        private void ExpSetGlobalVar_Min_Line_W(HalconDotNet.HTuple val)
        {
            if (this.Min_Line_W != null)
            {
                this.Min_Line_W.Dispose();
            }
            this.Min_Line_W = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Max_Line_W()
        {
            return this.Max_Line_W;
        }
        private void ExpSetGlobalVar_Max_Line_W(HalconDotNet.HTuple val)
        {
            if (this.Max_Line_W != null)
            {
                this.Max_Line_W.Dispose();
            }
            this.Max_Line_W = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Line_d()
        {
            return this.Line_d;
        }
        private void ExpSetGlobalVar_Line_d(HalconDotNet.HTuple val)
        {
            if (this.Line_d != null)
            {
                this.Line_d.Dispose();
            }
            this.Line_d = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Line_N()
        {
            return this.Line_N;
        }
        private void ExpSetGlobalVar_Line_N(HalconDotNet.HTuple val)
        {
            if (this.Line_N != null)
            {
                this.Line_N.Dispose();
            }
            this.Line_N = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Line_Total()
        {
            return this.Line_Total;
        }
        private void ExpSetGlobalVar_Line_Total(HalconDotNet.HTuple val)
        {
            if (this.Line_Total != null)
            {
                this.Line_Total.Dispose();
            }
            this.Line_Total = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Min_Point_D()
        {
            return this.Min_Point_D;
        }
        private void ExpSetGlobalVar_Min_Point_D(HalconDotNet.HTuple val)
        {
            if (this.Min_Point_D != null)
            {
                this.Min_Point_D.Dispose();
            }
            this.Min_Point_D = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Max_Point_D()
        {
            return this.Max_Point_D;
        }
        private void ExpSetGlobalVar_Max_Point_D(HalconDotNet.HTuple val)
        {
            if (this.Max_Point_D != null)
            {
                this.Max_Point_D.Dispose();
            }
            this.Max_Point_D = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Point_d()
        {
            return this.Point_d;
        }
        private void ExpSetGlobalVar_Point_d(HalconDotNet.HTuple val)
        {
            if (this.Point_d != null)
            {
                this.Point_d.Dispose();
            }
            this.Point_d = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Point_N()
        {
            return this.Point_N;
        }
        private void ExpSetGlobalVar_Point_N(HalconDotNet.HTuple val)
        {
            if (this.Point_N != null)
            {
                this.Point_N.Dispose();
            }
            this.Point_N = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Point_Total()
        {
            return this.Point_Total;
        }
        private void ExpSetGlobalVar_Point_Total(HalconDotNet.HTuple val)
        {
            if (this.Point_Total != null)
            {
                this.Point_Total.Dispose();
            }
            this.Point_Total = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_shape_models()
        {
            return this.shape_models;
        }
        private void ExpSetGlobalVar_shape_models(HalconDotNet.HTuple val)
        {
            if (this.shape_models != null)
            {
                this.shape_models.Dispose();
            }
            this.shape_models = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_width_of_glass()
        {
            return this.width_of_glass;
        }
        private void ExpSetGlobalVar_width_of_glass(HalconDotNet.HTuple val)
        {
            if (this.width_of_glass != null)
            {
                this.width_of_glass.Dispose();
            }
            this.width_of_glass = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_serious_region_inner_radius_min()
        {
            return this.serious_region_inner_radius_min;
        }
        private void ExpSetGlobalVar_serious_region_inner_radius_min(HalconDotNet.HTuple val)
        {
            if (this.serious_region_inner_radius_min != null)
            {
                this.serious_region_inner_radius_min.Dispose();
            }
            this.serious_region_inner_radius_min = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_serious_region_area()
        {
            return this.serious_region_area;
        }
        private void ExpSetGlobalVar_serious_region_area(HalconDotNet.HTuple val)
        {
            if (this.serious_region_area != null)
            {
                this.serious_region_area.Dispose();
            }
            this.serious_region_area = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_height_of_light_region()
        {
            return this.height_of_light_region;
        }
        private void ExpSetGlobalVar_height_of_light_region(HalconDotNet.HTuple val)
        {
            if (this.height_of_light_region != null)
            {
                this.height_of_light_region.Dispose();
            }
            this.height_of_light_region = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_thickness_of_light_region()
        {
            return this.thickness_of_light_region;
        }
        private void ExpSetGlobalVar_thickness_of_light_region(HalconDotNet.HTuple val)
        {
            if (this.thickness_of_light_region != null)
            {
                this.thickness_of_light_region.Dispose();
            }
            this.thickness_of_light_region = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_anti_boundry_size()
        {
            return this.anti_boundry_size;
        }
        private void ExpSetGlobalVar_anti_boundry_size(HalconDotNet.HTuple val)
        {
            if (this.anti_boundry_size != null)
            {
                this.anti_boundry_size.Dispose();
            }
            this.anti_boundry_size = val;
        }
        /// <summary>
        /// mean_gray, head_mean_gray, IR_mean_gray and TEXT_mean_gray are four independent fields,
        /// each replaced through its own setter.
        /// </summary>
        private HalconDotNet.HTuple ExpGetGlobalVar_mean_gray()
        {
            return this.mean_gray;
        }
        private void ExpSetGlobalVar_mean_gray(HalconDotNet.HTuple val)
        {
            if (this.mean_gray != null)
            {
                this.mean_gray.Dispose();
            }
            this.mean_gray = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_head_mean_gray()
        {
            return this.head_mean_gray;
        }
        private void ExpSetGlobalVar_head_mean_gray(HalconDotNet.HTuple val)
        {
            if (this.head_mean_gray != null)
            {
                this.head_mean_gray.Dispose();
            }
            this.head_mean_gray = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_threshold_2d_max()
        {
            return this.threshold_2d_max;
        }
        private void ExpSetGlobalVar_threshold_2d_max(HalconDotNet.HTuple val)
        {
            if (this.threshold_2d_max != null)
            {
                this.threshold_2d_max.Dispose();
            }
            this.threshold_2d_max = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_break_inner_radius_min()
        {
            return this.break_inner_radius_min;
        }
        private void ExpSetGlobalVar_break_inner_radius_min(HalconDotNet.HTuple val)
        {
            if (this.break_inner_radius_min != null)
            {
                this.break_inner_radius_min.Dispose();
            }
            this.break_inner_radius_min = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_IR_mean_gray()
        {
            return this.IR_mean_gray;
        }
        private void ExpSetGlobalVar_IR_mean_gray(HalconDotNet.HTuple val)
        {
            if (this.IR_mean_gray != null)
            {
                this.IR_mean_gray.Dispose();
            }
            this.IR_mean_gray = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_IR_select_area()
        {
            return this.IR_select_area;
        }
        private void ExpSetGlobalVar_IR_select_area(HalconDotNet.HTuple val)
        {
            if (this.IR_select_area != null)
            {
                this.IR_select_area.Dispose();
            }
            this.IR_select_area = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_TEXT_mean_gray()
        {
            return this.TEXT_mean_gray;
        }
        private void ExpSetGlobalVar_TEXT_mean_gray(HalconDotNet.HTuple val)
        {
            if (this.TEXT_mean_gray != null)
            {
                this.TEXT_mean_gray.Dispose();
            }
            this.TEXT_mean_gray = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_TEXT_select_area()
        {
            return this.TEXT_select_area;
        }
        private void ExpSetGlobalVar_TEXT_select_area(HalconDotNet.HTuple val)
        {
            if (this.TEXT_select_area != null)
            {
                this.TEXT_select_area.Dispose();
            }
            this.TEXT_select_area = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_TEXT_angle()
        {
            return this.TEXT_angle;
        }
        private void ExpSetGlobalVar_TEXT_angle(HalconDotNet.HTuple val)
        {
            if (this.TEXT_angle != null)
            {
                this.TEXT_angle.Dispose();
            }
            this.TEXT_angle = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_hole_dilation()
        {
            return this.hole_dilation;
        }
        private void ExpSetGlobalVar_hole_dilation(HalconDotNet.HTuple val)
        {
            if (this.hole_dilation != null)
            {
                this.hole_dilation.Dispose();
            }
            this.hole_dilation = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_Line_Cluster()
        {
            return this.Line_Cluster;
        }
        private void ExpSetGlobalVar_Line_Cluster(HalconDotNet.HTuple val)
        {
            if (this.Line_Cluster != null)
            {
                this.Line_Cluster.Dispose();
            }
            this.Line_Cluster = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_zoom_factor()
        {
            return this.zoom_factor;
        }
        /// <summary>
        /// The setter does no range check, so a zero or negative tuple is kept as given.
        /// </summary>
        private void ExpSetGlobalVar_zoom_factor(HalconDotNet.HTuple val)
        {
            if (this.zoom_factor != null)
            {
                this.zoom_factor.Dispose();
            }
            this.zoom_factor = val;
        }
        private HalconDotNet.HTuple ExpGetGlobalVar_IgnoreLight()
        {
            return this.IgnoreLight;
        }
        /// <summary>
        /// This is the last of the paired accessors. Like the others, it neither clones val nor
        /// checks its type or length.
        /// </summary>
        private void ExpSetGlobalVar_IgnoreLight(HalconDotNet.HTuple val)
        {
            if (this.IgnoreLight != null)
            {
                this.IgnoreLight.Dispose();
            }
            this.IgnoreLight = val;
        }
        /// <summary>
        /// Returns, for the given region, one inner-circle center per connected component and the
        /// number of components, and hands back a new HObject built from the input as the output
        /// region. When the input has zero area, the three tuples stay empty rather than holding 0,
        /// so callers should test their length. For example, a region made of two separate blobs
        /// yields Nums 2 and two values each in Rows and Columns.
        /// </summary>
        public void Break_to_Boundary_error(HalconDotNet.HObject ho_Break_region, out HalconDotNet.HObject ho_Boundary_error_region, out HalconDotNet.HTuple hv_Boundary_errors_Rows, out HalconDotNet.HTuple hv_Boundary_errors_Columns, out HalconDotNet.HTuple hv_Boundary_errors_Nums)
        {



            // Local iconic variables 

            HalconDotNet.HObject ho_ConnectedRegions;


            // Local control variables 

            HalconDotNet.HTuple hv_Area = new HalconDotNet.HTuple(), hv_Row = new HalconDotNet.HTuple();
            // hv_Radius receives InnerCircle's radii but is only disposed, never returned.
            HalconDotNet.HTuple hv_Column = new HalconDotNet.HTuple(), hv_Radius = new HalconDotNet.HTuple();
            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Boundary_error_region);
            // Both iconic variables start as empty objects, so the Dispose calls below and in the
            // catch block act on an existing object.
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            //Output
            //Boundary_errors:Region with safe_break
            //Boundary_errors_Rows: Row of circles
            //Boundary_errors_Columns: Column of circles
            //Boundary_errors_Nums: 缺火口的缺陷个数
            //
            hv_Boundary_errors_Rows = new HalconDotNet.HTuple();
            hv_Boundary_errors_Columns = new HalconDotNet.HTuple();
            // All three output tuples start empty and keep that state on the zero-area path.
            hv_Boundary_errors_Nums = new HalconDotNet.HTuple();
            try
            {
                // Frees the empty placeholder from GenEmptyObj before the variable is pointed at
                // the object built from the input region.
                ho_Boundary_error_region.Dispose();
                ho_Boundary_error_region = new HalconDotNet.HObject(ho_Break_region);
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                // Only the area is used here, to decide whether there is anything to split. Row
                // and Column are the overall centroid and are discarded.
                HalconDotNet.HOperatorSet.AreaCenter(ho_Break_region, out hv_Area, out hv_Row, out hv_Column);
                // The HTuple comparison yields 1 or 0, and the int cast turns it into the branch
                // condition, so an input with area 0 skips all output work.
                if ((int)(new HalconDotNet.HTuple(hv_Area.TupleGreater(0))) != 0)
                {
                    ho_ConnectedRegions.Dispose();
                    // Connection splits the region into its connected components, one object per
                    // separate piece.
                    HalconDotNet.HOperatorSet.Connection(ho_Boundary_error_region, out ho_ConnectedRegions);
                    hv_Boundary_errors_Rows.Dispose(); hv_Boundary_errors_Columns.Dispose(); hv_Radius.Dispose();
                    // InnerCircle finds, for each component, the largest circle that fits inside
                    // it. That circle's center lies inside the component, whereas a centroid can
                    // fall outside a curved or ring-shaped piece.
                    HalconDotNet.HOperatorSet.InnerCircle(ho_ConnectedRegions, out hv_Boundary_errors_Rows, out hv_Boundary_errors_Columns,
                        out hv_Radius);
                    // The count equals the number of components, which matches the length of the
                    // Rows and Columns tuples.
                    hv_Boundary_errors_Nums.Dispose(); HalconDotNet.HOperatorSet.CountObj(ho_ConnectedRegions, out hv_Boundary_errors_Nums);
                }
                // Only the locals are freed here. The output region and tuples go to the caller,
                // who owns them from now on.
                ho_ConnectedRegions.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Radius.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                // On a HALCON error the locals are freed and the exception is passed up, while
                // output variables already assigned are left to the caller.
                ho_ConnectedRegions.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Radius.Dispose();

                throw HDevExpDefaultException;
            }
        }

        // Chapter: Image / Scene Understanding、Classification 
        // Short Description: Classify a set of regions with an MLP. 
        public void classify(HalconDotNet.HObject ho_Regions, HalconDotNet.HTuple hv_MLPHandle,
             out HalconDotNet.HTuple hv_Classes)
        {



            // Local iconic variables 

            HalconDotNet.HObject ho_Region = null;

            // Local control variables 

            HalconDotNet.HTuple hv_Number = new HalconDotNet.HTuple(), hv_I = new HalconDotNet.HTuple(), hv_Features = new HalconDotNet.HTuple();
            HalconDotNet.HTuple hv_BestClassificationClassID = new HalconDotNet.HTuple(), hv_ClassificationConfidence = new HalconDotNet.HTuple();
            // Initialize local and output iconic variables 
            HalconDotNet.HOperatorSet.GenEmptyObj(out ho_Region);
            // Assigned immediately to satisfy the out parameter, then replaced again inside the
            // try block.
            hv_Classes = new HalconDotNet.HTuple();
            try
            {
                //
                //This procedure classifies a set of regions with an
                //MLP classifier.
                //
                //Input parameters:
                //Regions: Regions to classify
                //MLPHandle: MLP to use for classification
                //
                //Output parameters:
                //Classes: Classes of Regions
                //
                //Get number of regions
                hv_Number.Dispose();
                // Number fixes the loop bound. If Regions holds no objects, it is 0 and Classes
                // comes back as an empty tuple.
                HalconDotNet.HOperatorSet.CountObj(ho_Regions, out hv_Number);
                hv_Classes.Dispose();
                hv_Classes = new HalconDotNet.HTuple();
                //For every single region ...
                HalconDotNet.HTuple end_val4 = hv_Number;
                // end_val4 is captured once before the loop, so the bound does not change while
                // iterating.
                HalconDotNet.HTuple step_val4 = 1;
                for (hv_I = 1; hv_I.Continue(end_val4, step_val4); hv_I = hv_I.TupleAdd(step_val4))
                {
                    ho_Region.Dispose();
                    // Extracts the I-th region on its own, so features are computed per region and
                    // not over the whole set.
                    HalconDotNet.HOperatorSet.SelectObj(ho_Regions, out ho_Region, hv_I);
                    hv_Features.Dispose();
                    // The feature tuple for this region goes straight into ClassifyClassMlp, whose
                    // input length has to match the number of inputs the MLP was created with. A
                    // mismatch raises a HALCON error, which the catch block passes on.
                    get_region_features(ho_Region, out hv_Features);
                    //...classify it
                    hv_BestClassificationClassID.Dispose(); hv_ClassificationConfidence.Dispose();
                    // Num 1 requests only the single best class. The confidence is returned but
                    // never used.
                    HalconDotNet.HOperatorSet.ClassifyClassMlp(hv_MLPHandle, hv_Features, 1, out hv_BestClassificationClassID,
                        out hv_ClassificationConfidence);
                    // HDevDisposeHelper frees temporary tuples created inside this block when the
                    // block ends.
                    using (new HalconDotNet.HDevDisposeHelper())
                    {
                        {
                            // The clone, dispose and concat steps build a fresh tuple and free the
                            // old one on each pass. For example, classes 0, 2, 0 for three regions
                            // give Classes [0, 2, 0], in region order.
                            HalconDotNet.HTuple ExpCopyInputTuple_c3i1 = hv_Classes.Clone();
                            hv_Classes.Dispose();
                            hv_Classes = ExpCopyInputTuple_c3i1.TupleConcat(
                                hv_BestClassificationClassID);
                        }
                    }
                }
                // Every local is freed on the normal path, while Classes stays alive for the
                // caller.
                ho_Region.Dispose();
                hv_Number.Dispose();
                hv_I.Dispose();
                hv_Features.Dispose();
                hv_BestClassificationClassID.Dispose();
                hv_ClassificationConfidence.Dispose();

                return;
            }
            catch (HalconDotNet.HalconException HDevExpDefaultException)
            {
                // Applies the same cleanup before the HALCON exception is passed up. hv_Classes is
                // not disposed here.
                ho_Region.Dispose();
                hv_Number.Dispose();
                hv_I.Dispose();
                hv_Features.Dispose();
                hv_BestClassificationClassID.Dispose();
                hv_ClassificationConfidence.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
