/*
 * Splits a set of defect regions into surface, point and line defects, and separately measures
 * per-defect geometry. Defect_Classification regroups the defects with Defects_Cluster. Components
 * whose area reaches the global Surface_A threshold go to the surface output. Mid-sized components
 * go through a multilayer-perceptron classifier read from disk: class 0 becomes point defects and
 * class 1 becomes line defects, each merged by a morphological closing and handed to
 * DefectStandard_Point or DefectStandard_Line. DefectRegions_Info is independent and returns
 * parallel tuples of area, circle sizes, ellipse axes, skeleton length and a gray-level area
 * ratio, one element per connected component. Both methods dispose their HALCON temporaries on
 * success and before rethrowing any HalconException.
 */
using System;
using HalconDotNet;

namespace Elrinia
{
internal partial class MID_solution
{
  /// <summary>
  /// Every output starts as an empty object, so when the input has no area, or no component falls
  /// into a class, the caller still gets a valid empty region for that class. Point_Region and
  /// Point_Aotu are filled only when the classifier returns at least one 0, and Line_Region only
  /// when it returns at least one 1.
  /// </summary>
  public void Defect_Classification (HObject ho_Image, HObject ho_Defect_Regions, 
      out HObject ho_Point_Region, out HObject ho_Line_Region, out HObject ho_Surface_Region, 
      out HObject ho_Point_Aotu, out HObject ho_Other_Region)
  {



    // Local iconic variables 

    HObject ho_Regions1, ho_ObjectSelected = null;
    HObject ho_Region_Temp, ho_Regions;
    HObject ho_Region_New, ho_PointRegions, ho_LineRegions, ho_ObjectSelected1;
    HObject ho_ObjectSelected2, ho_Region_Temp1;

    // The working copy is reassigned and disposed several times below. Doing that on a separate
    // variable means the caller's ho_Defect_Regions variable is never disposed by this method.
    HObject ho_Defect_Regions_COPY_INP_TMP;
    ho_Defect_Regions_COPY_INP_TMP = new HObject(ho_Defect_Regions);

    // Local control variables 

    HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
    HTuple hv_Area_S = new HTuple(), hv_Result = new HTuple();
    HTuple hv_PathName = new HTuple(), hv_MLPHandle = new HTuple();
    HTuple hv_Indices3 = new HTuple();
    HTuple hv_Length = new HTuple(), hv_Length_Inc = new HTuple();
    HTuple hv_Area_Number = new HTuple(), hv_Row1 = new HTuple();
    HTuple hv_Column1 = new HTuple(), hv_Indices1 = new HTuple(), hv_Indices22 = new HTuple();
    // Initialize local and output iconic variables 
    HOperatorSet.GenEmptyObj(out ho_Point_Region);
    HOperatorSet.GenEmptyObj(out ho_Line_Region);
    HOperatorSet.GenEmptyObj(out ho_Surface_Region);
    HOperatorSet.GenEmptyObj(out ho_Point_Aotu);
    HOperatorSet.GenEmptyObj(out ho_Other_Region);
    HOperatorSet.GenEmptyObj(out ho_Regions1);
    HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
    HOperatorSet.GenEmptyObj(out ho_Region_Temp);
    HOperatorSet.GenEmptyObj(out ho_Regions);
    HOperatorSet.GenEmptyObj(out ho_Region_New);
    HOperatorSet.GenEmptyObj(out ho_PointRegions);
    HOperatorSet.GenEmptyObj(out ho_LineRegions);
    HOperatorSet.GenEmptyObj(out ho_ObjectSelected1);
    HOperatorSet.GenEmptyObj(out ho_ObjectSelected2);
    HOperatorSet.GenEmptyObj(out ho_Region_Temp1);
    try
    {
      if (ho_Point_Region != null)
      {
        ho_Point_Region.Dispose();
      }
      HOperatorSet.GenEmptyObj(out ho_Point_Region);
      if (ho_Point_Aotu != null)
      {
        ho_Point_Aotu.Dispose();
      }
      HOperatorSet.GenEmptyObj(out ho_Point_Aotu);
      if (ho_Line_Region != null)
      {
        ho_Line_Region.Dispose();
      }
      HOperatorSet.GenEmptyObj(out ho_Line_Region);
      if (ho_Other_Region != null)
      {
        ho_Other_Region.Dispose();
      }
      HOperatorSet.GenEmptyObj(out ho_Other_Region);
      if (ho_Surface_Region != null)
      {
        ho_Surface_Region.Dispose();
      }
      HOperatorSet.GenEmptyObj(out ho_Surface_Region);
      hv_Result.Dispose();
      hv_Result = new HTuple();
      ho_Regions1.Dispose();
      // Union1 collapses all input regions into one, so a single AreaCenter call yields the total
      // area. An empty input gives area 0, and the whole classification is skipped.
      HOperatorSet.Union1(ho_Defect_Regions_COPY_INP_TMP, out ho_Regions1);
      hv_Area_S.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
      HOperatorSet.AreaCenter(ho_Regions1, out hv_Area_S, out hv_Row, out hv_Column);
      if ((int)(new HTuple(hv_Area_S.TupleGreater(0))) != 0)
      {
        {
          HObject ExpTmpOutVar_0;
          // Defects_Cluster regroups the raw regions using the image. Connection then splits the
          // result into connected components, which are the units every later area filter and
          // classification works on.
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
        //面状缺陷筛选
        if (ho_Surface_Region != null)
        {
          ho_Surface_Region.Dispose();
        }
        // Components whose area is at least the Surface_A global value go straight to the surface
        // output without classification.
        HOperatorSet.SelectShape(ho_Defect_Regions_COPY_INP_TMP, out ho_Surface_Region, "area", 
            "and", ExpGetGlobalVar_Surface_A(), 99999999999999999L);
        ho_Regions1.Dispose();
        HOperatorSet.Union1(ho_Surface_Region, out ho_Regions1);
        //area changed 20为缺陷最小面积阈值
        ho_Regions.Dispose();
        // Only components between 20 and Surface_A pixels reach the classifier; anything smaller
        // than 20 appears in no output. ho_Regions keeps them as separate objects because classify
        // and SelectObj both index into it by position.
        HOperatorSet.SelectShape(ho_Defect_Regions_COPY_INP_TMP, out ho_Regions, "area", 
            "and", 20, ExpGetGlobalVar_Surface_A());
        ho_Region_New.Dispose();
        HOperatorSet.Union1(ho_Regions, out ho_Region_New);
        hv_Area_Number.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
        HOperatorSet.AreaCenter(ho_Region_New, out hv_Area_Number, out hv_Row1, out hv_Column1
            );
        // The union only tests whether any mid-sized component exists, so the classifier file is
        // not read when there is nothing to classify.
        if ((int)(new HTuple(hv_Area_Number.TupleGreater(0))) != 0)
        {
          //特征提取及线点分类
          hv_PathName.Dispose();
          // The classifier file Line_Point_MLP is resolved relative to the process's current
          // working directory at call time, so reading it depends on that directory holding the
          // file.
          HOperatorSet.GetCurrentDir(out hv_PathName);
          hv_MLPHandle.Dispose();
          HOperatorSet.ReadClassMlp(hv_PathName + "/Line_Point_MLP", 
            out hv_MLPHandle);
          ho_PointRegions.Dispose();
          HOperatorSet.GenEmptyObj(out ho_PointRegions);
          ho_LineRegions.Dispose();
          HOperatorSet.GenEmptyObj(out ho_LineRegions);
          hv_Result.Dispose();
          // The code below maps each position in hv_Result back to the object at the same position
          // in ho_Regions, so classify must return one result per region in ho_Regions order.
          classify(ho_Regions, hv_MLPHandle, out hv_Result);
          hv_Indices3.Dispose();
          // TupleFind returns the 0-based positions of every 0 in hv_Result, or -1 if there are
          // none. For example, Result [1,0,0,1] gives [1,2].
          HOperatorSet.TupleFind(hv_Result, 0, out hv_Indices3);
          if ((int)(new HTuple(hv_Indices3.TupleNotEqual(-1))) != 0)
          {
            hv_Length.Dispose();
            hv_Length = new HTuple(hv_Indices3.TupleLength());
            hv_Length_Inc.Dispose();
            HOperatorSet.TupleGenConst(hv_Length, 1, out hv_Length_Inc);
            hv_Indices22.Dispose();
            // Adding a tuple of ones turns the 0-based positions into the 1-based indices
            // SelectObj expects. Continuing the example, [1,2] becomes [2,3], which selects the
            // second and third regions.
            HOperatorSet.TupleAdd(hv_Indices3, hv_Length_Inc, out hv_Indices22);
            //selectshape面积过滤会影响result顺序，故和selectobj同步筛选
            ho_ObjectSelected.Dispose();
            HOperatorSet.SelectObj(ho_Regions, out ho_ObjectSelected, hv_Indices22);
            ho_Region_Temp.Dispose();
            HOperatorSet.Union1(ho_ObjectSelected, out ho_Region_Temp);
            ho_ObjectSelected2.Dispose();
            // Closing with radius 3 after the union joins point fragments lying only a few pixels
            // apart. Connection then turns the merged result back into separate components.
            HOperatorSet.ClosingCircle(ho_Region_Temp, out ho_ObjectSelected2, 3);
            ho_PointRegions.Dispose();
            HOperatorSet.Connection(ho_ObjectSelected2, out ho_PointRegions);
            //point分类
            if (ho_Point_Region != null)
            {
                ho_Point_Region.Dispose();
            }
            // DefectStandard_Point builds the point output from the merged point components.
            // Defect_Aotu then takes that output and the image and returns a replacement
            // Point_Region plus Point_Aotu.
            DefectStandard_Point(ho_PointRegions, out ho_Point_Region);
            if (ho_Point_Aotu != null)
            {
                ho_Point_Aotu.Dispose();
            }
            {
              HObject ExpTmpOutVar_0;
              Defect_Aotu(ho_Image, ho_Point_Region, out ExpTmpOutVar_0, out ho_Point_Aotu);
              ho_Point_Region.Dispose();
              ho_Point_Region = ExpTmpOutVar_0;
            }
          }
          hv_Indices1.Dispose();
          HOperatorSet.TupleFind(hv_Result, 1, out hv_Indices1);
          // Same index mapping as for points, with class 1 selecting the line candidates.
          if ((int)(new HTuple(hv_Indices1.TupleNotEqual(-1))) != 0)
          {
            hv_Length.Dispose();
            hv_Length = new HTuple(hv_Indices1.TupleLength());
            hv_Length_Inc.Dispose();
            HOperatorSet.TupleGenConst(hv_Length, 1, out hv_Length_Inc);
            //发现selectshape也使其乱序，需保证线分类队列顺序，要不然叠加会出现问题
            hv_Indices22.Dispose();
            HOperatorSet.TupleAdd(hv_Indices1, hv_Length_Inc, out hv_Indices22);
            ho_ObjectSelected1.Dispose();
            HOperatorSet.SelectObj(ho_Regions, out ho_ObjectSelected1, hv_Indices22);
            ho_Region_Temp1.Dispose();
            HOperatorSet.Union1(ho_ObjectSelected1, out ho_Region_Temp1);
            ho_ObjectSelected2.Dispose();
            // Lines use a much larger closing radius of 20, so broken segments lying well apart
            // merge before Line_cluster groups them further.
            HOperatorSet.ClosingCircle(ho_Region_Temp1, out ho_ObjectSelected2, 20);
            ho_LineRegions.Dispose();
            HOperatorSet.Connection(ho_ObjectSelected2, out ho_LineRegions);
            {
              HObject ExpTmpOutVar_0;
              Line_cluster(ho_LineRegions, out ExpTmpOutVar_0);
              ho_LineRegions.Dispose();
              ho_LineRegions = ExpTmpOutVar_0;
            }
            {
              HObject ExpTmpOutVar_0;
              // Connection after Line_cluster splits its output into components again before
              // DefectStandard_Line builds Line_Region from them.
              HOperatorSet.Connection(ho_LineRegions, out ExpTmpOutVar_0);
              ho_LineRegions.Dispose();
              ho_LineRegions = ExpTmpOutVar_0;
            }
            if (ho_Line_Region != null)
            {
              ho_Line_Region.Dispose();
            }
            DefectStandard_Line(ho_LineRegions, out ho_Line_Region);
          }
        }
      }
      // Every local HALCON object and tuple is disposed on the normal path. The output objects are
      // left for the caller to dispose.
      ho_Defect_Regions_COPY_INP_TMP.Dispose();
      ho_Regions1.Dispose();
      ho_ObjectSelected.Dispose();
      ho_Region_Temp.Dispose();
      ho_Regions.Dispose();
      ho_Region_New.Dispose();
      ho_PointRegions.Dispose();
      ho_LineRegions.Dispose();
      ho_ObjectSelected1.Dispose();
      ho_ObjectSelected2.Dispose();
      ho_Region_Temp1.Dispose();
      hv_Result.Dispose();
      hv_Area_S.Dispose();
      hv_Row.Dispose();
      hv_Column.Dispose();
      hv_PathName.Dispose();
      hv_MLPHandle.Dispose();
      hv_Indices3.Dispose();
      hv_Length.Dispose();
      hv_Length_Inc.Dispose();
      hv_Area_Number.Dispose();
      hv_Row1.Dispose();
      hv_Column1.Dispose();
      hv_Indices1.Dispose();
      hv_Indices22.Dispose();

      return;
    }
    catch (HalconException HDevExpDefaultException)
    {
      // The same locals are released before the HalconException is rethrown to the caller.
      ho_Defect_Regions_COPY_INP_TMP.Dispose();
      ho_Regions1.Dispose();
      ho_ObjectSelected.Dispose();
      ho_Region_Temp.Dispose();
      ho_Regions.Dispose();
      ho_Region_New.Dispose();
      ho_PointRegions.Dispose();
      ho_LineRegions.Dispose();
      ho_ObjectSelected1.Dispose();
      ho_ObjectSelected2.Dispose();
      ho_Region_Temp1.Dispose();
      hv_Result.Dispose();
      hv_Area_S.Dispose();
      hv_Row.Dispose();
      hv_Column.Dispose();
      hv_PathName.Dispose();
      hv_MLPHandle.Dispose();
      hv_Indices3.Dispose();
      hv_Length.Dispose();
      hv_Length_Inc.Dispose();
      hv_Area_Number.Dispose();
      hv_Row1.Dispose();
      hv_Column1.Dispose();
      hv_Indices1.Dispose();
      hv_Indices22.Dispose();

      throw HDevExpDefaultException;
    }
  }

  /// <summary>
  /// Each output tuple holds one value per connected component of the unioned input, in the order
  /// Connection returns them, so element k of every tuple describes the same defect. Touching or
  /// overlapping input regions are merged into one defect. Empty input yields Derect_Number 0 and
  /// empty tuples.
  /// </summary>
  public void DefectRegions_Info (HObject ho_Image, HObject ho_DefectRegions, 
      out HTuple hv_Derect_Number, out HTuple hv_Defect_Row, out HTuple hv_Defect_Column, 
      out HTuple hv_Defect_Area, out HTuple hv_Defect_Dia_Outer, out HTuple hv_Defect_Dia_Inner, 
      out HTuple hv_Defect_Ra, out HTuple hv_Defect_Rb, out HTuple hv_Defect_Phi, 
      out HTuple hv_Defect_Length)
  {



    // Local iconic variables 

    HObject ho_Regions, ho_ConnectedRegions, ho_Skeleton;
    HObject ho_Contours, ho_ObjectSelected, ho_ImageReduced;
    HObject ho_Regions1, ho_Region;

    // Local control variables 

    HTuple hv_area_S = new HTuple(), hv_Row = new HTuple();
    HTuple hv_Column = new HTuple(), hv_Radius = new HTuple();
    HTuple hv_Length = new HTuple();
    HTuple hv_phi_S = new HTuple(), hv_Areas = new HTuple(), hv_I = new HTuple();
    HTuple hv_RowCenter = new HTuple(), hv_ColumnCenter = new HTuple();
    HTuple hv_Area = new HTuple();
    // Initialize local and output iconic variables 
    HOperatorSet.GenEmptyObj(out ho_Regions);
    HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
    HOperatorSet.GenEmptyObj(out ho_Skeleton);
    HOperatorSet.GenEmptyObj(out ho_Contours);
    HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
    HOperatorSet.GenEmptyObj(out ho_ImageReduced);
    HOperatorSet.GenEmptyObj(out ho_Regions1);
    HOperatorSet.GenEmptyObj(out ho_Region);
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
      //*******************************************************
      //*  Function: DefectRegions_Info
      //*  Purpose: 缺陷区域测量
      //*  Parameters:  Input Object(s):#
      //*                     ho_Image: 被测图像
      //*                     ho_DefectRegions: 缺陷区域
      //*  Parameters:  Halcon器件输出列表: 缺陷特征
      //*                     hv_Derect_Number: 缺陷数量
      //*                     hv_Defect_Row: 缺陷中心点纵坐标
      //*                     hv_Defect_Column: 缺陷中心点横坐标
      //*                     hv_Defect_Area: 缺陷面积
      //*                     hv_Defect_Dia_Outer: 缺陷最小外接圆直径
      //*                     hv_Defect_Dia_Inner: 缺陷最大内切圆直径
      //*                     hv_Defect_Ra:  缺陷外接椭圆长半轴
      //*                     hv_Defect_Rb: 缺陷外接椭圆短半轴
      //*                     hv_Defect_Phi: 缺陷面积比（测量缺陷灰度均匀性）
      //*                     hv_Defect_Length: 缺陷划痕长度（连接骨架区域）
      //*******************************************************
      if (hv_Defect_Area != null)
      {
        hv_Defect_Area.Dispose();
      }
      hv_Defect_Area = new HTuple();
      if (hv_Defect_Row != null)
      {
        hv_Defect_Row.Dispose();
      }
      hv_Defect_Row = new HTuple();
      if (hv_Defect_Column != null)
      {
        hv_Defect_Column.Dispose();
      }
      hv_Defect_Column = new HTuple();
      if (hv_Defect_Dia_Inner != null)
      {
        hv_Defect_Dia_Inner.Dispose();
      }
      hv_Defect_Dia_Inner = new HTuple();
      if (hv_Derect_Number != null)
      {
        hv_Derect_Number.Dispose();
      }
      // The count starts at 0, so the empty-input path returns a number rather than an empty
      // tuple.
      hv_Derect_Number = 0;
      if (hv_Defect_Length != null)
      {
        hv_Defect_Length.Dispose();
      }
      hv_Defect_Length = new HTuple();
      if (hv_Defect_Dia_Outer != null)
      {
        hv_Defect_Dia_Outer.Dispose();
      }
      hv_Defect_Dia_Outer = new HTuple();
      if (hv_Defect_Ra != null)
      {
        hv_Defect_Ra.Dispose();
      }
      hv_Defect_Ra = new HTuple();
      if (hv_Defect_Rb != null)
      {
        hv_Defect_Rb.Dispose();
      }
      hv_Defect_Rb = new HTuple();
      if (hv_Defect_Phi != null)
      {
        hv_Defect_Phi.Dispose();
      }
      hv_Defect_Phi = new HTuple();
      ho_Regions.Dispose();
      HOperatorSet.Union1(ho_DefectRegions, out ho_Regions);
      hv_Row.Dispose(); hv_Column.Dispose(); hv_area_S.Dispose();
      HOperatorSet.AreaCenter(ho_Regions, out hv_area_S, out hv_Row, out hv_Column);
      // All measurements are skipped when the union has zero area.
      if ((int)(new HTuple(hv_area_S.TupleGreater(0))) != 0)
      {
        ho_ConnectedRegions.Dispose();
        HOperatorSet.Connection(ho_Regions, out ho_ConnectedRegions);
        if (hv_Defect_Area != null)
        {
          hv_Defect_Area.Dispose();
        }
        hv_Row.Dispose(); hv_Column.Dispose();
        HOperatorSet.AreaCenter(ho_ConnectedRegions, out hv_Defect_Area, out hv_Row, 
          out hv_Column);
        if (hv_Defect_Row != null)
        {
          hv_Defect_Row.Dispose();
        }
        if (hv_Defect_Column != null)
        {
          hv_Defect_Column.Dispose();
        }
        if (hv_Radius != null)
        {
          hv_Radius.Dispose();
        }
        // Defect_Row and Defect_Column come from the center of the largest inscribed circle, not
        // from the area centroid computed above. For a curved or ring-shaped defect, that point
        // still lies inside the region. The inner diameter is twice the radius.
        HOperatorSet.InnerCircle(ho_ConnectedRegions, out hv_Defect_Row, out hv_Defect_Column, 
            out hv_Radius);
        if (hv_Defect_Dia_Inner != null)
        {
          hv_Defect_Dia_Inner.Dispose();
        }
        hv_Defect_Dia_Inner = 2 * hv_Radius;
        if (hv_Derect_Number != null)
        {
          hv_Derect_Number.Dispose();
        }
        // The count is the number of components, taken from the length of the row tuple.
        hv_Derect_Number = new HTuple(hv_Defect_Row.TupleLength()
            );
        ho_Skeleton.Dispose();
        // Each component is thinned to a skeleton, and its border is then traced through pixel
        // centers. For a thin branch, that contour runs along both sides.
        HOperatorSet.Skeleton(ho_ConnectedRegions, out ho_Skeleton);
        ho_Contours.Dispose();
        HOperatorSet.GenContourRegionXld(ho_Skeleton, out ho_Contours, "center");
        if (hv_Length != null)
        {
          hv_Length.Dispose();
        }
        HOperatorSet.LengthXld(ho_Contours, out hv_Length);
        if (hv_Defect_Length != null)
        {
          hv_Defect_Length.Dispose();
        }
        // Halving the contour length therefore approximates the skeleton length. For example, a
        // straight one-pixel skeleton whose end pixel centers are 9 apart gives a closed contour
        // of 18 and a length of 9.
        hv_Defect_Length = hv_Length / 2;
        hv_Row.Dispose(); hv_Column.Dispose(); hv_area_S.Dispose();
        // hv_area_S is reused here for the radius of the smallest enclosing circle, which is
        // doubled into the outer diameter; a radius of 4.5 gives 9.
        HOperatorSet.SmallestCircle(ho_ConnectedRegions, out hv_Row, out hv_Column, 
          out hv_area_S);
        if (hv_Defect_Dia_Outer != null)
        {
          hv_Defect_Dia_Outer.Dispose();
        }
        hv_Defect_Dia_Outer = 2 * hv_area_S;
        if (hv_Defect_Ra != null)
        {
          hv_Defect_Ra.Dispose();
        }
        if (hv_Defect_Rb != null)
        {
          hv_Defect_Rb.Dispose();
        }
        if (hv_Defect_Phi != null)
        {
          hv_Defect_Phi.Dispose();
        }
        // Ra and Rb are the half-axes of each component's equivalent ellipse. The orientation
        // written to Defect_Phi here is replaced by the gray ratio after the loop.
        HOperatorSet.EllipticAxis(ho_ConnectedRegions, out hv_Defect_Ra, out hv_Defect_Rb, 
            out hv_Defect_Phi);
        //灰度均匀性
        hv_Areas.Dispose();
        hv_Areas = new HTuple();
        // hv_I runs from 1 to the component count because SelectObj uses 1-based indices, while
        // TupleSelect below needs hv_I - 1.
        for (hv_I = 1; (int)hv_I <= (int)(new HTuple(hv_Defect_Area.TupleLength()
            )); hv_I = (int)hv_I + 1)
        {
          ho_ObjectSelected.Dispose();
          HOperatorSet.SelectObj(ho_ConnectedRegions, out ho_ObjectSelected, hv_I);
          ho_ImageReduced.Dispose();
          // Restricting the image to one component makes AutoThreshold look only at that defect's
          // gray values.
          HOperatorSet.ReduceDomain(ho_Image, ho_ObjectSelected, out ho_ImageReduced);
          ho_Regions1.Dispose();
          // AutoThreshold splits the component's gray histogram at its minima after smoothing with
          // sigma 1. Only the first resulting region is measured.
          HOperatorSet.AutoThreshold(ho_ImageReduced, out ho_Regions1, 1);
          ho_Region.Dispose();
          HOperatorSet.SelectObj(ho_Regions1, out ho_Region, 1);
          hv_RowCenter.Dispose(); hv_ColumnCenter.Dispose(); hv_Area.Dispose();
          HOperatorSet.AreaCenter(ho_Region, out hv_Area, out hv_RowCenter, out hv_ColumnCenter
              );
          hv_phi_S.Dispose();
          // TupleReal forces floating-point division. For example, a component of 120 pixels whose
          // first threshold region covers 40 pixels gives 3.0; a larger value means that region
          // covers less of the defect.
          hv_phi_S = hv_Defect_Area.TupleSelect(hv_I - 1).TupleReal() / hv_Area;
          {
            HTuple ExpTmpOutVar_0;
            HOperatorSet.TupleConcat(hv_Areas, hv_phi_S, out ExpTmpOutVar_0);
            hv_Areas.Dispose();
            hv_Areas = ExpTmpOutVar_0;
          }
        }
        if (hv_Defect_Phi != null)
        {
          hv_Defect_Phi.Dispose();
        }
        // The ratios replace the ellipse orientation as Defect_Phi, one per component in the same
        // order as Defect_Area.
        hv_Defect_Phi = new HTuple(hv_Areas);
      }


      // Locals are disposed here; only the output tuples outlive the call.
      ho_Regions.Dispose();
      ho_ConnectedRegions.Dispose();
      ho_Skeleton.Dispose();
      ho_Contours.Dispose();
      ho_ObjectSelected.Dispose();
      ho_ImageReduced.Dispose();
      ho_Regions1.Dispose();
      ho_Region.Dispose();

      hv_area_S.Dispose();
      hv_Row.Dispose();
      hv_Column.Dispose();
      hv_Radius.Dispose();
      hv_Length.Dispose();
      hv_phi_S.Dispose();
      hv_Areas.Dispose();
      hv_I.Dispose();
      hv_RowCenter.Dispose();
      hv_ColumnCenter.Dispose();
      hv_Area.Dispose();

      return;
    }
    catch (HalconException HDevExpDefaultException)
    {
      // The locals are released before the HalconException is rethrown; the output tuples are not
      // disposed on this path.
      ho_Regions.Dispose();
      ho_ConnectedRegions.Dispose();
      ho_Skeleton.Dispose();
      ho_Contours.Dispose();
      ho_ObjectSelected.Dispose();
      ho_ImageReduced.Dispose();
      ho_Regions1.Dispose();
      ho_Region.Dispose();

      hv_area_S.Dispose();
      hv_Row.Dispose();
      hv_Column.Dispose();
      hv_Radius.Dispose();
      hv_Length.Dispose();
      hv_phi_S.Dispose();
      hv_Areas.Dispose();
      hv_I.Dispose();
      hv_RowCenter.Dispose();
      hv_ColumnCenter.Dispose();
      hv_Area.Dispose();

      throw HDevExpDefaultException;
    }
  }
}
}
