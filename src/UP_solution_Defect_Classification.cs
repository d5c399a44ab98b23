/*
 * Classifies defect regions found in an image into point, line and surface results, and measures
 * the geometry of each defect. Defect_Classification clusters the input and splits it into
 * connected components. Components at or above the surface-area limit go straight to the surface
 * output. Components from 20 pixels up to that limit are labelled by an MLP read from the working
 * directory: label 0 feeds the point path and label 1 feeds the line path, and each path ends in
 * its own standard filter. DefectRegions_Info stands on its own and returns, per connected
 * component, the count, inscribed-circle centre, area, inner and outer diameters, ellipse axes, an
 * area ratio and a skeleton length. Each method disposes its HALCON temporaries both on success
 * and before rethrowing a HalconException.
 */
namespace Elrinia
{
    using HalconDotNet;

    internal partial class UP_solution
    {
        /// <summary>
        /// 缺陷分类主功能函数，对图像中识别出的缺陷区域进行分类，能分成点状缺陷、线状缺陷和面状缺陷
        /// </summary>
        /// <param name="ho_Image">对应的图像，传给缺陷聚类使用</param>
        /// <param name="ho_Defect_Regions">需要做分类的缺陷区域，用HObject的类型保存</param>
        /// <param name="ho_Point_Region">输出点状缺陷区域，用HObject的类型保存</param>
        /// <param name="ho_Line_Region">输出线状缺陷区域，用HObject的类型保存</param>
        /// <param name="ho_Surface_Region">输出面状缺陷区域，用HObject的类型保存</param>
        /// <param name="ho_Point_Aotu">输出异常情况1：点缺陷内存在连片的点缺陷，用HObject的类型保存（当前始终为空）</param>
        /// <param name="ho_Other_Region">输出异常情况2：点线面都不是的缺陷（当前始终为空）</param>
        public void Defect_Classification(HObject ho_Image, HObject ho_Defect_Regions, out HObject ho_Point_Region, out HObject ho_Line_Region, out HObject ho_Surface_Region, out HObject ho_Point_Aotu, out HObject ho_Other_Region)
        {
            // Each local handle is set to null and then filled with an empty object below, so
            // every Dispose in the try and catch blocks acts on a live object whichever branch
            // ran.
            HObject ho_RegionUnion = null;
            HObject ho_SurfaceUnion = null;
            HObject ho_CandidateRegions = null;
            HObject ho_CandidateUnion = null;
            HObject ho_PointConnected = null;
            HObject ho_LineConnected = null;
            HObject ho_PointSelected = null;
            HObject ho_PointUnion = null;
            HObject ho_PointClosing = null;
            HObject ho_LineSelected = null;
            HObject ho_LineUnion = null;
            HObject ho_LineClosing = null;
            // All later dispose-and-replace steps act on this working handle, so the caller's
            // ho_Defect_Regions object is never disposed by this method.
            HObject ho_Defect_Regions_Copy = new HObject(ho_Defect_Regions);
            HTuple hv_Classes = new HTuple();
            HTuple hv_Area = new HTuple();
            HTuple hv_Row = new HTuple();
            HTuple hv_Column = new HTuple();
            HTuple hv_CandidateArea = new HTuple();
            HTuple hv_CandidateRow = new HTuple();
            HTuple hv_CandidateColumn = new HTuple();
            HTuple hv_CurrentDir = new HTuple();
            HTuple hv_MLPHandle = new HTuple();
            HTuple hv_PointIndices = new HTuple();
            HTuple hv_PointCount = new HTuple();
            HTuple hv_PointOnes = new HTuple();
            HTuple hv_PointSelect = new HTuple();
            HTuple hv_LineIndices = new HTuple();
            HTuple hv_LineCount = new HTuple();
            HTuple hv_LineOnes = new HTuple();
            HTuple hv_LineSelect = new HTuple();
            // The outputs start empty, so a call whose input has zero total area still returns
            // five valid empty objects; ho_Point_Aotu and ho_Other_Region are not given any other
            // content in this method.
            HOperatorSet.GenEmptyObj(out ho_Point_Region);
            HOperatorSet.GenEmptyObj(out ho_Line_Region);
            HOperatorSet.GenEmptyObj(out ho_Surface_Region);
            HOperatorSet.GenEmptyObj(out ho_Point_Aotu);
            HOperatorSet.GenEmptyObj(out ho_Other_Region);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_SurfaceUnion);
            HOperatorSet.GenEmptyObj(out ho_CandidateRegions);
            HOperatorSet.GenEmptyObj(out ho_CandidateUnion);
            HOperatorSet.GenEmptyObj(out ho_PointConnected);
            HOperatorSet.GenEmptyObj(out ho_LineConnected);
            HOperatorSet.GenEmptyObj(out ho_PointSelected);
            HOperatorSet.GenEmptyObj(out ho_PointUnion);
            HOperatorSet.GenEmptyObj(out ho_PointClosing);
            HOperatorSet.GenEmptyObj(out ho_LineSelected);
            HOperatorSet.GenEmptyObj(out ho_LineUnion);
            HOperatorSet.GenEmptyObj(out ho_LineClosing);
            try
            {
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
                hv_Classes.Dispose();
                hv_Classes = new HTuple();
                ho_RegionUnion.Dispose();
                // Union1 merges all input regions into one, so a single AreaCenter call yields the
                // total area; an empty input gives an area of 0.
                HOperatorSet.Union1(ho_Defect_Regions_Copy, out ho_RegionUnion);
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_RegionUnion, out hv_Area, out hv_Row, out hv_Column);
                // Nothing is clustered or classified when the total area is 0, and every output
                // stays empty.
                if ((int) new HTuple(hv_Area.TupleGreater(0)) != 0)
                {
                    HObject ho_ExpTmpOutVar_0;
                    // The clustered result replaces the working copy; the previous object is
                    // disposed first so its memory is released before the handle is overwritten.
                    Defects_Cluster(ho_Image, ho_Defect_Regions_Copy, out ho_ExpTmpOutVar_0);
                    ho_Defect_Regions_Copy.Dispose();
                    ho_Defect_Regions_Copy = ho_ExpTmpOutVar_0;
                    HObject ho_ExpTmpOutVar_1;
                    // Connection splits the clustered result into connected components, so the
                    // area selections below judge each blob on its own rather than the merged
                    // whole.
                    HOperatorSet.Connection(ho_Defect_Regions_Copy, out ho_ExpTmpOutVar_1);
                    ho_Defect_Regions_Copy.Dispose();
                    ho_Defect_Regions_Copy = ho_ExpTmpOutVar_1;
                    ho_Surface_Region.Dispose();
                    // Components whose area is at least the surface limit become surface defects
                    // exactly as selected, with no further processing; the upper bound is large
                    // enough to admit any area.
                    HOperatorSet.SelectShape(ho_Defect_Regions_Copy, out ho_Surface_Region, "area", "and", ExpGetGlobalVar_Surface_A(), 99999999999999999L);
                    ho_SurfaceUnion.Dispose();
                    HOperatorSet.Union1(ho_Surface_Region, out ho_SurfaceUnion);
                    ho_CandidateRegions.Dispose();
                    // Candidates are components with an area from 20 (0x14) up to the surface
                    // limit. For example, with a limit of 500, an area of 15 reaches no output,
                    // 300 is a candidate and 800 is a surface defect.
                    HOperatorSet.SelectShape(ho_Defect_Regions_Copy, out ho_CandidateRegions, "area", "and", 0x14, ExpGetGlobalVar_Surface_A());
                    ho_CandidateUnion.Dispose();
                    HOperatorSet.Union1(ho_CandidateRegions, out ho_CandidateUnion);
                    hv_CandidateArea.Dispose();
                    hv_CandidateRow.Dispose();
                    hv_CandidateColumn.Dispose();
                    HOperatorSet.AreaCenter(ho_CandidateUnion, out hv_CandidateArea, out hv_CandidateRow, out hv_CandidateColumn);
                    // The MLP stage runs only when at least one candidate exists, which avoids
                    // reading the model for input made only of surface or tiny regions.
                    if ((int) new HTuple(hv_CandidateArea.TupleGreater(0)) != 0)
                    {
                        hv_CurrentDir.Dispose();
                        // The model path is built from the process's current working directory at
                        // call time, so the same call can fail with a HalconException if the
                        // directory changes; the model file is read on every call.
                        HOperatorSet.GetCurrentDir(out hv_CurrentDir);
                        using (new HDevDisposeHelper())
                        {
                            hv_MLPHandle.Dispose();
                            HOperatorSet.ReadClassMlp(hv_CurrentDir + "/Line_Point_MLP", out hv_MLPHandle);
                        }
                        ho_PointConnected.Dispose();
                        // Both connected-region holders are reset to empty here, so the final
                        // Dispose calls act on valid objects even when a label branch is skipped.
                        HOperatorSet.GenEmptyObj(out ho_PointConnected);
                        ho_LineConnected.Dispose();
                        HOperatorSet.GenEmptyObj(out ho_LineConnected);
                        hv_Classes.Dispose();
                        // The selection below treats element i of hv_Classes as the label of
                        // candidate object i+1 in ho_CandidateRegions, so classify must keep that
                        // order and count.
                        classify(ho_CandidateRegions, hv_MLPHandle, out hv_Classes);
                        hv_PointIndices.Dispose();
                        // TupleFind returns the zero-based positions that hold label 0, or the
                        // single value -1 when there are none.
                        HOperatorSet.TupleFind(hv_Classes, 0, out hv_PointIndices);
                        // TupleNotEqual compares the whole tuple. It is false only for the
                        // one-element tuple -1, so any set of found positions, including several,
                        // enters the branch.
                        if ((int) new HTuple(hv_PointIndices.TupleNotEqual(-1)) != 0)
                        {
                            hv_PointCount.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                hv_PointCount = new HTuple(hv_PointIndices.TupleLength());
                            }
                            hv_PointOnes.Dispose();
                            // Adding a tuple of ones shifts the zero-based positions to the
                            // one-based indices that SelectObj expects. For example, Classes
                            // [1,0,0,1] gives PointIndices [1,2] and PointSelect [2,3], which
                            // picks the second and third candidates.
                            HOperatorSet.TupleGenConst(hv_PointCount, 1, out hv_PointOnes);
                            hv_PointSelect.Dispose();
                            HOperatorSet.TupleAdd(hv_PointIndices, hv_PointOnes, out hv_PointSelect);
                            ho_PointSelected.Dispose();
                            HOperatorSet.SelectObj(ho_CandidateRegions, out ho_PointSelected, hv_PointSelect);
                            ho_PointUnion.Dispose();
                            HOperatorSet.Union1(ho_PointSelected, out ho_PointUnion);
                            ho_PointClosing.Dispose();
                            // Closing with a radius of 3 joins point candidates separated by small
                            // gaps, so nearby points become one object once Connection splits the
                            // union again.
                            HOperatorSet.ClosingCircle(ho_PointUnion, out ho_PointClosing, 3);
                            ho_PointConnected.Dispose();
                            HOperatorSet.Connection(ho_PointClosing, out ho_PointConnected);
                            ho_Point_Region.Dispose();
                            // DefectStandard_Point turns the merged point components into
                            // ho_Point_Region.
                            DefectStandard_Point(ho_PointConnected, out ho_Point_Region);
                        }
                        hv_LineIndices.Dispose();
                        // The same position-finding and -1 test as the point path, now for label
                        // 1.
                        HOperatorSet.TupleFind(hv_Classes, 1, out hv_LineIndices);
                        if ((int) new HTuple(hv_LineIndices.TupleNotEqual(-1)) != 0)
                        {
                            hv_LineCount.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                hv_LineCount = new HTuple(hv_LineIndices.TupleLength());
                            }
                            hv_LineOnes.Dispose();
                            HOperatorSet.TupleGenConst(hv_LineCount, 1, out hv_LineOnes);
                            hv_LineSelect.Dispose();
                            // For the same Classes [1,0,0,1], LineIndices is [0,3] and LineSelect
                            // is [1,4], so the first and fourth candidates are taken.
                            HOperatorSet.TupleAdd(hv_LineIndices, hv_LineOnes, out hv_LineSelect);
                            ho_LineSelected.Dispose();
                            HOperatorSet.SelectObj(ho_CandidateRegions, out ho_LineSelected, hv_LineSelect);
                            ho_LineUnion.Dispose();
                            HOperatorSet.Union1(ho_LineSelected, out ho_LineUnion);
                            ho_LineClosing.Dispose();
                            // A closing radius of 20 bridges much wider gaps than the point path
                            // does, so broken pieces of one line are merged before they are split
                            // into components.
                            HOperatorSet.ClosingCircle(ho_LineUnion, out ho_LineClosing, 20);
                            ho_LineConnected.Dispose();
                            HOperatorSet.Connection(ho_LineClosing, out ho_LineConnected);
                            HObject ho_ExpTmpOutVar_2;
                            // Line_cluster's result replaces the connected lines. The Connection
                            // that follows splits whatever it returns into separate components
                            // before DefectStandard_Line filters them into ho_Line_Region.
                            Line_cluster(ho_LineConnected, out ho_ExpTmpOutVar_2);
                            ho_LineConnected.Dispose();
                            ho_LineConnected = ho_ExpTmpOutVar_2;
                            HObject ho_ExpTmpOutVar_3;
                            HOperatorSet.Connection(ho_LineConnected, out ho_ExpTmpOutVar_3);
                            ho_LineConnected.Dispose();
                            ho_LineConnected = ho_ExpTmpOutVar_3;
                            ho_Line_Region.Dispose();
                            DefectStandard_Line(ho_LineConnected, out ho_Line_Region);
                        }
                    }
                }
                // On success every local is released; the output objects are left for the caller
                // to dispose.
                ho_Defect_Regions_Copy.Dispose();
                ho_RegionUnion.Dispose();
                ho_SurfaceUnion.Dispose();
                ho_CandidateRegions.Dispose();
                ho_CandidateUnion.Dispose();
                ho_PointConnected.Dispose();
                ho_LineConnected.Dispose();
                ho_PointSelected.Dispose();
                ho_PointUnion.Dispose();
                ho_PointClosing.Dispose();
                ho_LineSelected.Dispose();
                ho_LineUnion.Dispose();
                ho_LineClosing.Dispose();
                hv_Classes.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_CandidateArea.Dispose();
                hv_CandidateRow.Dispose();
                hv_CandidateColumn.Dispose();
                hv_CurrentDir.Dispose();
                hv_MLPHandle.Dispose();
                hv_PointIndices.Dispose();
                hv_PointCount.Dispose();
                hv_PointOnes.Dispose();
                hv_PointSelect.Dispose();
                hv_LineIndices.Dispose();
                hv_LineCount.Dispose();
                hv_LineOnes.Dispose();
                hv_LineSelect.Dispose();
            }
            catch (HalconException exception)
            {
                // The locals are released before the HalconException propagates, so a failing
                // operator or an unreadable model file does not leak HALCON objects.
                ho_Defect_Regions_Copy.Dispose();
                ho_RegionUnion.Dispose();
                ho_SurfaceUnion.Dispose();
                ho_CandidateRegions.Dispose();
                ho_CandidateUnion.Dispose();
                ho_PointConnected.Dispose();
                ho_LineConnected.Dispose();
                ho_PointSelected.Dispose();
                ho_PointUnion.Dispose();
                ho_PointClosing.Dispose();
                ho_LineSelected.Dispose();
                ho_LineUnion.Dispose();
                ho_LineClosing.Dispose();
                hv_Classes.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_CandidateArea.Dispose();
                hv_CandidateRow.Dispose();
                hv_CandidateColumn.Dispose();
                hv_CurrentDir.Dispose();
                hv_MLPHandle.Dispose();
                hv_PointIndices.Dispose();
                hv_PointCount.Dispose();
                hv_PointOnes.Dispose();
                hv_PointSelect.Dispose();
                hv_LineIndices.Dispose();
                hv_LineCount.Dispose();
                hv_LineOnes.Dispose();
                hv_LineSelect.Dispose();
                throw exception;
            }
        }

        /// <summary>
        /// 缺陷区域的信息计算函数
        /// </summary>
        /// <param name="ho_Image">对应的图像，用于在各缺陷区域内做自动阈值分割</param>
        /// <param name="ho_DefectRegions">输入的缺陷区域，用HObject类型存储</param>
        /// <param name="hv_Derect_Number">缺陷数量，提取的数量</param>
        /// <param name="hv_Defect_Row">缺陷区域的内切圆中心点的行坐标，用HTuple存储</param>
        /// <param name="hv_Defect_Column">缺陷区域的内切圆中心点的列坐标，用HTuple存储</param>
        /// <param name="hv_Defect_Area">缺陷区域的面积，用HTuple存储</param>
        /// <param name="hv_Defect_Dia_Outer">缺陷区域的外直径（外切圆直径），用HTuple存储</param>
        /// <param name="hv_Defect_Dia_Inner">缺陷区域的内切圆直径，用HTuple存储</param>
        /// <param name="hv_Defect_Ra">缺陷区域的长边，用HTuple存储</param>
        /// <param name="hv_Defect_Rb">缺陷区域的短边，用HTuple存储</param>
        /// <param name="hv_Defect_Phi">缺陷区域面积与其内部自动阈值分割所得首个区域面积之比，用HTuple存储</param>
        /// <param name="hv_Defect_Length">缺陷区域的长度（骨架轮廓长度的一半），用HTuple存储</param>
        public void DefectRegions_Info(HObject ho_Image, HObject ho_DefectRegions, out HTuple hv_Derect_Number, out HTuple hv_Defect_Row, out HTuple hv_Defect_Column, out HTuple hv_Defect_Area, out HTuple hv_Defect_Dia_Outer, out HTuple hv_Defect_Dia_Inner, out HTuple hv_Defect_Ra, out HTuple hv_Defect_Rb, out HTuple hv_Defect_Phi, out HTuple hv_Defect_Length)
        {
            // Uses the same null-then-empty handle pattern as Defect_Classification, so each
            // cleanup Dispose acts on a valid object.
            HObject ho_RegionUnion = null;
            HObject ho_ConnectedRegions = null;
            HObject ho_Skeleton = null;
            HObject ho_Contours = null;
            HObject ho_ObjectSelected = null;
            HObject ho_ImageReduced = null;
            HObject ho_Regions = null;
            HObject ho_RegionSelected = null;
            HTuple hv_Area = new HTuple();
            HTuple hv_Row = new HTuple();
            HTuple hv_Column = new HTuple();
            HTuple hv_CenterRow = new HTuple();
            HTuple hv_CenterColumn = new HTuple();
            HTuple hv_InnerRadius = new HTuple();
            HTuple hv_ContourLength = new HTuple();
            HTuple hv_OuterRow = new HTuple();
            HTuple hv_OuterColumn = new HTuple();
            HTuple hv_OuterRadius = new HTuple();
            HTuple hv_Ratios = new HTuple();
            HTuple hv_Index = new HTuple();
            HTuple hv_SubArea = new HTuple();
            HTuple hv_SubRow = new HTuple();
            HTuple hv_SubColumn = new HTuple();
            HTuple hv_Ratio = new HTuple();
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_Skeleton);
            HOperatorSet.GenEmptyObj(out ho_Contours);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_RegionSelected);
            // C# requires every out parameter to be assigned before the try block. They are reset
            // again inside it.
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
                hv_Defect_Area.Dispose();
                hv_Defect_Area = new HTuple();
                hv_Defect_Row.Dispose();
                hv_Defect_Row = new HTuple();
                hv_Defect_Column.Dispose();
                hv_Defect_Column = new HTuple();
                hv_Defect_Dia_Inner.Dispose();
                hv_Defect_Dia_Inner = new HTuple();
                hv_Derect_Number.Dispose();
                // With the count at 0 and every other output empty, a zero-area input returns
                // these values unchanged.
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
                ho_RegionUnion.Dispose();
                // Input regions are merged and then re-split by Connection, so touching or
                // overlapping inputs count as one defect: the outputs follow connected components,
                // not input objects.
                HOperatorSet.Union1(ho_DefectRegions, out ho_RegionUnion);
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_RegionUnion, out hv_Area, out hv_Row, out hv_Column);
                if ((int) new HTuple(hv_Area.TupleGreater(0)) != 0)
                {
                    ho_ConnectedRegions.Dispose();
                    HOperatorSet.Connection(ho_RegionUnion, out ho_ConnectedRegions);
                    hv_Defect_Area.Dispose();
                    hv_CenterRow.Dispose();
                    hv_CenterColumn.Dispose();
                    // These per-component areas set the count and order that the ratio loop uses.
                    // The reported row and column come from InnerCircle, not from these area
                    // centres.
                    HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_Defect_Area, out hv_CenterRow, out hv_CenterColumn);
                    hv_Defect_Row.Dispose();
                    hv_Defect_Column.Dispose();
                    hv_InnerRadius.Dispose();
                    // The row and column outputs are the centres of each component's largest
                    // inscribed circle. For example, an inner radius of 2.5 gives an inner
                    // diameter of 5.
                    HOperatorSet.InnerCircle(ho_ConnectedRegions, out hv_Defect_Row, out hv_Defect_Column, out hv_InnerRadius);
                    hv_Defect_Dia_Inner.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_Defect_Dia_Inner = 2 * hv_InnerRadius;
                    }
                    hv_Derect_Number.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        // The defect count is the number of inscribed-circle centres, one per
                        // connected component.
                        hv_Derect_Number = new HTuple(hv_Defect_Row.TupleLength());
                    }
                    ho_Skeleton.Dispose();
                    // The skeleton's contour is traced through pixel centres around a thin shape,
                    // running along it and back. Halving it approximates the skeleton's length: a
                    // contour length of 40 gives 20.
                    HOperatorSet.Skeleton(ho_ConnectedRegions, out ho_Skeleton);
                    ho_Contours.Dispose();
                    HOperatorSet.GenContourRegionXld(ho_Skeleton, out ho_Contours, "center");
                    hv_ContourLength.Dispose();
                    HOperatorSet.LengthXld(ho_Contours, out hv_ContourLength);
                    hv_Defect_Length.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_Defect_Length = hv_ContourLength / 2;
                    }
                    hv_OuterRow.Dispose();
                    hv_OuterColumn.Dispose();
                    hv_OuterRadius.Dispose();
                    // The smallest enclosing circle gives the outer diameter; for example, a
                    // radius of 7 gives 14.
                    HOperatorSet.SmallestCircle(ho_ConnectedRegions, out hv_OuterRow, out hv_OuterColumn, out hv_OuterRadius);
                    hv_Defect_Dia_Outer.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        hv_Defect_Dia_Outer = 2 * hv_OuterRadius;
                    }
                    hv_Defect_Ra.Dispose();
                    hv_Defect_Rb.Dispose();
                    hv_Defect_Phi.Dispose();
                    // EllipticAxis supplies Ra and Rb as the axes of each component's equivalent
                    // ellipse. The orientation it writes to hv_Defect_Phi is replaced by the area
                    // ratios after the loop.
                    HOperatorSet.EllipticAxis(ho_ConnectedRegions, out hv_Defect_Ra, out hv_Defect_Rb, out hv_Defect_Phi);
                    hv_Ratios.Dispose();
                    hv_Ratios = new HTuple();
                    // The loop index is one-based for SelectObj, and hv_Index - 1 addresses the
                    // same component in the zero-based area tuple.
                    for (hv_Index = 1; hv_Index.I <= new HTuple(hv_Defect_Area.TupleLength()).I; hv_Index = hv_Index.I + 1)
                    {
                        ho_ObjectSelected.Dispose();
                        HOperatorSet.SelectObj(ho_ConnectedRegions, out ho_ObjectSelected, hv_Index);
                        ho_ImageReduced.Dispose();
                        // Restricting the image to one component makes AutoThreshold segment only
                        // the grey values inside that defect.
                        HOperatorSet.ReduceDomain(ho_Image, ho_ObjectSelected, out ho_ImageReduced);
                        ho_Regions.Dispose();
                        // AutoThreshold with a histogram smoothing of 1 can return several
                        // regions. Only the first is used, as the denominator of the ratio.
                        HOperatorSet.AutoThreshold(ho_ImageReduced, out ho_Regions, 1);
                        ho_RegionSelected.Dispose();
                        HOperatorSet.SelectObj(ho_Regions, out ho_RegionSelected, 1);
                        hv_SubArea.Dispose();
                        hv_SubRow.Dispose();
                        hv_SubColumn.Dispose();
                        HOperatorSet.AreaCenter(ho_RegionSelected, out hv_SubArea, out hv_SubRow, out hv_SubColumn);
                        hv_Ratio.Dispose();
                        using (new HDevDisposeHelper())
                        {
                            // TupleReal forces floating-point division. For example, an area of
                            // 130 over a first sub-region of 40 gives 3.25 rather than a truncated
                            // integer 3.
                            hv_Ratio = hv_Defect_Area.TupleSelect(hv_Index - 1).TupleReal() / hv_SubArea;
                        }
                        using (new HDevDisposeHelper())
                        {
                            // Concatenating in loop order keeps ratio i aligned with component i
                            // of the other outputs.
                            HTuple hv_ExpTmpLocalVar_Ratios = hv_Ratios.TupleConcat(hv_Ratio);
                            hv_Ratios.Dispose();
                            hv_Ratios = hv_ExpTmpLocalVar_Ratios;
                        }
                    }
                    hv_Defect_Phi.Dispose();
                    // hv_Defect_Phi now carries one area ratio per component instead of the
                    // ellipse angle.
                    hv_Defect_Phi = new HTuple(hv_Ratios);
                }
                // On success every local is released; the ten outputs are handed to the caller.
                ho_RegionUnion.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_Skeleton.Dispose();
                ho_Contours.Dispose();
                ho_ObjectSelected.Dispose();
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_RegionSelected.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_CenterRow.Dispose();
                hv_CenterColumn.Dispose();
                hv_InnerRadius.Dispose();
                hv_ContourLength.Dispose();
                hv_OuterRow.Dispose();
                hv_OuterColumn.Dispose();
                hv_OuterRadius.Dispose();
                hv_Ratios.Dispose();
                hv_Index.Dispose();
                hv_SubArea.Dispose();
                hv_SubRow.Dispose();
                hv_SubColumn.Dispose();
                hv_Ratio.Dispose();
            }
            catch (HalconException exception)
            {
                // The locals are released before the HalconException is rethrown to the caller.
                ho_RegionUnion.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_Skeleton.Dispose();
                ho_Contours.Dispose();
                ho_ObjectSelected.Dispose();
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_RegionSelected.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_CenterRow.Dispose();
                hv_CenterColumn.Dispose();
                hv_InnerRadius.Dispose();
                hv_ContourLength.Dispose();
                hv_OuterRow.Dispose();
                hv_OuterColumn.Dispose();
                hv_OuterRadius.Dispose();
                hv_Ratios.Dispose();
                hv_Index.Dispose();
                hv_SubArea.Dispose();
                hv_SubRow.Dispose();
                hv_SubColumn.Dispose();
                hv_Ratio.Dispose();
                throw exception;
            }
        }
    }
}
