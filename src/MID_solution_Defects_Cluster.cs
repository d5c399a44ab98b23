/*
 * Groups defect regions into clusters. It reads a three-element tuple from the Cluster global
 * (minimum area, defect count threshold, radius) and copies each value into its own selected-value
 * global, which the later steps read back. Defects of at least the minimum area are grown by the
 * radius so that nearby ones merge, and each merged blob that holds more original defects than the
 * threshold becomes a filled cluster zone. Defects inside those zones are closed into solid
 * cluster regions, and defects outside are kept unchanged. The result is split into connected
 * regions, and every temporary object is disposed on both the normal and the exception path.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class MID_solution
    {
        /// <summary>
        /// The output is empty when the input has no pixels or when no defect reaches the minimum
        /// area. When no blob qualifies, the output is the kept defects as one unsplit region
        /// object.
        /// </summary>
        public void Defects_Cluster(HObject ho_Image, HObject ho_Defects,
            out HObject ho_Defects_Cluster)
        {
            // Stack for temporary objects
            _ = new HObject[20];

            // Local iconic variables 

            HObject ho_RegionUnion, ho_Defects_points;
            HObject ho_SelectedDefects=null, ho_DefectsUnion=null;
            HObject ho_DilatedDefects=null, ho_DilatedUnion=null;
            HObject ho_Connected_rectangles=null, ho_SelectedRegions=null;
            HObject ho_Defects_rectangle=null, ho_CombinedRegions=null;
            HObject ho_Cluster_Line=null, ho_Cluster_Line_points=null;
            HObject ho_ClosedRegion=null;
            // Working copy of the input, so that Connection can replace it below without disposing
            // the caller's object.
            HObject ho_Defects_COPY_INP_TMP = new HObject(ho_Defects);


            // Local control variables 

            HTuple hv_Area_Cluster = new HTuple(), hv_Number = new HTuple();
            HTuple hv_Radius = new HTuple(), hv_Area = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Area1 = new HTuple(), hv_Row3 = new HTuple();
            HTuple hv_Column3 = new HTuple(), hv_Number1 = new HTuple();
            HTuple hv_Index = new HTuple(), hv_Number2 = new HTuple();
            HTuple hv_Area4 = new HTuple(), hv_Row6 = new HTuple();
            HTuple hv_Column6 = new HTuple(), hv_Diameter = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Defects_Cluster);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_Defects_points);
            HOperatorSet.GenEmptyObj(out ho_SelectedDefects);
            HOperatorSet.GenEmptyObj(out ho_DefectsUnion);
            HOperatorSet.GenEmptyObj(out ho_DilatedDefects);
            HOperatorSet.GenEmptyObj(out ho_DilatedUnion);
            HOperatorSet.GenEmptyObj(out ho_Connected_rectangles);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_Defects_rectangle);
            HOperatorSet.GenEmptyObj(out ho_CombinedRegions);
            HOperatorSet.GenEmptyObj(out ho_Cluster_Line);
            HOperatorSet.GenEmptyObj(out ho_Cluster_Line_points);
            HOperatorSet.GenEmptyObj(out ho_ClosedRegion);
            try
            {
                using (new HDevDisposeHelper())
                {
                    // Element 0 of the Cluster tuple is the minimum defect area that SelectShape
                    // uses.
                    hv_Area_Cluster = ExpGetGlobalVar_Cluster().TupleSelect((new HTuple(0)));
                }
                ExpSetGlobalVar_Area_Selected(hv_Area_Cluster);
                using (new HDevDisposeHelper())
                {
                    // Element 1 is the count threshold. A blob must contain strictly more defects
                    // than this value.
                    hv_Number = ExpGetGlobalVar_Cluster().TupleSelect((
                        new HTuple(1)));
                }
                ExpSetGlobalVar_Number_Selected(hv_Number);
                // TupleInt turns the count into an integer before it is compared in the loop, e.g.
                // 3.7 becomes 3.
                HOperatorSet.TupleInt(ExpGetGlobalVar_Number_Selected(), out hv_Number);
                ExpSetGlobalVar_Number_Selected(hv_Number);
                using (new HDevDisposeHelper())
                {
                    // Element 2 is the dilation radius. It is also used doubled for the closing
                    // step.
                    hv_Radius = ExpGetGlobalVar_Cluster().TupleSelect((
                        new HTuple(2)));
                }
                ExpSetGlobalVar_Radius_Selected(hv_Radius);
                // Reset the output, so a path that finds nothing returns an empty object.
                ho_Defects_Cluster.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Defects_Cluster);
                ho_RegionUnion.Dispose();
                // RegionUnion collects every qualifying dilated blob and starts as an empty
                // region.
                HOperatorSet.GenEmptyRegion(out ho_RegionUnion);
                ho_Defects_points.Dispose();
                // Merge all input objects only to test whether any defect pixels exist at all.
                HOperatorSet.Union1(ho_Defects_COPY_INP_TMP, out ho_Defects_points);
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_Defects_points, out hv_Area, out hv_Row,
                    out hv_Column);
                if ((int)(new HTuple(hv_Area.TupleGreater(0))) != 0)
                {
                    {
                        HObject ExpTmpOutVar_0;
                        // Split into connected components, so each physically separate defect is
                        // judged by its own area. Touching pieces from different input objects
                        // become one defect.
                        HOperatorSet.Connection(ho_Defects_COPY_INP_TMP, out ExpTmpOutVar_0);
                        ho_Defects_COPY_INP_TMP.Dispose();
                        ho_Defects_COPY_INP_TMP = ExpTmpOutVar_0;
                    }
                    //keep only defects of at least the selected area
                    ho_SelectedDefects.Dispose();
                    // The minimum area is inclusive, and the very large upper bound leaves the
                    // size unbounded above.
                    HOperatorSet.SelectShape(ho_Defects_COPY_INP_TMP, out ho_SelectedDefects,
                        "area", "and", ExpGetGlobalVar_Area_Selected(), 999999999999999L);
                    ho_DefectsUnion.Dispose();
                    // DefectsUnion is the single region of kept defects. It is used later to count
                    // defects per blob and to split clustered defects from lone ones.
                    HOperatorSet.Union1(ho_SelectedDefects, out ho_DefectsUnion);
                    hv_Area1.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();
                    HOperatorSet.AreaCenter(ho_DefectsUnion, out hv_Area1, out hv_Row3,
                        out hv_Column3);
                    // If no defect passed the area filter, skip clustering and leave the output
                    // empty.
                    if ((int)(new HTuple(hv_Area1.TupleGreater(0))) != 0)
                    {
                        //grow the defects so that nearby ones get connected
                        ho_DilatedDefects.Dispose();
                        // Growing each defect by the radius makes defects with small gaps overlap.
                        // With radius 5, two defects about 10 pixels apart come to touch.
                        HOperatorSet.DilationCircle(ho_SelectedDefects, out ho_DilatedDefects,
                            ExpGetGlobalVar_Radius_Selected());
                        ho_DilatedUnion.Dispose();
                        HOperatorSet.Union1(ho_DilatedDefects, out ho_DilatedUnion);
                        ho_Connected_rectangles.Dispose();
                        // The union followed by Connection turns each group of overlapping dilated
                        // defects into one component.
                        HOperatorSet.Connection(ho_DilatedUnion, out ho_Connected_rectangles);
                        hv_Number1.Dispose();
                        HOperatorSet.CountObj(ho_Connected_rectangles, out hv_Number1);
                        HTuple end_val = hv_Number1;
                        HTuple step_val = 1;
                        // HALCON object indices are 1-based, so the loop runs from 1 to Number1
                        // inclusive.
                        for (hv_Index = 1; hv_Index.Continue(end_val, step_val); hv_Index = hv_Index.TupleAdd(step_val))
                        {
                            ho_SelectedRegions.Dispose();
                            HOperatorSet.SelectObj(ho_Connected_rectangles, out ho_SelectedRegions,
                                hv_Index);
                            //For each connected component, select the defects that belong to that component
                            ho_Defects_rectangle.Dispose();
                            // Intersecting the dilated blob with the undilated defects recovers
                            // the original defects it covers. Connection then makes each one a
                            // separate object to count.
                            HOperatorSet.Intersection(ho_SelectedRegions, ho_DefectsUnion,
                                out ho_Defects_rectangle);
                            ho_CombinedRegions.Dispose();
                            HOperatorSet.Connection(ho_Defects_rectangle, out ho_CombinedRegions);
                            //Count the number of defects
                            hv_Number2.Dispose();
                            HOperatorSet.CountObj(ho_CombinedRegions, out hv_Number2);
                            // Strict comparison: with a threshold of 3, a blob needs at least 4
                            // defects to count as a cluster.
                            if ((int)(new HTuple(hv_Number2.TupleGreater(
                                ExpGetGlobalVar_Number_Selected()))) != 0)
                            {
                                {
                                    HObject ExpTmpOutVar_0;
                                    // Add the qualifying blob to the accumulated cluster zone.
                                    HOperatorSet.Union2(ho_RegionUnion, ho_SelectedRegions,
                                        out ExpTmpOutVar_0);
                                    ho_RegionUnion.Dispose();
                                    ho_RegionUnion = ExpTmpOutVar_0;
                                }
                                {
                                    HObject ExpTmpOutVar_0;
                                    // FillUp fills the holes of the whole accumulated union after
                                    // each addition, so gaps enclosed by dilated defects become
                                    // part of the zone.
                                    HOperatorSet.FillUp(ho_RegionUnion, out ExpTmpOutVar_0);
                                    ho_RegionUnion.Dispose();
                                    ho_RegionUnion = ExpTmpOutVar_0;
                                }
                            }
                        }
                        //
                        hv_Area4.Dispose(); hv_Row6.Dispose(); hv_Column6.Dispose();
                        HOperatorSet.AreaCenter(ho_RegionUnion, out hv_Area4, out hv_Row6,
                            out hv_Column6);
                        // A zero area means no blob met the count threshold.
                        if ((int)(new HTuple(hv_Area4.TupleGreater(0))) != 0)
                        {
                            ho_Cluster_Line.Dispose();
                            // Cluster_Line holds the defects that lie inside cluster zones. The
                            // Difference keeps the remaining lone defects apart, so they pass
                            // through unchanged.
                            HOperatorSet.Intersection(ho_DefectsUnion, ho_RegionUnion, out ho_Cluster_Line);
                            ho_Cluster_Line_points.Dispose();
                            HOperatorSet.Difference(ho_DefectsUnion, ho_Cluster_Line, out ho_Cluster_Line_points);
                            //Concatenate the closed regions
                            hv_Diameter.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                // The closing uses a radius of twice the dilation radius. With
                                // radius 5, ClosingCircle gets 10.
                                hv_Diameter = 2 * ExpGetGlobalVar_Radius_Selected();
                            }
                            ho_ClosedRegion.Dispose();
                            // Closing the clustered defects bridges the gaps between them, so each
                            // cluster becomes a solid region.
                            HOperatorSet.ClosingCircle(ho_Cluster_Line, out ho_ClosedRegion,
                                hv_Diameter);
                            ho_Defects_Cluster.Dispose();
                            // Recombine the solid clusters with the untouched lone defects.
                            HOperatorSet.Union2(ho_Cluster_Line_points, ho_ClosedRegion,
                                out ho_Defects_Cluster);
                            //
                            {
                                HObject ExpTmpOutVar_0;
                                // Split the combined result, so each cluster and each lone defect
                                // is returned as its own region.
                                HOperatorSet.Connection(ho_Defects_Cluster, out ExpTmpOutVar_0);
                                ho_Defects_Cluster.Dispose();
                                ho_Defects_Cluster = ExpTmpOutVar_0;
                            }
                        }
                        else
                        {
                            ho_Defects_Cluster.Dispose();
                            // No cluster was found. A new copy is returned, because DefectsUnion
                            // is disposed just below.
                            ho_Defects_Cluster = new HObject(ho_DefectsUnion);
                        }
                    }
                }

                // Release every temporary object on the success path. The output object stays
                // alive and belongs to the caller.
                ho_Defects_COPY_INP_TMP.Dispose();
                ho_RegionUnion.Dispose();
                ho_Defects_points.Dispose();
                ho_SelectedDefects.Dispose();
                ho_DefectsUnion.Dispose();
                ho_DilatedDefects.Dispose();
                ho_DilatedUnion.Dispose();
                ho_Connected_rectangles.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Defects_rectangle.Dispose();
                ho_CombinedRegions.Dispose();
                ho_Cluster_Line.Dispose();
                ho_Cluster_Line_points.Dispose();
                ho_ClosedRegion.Dispose();

                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Area1.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_Number1.Dispose();
                hv_Index.Dispose();
                hv_Number2.Dispose();
                hv_Area4.Dispose();
                hv_Row6.Dispose();
                hv_Column6.Dispose();
                hv_Diameter.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The exception path releases the same temporaries, leaves the output to the
                // caller and rethrows the HALCON error.
                ho_Defects_COPY_INP_TMP.Dispose();
                ho_RegionUnion.Dispose();
                ho_Defects_points.Dispose();
                ho_SelectedDefects.Dispose();
                ho_DefectsUnion.Dispose();
                ho_DilatedDefects.Dispose();
                ho_DilatedUnion.Dispose();
                ho_Connected_rectangles.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Defects_rectangle.Dispose();
                ho_CombinedRegions.Dispose();
                ho_Cluster_Line.Dispose();
                ho_Cluster_Line_points.Dispose();
                ho_ClosedRegion.Dispose();

                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Area1.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_Number1.Dispose();
                hv_Index.Dispose();
                hv_Number2.Dispose();
                hv_Area4.Dispose();
                hv_Row6.Dispose();
                hv_Column6.Dispose();
                hv_Diameter.Dispose();

                throw HDevExpDefaultException;
            }

        }
    }
}
