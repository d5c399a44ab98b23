/*
 * Holds two inspection helpers and a shared parameter store for the HALCON-based class.
 * Break_to_Boundary_error passes an input region through as its output and, when that region has
 * area, splits it into connected pieces and reports one inscribed-circle centre per piece plus the
 * piece count. classify walks a set of regions one by one, builds a feature vector for each with
 * get_region_features, and asks an MLP classifier for the most likely class, collecting the
 * answers in region order. The ExpGetGlobalVar_/ExpSetGlobalVar_ pairs wrap the private fields at
 * the end; a getter hands back the stored object itself, and a setter disposes whatever the field
 * held before and keeps the new object.
 */
using HalconDotNet;

namespace Elrinia
{
    internal partial class UP_solution
    {
        /// <summary>
        /// Break_region is the input; the four outputs are the region itself, the row and column of
        /// each connected piece's inscribed-circle centre, and the number of pieces. If the input
        /// has zero area, the region is still returned, but Rows, Columns and Nums stay empty
        /// tuples rather than holding a count of 0. Callers must therefore check the tuple length
        /// before reading Nums as a number.
        /// </summary>
        public void Break_to_Boundary_error(HObject ho_Break_region, out HObject ho_Boundary_error_region, out HTuple hv_Boundary_errors_Rows, out HTuple hv_Boundary_errors_Columns, out HTuple hv_Boundary_errors_Nums)
        {
            // Local iconic variables 

            HObject ho_Boundary_errors;

            // Local control variables 

            HTuple hv_Boundary_errors_Radius = new HTuple();
            // Area and centre of the whole input are needed only for the emptiness test below; the
            // centre coordinates are discarded.
            HTuple hv_Area_temp = new HTuple(), hv_Row_temp = new HTuple();
            HTuple hv_Column_temp = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Boundary_error_region);
            HOperatorSet.GenEmptyObj(out ho_Boundary_errors);
            hv_Boundary_errors_Rows = new HTuple();
            hv_Boundary_errors_Columns = new HTuple();
            hv_Boundary_errors_Nums = new HTuple();
            try
            {
                // The placeholder from GenEmptyObj is disposed first so that its native handle is
                // not leaked when the variable is pointed at a new object.
                ho_Boundary_error_region.Dispose();
                ho_Boundary_error_region = new HObject(ho_Break_region);

                hv_Area_temp.Dispose(); hv_Row_temp.Dispose(); hv_Column_temp.Dispose();
                // Each HALCON operator with out parameters replaces the variables it writes, so
                // the previous tuples are disposed on the line above to release their native
                // memory.
                HOperatorSet.AreaCenter(ho_Break_region, out hv_Area_temp, out hv_Row_temp,
                    out hv_Column_temp);

                // Only a region with positive area is decomposed. An empty region skips
                // Connection, InnerCircle and CountObj entirely, which leaves the coordinate and
                // count outputs empty.
                if ((int)(new HTuple(hv_Area_temp.TupleGreater(0))) != 0)
                {
                    ho_Boundary_errors.Dispose();
                    // Connection turns the region into one object per connected component. For
                    // example, two separate blobs in Break_region become two objects here.
                    HOperatorSet.Connection(ho_Boundary_error_region, out ho_Boundary_errors);


                    hv_Boundary_errors_Rows.Dispose(); hv_Boundary_errors_Columns.Dispose(); hv_Boundary_errors_Radius.Dispose();
                    // InnerCircle gives, for each component, the centre and radius of its largest
                    // inscribed circle, so Rows and Columns have one entry per component, in the
                    // same order. With the two-blob example, both tuples have length 2. The radii
                    // are only disposed later and are never returned.
                    HOperatorSet.InnerCircle(ho_Boundary_errors, out hv_Boundary_errors_Rows,
                        out hv_Boundary_errors_Columns, out hv_Boundary_errors_Radius);


                    hv_Boundary_errors_Nums.Dispose();
                    // The count matches the length of Rows and Columns, because all three come
                    // from the same set of components.
                    HOperatorSet.CountObj(ho_Boundary_errors, out hv_Boundary_errors_Nums);
                }

                // Only locals are released here. The three output tuples and the output region are
                // owned by the caller from this point on and must be disposed by them.
                ho_Boundary_errors.Dispose();
                hv_Area_temp.Dispose();
                hv_Row_temp.Dispose();
                hv_Column_temp.Dispose();
                hv_Boundary_errors_Radius.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the locals are freed before the exception is rethrown. The out
                // parameters keep whatever values they reached before the failure.
                ho_Boundary_errors.Dispose();
                hv_Area_temp.Dispose();
                hv_Row_temp.Dispose();
                hv_Column_temp.Dispose();
                hv_Boundary_errors_Radius.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Regions may hold any number of region objects, and MLPHandle must refer to a classifier
        /// whose input size matches the vector that get_region_features produces. Classes receives
        /// one class value per region, in the same order as the objects in Regions.
        /// </summary>
        public void classify(HObject ho_Regions, HTuple hv_MLPHandle, out HTuple hv_Classes)
        {
            // Local iconic variables 

            HObject ho_Region;

            // Local control variables 

            HTuple hv_Indices = new HTuple(), hv_i = new HTuple();
            HTuple hv_Features = new HTuple(), hv_Class1 = new HTuple();
            HTuple hv_MaxVal = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Region);
            hv_Classes = new HTuple();
            try
            {
                hv_Indices.Dispose();
                // Despite its name, hv_Indices holds the number of objects in Regions, and it
                // serves as the inclusive upper bound of the loop.
                HOperatorSet.CountObj(ho_Regions, out hv_Indices);

                hv_Classes.Dispose();
                // Classes is reset to an empty tuple, so a call with zero regions returns an empty
                // tuple, because the loop body never runs.
                hv_Classes = new HTuple();

                // The bound and step are captured once before the loop. Continue runs hv_i from 1
                // to the count inclusive; with 3 regions, the body runs for i = 1, 2 and 3.
                HTuple end_val12 = hv_Indices;
                HTuple step_val12 = 1;
                for (hv_i = 1; hv_i.Continue(end_val12, step_val12); hv_i = hv_i.TupleAdd(step_val12))
                {
                    ho_Region.Dispose();
                    // SelectObj indexes objects starting at 1, which is why the loop starts at 1
                    // rather than 0.
                    HOperatorSet.SelectObj(ho_Regions, out ho_Region, hv_i);
                    hv_Features.Dispose();
                    // The feature vector for the current single region is what the classifier is
                    // given on the next step.
                    get_region_features(ho_Region, out hv_Features);

                    hv_Class1.Dispose(); hv_MaxVal.Dispose();
                    // Asking for 1 result returns only the best class and its confidence. The
                    // confidence in MaxVal is not used further and is disposed at the end.
                    HOperatorSet.ClassifyClassMlp(hv_MLPHandle, hv_Features, 1, out hv_Class1,
                        out hv_MaxVal);

                    //
                    //Concatenate a list of the classification results
                    //
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            // A new concatenated tuple is built first, and only then is the old
                            // Classes disposed and replaced; disposing first would lose the
                            // results collected so far. After three regions classified as 0, 2, 0,
                            // Classes holds [0, 2, 0].
                            HTuple ExpTmpLocalVar_Classes = hv_Classes.TupleConcat(hv_Class1);
                            hv_Classes.Dispose();
                            hv_Classes = ExpTmpLocalVar_Classes;
                        }
                    }
                }

                // Classes is not disposed here, because it is the result handed to the caller.
                ho_Region.Dispose();
                hv_Indices.Dispose();
                hv_i.Dispose();
                hv_Features.Dispose();
                hv_Class1.Dispose();
                hv_MaxVal.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The same locals are freed before the exception propagates. Classes may already
                // contain the results for regions handled before the failure.
                ho_Region.Dispose();
                hv_Indices.Dispose();
                hv_i.Dispose();
                hv_Features.Dispose();
                hv_Class1.Dispose();
                hv_MaxVal.Dispose();

                throw HDevExpDefaultException;
            }
        }

        //Global variables with procedures 
        private HObject ExpGetGlobalVar_shape_rois()
        {
            // Each getter returns the field's own object, not a new one. Anything obtained here is
            // disposed when the matching setter later replaces the field, so callers must not hold
            // on to it across such a call. Before the first set, the getter returns null.
            return shape_rois;
        }
        private HTuple ExpGetGlobalVar_height_of_glass()
        {
            return height_of_glass;
        }
        private HTuple ExpGetGlobalVar_max_threshold()
        {
            return max_threshold;
        }
        private HTuple ExpGetGlobalVar_min_threshold()
        {
            return min_threshold;
        }
        private HTuple ExpGetGlobalVar_type_of_glass()
        {
            return type_of_glass;
        }
        private HTuple ExpGetGlobalVar_Surface_A()
        {
            return Surface_A;
        }
        private HTuple ExpGetGlobalVar_Cluster()
        {
            return Cluster;
        }
        private HTuple ExpGetGlobalVar_Area_Selected()
        {
            return Area_Selected;
        }
        private HTuple ExpGetGlobalVar_Number_Selected()
        {
            return Number_Selected;
        }
        private HTuple ExpGetGlobalVar_Radius_Selected()
        {
            return Radius_Selected;
        }
        private HTuple ExpGetGlobalVar_Pixel_eq()
        {
            return Pixel_eq;
        }
        private HTuple ExpGetGlobalVar_Min_Line_L()
        {
            return Min_Line_L;
        }
        private HTuple ExpGetGlobalVar_Max_Line_L()
        {
            return Max_Line_L;
        }
        private HTuple ExpGetGlobalVar_Min_Line_W()
        {
            return Min_Line_W;
        }
        private HTuple ExpGetGlobalVar_Max_Line_W()
        {
            return Max_Line_W;
        }
        private HTuple ExpGetGlobalVar_Line_d()
        {
            return Line_d;
        }
        private HTuple ExpGetGlobalVar_Line_N()
        {
            return Line_N;
        }
        private HTuple ExpGetGlobalVar_Line_Total()
        {
            return Line_Total;
        }
        private HTuple ExpGetGlobalVar_Min_Point_D()
        {
            return Min_Point_D;
        }
        private HTuple ExpGetGlobalVar_Max_Point_D()
        {
            return Max_Point_D;
        }
        private HTuple ExpGetGlobalVar_Point_d()
        {
            return Point_d;
        }
        private HTuple ExpGetGlobalVar_Point_N()
        {
            return Point_N;
        }
        private HTuple ExpGetGlobalVar_Point_Total()
        {
            return Point_Total;
        }
        private HTuple ExpGetGlobalVar_width_of_glass()
        {
            return width_of_glass;
        }
        private HTuple ExpGetGlobalVar_threshold_2d_max()
        {
            return threshold_2d_max;
        }
        private HTuple ExpGetGlobalVar_break_inner_radius_min()
        {
            return break_inner_radius_min;
        }
        private HTuple ExpGetGlobalVar_shape_models()
        {
            // shape_models is stored as a control tuple rather than an iconic object, unlike
            // shape_rois.
            return shape_models;
        }
        private HTuple ExpGetGlobalVar_hole_dilation()
        {
            return hole_dilation;
        }
        private HTuple ExpGetGlobalVar_zoom_factor()
        {
            return zoom_factor;
        }
        private HTuple ExpGetGlobalVar_mean_gray()
        {
            return mean_gray;
        }
        private HTuple ExpGetGlobalVar_anti_boundry_size()
        {
            return anti_boundry_size;
        }
        private HTuple ExpGetGlobalVar_head_mean_gray()
        {
            return head_mean_gray;
        }
        private HTuple ExpGetGlobalVar_IR_mean_gray()
        {
            return IR_mean_gray;
        }
        private HTuple ExpGetGlobalVar_IR_select_area()
        {
            return IR_select_area;
        }
        private HTuple ExpGetGlobalVar_TEXT_mean_gray()
        {
            return TEXT_mean_gray;
        }
        private HTuple ExpGetGlobalVar_TEXT_select_area()
        {
            return TEXT_select_area;
        }
        private HTuple ExpGetGlobalVar_TEXT_angle()
        {
            return TEXT_angle;
        }
        private HTuple ExpGetGlobalVar_height_of_light_region()
        {
            return height_of_light_region;
        }
        private HTuple ExpGetGlobalVar_thickness_of_light_region()
        {
            return thickness_of_light_region;
        }
        private HTuple ExpGetGlobalVar_serious_region_inner_radius_min()
        {
            return serious_region_inner_radius_min;
        }
        private HTuple ExpGetGlobalVar_serious_region_area()
        {
            return serious_region_area;
        }
        private HTuple ExpGetGlobalVar_Line_Cluster()
        {
            return Line_Cluster;
        }
        private HTuple ExpGetGlobalVar_IgnoreLight()
        {
            return IgnoreLight;
        }

        /// <summary>
        /// Each setter disposes the object currently held and then stores the argument, so the
        /// field takes over the passed object and the caller must not dispose it afterwards. The
        /// object it replaces becomes unusable for anyone still holding it.
        /// </summary>
        private void ExpSetGlobalVar_shape_rois(HObject obj)
        {
            // The null check covers the first assignment, when the field has never been set and
            // there is nothing to release.
            if(shape_rois != null)
                shape_rois.Dispose();
            shape_rois = obj;
        }
        private void ExpSetGlobalVar_height_of_glass(HTuple val)
        {
            if (height_of_glass != null)
                height_of_glass.Dispose();
            // Passing null stores null after releasing the old value, which leaves the field in
            // its initial unset state.
            height_of_glass = val;
        }
        private void ExpSetGlobalVar_max_threshold(HTuple val)
        {
            if (max_threshold != null)
                max_threshold.Dispose();
            max_threshold = val;
        }
        private void ExpSetGlobalVar_min_threshold(HTuple val)
        {
            if (min_threshold != null)
                min_threshold.Dispose();
            min_threshold = val;
        }
        private void ExpSetGlobalVar_type_of_glass(HTuple val)
        {
            if (type_of_glass != null)
                type_of_glass.Dispose();
            type_of_glass = val;
        }
        private void ExpSetGlobalVar_Surface_A(HTuple val)
        {
            if (Surface_A != null)
                Surface_A.Dispose();
            Surface_A = val;
        }
        private void ExpSetGlobalVar_Cluster(HTuple val)
        {
            if (Cluster != null)
                Cluster.Dispose();
            Cluster = val;
        }
        private void ExpSetGlobalVar_Area_Selected(HTuple val)
        {
            if (Area_Selected != null)
                Area_Selected.Dispose();
            Area_Selected = val;
        }
        private void ExpSetGlobalVar_Number_Selected(HTuple val)
        {
            if (Number_Selected != null)
                Number_Selected.Dispose();
            Number_Selected = val;
        }
        private void ExpSetGlobalVar_Radius_Selected(HTuple val)
        {
            if (Radius_Selected != null)
                Radius_Selected.Dispose();
            Radius_Selected = val;
        }
        private void ExpSetGlobalVar_Pixel_eq(HTuple val)
        {
            if (Pixel_eq != null)
                Pixel_eq.Dispose();
            Pixel_eq = val;
        }
        private void ExpSetGlobalVar_Min_Line_L(HTuple val)
        {
            if (Min_Line_L != null)
                Min_Line_L.Dispose();
            Min_Line_L = val;
        }
        private void ExpSetGlobalVar_Max_Line_L(HTuple val)
        {
            if (Max_Line_L != null)
                Max_Line_L.Dispose();
            Max_Line_L = val;
        }
        private void ExpSetGlobalVar_Min_Line_W(HTuple val)
        {
            if (Min_Line_W != null)
                Min_Line_W.Dispose();
            Min_Line_W = val;
        }
        private void ExpSetGlobalVar_Max_Line_W(HTuple val)
        {
            if (Max_Line_W != null)
                Max_Line_W.Dispose();
            Max_Line_W = val;
        }
        private void ExpSetGlobalVar_Line_d(HTuple val)
        {
            if (Line_d != null)
                Line_d.Dispose();
            Line_d = val;
        }
        private void ExpSetGlobalVar_Line_N(HTuple val)
        {
            if (Line_N != null)
                Line_N.Dispose();
            Line_N = val;
        }
        private void ExpSetGlobalVar_Line_Total(HTuple val)
        {
            if (Line_Total != null)
                Line_Total.Dispose();
            Line_Total = val;
        }
        private void ExpSetGlobalVar_Min_Point_D(HTuple val)
        {
            if (Min_Point_D != null)
                Min_Point_D.Dispose();
            Min_Point_D = val;
        }
        private void ExpSetGlobalVar_Max_Point_D(HTuple val)
        {
            if (Max_Point_D != null)
                Max_Point_D.Dispose();
            Max_Point_D = val;
        }
        private void ExpSetGlobalVar_Point_d(HTuple val)
        {
            if (Point_d != null)
                Point_d.Dispose();
            Point_d = val;
        }
        private void ExpSetGlobalVar_Point_N(HTuple val)
        {
            if (Point_N != null)
                Point_N.Dispose();
            Point_N = val;
        }
        private void ExpSetGlobalVar_Point_Total(HTuple val)
        {
            if (Point_Total != null)
                Point_Total.Dispose();
            Point_Total = val;
        }
        private void ExpSetGlobalVar_width_of_glass(HTuple val)
        {
            if (width_of_glass != null)
                width_of_glass.Dispose();
            width_of_glass = val;
        }
        private void ExpSetGlobalVar_threshold_2d_max(HTuple val)
        {
            if (threshold_2d_max != null)
                threshold_2d_max.Dispose();
            threshold_2d_max = val;
        }
        private void ExpSetGlobalVar_break_inner_radius_min(HTuple val)
        {
            if (break_inner_radius_min != null)
                break_inner_radius_min.Dispose();
            break_inner_radius_min = val;
        }
        private void ExpSetGlobalVar_shape_models(HTuple val)
        {
            if (shape_models != null)
                shape_models.Dispose();
            shape_models = val;
        }
        private void ExpSetGlobalVar_hole_dilation(HTuple val)
        {
            if (hole_dilation != null)
                hole_dilation.Dispose();
            hole_dilation = val;
        }
        private void ExpSetGlobalVar_zoom_factor(HTuple val)
        {
            if (zoom_factor != null)
                zoom_factor.Dispose();
            zoom_factor = val;
        }
        private void ExpSetGlobalVar_mean_gray(HTuple val)
        {
            if (mean_gray != null)
                mean_gray.Dispose();
            mean_gray = val;
        }
        private void ExpSetGlobalVar_anti_boundry_size(HTuple val)
        {
            if (anti_boundry_size != null)
                anti_boundry_size.Dispose();
            anti_boundry_size = val;
        }
        private void ExpSetGlobalVar_head_mean_gray(HTuple val)
        {
            if (head_mean_gray != null)
                head_mean_gray.Dispose();
            head_mean_gray = val;
        }
        private void ExpSetGlobalVar_IR_mean_gray(HTuple val)
        {
            if (IR_mean_gray != null)
                IR_mean_gray.Dispose();
            IR_mean_gray = val;
        }
        private void ExpSetGlobalVar_IR_select_area(HTuple val)
        {
            if (IR_select_area != null)
                IR_select_area.Dispose();
            IR_select_area = val;
        }
        private void ExpSetGlobalVar_TEXT_mean_gray(HTuple val)
        {
            if (TEXT_mean_gray != null)
                TEXT_mean_gray.Dispose();
            TEXT_mean_gray = val;
        }
        private void ExpSetGlobalVar_TEXT_select_area(HTuple val)
        {
            if (TEXT_select_area != null)
                TEXT_select_area.Dispose();
            TEXT_select_area = val;
        }
        private void ExpSetGlobalVar_TEXT_angle(HTuple val)
        {
            if (TEXT_angle != null)
                TEXT_angle.Dispose();
            TEXT_angle = val;
        }
        private void ExpSetGlobalVar_height_of_light_region(HTuple val)
        {
            if (height_of_light_region != null)
                height_of_light_region.Dispose();
            height_of_light_region = val;
        }
        private void ExpSetGlobalVar_thickness_of_light_region(HTuple val)
        {
            if (thickness_of_light_region != null)
                thickness_of_light_region.Dispose();
            thickness_of_light_region = val;
        }
        private void ExpSetGlobalVar_serious_region_inner_radius_min(HTuple val)
        {
            if (serious_region_inner_radius_min != null)
                serious_region_inner_radius_min.Dispose();
            serious_region_inner_radius_min = val;
        }
        private void ExpSetGlobalVar_serious_region_area(HTuple val)
        {
            if (serious_region_area != null)
                serious_region_area.Dispose();
            serious_region_area = val;
        }
        private void ExpSetGlobalVar_Line_Cluster(HTuple val)
        {
            if (Line_Cluster != null)
                Line_Cluster.Dispose();
            Line_Cluster = val;
        }
        private void ExpSetGlobalVar_IgnoreLight(HTuple val)
        {
            if (IgnoreLight != null)
                IgnoreLight.Dispose();
            // IgnoreLight follows the same dispose-then-replace pattern as every other setter in
            // this group.
            IgnoreLight = val;
        }

        /// <summary>
        /// These fields are the shared state behind the getter and setter pairs above. Each starts
        /// as null and is filled only through its ExpSetGlobalVar_ method, so all of them live as
        /// long as the class instance.
        /// </summary>
        private HObject shape_rois;
        private HTuple height_of_glass;
        private HTuple max_threshold;
        private HTuple min_threshold;
        private HTuple type_of_glass;
        private HTuple Surface_A;
        private HTuple Cluster;
        private HTuple Area_Selected;
        private HTuple Number_Selected;
        private HTuple Radius_Selected;
        private HTuple Pixel_eq;

        /// <summary>
        /// The remaining tuple fields follow the same ownership rule: the instance owns the last
        /// value set, and replacing it disposes the previous one.
        /// </summary>
        private HTuple Min_Line_L;
        private HTuple Max_Line_L;
        private HTuple Min_Line_W;
        private HTuple Max_Line_W;
        private HTuple Line_d;
        private HTuple Line_N;
        private HTuple Line_Total;
        private HTuple Min_Point_D;
        private HTuple Max_Point_D;
        private HTuple Point_d;
        private HTuple Point_N;
        private HTuple Point_Total;
        private HTuple width_of_glass;
        private HTuple threshold_2d_max;
        private HTuple break_inner_radius_min;
        private HTuple shape_models;
        private HTuple hole_dilation;
        private HTuple zoom_factor;
        private HTuple mean_gray;
        private HTuple anti_boundry_size;
        private HTuple head_mean_gray;
        private HTuple IR_mean_gray;
        private HTuple IR_select_area;
        private HTuple TEXT_mean_gray;
        private HTuple TEXT_select_area;
        private HTuple TEXT_angle;
        private HTuple height_of_light_region;
        private HTuple thickness_of_light_region;
        private HTuple serious_region_inner_radius_min;
        private HTuple serious_region_area;
        private HTuple Line_Cluster;
        /// <summary>
        /// No dispose step for these fields appears in this code, so the last values set stay alive
        /// until the instance releases them in some other way.
        /// </summary>
        private HTuple IgnoreLight;
    }
}
