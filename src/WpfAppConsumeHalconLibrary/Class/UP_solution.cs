/*
 * Region-analysis routines for one part of the partial UP_solution class, each a fixed chain of
 * HALCON operators. Regions come in, and results go back through out parameters: a fitted notch
 * rectangle, a feature vector, a repaired region, a transformed region, or per-component defect
 * positions, areas and counts. The methods read no fields and do not call one another. The only
 * values from outside their arguments are the two global threshold getters used in
 * Judge_big_break. Each method with locals follows the same pattern: locals start as empty HALCON
 * objects or tuples, each is disposed before being overwritten, all are disposed again before
 * return, and the catch block disposes them and rethrows the HalconException.
 */
using HalconDotNet;
namespace Elrinia
{
    partial class UP_solution
    {
        /// <summary>
        /// Measures the largest remaining concave notch of a region. The convex hull minus the
        /// region gives the indentations, and the single biggest indentation is dropped. Any
        /// remaining piece of at least 40000 pixels is fitted with a rotated rectangle, whose
        /// center and two half-lengths are returned. When nothing qualifies, all four outputs are
        /// set to 0.
        /// </summary>
        public void Get_LH_P_S(HObject ho_Regions, out HTuple hv_row_LH, out HTuple hv_col_LH, out HTuple hv_l_LH, out HTuple hv_w_LH)
        {
            // Local iconic variables 

            HObject ho_RegionConvex, ho_ErrorRegion, ho_ErrorRegionOpen;
            HObject ho_ConnectedRegions, ho_RegionRemoved, ho_ErrorRegionOpenRemoved;
            HObject ho_ConnectedRegions_final, ho_SelectedRegions, ho_Rectangle;

            // Local control variables 

            HTuple hv_rec_Area = new HTuple(), hv_rec_Row = new HTuple();
            HTuple hv_rec_col = new HTuple(), hv_sel_Area = new HTuple();
            HTuple hv_sel_Row = new HTuple(), hv_sel_col = new HTuple();
            HTuple hv_LH_Area = new HTuple(), hv_LH_Row = new HTuple();
            HTuple hv_LH_col = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Phi = new HTuple();
            HTuple hv_Length1 = new HTuple(), hv_Length2 = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_RegionConvex);
            HOperatorSet.GenEmptyObj(out ho_ErrorRegion);
            HOperatorSet.GenEmptyObj(out ho_ErrorRegionOpen);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionRemoved);
            HOperatorSet.GenEmptyObj(out ho_ErrorRegionOpenRemoved);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions_final);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            hv_row_LH = new HTuple();
            hv_col_LH = new HTuple();
            hv_l_LH = new HTuple();
            hv_w_LH = new HTuple();
            try
            {
                // Each operator output is disposed right before it is recomputed, so the native
                // object it held is released rather than leaked.
                ho_RegionConvex.Dispose();
                HOperatorSet.ShapeTrans(ho_Regions, out ho_RegionConvex, "convex");
                ho_ErrorRegion.Dispose();
                // The hull minus the region leaves only the places where the region bends inward,
                // so a convex input gives an empty region here.
                HOperatorSet.Difference(ho_RegionConvex, ho_Regions, out ho_ErrorRegion);
                ho_ErrorRegionOpen.Dispose();
                // Opening with a radius-10 circle erases strips too narrow to contain that circle,
                // such as thin slivers along nearly straight borders, so only substantial
                // indentations survive.
                HOperatorSet.OpeningCircle(ho_ErrorRegion, out ho_ErrorRegionOpen, 10);
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_ErrorRegionOpen, out ho_ConnectedRegions);
                hv_rec_Area.Dispose(); hv_rec_Row.Dispose(); hv_rec_col.Dispose();
                // One area per connected indentation; only the maximum of these is used, as the
                // lower bound of the next selection.
                HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_rec_Area, out hv_rec_Row, out hv_rec_col);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_RegionRemoved.Dispose();
                    // Selecting areas from the maximum up to 5e8 picks the largest component, plus
                    // any of equal area, and the next step subtracts it. Example: components of
                    // 120000, 60000 and 3000 pixels give a maximum of 120000, so only that one is
                    // removed.
                    HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_RegionRemoved, "area", "and", hv_rec_Area.TupleMax(), 5e+008);
                }
                ho_ErrorRegionOpenRemoved.Dispose();
                // The largest indentation is removed from the opened region, not from the
                // component list, so the rest is merged into one region again.
                HOperatorSet.Difference(ho_ErrorRegionOpen, ho_RegionRemoved, out ho_ErrorRegionOpenRemoved);
                ho_ConnectedRegions_final.Dispose();
                // Split again because the difference result is a single region.
                HOperatorSet.Connection(ho_ErrorRegionOpenRemoved, out ho_ConnectedRegions_final);
                ho_SelectedRegions.Dispose();
                // Keeps pieces of at least 40000 pixels; in the example only the 60000-pixel piece
                // passes and the 3000-pixel piece is dropped.
                HOperatorSet.SelectShape(ho_ConnectedRegions_final, out ho_SelectedRegions,
                    "area", "and", 40000, 500000000000);
                hv_sel_Area.Dispose(); hv_sel_Row.Dispose(); hv_sel_col.Dispose();
                HOperatorSet.AreaCenter(ho_SelectedRegions, out hv_sel_Area, out hv_sel_Row,
                    out hv_sel_col);
                // Chooses between fitting a rectangle and returning zeros, based on whether the
                // selected pieces have positive area.
                if ((int)(new HTuple(hv_sel_Area.TupleGreater(0))) != 0)
                {
                    hv_LH_Area.Dispose(); hv_LH_Row.Dispose(); hv_LH_col.Dispose();
                    HOperatorSet.AreaCenter(ho_SelectedRegions, out hv_LH_Area, out hv_LH_Row,
                        out hv_LH_col);
                    hv_Row.Dispose(); hv_Column.Dispose(); hv_Phi.Dispose(); hv_Length1.Dispose(); hv_Length2.Dispose();
                    // With several selected pieces, each output tuple holds one value per piece.
                    // Length1 is the larger half-length, along Phi, and Length2 is the smaller
                    // one, across it.
                    HOperatorSet.SmallestRectangle2(ho_SelectedRegions, out hv_Row, out hv_Column,
                        out hv_Phi, out hv_Length1, out hv_Length2);
                    ho_Rectangle.Dispose();
                    // The generated rectangle is not passed out; it is disposed with the other
                    // locals below.
                    HOperatorSet.GenRectangle2(out ho_Rectangle, hv_Row, hv_Column, hv_Phi,
                        hv_Length1, hv_Length2);
                    hv_row_LH.Dispose();
                    hv_row_LH = new HTuple(hv_Row);
                    hv_col_LH.Dispose();
                    hv_col_LH = new HTuple(hv_Column);
                    hv_l_LH.Dispose();
                    // The l output receives Length2, the smaller half-length, and w receives
                    // Length1, the larger. Both are half-lengths measured from the center, not
                    // full side lengths.
                    hv_l_LH = new HTuple(hv_Length2);
                    hv_w_LH.Dispose();
                    hv_w_LH = new HTuple(hv_Length1);
                }
                else
                {
                    hv_row_LH.Dispose();
                    // The zeros replace the empty tuples assigned at entry.
                    hv_row_LH = 0;
                    hv_col_LH.Dispose();
                    hv_col_LH = 0;
                    hv_l_LH.Dispose();
                    hv_l_LH = 0;
                    hv_w_LH.Dispose();
                    hv_w_LH = 0;
                }

                ho_RegionConvex.Dispose();
                ho_ErrorRegion.Dispose();
                ho_ErrorRegionOpen.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionRemoved.Dispose();
                ho_ErrorRegionOpenRemoved.Dispose();
                ho_ConnectedRegions_final.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Rectangle.Dispose();

                hv_rec_Area.Dispose();
                hv_rec_Row.Dispose();
                hv_rec_col.Dispose();
                hv_sel_Area.Dispose();
                hv_sel_Row.Dispose();
                hv_sel_col.Dispose();
                hv_LH_Area.Dispose();
                hv_LH_Row.Dispose();
                hv_LH_col.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // All locals are released before the exception is rethrown, so a HALCON error
                // reaches the caller without native memory held by this method.
                ho_RegionConvex.Dispose();
                ho_ErrorRegion.Dispose();
                ho_ErrorRegionOpen.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionRemoved.Dispose();
                ho_ErrorRegionOpenRemoved.Dispose();
                ho_ConnectedRegions_final.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Rectangle.Dispose();

                hv_rec_Area.Dispose();
                hv_rec_Row.Dispose();
                hv_rec_col.Dispose();
                hv_sel_Area.Dispose();
                hv_sel_Row.Dispose();
                hv_sel_col.Dispose();
                hv_LH_Area.Dispose();
                hv_LH_Row.Dispose();
                hv_LH_col.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();

                throw HDevExpDefaultException;
            }
        }
        //获取feature
        public void get_region_features(HObject ho_Region, out HTuple hv_Features)
        {
            // Local iconic variables 

            HObject ho_SelectedRegion;

            // Local control variables 

            HTuple hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple();
            HTuple hv_Circle_Row = new HTuple(), hv_Circle_Column = new HTuple();
            HTuple hv_Circle_Radius = new HTuple(), hv_ratio = new HTuple();
            HTuple hv_Attribs_Temp = new HTuple();
            HTuple hv_I1_ = new HTuple();
            HTuple hv_I2_ = new HTuple(), hv_I3_ = new HTuple(), hv_I4_ = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_SelectedRegion);
            // Builds a fixed-order feature vector for the first region of the input. It holds 17
            // shape features from RegionFeatures, then the four central moment invariants, then
            // the area divided by the radius of the smallest enclosing circle: 22 values for one
            // region. Changing the name list or the concatenation order shifts the positions that
            // any consumer of the vector relies on.
            hv_Features = new HTuple();
            try
            {
                ho_SelectedRegion.Dispose();
                // Index 1 selects the first object. Any further regions in the input are not
                // measured.
                HOperatorSet.SelectObj(ho_Region, out ho_SelectedRegion, 1);
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_SelectedRegion, out hv_Area, out hv_Row, out hv_Column);
                //get defects attributes
                hv_Circle_Row.Dispose(); hv_Circle_Column.Dispose(); hv_Circle_Radius.Dispose();
                // Only the radius is used below; the circle center is disposed unused.
                HOperatorSet.SmallestCircle(ho_SelectedRegion, out hv_Circle_Row, out hv_Circle_Column,
                    out hv_Circle_Radius);

                hv_ratio.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Example: an area of 3000 pixels with an enclosing radius of 40 gives 75.
                    hv_ratio = hv_Area / hv_Circle_Radius;
                }
                // Each of the 17 names yields one value per region, in list order. The first entry
                // is the feature named ratio, which is separate from hv_ratio appended at the end.
                hv_Attribs_Temp.Dispose();

                //计算选择区域的attribute 以及二阶矩  相关信息
                //'ra'（长半轴）和“大约”（短半轴）的切半长轴和半短轴
                //的拟合椭圆特征
                HOperatorSet.RegionFeatures(ho_SelectedRegion, new HTuple("ratio").TupleConcat(
                    "ra").TupleConcat("rb").TupleConcat("roundness").TupleConcat("max_diameter").TupleConcat(
                    "inner_width").TupleConcat("outer_radius").TupleConcat("inner_radius").TupleConcat(
                    "circularity").TupleConcat("compactness").TupleConcat("contlength").TupleConcat(
                    "convexity").TupleConcat("rectangularity").TupleConcat("anisometry").TupleConcat(
                    "bulkiness").TupleConcat("struct_factor").TupleConcat("dist_mean"), out hv_Attribs_Temp);
                hv_I1_.Dispose(); hv_I2_.Dispose(); hv_I3_.Dispose(); hv_I4_.Dispose();
                // The four invariants take positions 18 to 21 of the vector, directly after the
                // shape features.
                HOperatorSet.MomentsRegionCentralInvar(ho_SelectedRegion, out hv_I1_, out hv_I2_,
                    out hv_I3_, out hv_I4_);
                hv_Features.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Features = new HTuple();
                    // Final order: the 17 shape features, then I1 to I4, then hv_ratio last.
                    hv_Features = hv_Features.TupleConcat(hv_Attribs_Temp, hv_I1_,
                        hv_I2_, hv_I3_, hv_I4_, hv_ratio);
                }

                ho_SelectedRegion.Dispose();

                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Circle_Row.Dispose();
                hv_Circle_Column.Dispose();
                hv_Circle_Radius.Dispose();
                hv_ratio.Dispose();
                hv_Attribs_Temp.Dispose();
                hv_I1_.Dispose();
                hv_I2_.Dispose();
                hv_I3_.Dispose();
                hv_I4_.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_SelectedRegion.Dispose();

                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Circle_Row.Dispose();
                hv_Circle_Column.Dispose();
                hv_Circle_Radius.Dispose();
                hv_ratio.Dispose();
                hv_Attribs_Temp.Dispose();
                hv_I1_.Dispose();
                hv_I2_.Dispose();
                hv_I3_.Dispose();
                hv_I4_.Dispose();

                throw HDevExpDefaultException;
            }
        }

        
        /// <summary>
        /// Repairs a region whose outline leaves large gaps to its bounding box. It finds the
        /// bounding-box corners not covered by the convex hull and keeps only the wide ones. Inside
        /// the boxes around those gaps, the region is replaced by the convex hull of a smoothed
        /// copy of itself. Everywhere else the original pixels stay. If no gap survives the
        /// opening, the input region is returned as the output.
        /// </summary>
        public  void Handling_circle(HObject ho_region, out HObject ho_new_region)
        {
            // Local iconic variables 

            HObject ho_region_convex, ho_rectangle, ho_panban0, ho_DifferenceRegion;

            HObject ho_ConnectedRegions, ho_Rectangle1, ho_final, ho_ConvexRegion, ho_IntersecRegion;
            HObject ho_neg_region;

            // Local control variables 

            HTuple hv_row1 = new HTuple(), hv_column1 = new HTuple();
            HTuple hv_row2 = new HTuple(), hv_clumn2 = new HTuple();
            HTuple hv_Non_Referredmember = new HTuple(), hv_Non_Referredmember_Conuts = new HTuple();
            HTuple hv_Non_Referredmember_Area = new HTuple(), hv_row1_new = new HTuple();
            HTuple hv_column1_new = new HTuple(), hv_clumn2_new = new HTuple();
            HTuple hv_row2_new = new HTuple(), hv_w0 = new HTuple();
            HTuple hv_average_w0 = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_new_region);
            HOperatorSet.GenEmptyObj(out ho_region_convex);
            HOperatorSet.GenEmptyObj(out ho_rectangle);
            HOperatorSet.GenEmptyObj(out ho_panban0);
            HOperatorSet.GenEmptyObj(out ho_DifferenceRegion);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            HOperatorSet.GenEmptyObj(out ho_final);
            HOperatorSet.GenEmptyObj(out ho_ConvexRegion);
            HOperatorSet.GenEmptyObj(out ho_IntersecRegion);
            HOperatorSet.GenEmptyObj(out ho_neg_region);
            try
            {
                ho_region_convex.Dispose();
                HOperatorSet.ShapeTrans(ho_region, out ho_region_convex, "convex");
                hv_row1.Dispose(); hv_column1.Dispose(); hv_row2.Dispose(); hv_clumn2.Dispose();
                HOperatorSet.SmallestRectangle1(ho_region, out hv_row1, out hv_column1, out hv_row2,
                    out hv_clumn2);
                ho_rectangle.Dispose();
                // The axis-parallel bounding box of the whole region.
                HOperatorSet.GenRectangle1(out ho_rectangle, hv_row1, hv_column1, hv_row2, hv_clumn2);
                ho_DifferenceRegion.Dispose();
                // The box minus the hull leaves the corner areas the region's outline does not
                // reach; for a disc, these are the four corner pieces.
                HOperatorSet.Difference(ho_rectangle, ho_region_convex, out ho_DifferenceRegion);
                ho_panban0.Dispose();
                // Opening with radius 20.5 drops corner pieces too thin to hold that circle, so
                // only large gaps between hull and box count.
                HOperatorSet.OpeningCircle(ho_DifferenceRegion, out ho_panban0, 20.5);
                hv_Non_Referredmember_Area.Dispose(); hv_Non_Referredmember.Dispose(); hv_Non_Referredmember_Conuts.Dispose();
                // Only the area is tested. The other two outputs are the centroid row and column
                // under the names shown.
                HOperatorSet.AreaCenter(ho_panban0, out hv_Non_Referredmember_Area, out hv_Non_Referredmember,
                    out hv_Non_Referredmember_Conuts);
                if ((int)(new HTuple(hv_Non_Referredmember_Area.TupleGreater(0))) != 0)
                {
                    ho_ConnectedRegions.Dispose();
                    HOperatorSet.Connection(ho_panban0, out ho_ConnectedRegions);
                    hv_row1_new.Dispose(); hv_column1_new.Dispose(); hv_row2_new.Dispose(); hv_clumn2_new.Dispose();
                    // One bounding box per surviving corner piece. Rectangle1 holds all of them
                    // and is used as their union in the intersection and difference below.
                    HOperatorSet.SmallestRectangle1(ho_ConnectedRegions, out hv_row1_new, out hv_column1_new,
                        out hv_row2_new, out hv_clumn2_new);
                    ho_Rectangle1.Dispose();
                    HOperatorSet.GenRectangle1(out ho_Rectangle1, hv_row1_new, hv_column1_new,
                        hv_row2_new, hv_clumn2_new);
                    hv_w0.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Box heights, one per piece. Example: heights of 40 and 60 give a mean of
                        // 50.
                        hv_w0 = hv_row2_new - hv_row1_new;
                    }
                    hv_average_w0.Dispose();
                    HOperatorSet.TupleMean(hv_w0, out hv_average_w0);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_final.Dispose();
                        // Opens the original region with a quarter of the mean height, 12.5 in the
                        // example. This strips protrusions too thin for that circle before the
                        // hull is taken.
                        HOperatorSet.OpeningCircle(ho_region, out ho_final, hv_average_w0 * 0.25);
                    }
                    ho_ConvexRegion.Dispose();
                    HOperatorSet.ShapeTrans(ho_final, out ho_ConvexRegion, "convex");
                    ho_IntersecRegion.Dispose();
                    // Limits the smoothed hull to the gap boxes, so it can only add pixels inside
                    // them.
                    HOperatorSet.Intersection(ho_ConvexRegion, ho_Rectangle1, out ho_IntersecRegion);
                    ho_neg_region.Dispose();
                    // Outside the boxes, the original region is kept unchanged.
                    HOperatorSet.Difference(ho_region, ho_Rectangle1, out ho_neg_region);
                    ho_new_region.Dispose();
                    // Joining the two parts changes only the areas inside the gap boxes.
                    HOperatorSet.Union2(ho_neg_region, ho_IntersecRegion, out ho_new_region);
                }
                else
                {
                    ho_new_region.Dispose();
                    // No wide gap was found, so the input region is handed out as the result.
                    ho_new_region = new HObject(ho_region);
                }

                ho_region_convex.Dispose();
                ho_rectangle.Dispose();
                ho_panban0.Dispose();
                ho_DifferenceRegion.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_Rectangle1.Dispose();
                ho_final.Dispose();
                ho_ConvexRegion.Dispose();
                ho_IntersecRegion.Dispose();
                ho_neg_region.Dispose();

                hv_row1.Dispose();
                hv_column1.Dispose();
                hv_row2.Dispose();
                hv_clumn2.Dispose();
                hv_Non_Referredmember.Dispose();
                hv_Non_Referredmember_Conuts.Dispose();
                hv_Non_Referredmember_Area.Dispose();
                hv_row1_new.Dispose();
                hv_column1_new.Dispose();
                hv_clumn2_new.Dispose();
                hv_row2_new.Dispose();
                hv_w0.Dispose();
                hv_average_w0.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_region_convex.Dispose();
                ho_rectangle.Dispose();
                ho_panban0.Dispose();
                ho_DifferenceRegion.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_Rectangle1.Dispose();
                ho_final.Dispose();
                ho_ConvexRegion.Dispose();
                ho_IntersecRegion.Dispose();
                ho_neg_region.Dispose();

                hv_row1.Dispose();
                hv_column1.Dispose();
                hv_row2.Dispose();
                hv_clumn2.Dispose();
                hv_Non_Referredmember.Dispose();
                hv_Non_Referredmember_Conuts.Dispose();
                hv_Non_Referredmember_Area.Dispose();
                hv_row1_new.Dispose();
                hv_column1_new.Dispose();
                hv_clumn2_new.Dispose();
                hv_row2_new.Dispose();
                hv_w0.Dispose();
                hv_average_w0.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Applies the given 2D homogeneous matrix to the region using nearest-neighbor pixel
        /// placement. It reports through the label: 0 is stored before the transform and 1 after it
        /// returns.
        /// </summary>
        public  void Inverse_transform(HObject ho_ex_region, out HObject ho_adjusted_region,
            HTuple hv_HomMat2D, out HTuple hv_label)
        {

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_adjusted_region);
            hv_label = new HTuple();

            hv_label.Dispose();
            // Set before the try, so the label holds 0 if the transform raises an error and the
            // exception is rethrown.
            hv_label = 0;
            try
            {
                ho_adjusted_region.Dispose();
                HOperatorSet.AffineTransRegion(ho_ex_region, out ho_adjusted_region, hv_HomMat2D,
                    "nearest_neighbor");
                hv_label.Dispose();
                // Reached only when AffineTransRegion returned without an error.
                hv_label = 1;

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {


                throw HDevExpDefaultException;
            }
        }


        /// <summary>
        /// Splits a defect region into connected components. For each component it reports an
        /// inner-circle center position and an area, plus the number of components. The input is
        /// also handed back as the error region.
        /// </summary>
        public  void IR_defect_to_IR_error(HObject ho_IR_defect, out HObject ho_IR_error_region,
            out HTuple hv_IR_errors_Rows, out HTuple hv_IR_errors_Columns, out HTuple hv_IR_errors_Areas,
            out HTuple hv_IR_errors_Nums)
        {
            // Local iconic variables 

            HObject ho_ConnectedRegions;

            // Local control variables 


            HTuple hv_IR_Area_ = new HTuple(), hv_IR_Row = new HTuple();
            HTuple hv_IR_Column = new HTuple(), hv_IR_errors_Radius = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_IR_error_region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            hv_IR_errors_Rows = new HTuple();
            hv_IR_errors_Columns = new HTuple();
            hv_IR_errors_Areas = new HTuple();
            hv_IR_errors_Nums = new HTuple();
            try
            {
                ho_IR_error_region.Dispose();
                // Assigned before any test, so the error region is filled even when the defect
                // area is zero.
                ho_IR_error_region = new HObject(ho_IR_defect);
                hv_IR_Area_.Dispose(); hv_IR_Row.Dispose(); hv_IR_Column.Dispose();
                // Total area of the input decides the branch. With zero area, Rows, Columns, Areas
                // and Nums stay the empty tuples created above rather than becoming 0.
                HOperatorSet.AreaCenter(ho_IR_error_region, out hv_IR_Area_, out hv_IR_Row, out hv_IR_Column);
                if ((int)(new HTuple(hv_IR_Area_.TupleGreater(0))) != 0)
                {
                    ho_ConnectedRegions.Dispose();
                    HOperatorSet.Connection(ho_IR_defect, out ho_ConnectedRegions);
                    hv_IR_errors_Rows.Dispose(); hv_IR_errors_Columns.Dispose(); hv_IR_errors_Radius.Dispose();
                    // Rows and Columns are the centers of each component's largest inscribed
                    // circle, not its centroid, so they always lie inside the component. The
                    // radius is disposed unused.
                    HOperatorSet.InnerCircle(ho_ConnectedRegions, out hv_IR_errors_Rows, out hv_IR_errors_Columns,
                        out hv_IR_errors_Radius);
                    hv_IR_errors_Areas.Dispose(); hv_IR_Row.Dispose(); hv_IR_Column.Dispose();
                    // The centroid outputs overwrite the temporary row and column tuples and are
                    // discarded; only the areas are kept. They come in the same component order as
                    // the inner-circle positions.
                    HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_IR_errors_Areas, out hv_IR_Row,
                        out hv_IR_Column);
                    hv_IR_errors_Nums.Dispose();
                    HOperatorSet.CountObj(ho_ConnectedRegions, out hv_IR_errors_Nums);
                }

                ho_ConnectedRegions.Dispose();

                hv_IR_Area_.Dispose();
                hv_IR_Row.Dispose();
                hv_IR_Column.Dispose();
                hv_IR_errors_Radius.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_ConnectedRegions.Dispose();

                hv_IR_Area_.Dispose();
                hv_IR_Row.Dispose();
                hv_IR_Column.Dispose();
                hv_IR_errors_Radius.Dispose();

                throw HDevExpDefaultException;
            }
        }

        
        /// <summary>
        /// Flags serious breaks: areas the matched cover region has but the original region lacks,
        /// excluding the given boundary region. These are kept only when both their area and their
        /// inner radius reach the global minimums. It returns their union, per-component
        /// inner-circle positions, areas and count, and a 0/1 flag.
        /// </summary>
        public void Judge_big_break(HObject ho_origin_region, HObject ho_match_COVER_region,
            HObject ho_boundary_of_2d, out HObject ho_Serious_region, out HTuple hv_Seriouss_Rows,
            out HTuple hv_Seriouss_Columns, out HTuple hv_Seriouss_Areas, out HTuple hv_Seriouss_Nums,
            out HTuple hv_Serious_Flag)
        {
            // Local iconic variables 

            HObject ho_diff_1, ho_Connec, ho_SelectedRegions;

            // Local control variables 

            HTuple hv_RegionsRadius_Temp = new HTuple(), hv_RegionsRow_Temp = new HTuple();
            HTuple hv_RegionsColumn_Temp = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Serious_region);
            HOperatorSet.GenEmptyObj(out ho_diff_1);
            HOperatorSet.GenEmptyObj(out ho_Connec);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            hv_Seriouss_Rows = new HTuple();
            hv_Seriouss_Columns = new HTuple();
            hv_Seriouss_Areas = new HTuple();
            hv_Seriouss_Nums = new HTuple();
            hv_Serious_Flag = new HTuple();
            try
            {
                ho_diff_1.Dispose();
                // The cover region minus the original region: pixels the cover has that the
                // original region does not.
                HOperatorSet.Difference(ho_match_COVER_region, ho_origin_region, out ho_diff_1);
                ho_Connec.Dispose();
                // Opening with radius 3.5 removes specks and strips too thin to hold that circle.
                HOperatorSet.OpeningCircle(ho_diff_1, out ho_Connec, 3.5);
                // The result goes into a temporary first, because the operator still reads
                // ho_Connec. Only after that is the old region disposed and replaced.
                HObject ExpTmpOutVar_0;
                // Removes the boundary region so that missing pixels along it are not reported.
                HOperatorSet.Difference(ho_Connec, ho_boundary_of_2d, out ExpTmpOutVar_0);
                ho_Connec.Dispose();
                ho_Connec = ExpTmpOutVar_0;
                HObject ExpTmpOutVar_1;
                HOperatorSet.Connection(ho_Connec, out ExpTmpOutVar_1);
                ho_Connec.Dispose();
                ho_Connec = ExpTmpOutVar_1;
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_SelectedRegions.Dispose();
                    // Both conditions must hold: area at least the global serious area, and inner
                    // radius at least the global minimum. The upper bounds are set very high.
                    // Example: with thresholds of 500 and 5, a component of 800 pixels whose inner
                    // radius is 3 is rejected.
                    HOperatorSet.SelectShape(ho_Connec, out ho_SelectedRegions, new HTuple("area").TupleConcat(
                        "inner_radius"), "and", ExpGetGlobalVar_serious_region_area().TupleConcat(ExpGetGlobalVar_serious_region_inner_radius_min()),
                        new HTuple(9999999999999L).TupleConcat(999999));
                }
                hv_Seriouss_Areas.Dispose(); hv_RegionsRow_Temp.Dispose(); hv_RegionsColumn_Temp.Dispose();
                // Areas per selected component; the centroid outputs are discarded.
                HOperatorSet.AreaCenter(ho_SelectedRegions, out hv_Seriouss_Areas, out hv_RegionsRow_Temp,
                    out hv_RegionsColumn_Temp);
                hv_Seriouss_Rows.Dispose(); hv_Seriouss_Columns.Dispose(); hv_RegionsRadius_Temp.Dispose();
                // Row and column outputs are inner-circle centers, so each reported point lies
                // inside its break.
                HOperatorSet.InnerCircle(ho_SelectedRegions, out hv_Seriouss_Rows, out hv_Seriouss_Columns,
                    out hv_RegionsRadius_Temp);
                hv_Seriouss_Nums.Dispose();
                HOperatorSet.CountObj(ho_SelectedRegions, out hv_Seriouss_Nums);
                ho_Serious_region.Dispose();
                // All selected breaks are merged into one output region; the per-component data
                // stays in the tuples.
                HOperatorSet.Union1(ho_SelectedRegions, out ho_Serious_region);
                // The flag becomes 1 when the selected breaks have positive area, and 0 otherwise.
                if ((int)(new HTuple(hv_Seriouss_Areas.TupleGreater(0))) != 0)
                {
                    hv_Serious_Flag.Dispose();
                    hv_Serious_Flag = 1;
                }
                else
                {
                    hv_Serious_Flag.Dispose();
                    hv_Serious_Flag = 0;
                }

                ho_diff_1.Dispose();
                ho_Connec.Dispose();
                ho_SelectedRegions.Dispose();

                hv_RegionsRadius_Temp.Dispose();
                hv_RegionsRow_Temp.Dispose();
                hv_RegionsColumn_Temp.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_diff_1.Dispose();
                ho_Connec.Dispose();
                ho_SelectedRegions.Dispose();

                hv_RegionsRadius_Temp.Dispose();
                hv_RegionsRow_Temp.Dispose();
                hv_RegionsColumn_Temp.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
