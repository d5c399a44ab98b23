/*
 * Holds shared HALCON parameters for one part of the MID_solution class, each behind a getter and
 * a setter that disposes the old value, together with image procedures built on them. Border_Hole
 * outlines the largest region above the shared Max gray value. ChoseMax_Xld picks the longest
 * contour. classify labels regions with a caller-supplied MLP. Defect_Aotu screens connected
 * defect components by size and roundness, then keeps those that an MLP, read from the working
 * directory, accepts as class 1. Every procedure creates its locals empty, disposes each one
 * before it is reassigned, and disposes all of them again on both the normal and the exception
 * path.
 */
using HalconDotNet;

namespace Elrinia
{
    partial class MID_solution
    {

        /// <summary>
        /// Region object shared by the class. It is read and replaced only through
        /// ExpGetGlobalVar_ShapeROIs and ExpSetGlobalVar_ShapeROIs.
        /// </summary>
        HObject ShapeROIs;
        /// <summary>
        /// Control values shared across procedures, each reached through its own getter and
        /// disposing setter. Among the procedures here, only Max is read, as the lower gray limit
        /// in Border_Hole; the other fields are only stored and replaced through their accessors.
        /// </summary>
        HTuple Min;
        HTuple Max;
        HTuple Surface_A;
        HTuple Cluster;
        HTuple Area_Selected;
        HTuple Number_Selected;
        HTuple Radius_Selected;
        HTuple Pixel_eq;

        HTuple Min_Line_L;
        HTuple Max_Line_L;
        HTuple Min_Line_W;
        HTuple Max_Line_W;
        HTuple Line_d;
        HTuple Line_N;
        HTuple Line_Total;

        HTuple Min_Point_D;
        HTuple Max_Point_D;
        HTuple Point_d;
        HTuple Point_N;
        HTuple Point_Total;

        HTuple Edge_Tolerance1;
        HTuple Edge_Tolerance2;
        HTuple ShapeModels;
        HTuple Emphasize;
        HTuple Serious_AreaThreshold;
        HTuple Serious_RadiusThreshold;
        HTuple BlockNumber;
        HTuple Line_Cluster;



        /// <summary>
        /// Returns the stored instance itself, so a caller that disposes the result also disposes
        /// the value held in the field.
        /// </summary>
        private HObject ExpGetGlobalVar_ShapeROIs() { return ShapeROIs; }
        /// <summary>
        /// Takes ownership of obj. The held object is disposed before obj is stored, so a caller
        /// must not pass the instance already held and must not dispose obj afterwards. Passing
        /// null disposes the old value and leaves the field empty. The cast to object makes the
        /// null test a plain reference comparison.
        /// </summary>
        private void ExpSetGlobalVar_ShapeROIs(HObject obj)
        {
            if ((object)ShapeROIs != null)
            {
                ShapeROIs.Dispose();
            }
            ShapeROIs = obj;
        }



        private HTuple ExpGetGlobalVar_Min() { return Min; }
        /// <summary>
        /// Same ownership rule as the region setter: the previous tuple is disposed first, and val
        /// then belongs to the class until it is replaced.
        /// </summary>
        private void ExpSetGlobalVar_Min(HTuple val)
        {
            if ((object)Min != null)
            {
                Min.Dispose();
            }
            Min = val;
        }



        private HTuple ExpGetGlobalVar_Max() { return Max; }
        /// <summary>
        /// Border_Hole reads this value as the lower bound of its gray threshold, so it has to be
        /// set before that procedure runs.
        /// </summary>
        private void ExpSetGlobalVar_Max(HTuple val)
        {
            if ((object)Max != null)
            {
                Max.Dispose();
            }
            Max = val;
        }



        private HTuple ExpGetGlobalVar_Surface_A() { return Surface_A; }
        private void ExpSetGlobalVar_Surface_A(HTuple val)
        {
            if ((object)Surface_A != null)
            {
                Surface_A.Dispose();
            }
            Surface_A = val;
        }



        private HTuple ExpGetGlobalVar_Cluster() { return Cluster; }
        private void ExpSetGlobalVar_Cluster(HTuple val)
        {
            if ((object)Cluster != null)
            {
                Cluster.Dispose();
            }
            Cluster = val;
        }



        private HTuple ExpGetGlobalVar_Area_Selected() { return Area_Selected; }
        private void ExpSetGlobalVar_Area_Selected(HTuple val)
        {
            if ((object)Area_Selected != null)
            {
                Area_Selected.Dispose();
            }
            Area_Selected = val;
        }



        private HTuple ExpGetGlobalVar_Number_Selected() { return Number_Selected; }
        private void ExpSetGlobalVar_Number_Selected(HTuple val)
        {
            if ((object)Number_Selected != null)
            {
                Number_Selected.Dispose();
            }
            Number_Selected = val;
        }



        private HTuple ExpGetGlobalVar_Radius_Selected() { return Radius_Selected; }
        private void ExpSetGlobalVar_Radius_Selected(HTuple val)
        {
            if ((object)Radius_Selected != null)
            {
                Radius_Selected.Dispose();
            }
            Radius_Selected = val;
        }



        private HTuple ExpGetGlobalVar_Pixel_eq() { return Pixel_eq; }
        private void ExpSetGlobalVar_Pixel_eq(HTuple val)
        {
            if ((object)Pixel_eq != null)
            {
                Pixel_eq.Dispose();
            }
            Pixel_eq = val;
        }



        private HTuple ExpGetGlobalVar_Min_Line_L() { return Min_Line_L; }
        private void ExpSetGlobalVar_Min_Line_L(HTuple val)
        {
            if ((object)Min_Line_L != null)
            {
                Min_Line_L.Dispose();
            }
            Min_Line_L = val;
        }



        private HTuple ExpGetGlobalVar_Max_Line_L() { return Max_Line_L; }
        private void ExpSetGlobalVar_Max_Line_L(HTuple val)
        {
            if ((object)Max_Line_L != null)
            {
                Max_Line_L.Dispose();
            }
            Max_Line_L = val;
        }



        private HTuple ExpGetGlobalVar_Min_Line_W() { return Min_Line_W; }
        private void ExpSetGlobalVar_Min_Line_W(HTuple val)
        {
            if ((object)Min_Line_W != null)
            {
                Min_Line_W.Dispose();
            }
            Min_Line_W = val;
        }



        private HTuple ExpGetGlobalVar_Max_Line_W() { return Max_Line_W; }
        private void ExpSetGlobalVar_Max_Line_W(HTuple val)
        {
            if ((object)Max_Line_W != null)
            {
                Max_Line_W.Dispose();
            }
            Max_Line_W = val;
        }



        private HTuple ExpGetGlobalVar_Line_d() { return Line_d; }
        private void ExpSetGlobalVar_Line_d(HTuple val)
        {
            if ((object)Line_d != null)
            {
                Line_d.Dispose();
            }
            Line_d = val;
        }



        private HTuple ExpGetGlobalVar_Line_N() { return Line_N; }
        private void ExpSetGlobalVar_Line_N(HTuple val)
        {
            if ((object)Line_N != null)
            {
                Line_N.Dispose();
            }
            Line_N = val;
        }



        private HTuple ExpGetGlobalVar_Line_Total() { return Line_Total; }
        private void ExpSetGlobalVar_Line_Total(HTuple val)
        {
            if ((object)Line_Total != null)
            {
                Line_Total.Dispose();
            }
            Line_Total = val;
        }



        private HTuple ExpGetGlobalVar_Min_Point_D() { return Min_Point_D; }
        private void ExpSetGlobalVar_Min_Point_D(HTuple val)
        {
            if ((object)Min_Point_D != null)
            {
                Min_Point_D.Dispose();
            }
            Min_Point_D = val;
        }



        private HTuple ExpGetGlobalVar_Max_Point_D() { return Max_Point_D; }
        private void ExpSetGlobalVar_Max_Point_D(HTuple val)
        {
            if ((object)Max_Point_D != null)
            {
                Max_Point_D.Dispose();
            }
            Max_Point_D = val;
        }



        private HTuple ExpGetGlobalVar_Point_d() { return Point_d; }
        private void ExpSetGlobalVar_Point_d(HTuple val)
        {
            if ((object)Point_d != null)
            {
                Point_d.Dispose();
            }
            Point_d = val;
        }



        private HTuple ExpGetGlobalVar_Point_N() { return Point_N; }
        private void ExpSetGlobalVar_Point_N(HTuple val)
        {
            if ((object)Point_N != null)
            {
                Point_N.Dispose();
            }
            Point_N = val;
        }



        private HTuple ExpGetGlobalVar_Point_Total() { return Point_Total; }
        private void ExpSetGlobalVar_Point_Total(HTuple val)
        {
            if ((object)Point_Total != null)
            {
                Point_Total.Dispose();
            }
            Point_Total = val;
        }



        private HTuple ExpGetGlobalVar_Edge_Tolerance1() { return Edge_Tolerance1; }
        private void ExpSetGlobalVar_Edge_Tolerance1(HTuple val)
        {
            if ((object)Edge_Tolerance1 != null)
            {
                Edge_Tolerance1.Dispose();
            }
            Edge_Tolerance1 = val;
        }



        private HTuple ExpGetGlobalVar_Edge_Tolerance2() { return Edge_Tolerance2; }
        private void ExpSetGlobalVar_Edge_Tolerance2(HTuple val)
        {
            if ((object)Edge_Tolerance2 != null)
            {
                Edge_Tolerance2.Dispose();
            }
            Edge_Tolerance2 = val;
        }



        private HTuple ExpGetGlobalVar_ShapeModels() { return ShapeModels; }
        private void ExpSetGlobalVar_ShapeModels(HTuple val)
        {
            if ((object)ShapeModels != null)
            {
                ShapeModels.Dispose();
            }
            ShapeModels = val;
        }



        private HTuple ExpGetGlobalVar_Emphasize() { return Emphasize; }
        private void ExpSetGlobalVar_Emphasize(HTuple val)
        {
            if ((object)Emphasize != null)
            {
                Emphasize.Dispose();
            }
            Emphasize = val;
        }



        private HTuple ExpGetGlobalVar_Serious_AreaThreshold() { return Serious_AreaThreshold; }
        private void ExpSetGlobalVar_Serious_AreaThreshold(HTuple val)
        {
            if ((object)Serious_AreaThreshold != null)
            {
                Serious_AreaThreshold.Dispose();
            }
            Serious_AreaThreshold = val;
        }



        private HTuple ExpGetGlobalVar_Serious_RadiusThreshold() { return Serious_RadiusThreshold; }
        private void ExpSetGlobalVar_Serious_RadiusThreshold(HTuple val)
        {
            if ((object)Serious_RadiusThreshold != null)
            {
                Serious_RadiusThreshold.Dispose();
            }
            Serious_RadiusThreshold = val;
        }



        private HTuple ExpGetGlobalVar_BlockNumber() { return BlockNumber; }
        private void ExpSetGlobalVar_BlockNumber(HTuple val)
        {
            if ((object)BlockNumber != null)
            {
                BlockNumber.Dispose();
            }
            BlockNumber = val;
        }



        private HTuple ExpGetGlobalVar_Line_Cluster() { return Line_Cluster; }
        private void ExpSetGlobalVar_Line_Cluster(HTuple val)
        {
            if ((object)Line_Cluster != null)
            {
                Line_Cluster.Dispose();
            }
            Line_Cluster = val;
        }



        /// <summary>
        /// Writes to ho_Border the inner boundary of the largest bright region found inside ho_ROI.
        /// Bright means gray values from the shared Max through 255, and holes are filled before
        /// the outline is taken.
        /// </summary>
        public void Border_Hole(HObject ho_Image, HObject ho_ROI, out HObject ho_Border)
        {

            // Local iconic variables 

            HObject ho_Image_Reduced, ho_Dark_hole, ho_Dark_hole_Region;
            HObject ho_SelectedRegions, ho_RegionFillUp;

            // Local control variables 

            HTuple hv_Area = new HTuple(), hv_Row2 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_minArea = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Border);
            HOperatorSet.GenEmptyObj(out ho_Image_Reduced);
            HOperatorSet.GenEmptyObj(out ho_Dark_hole);
            HOperatorSet.GenEmptyObj(out ho_Dark_hole_Region);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            try
            {
                // Each variable is disposed just before an operator writes to it, because the out
                // parameter replaces the reference without releasing the previous object.
                ho_Image_Reduced.Dispose();
                HOperatorSet.ReduceDomain(ho_Image, ho_ROI, out ho_Image_Reduced);
                ho_Dark_hole.Dispose();
                // Pixels from Max to 255 inclusive form one region. For example, with Max = 200 a
                // pixel of 180 is dropped and a pixel of 230 is kept.
                HOperatorSet.Threshold(ho_Image_Reduced, out ho_Dark_hole, ExpGetGlobalVar_Max(),
                    255);
                //find regions with suitable gray value range of defects
                ho_Dark_hole_Region.Dispose();
                // Splits the thresholded pixels into separate connected components, so that each
                // component gets its own area below.
                HOperatorSet.Connection(ho_Dark_hole, out ho_Dark_hole_Region);
                hv_Area.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
                HOperatorSet.AreaCenter(ho_Dark_hole_Region, out hv_Area, out hv_Row2, out hv_Column2);
                hv_minArea.Dispose();
                // hv_minArea receives the largest component area. SelectShape then keeps
                // components whose area runs from that value up to the fixed upper bound, so only
                // the biggest survives, plus any of equal size. Example: areas [40, 900, 900] keep
                // both 900-pixel components.
                HOperatorSet.TupleMax(hv_Area, out hv_minArea);
                ho_SelectedRegions.Dispose();
                HOperatorSet.SelectShape(ho_Dark_hole_Region, out ho_SelectedRegions, "area",
                    "and", hv_minArea, 999999999999);
                //提取最大的区域
                ho_RegionFillUp.Dispose();
                // Filling holes first means dark pockets inside the component produce no inner
                // outlines. The "inner" mode places the outline on the region's own edge pixels
                // rather than just outside them.
                HOperatorSet.FillUp(ho_SelectedRegions, out ho_RegionFillUp);
                ho_Border.Dispose();
                HOperatorSet.Boundary(ho_RegionFillUp, out ho_Border, "inner");
                ho_Image_Reduced.Dispose();
                ho_Dark_hole.Dispose();
                ho_Dark_hole_Region.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionFillUp.Dispose();

                hv_Area.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_minArea.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the locals are released and the same exception is thrown on to
                // the caller.
                ho_Image_Reduced.Dispose();
                ho_Dark_hole.Dispose();
                ho_Dark_hole_Region.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionFillUp.Dispose();

                hv_Area.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_minArea.Dispose();

                throw HDevExpDefaultException;
            }
        }


        /// <summary>
        /// Returns in ho_MaxXld the single contour of ho_Xld with the greatest XLD length, or an
        /// empty object when ho_Xld holds no contours.
        /// </summary>
        public void ChoseMax_Xld(HObject ho_Xld, out HObject ho_MaxXld)
        {

            // Local control variables 

            HTuple hv_Length = new HTuple(), hv_n = new HTuple();
            HTuple hv_sort = new HTuple(), hv_width = new HTuple();
            HTuple hv_Index = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_MaxXld);
            try
            {
                ho_MaxXld.Dispose();
                // Reset to empty so that the no-contour case still hands back a valid, empty
                // object.
                HOperatorSet.GenEmptyObj(out ho_MaxXld);
                hv_Length.Dispose();
                HOperatorSet.LengthXld(ho_Xld, out hv_Length);
                // The selection runs only when at least one contour length was measured.
                if ((int)(new HTuple(((new HTuple(hv_Length.TupleLength())).TupleGreater(0)))) != 0)
                {
                    //取最大值
                    hv_sort.Dispose();
                    // TupleSortIndex gives 0-based indices in ascending order of length, so its
                    // last entry names the longest contour. Example: lengths [5, 30, 12] give sort
                    // [0, 2, 1], n = 2, sort[2] = 1, and Index = 2.
                    HOperatorSet.TupleSortIndex(hv_Length, out hv_sort);
                    hv_n.Dispose();
                    hv_n = (new HTuple(hv_Length.TupleLength())) - 1;
                    hv_width.Dispose();
                    HOperatorSet.TupleInt(hv_n, out hv_width);
                    hv_Index.Dispose();
                    // Adding 1 converts the 0-based tuple index into the 1-based object index that
                    // SelectObj expects.
                    hv_Index = (hv_sort.TupleSelect(hv_width)) + 1;
                    ho_MaxXld.Dispose();
                    HOperatorSet.SelectObj(ho_Xld, out ho_MaxXld, hv_Index);
                }

                hv_Length.Dispose();
                hv_n.Dispose();
                hv_sort.Dispose();
                hv_width.Dispose();
                hv_Index.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                hv_Length.Dispose();
                hv_n.Dispose();
                hv_sort.Dispose();
                hv_width.Dispose();
                hv_Index.Dispose();

                throw HDevExpDefaultException;
            }
        }


        /// <summary>
        /// Classifies every region of ho_Regions, in object order, with the caller's MLP handle. It
        /// returns one class per region in hv_Classes, so an empty input yields an empty tuple. The
        /// handle is only used here, never cleared.
        /// </summary>
        public void classify(HObject ho_Regions, HTuple hv_MLPHandle, out HTuple hv_Classes)
        {

            // Local iconic variables 

            HObject ho_Region = null;

            // Local control variables 

            HTuple hv_Number = new HTuple(), hv_Index = new HTuple();
            HTuple hv_Features = new HTuple(), hv_Class = new HTuple();
            HTuple hv_Confidence = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Region);
            hv_Classes = new HTuple();
            //
            //This example procedure classifies image regions into
            //the classes previously trained by a neural net.
            //
            try
            {
                hv_Number.Dispose();
                HOperatorSet.CountObj(ho_Regions, out hv_Number);
                //
                //This is where classification takes place
                hv_Classes.Dispose();
                hv_Classes = new HTuple();
                HTuple hv_EndVal = hv_Number;
                HTuple hv_Step = 1;
                // Counts from 1 to the object count inclusive, matching SelectObj's 1-based
                // indexing.
                for (hv_Index = 1; hv_Index.Continue(hv_EndVal, hv_Step); hv_Index = hv_Index.TupleAdd(hv_Step))
                {
                    ho_Region.Dispose();
                    HOperatorSet.SelectObj(ho_Regions, out ho_Region, hv_Index);
                    //Calculate some features used for classification
                    hv_Features.Dispose();
                    // The feature vector must have the input length the MLP was trained with, or
                    // ClassifyClassMlp raises an error and the exception path runs.
                    get_region_features(ho_Region, out hv_Features);
                    hv_Class.Dispose(); hv_Confidence.Dispose();
                    // Requesting one result returns only the best class and its confidence. The
                    // confidence is not used here.
                    HOperatorSet.ClassifyClassMlp(hv_MLPHandle, hv_Features, 1, out hv_Class,
                        out hv_Confidence);
                    //Concatenate global class id output tuple
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            // The concatenated tuple is built before the old one is disposed, so
                            // the running result is never read after disposal.
                            HTuple ExpTmpOutVar_0 = hv_Classes.TupleConcat(hv_Class);
                            hv_Classes.Dispose();
                            hv_Classes = ExpTmpOutVar_0;
                        }
                    }
                }
                ho_Region.Dispose();

                hv_Number.Dispose();
                hv_Index.Dispose();
                hv_Features.Dispose();
                hv_Class.Dispose();
                hv_Confidence.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Region.Dispose();

                hv_Number.Dispose();
                hv_Index.Dispose();
                hv_Features.Dispose();
                hv_Class.Dispose();
                hv_Confidence.Dispose();

                throw HDevExpDefaultException;
            }
        }


        /// <summary>
        /// Splits ho_region into connected components and skips those too small or too irregular.
        /// Each remaining component is classified from a feature vector built from its bounding-box
        /// patch and its gray histogram. Components accepted as class 1 are united into
        /// ho_Point_Auto, while ho_Point_Region returns ho_region wrapped in a new HObject.
        /// </summary>
        public void Defect_Aotu(HObject ho_Image, HObject ho_region, out HObject ho_Point_Region,
           out HObject ho_Point_Auto)
        {
            // Local iconic variables 

            HObject ho_Connected, ho_SelectedRegions1 = null, ho_Rectangle1 = null;
            HObject ho_ImageReduced1 = null, ho_ImageDomain = null, ho_BrightRegion = null;
            HObject ho_BrightRegionSel = null;

            // Local control variables 

            HTuple hv_Length = new HTuple(), hv_AreaRatio = new HTuple();
            HTuple hv_Classes = new HTuple();
            HTuple hv_i = new HTuple(), hv_Height = new HTuple(), hv_Width = new HTuple();
            HTuple hv_HeightWidthRatio = new HTuple(), hv_Max = new HTuple();
            HTuple hv_Col1 = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Col2 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Circularity = new HTuple();
            HTuple hv_Area1 = new HTuple();
            HTuple hv_Row3 = new HTuple(), hv_Column3 = new HTuple();
            HTuple hv_Area2 = new HTuple(), hv_Row4 = new HTuple();
            HTuple hv_Column4 = new HTuple(), hv_band = new HTuple();
            HTuple hv_Count = new HTuple(), hv_GrayVal = new HTuple();
            HTuple hv_Class = new HTuple(), hv_Confidence = new HTuple();
            HTuple hv_path = new HTuple(), hv_MLPHandle = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Point_Region);
            HOperatorSet.GenEmptyObj(out ho_Point_Auto);
            HOperatorSet.GenEmptyObj(out ho_Connected);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced1);
            HOperatorSet.GenEmptyObj(out ho_ImageDomain);
            HOperatorSet.GenEmptyObj(out ho_BrightRegion);
            HOperatorSet.GenEmptyObj(out ho_BrightRegionSel);
            try
            {
                hv_path.Dispose();
                // The model path is built from the process's current directory, so changing that
                // directory changes which classifier file is read. A missing file raises a HALCON
                // exception before any component is examined.
                HOperatorSet.GetCurrentDir(out hv_path);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_MLPHandle.Dispose();
                    // The classifier is read on every call and released with ClearClassMlp after
                    // the loop.
                    HOperatorSet.ReadClassMlp(hv_path + @"/AOTU_Point_MLP", out hv_MLPHandle);
                }

                //***提取分类存储变量定义***
                hv_Classes.Dispose();
                hv_Classes = new HTuple();

                //***提取缺陷中心点***********
                ho_Point_Region.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Point_Region);
                ho_Point_Auto.Dispose();
                // ho_Point_Auto starts as an empty region rather than an empty object, so Union2
                // can merge accepted components into it. With no accepted component, the caller
                // receives an empty region.
                HOperatorSet.GenEmptyRegion(out ho_Point_Auto);
                ho_Point_Region.Dispose();
                ho_Point_Region = new HObject(ho_region);

                //***连接缺陷为多个区域**
                ho_Connected.Dispose();
                // Each connected part of the input region is judged and classified on its own.
                HOperatorSet.Connection(ho_region, out ho_Connected);

                hv_Length.Dispose();
                HOperatorSet.CountObj(ho_Connected, out hv_Length);
                HTuple hv_EndVal = hv_Length;
                HTuple hv_Step = 1;
                for (hv_i = 1; hv_i.Continue(hv_EndVal, hv_Step); hv_i = hv_i.TupleAdd(hv_Step))
                {
                    ho_SelectedRegions1.Dispose();
                    HOperatorSet.SelectObj(ho_Connected, out ho_SelectedRegions1, hv_i);
                    hv_Height.Dispose(); hv_Width.Dispose(); hv_HeightWidthRatio.Dispose();
                    // Only Height and Width are used below, as the sides of the component's
                    // enclosing box.
                    HOperatorSet.HeightWidthRatio(ho_SelectedRegions1, out hv_Height, out hv_Width,
                        out hv_HeightWidthRatio);
                    hv_Col1.Dispose(); hv_Row1.Dispose(); hv_Col2.Dispose(); hv_Row2.Dispose();
                    // These corners define the image patch that is cut out for the area features.
                    HOperatorSet.SmallestRectangle1(ho_SelectedRegions1, out hv_Row1, out hv_Col1,
                        out hv_Row2, out hv_Col2);
                    hv_Circularity.Dispose();
                    HOperatorSet.Circularity(ho_SelectedRegions1, out hv_Circularity);
                    hv_Max.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Max = hv_Height.TupleMax2(hv_Width);
                    }
                    // Size and shape gate: the longer enclosing side must be at least 14 pixels
                    // and circularity at least 0.6. Example: a 20 by 10 component with circularity
                    // 0.7 goes on to classification, while a 12 by 12 component is skipped
                    // whatever its shape.
                    if ((int)((new HTuple(hv_Max.TupleGreaterEqual(14))).TupleAnd(new HTuple(hv_Circularity.TupleGreaterEqual(0.6)))) != 0)
                    {
                        //***截取缺陷小区域***
                        ho_Rectangle1.Dispose();
                        // The rectangle spans the component's bounding box, so the patch holds
                        // surrounding background pixels as well as the component itself.
                        HOperatorSet.GenRectangle1(out ho_Rectangle1, hv_Row1, hv_Col1, hv_Row2, hv_Col2);
                        ho_ImageReduced1.Dispose();
                        HOperatorSet.ReduceDomain(ho_Image, ho_Rectangle1, out ho_ImageReduced1);

                        //***寻找小缺陷中心点***
                        ho_ImageDomain.Dispose();
                        HOperatorSet.GetDomain(ho_ImageReduced1, out ho_ImageDomain);
                        hv_Area2.Dispose(); hv_Row4.Dispose(); hv_Column4.Dispose();
                        // Area2 is the pixel count of the whole patch, that is, the bounding box
                        // area.
                        HOperatorSet.AreaCenter(ho_ImageDomain, out hv_Area2, out hv_Row4, out hv_Column4);

                        ho_BrightRegion.Dispose();
                        // AutoThreshold splits the patch at minima of its gray histogram smoothed
                        // with sigma 1. Only the first region it returns is measured below.
                        HOperatorSet.AutoThreshold(ho_ImageReduced1, out ho_BrightRegion, 1);
                        ho_BrightRegionSel.Dispose();
                        HOperatorSet.SelectObj(ho_BrightRegion, out ho_BrightRegionSel, 1);

                        hv_Area1.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();
                        HOperatorSet.AreaCenter(ho_BrightRegionSel, out hv_Area1, out hv_Row3, out hv_Column3);
                        hv_AreaRatio.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // Area2 is converted to real before dividing, so the ratio keeps its
                            // fraction. For example, a 400-pixel patch with a 150-pixel first
                            // region gives about 2.67.
                            hv_AreaRatio = hv_Area2.TupleReal() / hv_Area1;
                        }

                        hv_GrayVal.Dispose(); hv_band.Dispose();
                        // The histogram is taken over the component's own pixels in the full
                        // image. hv_band receives the relative histogram that goes into the
                        // features, and the absolute counts in hv_GrayVal are not used.
                        HOperatorSet.GrayHisto(ho_SelectedRegions1, ho_Image, out hv_GrayVal, out hv_band);
                        hv_Count.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // Feature order is area ratio, first-region area, then the relative
                            // histogram. For a byte image that is 2 + 256 = 258 values, which must
                            // equal the input count of the stored MLP.
                            hv_Count = new HTuple();
                            hv_Count = hv_Count.TupleConcat(hv_AreaRatio * 1.0);
                            hv_Count = hv_Count.TupleConcat(hv_Area1 * 1.0);
                            hv_Count = hv_Count.TupleConcat(hv_band);

                        }
                        hv_Class.Dispose(); hv_Confidence.Dispose();
                        // Only the best class and its confidence are requested for the component.
                        HOperatorSet.ClassifyClassMlp(hv_MLPHandle, hv_Count, 1, out hv_Class,
                            out hv_Confidence);
                        // A component is accepted when its best class is 1 with confidence above
                        // 0.9. An accepted component is appended to hv_Classes and merged into
                        // ho_Point_Auto.
                        if ((int)((new HTuple(hv_Class.TupleEqual(1))).TupleAnd(new HTuple(hv_Confidence.TupleGreater(
                            0.9)))) != 0)
                        {
                            hv_Class.Dispose();
                            hv_Class = 1;
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                HTuple ExpTmpOutVar_0 = hv_Classes.TupleConcat(hv_Class);
                                hv_Classes.Dispose();
                                hv_Classes = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_1;
                                HOperatorSet.Union2(ho_Point_Auto, ho_SelectedRegions1, out ExpTmpOutVar_1);
                                ho_Point_Auto.Dispose();
                                ho_Point_Auto = ExpTmpOutVar_1;
                            }
                        }
                        else if ((int)((new HTuple(hv_Class.TupleEqual(1))).TupleAnd(new HTuple(((((((new HTuple(hv_Class.TupleEqual(
                            1))).TupleAnd(new HTuple(hv_Confidence.TupleGreater(0.99))))).TupleAnd(new HTuple(hv_Max.TupleGreater(25))))).TupleAnd(new HTuple(hv_Circularity.TupleGreater(
                            0.8))))))) != 0)
                        {
                            hv_Class.Dispose();
                            hv_Class = 1;
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                HTuple ExpTmpOutVar_0 = hv_Classes.TupleConcat(hv_Class);
                                hv_Classes.Dispose();
                                hv_Classes = ExpTmpOutVar_0;
                            }
                            {
                                HObject ExpTmpOutVar_1;
                                HOperatorSet.Union2(ho_Point_Auto, ho_SelectedRegions1, out ExpTmpOutVar_1);
                                ho_Point_Auto.Dispose();
                                ho_Point_Auto = ExpTmpOutVar_1;
                            }
                        }
                    }
                }

                // Releases the classifier read at the start of this call.
                HOperatorSet.ClearClassMlp(hv_MLPHandle);

                ho_Connected.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle1.Dispose();
                ho_ImageReduced1.Dispose();
                ho_ImageDomain.Dispose();
                ho_BrightRegion.Dispose();
                ho_BrightRegionSel.Dispose();

                hv_Length.Dispose();
                hv_AreaRatio.Dispose();
                hv_Classes.Dispose();
                hv_i.Dispose();
                hv_Height.Dispose();
                hv_Width.Dispose();
                hv_HeightWidthRatio.Dispose();
                hv_Max.Dispose();
                hv_Col1.Dispose();
                hv_Row1.Dispose();
                hv_Col2.Dispose();
                hv_Row2.Dispose();
                hv_Circularity.Dispose();
                hv_Area1.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_Area2.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                hv_band.Dispose();
                hv_Count.Dispose();
                hv_GrayVal.Dispose();
                hv_Class.Dispose();
                hv_Confidence.Dispose();
                hv_path.Dispose();
                hv_MLPHandle.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the locals are released and the same exception is thrown on to
                // the caller.
                ho_Connected.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle1.Dispose();
                ho_ImageReduced1.Dispose();
                ho_ImageDomain.Dispose();
                ho_BrightRegion.Dispose();
                ho_BrightRegionSel.Dispose();

                hv_Length.Dispose();
                hv_AreaRatio.Dispose();
                hv_Classes.Dispose();
                hv_i.Dispose();
                hv_Height.Dispose();
                hv_Width.Dispose();
                hv_HeightWidthRatio.Dispose();
                hv_Max.Dispose();
                hv_Col1.Dispose();
                hv_Row1.Dispose();
                hv_Col2.Dispose();
                hv_Row2.Dispose();
                hv_Circularity.Dispose();
                hv_Area1.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_Area2.Dispose();
                hv_Row4.Dispose();
                hv_Column4.Dispose();
                hv_band.Dispose();
                hv_Count.Dispose();
                hv_GrayVal.Dispose();
                hv_Class.Dispose();
                hv_Confidence.Dispose();
                hv_path.Dispose();
                hv_MLPHandle.Dispose();

                throw HDevExpDefaultException;
            }
        }



    }
}
