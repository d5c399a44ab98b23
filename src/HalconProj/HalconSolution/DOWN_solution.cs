/*
 * Sorts a set of defect regions into size and shape groups and measures each defect's geometry
 * with HALCON operators. Defect_Classification clusters the input regions and splits them by area
 * into large surface components and mid-sized ones. It labels the mid-sized ones with an MLP
 * classifier read from the working directory, then merges each label group with morphology before
 * passing it to DefectStandard_Point or DefectStandard_Line. DefectRegions_Info splits a region
 * set into connected components and returns parallel tuples of per-component position, area,
 * diameters, ellipse axes, skeleton length and an intensity ratio. Both methods release their
 * local HALCON objects on success and on HalconException, rethrowing the latter, while the output
 * objects and tuples belong to the caller.
 */
using HalconDotNet;

namespace Elrinia
{
    internal partial class DOWN_solution
    {
        /// <summary>
        /// The outputs are filled only when the union of the input regions has positive area;
        /// otherwise they come back as freshly generated empty objects. The caller must dispose all
        /// five outputs.
        /// </summary>
        public void Defect_Classification(HObject ho_Image, HObject ho_Defect_Regions, out HObject ho_Point_Region,
                                   out HObject ho_Line_Region, out HObject ho_Surface_Region, out HObject ho_Point_Aotu, out HObject ho_Other_Region)
        {
            // Local iconic variables 

            HObject ho_Union_Defect_Regions, ho_Surface = null, ho_Work_Defects = null;
            HObject ho_Union_Work_Defects = null, ho_Point = null, ho_Line = null;
            HObject ho_Point_Selected = null, ho_Point_Union = null, ho_Point_Closing = null;
            HObject ho_Line_Selected = null, ho_Line_Union = null, ho_Line_Closing = null;
            // The working copy is disposed and replaced several times below, so the method works
            // through this separate handle and disposes it at the end instead of disposing the
            // caller's parameter.
            HObject ho_Defect_Regions_COPY_INP_TMP;
            ho_Defect_Regions_COPY_INP_TMP = new HObject(ho_Defect_Regions);

            // Local control variables 

            HTuple hv_Indices = new HTuple(), hv_Area = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Work_Area = new HTuple(), hv_Work_Row = new HTuple();
            HTuple hv_Work_Column = new HTuple(), hv_Path = new HTuple();
            HTuple hv_MLPHandleP = new HTuple(), hv_Point_Index = new HTuple();
            HTuple hv_Point_Number = new HTuple(), hv_Point_Ones = new HTuple();
            HTuple hv_Point_Index_Real = new HTuple(), hv_Line_Index = new HTuple();
            HTuple hv_Line_Number = new HTuple(), hv_Line_Ones = new HTuple();
            HTuple hv_Line_Index_Real = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Point_Region);
            HOperatorSet.GenEmptyObj(out ho_Line_Region);
            HOperatorSet.GenEmptyObj(out ho_Surface_Region);
            HOperatorSet.GenEmptyObj(out ho_Point_Aotu);
            HOperatorSet.GenEmptyObj(out ho_Other_Region);
            HOperatorSet.GenEmptyObj(out ho_Union_Defect_Regions);
            HOperatorSet.GenEmptyObj(out ho_Surface);
            HOperatorSet.GenEmptyObj(out ho_Work_Defects);
            HOperatorSet.GenEmptyObj(out ho_Union_Work_Defects);
            HOperatorSet.GenEmptyObj(out ho_Point);
            HOperatorSet.GenEmptyObj(out ho_Line);
            HOperatorSet.GenEmptyObj(out ho_Point_Selected);
            HOperatorSet.GenEmptyObj(out ho_Point_Union);
            HOperatorSet.GenEmptyObj(out ho_Point_Closing);
            HOperatorSet.GenEmptyObj(out ho_Line_Selected);
            HOperatorSet.GenEmptyObj(out ho_Line_Union);
            HOperatorSet.GenEmptyObj(out ho_Line_Closing);
            try
            {
                // The outputs are regenerated empty before any work, so a category with no defects
                // reaches the caller as an empty object.
                ho_Point_Region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Point_Region);
                ho_Point_Aotu.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Point_Aotu);
                ho_Line_Region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Line_Region);
                ho_Other_Region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Other_Region);
                ho_Surface_Region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Surface_Region);
                hv_Indices.Dispose();
                hv_Indices = new HTuple();
                ho_Union_Defect_Regions.Dispose();
                // Union1 and AreaCenter only serve as an emptiness test: the united area is 0 when
                // the input holds no regions or only empty ones, and then the whole classification
                // is skipped.
                HOperatorSet.Union1(ho_Defect_Regions_COPY_INP_TMP, out ho_Union_Defect_Regions);
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_Union_Defect_Regions, out hv_Area, out hv_Row,
                    out hv_Column);
                if ((int)(new HTuple(hv_Area.TupleGreater(0))) != 0)
                {
                    {
                        HObject ExpTmpOutVar_0;
                        // Defects_Cluster replaces the working regions. Connection then splits its
                        // result so that each remaining object is one connected component and can
                        // be judged by its own area.
                        Defects_Cluster(ho_Image, ho_Defect_Regions_COPY_INP_TMP, out ExpTmpOutVar_0);
                        ho_Defect_Regions_COPY_INP_TMP.Dispose();
                        ho_Defect_Regions_COPY_INP_TMP = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Connection(ho_Defect_Regions_COPY_INP_TMP, out ExpTmpOutVar_0);
                        ho_Defect_Regions_COPY_INP_TMP.Dispose();
                        ho_Defect_Regions_COPY_INP_TMP = ExpTmpOutVar_0;
                    }
                    ho_Surface_Region.Dispose();
                    // Components whose area is at least the global Surface_A value become the
                    // surface output; the very large upper bound only serves to leave that side
                    // open.
                    HOperatorSet.SelectShape(ho_Defect_Regions_COPY_INP_TMP, out ho_Surface_Region,
                        "area", "and", ExpGetGlobalVar_Surface_A(), 99999999999999999);
                    ho_Surface.Dispose();
                    HOperatorSet.Union1(ho_Surface_Region, out ho_Surface);
                    ho_Work_Defects.Dispose();
                    // Components between 20 and Surface_A pixels go to the classifier. SelectShape
                    // bounds are inclusive, so a component whose area equals Surface_A is selected
                    // here and also in the surface set, while components under 20 pixels fall into
                    // neither set.
                    HOperatorSet.SelectShape(ho_Defect_Regions_COPY_INP_TMP, out ho_Work_Defects,
                        "area", "and", 20, ExpGetGlobalVar_Surface_A());
                    ho_Union_Work_Defects.Dispose();
                    HOperatorSet.Union1(ho_Work_Defects, out ho_Union_Work_Defects);
                    hv_Work_Area.Dispose(); hv_Work_Row.Dispose(); hv_Work_Column.Dispose();
                    // This is a second emptiness test: when there is no mid-sized component,
                    // nothing is classified and the model file is not read.
                    HOperatorSet.AreaCenter(ho_Union_Work_Defects, out hv_Work_Area, out hv_Work_Row,
                        out hv_Work_Column);
                    if ((int)(new HTuple(hv_Work_Area.TupleGreater(0))) != 0)
                    {
                        hv_Path.Dispose();
                        HOperatorSet.GetCurrentDir(out hv_Path);
                        hv_MLPHandleP.Dispose();
                        using (new HDevDisposeHelper())
                        {
                            // The classifier file is looked up relative to the current directory
                            // at call time. If ReadClassMlp fails, it throws a HalconException,
                            // which the catch below rethrows after cleanup.
                            HOperatorSet.ReadClassMlp(hv_Path + "/Line_Point_MLP", out hv_MLPHandleP);
                        }
                        ho_Point.Dispose();
                        HOperatorSet.GenEmptyObj(out ho_Point);
                        ho_Line.Dispose();
                        HOperatorSet.GenEmptyObj(out ho_Line);
                        hv_Indices.Dispose();
                        // The code treats hv_Indices as one label per object of ho_Work_Defects,
                        // in the same order, with 0 meaning point and 1 meaning line; any other
                        // label is not picked up by either branch.
                        classify(ho_Work_Defects, hv_MLPHandleP, out hv_Indices);
                        //Point
                        hv_Point_Index.Dispose();
                        // TupleFind returns every position where the label is 0, or the single
                        // value -1 when there is none; the comparison with -1 decides whether the
                        // point branch runs.
                        HOperatorSet.TupleFind(hv_Indices, 0, out hv_Point_Index);
                        if ((int)(new HTuple(hv_Point_Index.TupleNotEqual(-1))) != 0)
                        {
                            hv_Point_Number.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                hv_Point_Number = new HTuple(hv_Point_Index.TupleLength());
                            }
                            hv_Point_Ones.Dispose();
                            HOperatorSet.TupleGenConst(hv_Point_Number, 1, out hv_Point_Ones);
                            hv_Point_Index_Real.Dispose();
                            // SelectObj counts objects from 1 while TupleFind counts from 0, so a
                            // tuple of ones is added element by element. For labels [1, 0, 0, 1],
                            // the point positions [1, 2] become [2, 3] and pick the second and
                            // third work defects.
                            HOperatorSet.TupleAdd(hv_Point_Index, hv_Point_Ones, out hv_Point_Index_Real);
                            ho_Point_Selected.Dispose();
                            HOperatorSet.SelectObj(ho_Work_Defects, out ho_Point_Selected, hv_Point_Index_Real);
                            ho_Point_Union.Dispose();
                            HOperatorSet.Union1(ho_Point_Selected, out ho_Point_Union);
                            ho_Point_Closing.Dispose();
                            // The selected points are united and closed with a circle of radius 3,
                            // which bridges gaps of a few pixels. They are then split again, so
                            // nearby point fragments become one object before reaching
                            // DefectStandard_Point.
                            HOperatorSet.ClosingCircle(ho_Point_Union, out ho_Point_Closing, 3);
                            ho_Point.Dispose();
                            HOperatorSet.Connection(ho_Point_Closing, out ho_Point);
                            ho_Point_Region.Dispose();
                            DefectStandard_Point(ho_Point, out ho_Point_Region);
                        }
                        //Line
                        hv_Line_Index.Dispose();
                        HOperatorSet.TupleFind(hv_Indices, 1, out hv_Line_Index);
                        if ((int)(new HTuple(hv_Line_Index.TupleNotEqual(-1))) != 0)
                        {
                            hv_Line_Number.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                hv_Line_Number = new HTuple(hv_Line_Index.TupleLength());
                            }
                            hv_Line_Ones.Dispose();
                            HOperatorSet.TupleGenConst(hv_Line_Number, 1, out hv_Line_Ones);
                            hv_Line_Index_Real.Dispose();
                            // This is the same 0-to-1-based shift as for points; with labels [1,
                            // 0, 0, 1], the line positions [0, 3] become [1, 4].
                            HOperatorSet.TupleAdd(hv_Line_Index, hv_Line_Ones, out hv_Line_Index_Real);
                            ho_Line_Selected.Dispose();
                            HOperatorSet.SelectObj(ho_Work_Defects, out ho_Line_Selected, hv_Line_Index_Real);
                            ho_Line_Union.Dispose();
                            HOperatorSet.Union1(ho_Line_Selected, out ho_Line_Union);
                            ho_Line_Closing.Dispose();
                            // The much larger radius of 20 bridges gaps up to roughly 40 pixels
                            // wide, so line pieces lying along one path end up in one connected
                            // component.
                            HOperatorSet.ClosingCircle(ho_Line_Union, out ho_Line_Closing, 20);
                            ho_Line.Dispose();
                            HOperatorSet.Connection(ho_Line_Closing, out ho_Line);
                            {
                                HObject ExpTmpOutVar_0;
                                // Line_cluster replaces the line set. Connection then runs again
                                // on its output, so DefectStandard_Line receives one object per
                                // connected component.
                                Line_cluster(ho_Line, out ExpTmpOutVar_0);
                                ho_Line.Dispose();
                                ho_Line = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.Connection(ho_Line, out ExpTmpOutVar_0);
                                ho_Line.Dispose();
                                ho_Line = ExpTmpOutVar_0;
                            }
                            ho_Line_Region.Dispose();
                            DefectStandard_Line(ho_Line, out ho_Line_Region);
                        }
                    }
                }
                // Only locals are released here; the five outputs stay alive for the caller.
                ho_Defect_Regions_COPY_INP_TMP.Dispose();
                ho_Union_Defect_Regions.Dispose();
                ho_Surface.Dispose();
                ho_Work_Defects.Dispose();
                ho_Union_Work_Defects.Dispose();
                ho_Point.Dispose();
                ho_Line.Dispose();
                ho_Point_Selected.Dispose();
                ho_Point_Union.Dispose();
                ho_Point_Closing.Dispose();
                ho_Line_Selected.Dispose();
                ho_Line_Union.Dispose();
                ho_Line_Closing.Dispose();

                hv_Indices.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Work_Area.Dispose();
                hv_Work_Row.Dispose();
                hv_Work_Column.Dispose();
                hv_Path.Dispose();
                hv_MLPHandleP.Dispose();
                hv_Point_Index.Dispose();
                hv_Point_Number.Dispose();
                hv_Point_Ones.Dispose();
                hv_Point_Index_Real.Dispose();
                hv_Line_Index.Dispose();
                hv_Line_Number.Dispose();
                hv_Line_Ones.Dispose();
                hv_Line_Index_Real.Dispose();

            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error, every local is released and the same exception object is
                // rethrown; the output objects are left for the caller to dispose.
                ho_Defect_Regions_COPY_INP_TMP.Dispose();
                ho_Union_Defect_Regions.Dispose();
                ho_Surface.Dispose();
                ho_Work_Defects.Dispose();
                ho_Union_Work_Defects.Dispose();
                ho_Point.Dispose();
                ho_Line.Dispose();
                ho_Point_Selected.Dispose();
                ho_Point_Union.Dispose();
                ho_Point_Closing.Dispose();
                ho_Line_Selected.Dispose();
                ho_Line_Union.Dispose();
                ho_Line_Closing.Dispose();

                hv_Indices.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Work_Area.Dispose();
                hv_Work_Row.Dispose();
                hv_Work_Column.Dispose();
                hv_Path.Dispose();
                hv_MLPHandleP.Dispose();
                hv_Point_Index.Dispose();
                hv_Point_Number.Dispose();
                hv_Point_Ones.Dispose();
                hv_Point_Index_Real.Dispose();
                hv_Line_Index.Dispose();
                hv_Line_Number.Dispose();
                hv_Line_Ones.Dispose();
                hv_Line_Index_Real.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Returns parallel tuples with one entry per connected component of the input, in
        /// Connection order. When the united input area is 0, every tuple is empty and the count
        /// output hv_Derect_Number is 0.
        /// </summary>
        public void DefectRegions_Info(HObject ho_Image, HObject ho_DefectRegions,
                               out HTuple hv_Derect_Number, out HTuple hv_Defect_Row, out HTuple hv_Defect_Column,
                               out HTuple hv_Defect_Area, out HTuple hv_Defect_Dia_Outer, out HTuple hv_Defect_Dia_Inner,
                               out HTuple hv_Defect_Ra, out HTuple hv_Defect_Rb, out HTuple hv_Defect_Phi, out HTuple hv_Defect_Length)
        {




            // Local iconic variables 

            HObject ho_Union_Defect_Regions, ho_Defect_Region = null;
            HObject ho_Skeleton, ho_Defect_Skeleton = null, ho_Defect_Region_Selected = null;
            HObject ho_Image_Reduced = null, ho_Region_Dark = null, ho_Object_Selected = null;

            // Local control variables 

            HTuple hv_Number_Work = new HTuple(), hv_Row_Work = new HTuple();
            HTuple hv_Column_Work = new HTuple(), hv_Area_Work = new HTuple();
            HTuple hv_Dia_Work = new HTuple(), hv_Area_Bright = new HTuple();
            HTuple hv_Bright_Work = new HTuple();
            HTuple hv_i = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Union_Defect_Regions);
            HOperatorSet.GenEmptyObj(out ho_Defect_Region);
            HOperatorSet.GenEmptyObj(out ho_Skeleton);
            HOperatorSet.GenEmptyObj(out ho_Defect_Skeleton);
            HOperatorSet.GenEmptyObj(out ho_Defect_Region_Selected);
            HOperatorSet.GenEmptyObj(out ho_Image_Reduced);
            HOperatorSet.GenEmptyObj(out ho_Region_Dark);
            HOperatorSet.GenEmptyObj(out ho_Object_Selected);
            hv_Derect_Number = new HTuple();
            hv_Defect_Row = new HTuple();
            hv_Defect_Column = new HTuple();
            hv_Defect_Area = new HTuple();
            hv_Defect_Dia_Outer = new HTuple();
            hv_Defect_Dia_Inner = new HTuple();
            hv_Defect_Ra = new HTuple();
            hv_Defect_Rb = new HTuple();
            hv_Defect_Phi = new HTuple();
            hv_Defect_Length = new HTuple();
            try
            {
                // All outputs are reset first, so a call on empty input returns empty tuples and a
                // count of 0 rather than values from an earlier assignment.
                hv_Defect_Area.Dispose();
                hv_Defect_Area = new HTuple();
                hv_Defect_Row.Dispose();
                hv_Defect_Row = new HTuple();
                hv_Defect_Column.Dispose();
                hv_Defect_Column = new HTuple();
                hv_Defect_Dia_Inner.Dispose();
                hv_Defect_Dia_Inner = new HTuple();
                hv_Derect_Number.Dispose();
                hv_Derect_Number = 0;
                hv_Defect_Length.Dispose();
                hv_Defect_Length = new HTuple();
                hv_Defect_Dia_Outer.Dispose();
                hv_Defect_Dia_Outer = new HTuple();
                hv_Defect_Ra.Dispose();
                hv_Defect_Ra = new HTuple();
                hv_Defect_Rb.Dispose();
                hv_Defect_Rb = new HTuple();
                hv_Defect_Phi.Dispose();
                hv_Defect_Phi = new HTuple();
                ho_Union_Defect_Regions.Dispose();
                // The input is united before Connection, so overlapping or touching input regions
                // are measured as one component. The area of the union doubles as the emptiness
                // test below.
                HOperatorSet.Union1(ho_DefectRegions, out ho_Union_Defect_Regions);
                hv_Number_Work.Dispose(); hv_Row_Work.Dispose(); hv_Column_Work.Dispose();
                HOperatorSet.AreaCenter(ho_Union_Defect_Regions, out hv_Number_Work, out hv_Row_Work,
                    out hv_Column_Work);
                if ((int)(new HTuple(hv_Number_Work.TupleGreater(0))) != 0)
                {
                    ho_Defect_Region.Dispose();
                    HOperatorSet.Connection(ho_Union_Defect_Regions, out ho_Defect_Region);
                    // AreaCenter's row and column both land in the scratch tuple hv_Area_Work and
                    // are discarded; only the per-component areas are kept.
                    hv_Defect_Area.Dispose(); hv_Area_Work.Dispose(); hv_Area_Work.Dispose();
                    HOperatorSet.AreaCenter(ho_Defect_Region, out hv_Defect_Area, out hv_Area_Work,
                        out hv_Area_Work);
                    hv_Defect_Row.Dispose(); hv_Defect_Column.Dispose(); hv_Area_Work.Dispose();
                    // Each defect's reported position is the centre of its largest inscribed
                    // circle, not its centroid. The radius goes into the scratch tuple and is
                    // doubled below; for example, a radius of 3.5 gives an inner diameter of 7.
                    HOperatorSet.InnerCircle(ho_Defect_Region, out hv_Defect_Row, out hv_Defect_Column,
                        out hv_Area_Work);
                    hv_Defect_Dia_Inner.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_Defect_Dia_Inner = 2 * hv_Area_Work;
                    }
                    hv_Derect_Number.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        // The defect count is the number of components, read from the
                        // inscribed-circle rows, which hold one value per component.
                        hv_Derect_Number = new HTuple(hv_Defect_Row.TupleLength());
                    }
                    ho_Skeleton.Dispose();
                    // The center contour of a one-pixel-wide skeleton runs out along one side and
                    // back along the other, so its length is about twice the skeleton's; the
                    // halving below compensates. For example, a contour length of 84 gives 42.
                    HOperatorSet.Skeleton(ho_Defect_Region, out ho_Skeleton);
                    ho_Defect_Skeleton.Dispose();
                    HOperatorSet.GenContourRegionXld(ho_Skeleton, out ho_Defect_Skeleton, "center");
                    hv_Area_Work.Dispose();
                    HOperatorSet.LengthXld(ho_Defect_Skeleton, out hv_Area_Work);
                    hv_Defect_Length.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_Defect_Length = hv_Area_Work / 2;
                    }
                    hv_Area_Work.Dispose(); hv_Area_Work.Dispose(); hv_Dia_Work.Dispose();
                    // SmallestCircle's row and column go into the scratch tuple and are discarded.
                    // The radius is doubled, so a radius of 10 gives an outer diameter of 20.
                    HOperatorSet.SmallestCircle(ho_Defect_Region, out hv_Area_Work, out hv_Area_Work,
                        out hv_Dia_Work);
                    hv_Defect_Dia_Outer.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_Defect_Dia_Outer = 2 * hv_Dia_Work;
                    }
                    hv_Defect_Ra.Dispose(); hv_Defect_Rb.Dispose(); hv_Defect_Phi.Dispose();
                    // Ra and Rb are the semi-axes of each component's equivalent ellipse. Phi is
                    // replaced after the loop, so only Ra and Rb from this call reach the caller.
                    HOperatorSet.EllipticAxis(ho_Defect_Region, out hv_Defect_Ra, out hv_Defect_Rb,
                        out hv_Defect_Phi);
                    hv_Area_Work.Dispose();
                    // The scratch tuple is cleared so the loop can append exactly one ratio per
                    // component, in component order.
                    hv_Area_Work = new HTuple();
                    // The loop runs from 1 to the component count inclusive because SelectObj is
                    // 1-based; component i's area sits at position i - 1 of hv_Defect_Area.
                    for (hv_i = 1; (int)hv_i <= (int)(new HTuple(hv_Defect_Area.TupleLength())); hv_i = (int)hv_i + 1)
                    {
                        ho_Defect_Region_Selected.Dispose();
                        HOperatorSet.SelectObj(ho_Defect_Region, out ho_Defect_Region_Selected, hv_i);
                        ho_Image_Reduced.Dispose();
                        HOperatorSet.ReduceDomain(ho_Image, ho_Defect_Region_Selected, out ho_Image_Reduced
                            );
                        ho_Region_Dark.Dispose();
                        // AutoThreshold with sigma 1 splits the gray values inside the component
                        // at minima of the smoothed histogram. Taking the first returned region
                        // keeps the lowest gray-value class.
                        HOperatorSet.AutoThreshold(ho_Image_Reduced, out ho_Region_Dark, 1);
                        ho_Object_Selected.Dispose();
                        HOperatorSet.SelectObj(ho_Region_Dark, out ho_Object_Selected, 1);
                        hv_Area_Bright.Dispose(); hv_Row_Work.Dispose(); hv_Column_Work.Dispose();
                        HOperatorSet.AreaCenter(ho_Object_Selected, out hv_Area_Bright, out hv_Row_Work,
                            out hv_Column_Work);
                        hv_Bright_Work.Dispose();
                        using (new HDevDisposeHelper())
                        {
                            // TupleReal forces floating-point division. For a component of area
                            // 120 with a dark part of 50, the ratio is 2.4 rather than the integer
                            // 2. When the component has a single gray class, the dark part is the
                            // whole component and the ratio is 1.
                            hv_Bright_Work = hv_Defect_Area.TupleSelect(
                                hv_i - 1).TupleReal() / hv_Area_Bright;
                        }
                        using (new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                HOperatorSet.TupleConcat(hv_Area_Work, hv_Bright_Work, out ExpTmpOutVar_0);
                                hv_Area_Work.Dispose();
                                hv_Area_Work = ExpTmpOutVar_0;
                            }
                        }
                    }
                    hv_Defect_Phi.Dispose();
                    // Defect_Phi is overwritten with the collected ratios, so the phi output
                    // carries one area ratio per component instead of the ellipse angle from
                    // EllipticAxis.
                    hv_Defect_Phi = new HTuple(hv_Area_Work);
                }
                ho_Union_Defect_Regions.Dispose();
                ho_Defect_Region.Dispose();
                ho_Skeleton.Dispose();
                ho_Defect_Skeleton.Dispose();
                ho_Defect_Region_Selected.Dispose();
                ho_Image_Reduced.Dispose();
                ho_Region_Dark.Dispose();
                ho_Object_Selected.Dispose();

                // hv_Area_Work is disposed here after its ratios were copied into Defect_Phi, so
                // the output does not share this scratch tuple.
                hv_Number_Work.Dispose();
                hv_Row_Work.Dispose();
                hv_Column_Work.Dispose();
                hv_Area_Work.Dispose();
                hv_Dia_Work.Dispose();
                hv_Area_Bright.Dispose();
                hv_Bright_Work.Dispose();
                hv_i.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error, the locals are released and the same exception object is
                // rethrown; the output tuples are left for the caller to dispose.
                ho_Union_Defect_Regions.Dispose();
                ho_Defect_Region.Dispose();
                ho_Skeleton.Dispose();
                ho_Defect_Skeleton.Dispose();
                ho_Defect_Region_Selected.Dispose();
                ho_Image_Reduced.Dispose();
                ho_Region_Dark.Dispose();
                ho_Object_Selected.Dispose();

                hv_Number_Work.Dispose();
                hv_Row_Work.Dispose();
                hv_Column_Work.Dispose();
                hv_Area_Work.Dispose();
                hv_Dia_Work.Dispose();
                hv_Area_Bright.Dispose();
                hv_Bright_Work.Dispose();
                hv_i.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
