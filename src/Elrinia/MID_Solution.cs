/*
 * Inspects one image for defects, driven by a parameter dictionary. It copies the dictionary,
 * hands each tuning value to its matching setter, resets every output, checks the image state, and
 * then runs serious-defect detection, which can end the call early. Otherwise it splits the
 * enhanced image into edge and screen regions and runs edge and screen detection in parallel on
 * two HDevThreads, joining both. It then merges hole flaws into the screen result, classifies that
 * result into point, line, surface, Aotu and other regions, and measures each class. Cancellation
 * is polled twice under the caller's SpinLock, and every exit path disposes the local HALCON
 * handles.
 */
using System;
using HalconDotNet;

namespace Elrinia
{
    internal partial class MID_solution
    {
        /// <summary>
        /// Every region output starts as an empty object and every tuple output as an empty tuple
        /// or zero, so callers get defined values on early returns too. The SpinLock is a struct
        /// passed by ref, so Enter and Exit act on the caller's lock instance and not on a copy. A
        /// cancellation check runs only when cts is non-null and CanIgnore is true.
        /// </summary>
        public void HRegion_MidImg_EdgeScreen(HObject ho_Image, 
    System.Threading.CancellationTokenSource cts,ref System.Threading.SpinLock Spinlock, bool CanIgnore,
            out HObject ho_Edge_region, out HObject ho_Defect_region, out HObject ho_Point_region, out HObject ho_Line_region,
          out HObject ho_Surface_region, out HObject ho_Boundary_errors_region, out HObject ho_Screen_region, out HObject ho_Other_region, out HObject ho_Serious_region,
          HTuple hv_Param_DictHandle, out HTuple hv_Points_Rows, out HTuple hv_Points_Columns,
          out HTuple hv_Points_Areas, out HTuple hv_Points_Dias, out HTuple hv_Points_Nums, out HTuple hv_Points_Ras,
          out HTuple hv_Points_Rbs, out HTuple hv_Points_Phis, out HTuple hv_Lines_Rows, out HTuple hv_Lines_Columns,
          out HTuple hv_Lines_Areas, out HTuple hv_Lines_Lengths, out HTuple hv_Lines_Nums, out HTuple hv_Surfaces_Rows,
          out HTuple hv_Surfaces_Columns, out HTuple hv_Surfaces_Areas, out HTuple hv_Surfaces_Nums, out HTuple hv_Surfaces_Dias,
          out HTuple hv_Surfaces_Ras, out HTuple hv_Surfaces_Rbs, out HTuple hv_Surfaces_Phis, out HTuple hv_Boundary_errors_Rows,
          out HTuple hv_Boundary_errors_Columns, out HTuple hv_Boundary_errors_Nums, out HTuple hv_Others_Rows, out HTuple hv_Others_Columns,
          out HTuple hv_Others_Areas, out HTuple hv_Others_Dias, out HTuple hv_Others_Nums, out HTuple hv_Others_Ras,
          out HTuple hv_Others_Rbs, out HTuple hv_Others_Phis, out HTuple hv_Pic_State, out HTuple hv_Seriouss_Rows,
          out HTuple hv_Seriouss_Columns, out HTuple hv_Seriouss_Areas, out HTuple hv_Seriouss_Nums, out HTuple hv_Serious_Flag,
          out HTuple hv_Aotu_Rows, out HTuple hv_Aotu_Columns)
        {
            // Both worker threads are built on this context, and both are joined before the using
            // block ends and disposes it.
            using (HDevThreadContext threadContext = new HDevThreadContext())
            {
                // Local iconic variables 

                HObject ho_ShapeROIs, ho__region, ho_Binary_missing_region, ho_Binary_white_region;
                HObject ho_Emphasize1 = null, ho_Binary_black_region = null, ho_Binary_outer_region = null;
                HObject ho_Light_Image1 = null, ho_Hole_region = null, ho_Aotu_region = null;

                // Local control variables 

                HTuple hv_Pixel_eq = new HTuple(), hv_Surface_A = new HTuple();
                HTuple hv_Point_mind = new HTuple(), hv_Point_maxd = new HTuple();
                HTuple hv_Point_d = new HTuple(), hv_Point_N = new HTuple();
                HTuple hv_Line_minL = new HTuple(), hv_Line_maxL = new HTuple();
                HTuple hv_Line_minW = new HTuple(), hv_Line_maxW = new HTuple();
                HTuple hv_Line_d = new HTuple(), hv_Line_N = new HTuple();
                HTuple hv_Line_Total = new HTuple(), hv_Point_Total = new HTuple();
                HTuple hv_Edge_Tolerance1 = new HTuple(), hv_Edge_Tolerance2 = new HTuple();
                HTuple hv_Minc = new HTuple(), hv_Maxc = new HTuple();
                HTuple hv_SeriousAreaThre = new HTuple(), hv_SeriousRadiusThre = new HTuple();
                HTuple hv_BlockNumber = new HTuple(), hv_Emphasize = new HTuple();
                HTuple hv_ShapeModels = new HTuple(), hv_Cluster = new HTuple();
                HTuple hv_Line_Cluster = new HTuple(), hv_Param_Dict = new HTuple();
                HTuple hv_Pic_Mean = new HTuple(), hv_Edge_ThreadID = new HTuple();
                HTuple hv_edge_err_information = new HTuple(), hv_Screen_ThreadID = new HTuple();
                HTuple hv_screen_err_information = new HTuple(), hv_Point_NUMSUM = new HTuple();
                HTuple hv_Point_LENGTH = new HTuple(), hv_Line_DIS = new HTuple();
                HTuple hv_Line_NUMSUM = new HTuple(), hv_Line_RADIUS1 = new HTuple();
                HTuple hv_Line_RADIUS2 = new HTuple(), hv_Line_PHI = new HTuple();
                HTuple hv_Surface_NUMSUM = new HTuple(), hv_Surface_LENGTH = new HTuple();
                HTuple hv_Aotu_NUM = new HTuple(), hv_Aotu_AREA = new HTuple();
                HTuple hv_Aotu_DIS = new HTuple(), hv_Aotu_NUMSUM = new HTuple();
                HTuple hv_Aotu_RADIUS1 = new HTuple(), hv_Aotu_RADIUS2 = new HTuple();
                HTuple hv_Aotu_PHI = new HTuple(), hv_Aotu_LENGTH = new HTuple();
                HTuple hv_edge_AREA = new HTuple(), hv_edge_DIS = new HTuple();
                HTuple hv_edge_NUMSUM = new HTuple(), hv_edge_RADIUS1 = new HTuple();
                HTuple hv_edge_RADIUS2 = new HTuple(), hv_edge_PHI = new HTuple();
                HTuple hv_edge_LENGTH = new HTuple();

                //##- Initialization
                HOperatorSet.GenEmptyObj(out ho_Edge_region);
                HOperatorSet.GenEmptyObj(out ho_Defect_region);
                HOperatorSet.GenEmptyObj(out ho_Point_region);
                HOperatorSet.GenEmptyObj(out ho_Line_region);
                HOperatorSet.GenEmptyObj(out ho_Surface_region);
                HOperatorSet.GenEmptyObj(out ho_Boundary_errors_region);
                HOperatorSet.GenEmptyObj(out ho_Screen_region);
                HOperatorSet.GenEmptyObj(out ho_Other_region);
                HOperatorSet.GenEmptyObj(out ho_Serious_region);
                HOperatorSet.GenEmptyObj(out ho__region);
                HOperatorSet.GenEmptyObj(out ho_Binary_missing_region);
                HOperatorSet.GenEmptyObj(out ho_Binary_white_region);
                HOperatorSet.GenEmptyObj(out ho_Emphasize1);
                HOperatorSet.GenEmptyObj(out ho_Binary_black_region);
                HOperatorSet.GenEmptyObj(out ho_Binary_outer_region);
                HOperatorSet.GenEmptyObj(out ho_Light_Image1);
                HOperatorSet.GenEmptyObj(out ho_Hole_region);
                HOperatorSet.GenEmptyObj(out ho_Aotu_region);
                // Out parameters must be assigned before any return, so each tuple output gets an
                // empty tuple here, before the first call that can throw.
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
                hv_Surfaces_Nums = new HTuple();
                hv_Surfaces_Dias = new HTuple();
                hv_Surfaces_Ras = new HTuple();
                hv_Surfaces_Rbs = new HTuple();
                hv_Surfaces_Phis = new HTuple();
                hv_Boundary_errors_Rows = new HTuple();
                hv_Boundary_errors_Columns = new HTuple();
                hv_Boundary_errors_Nums = new HTuple();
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
                hv_Aotu_Rows = new HTuple();
                hv_Aotu_Columns = new HTuple();

                // Records whether the SpinLock is currently held, so the finally block releases it
                // only when a cancellation check threw between Enter and Exit.
                bool lockTaken = false;
                try
                {
                    //* 配置参数Dict excsection/edege_region函数获取初始参数
                    hv_Param_Dict.Dispose();
                    // Works on a copy of the caller's dictionary, so the hv_Param_Dict.Dispose
                    // calls on the exit paths release only the copy and never the caller's handle.
                    HOperatorSet.CopyDict(hv_Param_DictHandle, new HTuple(), new HTuple(), out hv_Param_Dict);
                    // Each key is read with GetDictTuple. A missing key raises a HalconException,
                    // which the catch below handles by disposing the locals and rethrowing.
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Pixel_eq", out hv_Pixel_eq);
                    // Each value goes to its setter right after it is read, so all setters have
                    // run before Picture_State or any detection procedure is called.
                    ExpSetGlobalVar_Pixel_eq(hv_Pixel_eq);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Surface_A", out hv_Surface_A);
                    ExpSetGlobalVar_Surface_A(hv_Surface_A);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Min_Point_D", out hv_Point_mind);
                    ExpSetGlobalVar_Min_Point_D(hv_Point_mind);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Max_Point_D", out hv_Point_maxd);
                    ExpSetGlobalVar_Max_Point_D(hv_Point_maxd);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Point_d", out hv_Point_d);
                    ExpSetGlobalVar_Point_d(hv_Point_d);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Point_N", out hv_Point_N);
                    ExpSetGlobalVar_Point_N(hv_Point_N);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Min_Line_L", out hv_Line_minL);
                    ExpSetGlobalVar_Min_Line_L(hv_Line_minL);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Max_Line_L", out hv_Line_maxL);
                    ExpSetGlobalVar_Max_Line_L(hv_Line_maxL);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Min_Line_W", out hv_Line_minW);
                    ExpSetGlobalVar_Min_Line_W(hv_Line_minW);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Max_Line_W", out hv_Line_maxW);
                    ExpSetGlobalVar_Max_Line_W(hv_Line_maxW);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Line_d", out hv_Line_d);
                    ExpSetGlobalVar_Line_d(hv_Line_d);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Line_N", out hv_Line_N);
                    ExpSetGlobalVar_Line_N(hv_Line_N);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Line_Total", out hv_Line_Total);
                    ExpSetGlobalVar_Line_Total(hv_Line_Total);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Point_Total", out hv_Point_Total);
                    ExpSetGlobalVar_Point_Total(hv_Point_Total);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Min_Edge_W", out hv_Edge_Tolerance1);
                    ExpSetGlobalVar_Edge_Tolerance1(hv_Edge_Tolerance1);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Max_Edge_W", out hv_Edge_Tolerance2);
                    ExpSetGlobalVar_Edge_Tolerance2(hv_Edge_Tolerance2);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Min_Threshold", out hv_Minc);
                    ExpSetGlobalVar_Min(hv_Minc);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Max_Threshold", out hv_Maxc);
                    ExpSetGlobalVar_Max(hv_Maxc);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Serious_A", out hv_SeriousAreaThre);
                    ExpSetGlobalVar_Serious_AreaThreshold(hv_SeriousAreaThre);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Serious_R", out hv_SeriousRadiusThre);
                    ExpSetGlobalVar_Serious_RadiusThreshold(hv_SeriousRadiusThre);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_BlockNumber", out hv_BlockNumber);
                    ExpSetGlobalVar_BlockNumber(hv_BlockNumber);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Emphasize", out hv_Emphasize);
                    ExpSetGlobalVar_Emphasize(hv_Emphasize);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Cluster", out hv_Cluster);
                    ExpSetGlobalVar_Cluster(hv_Cluster);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "Mid_Line_Cluster", out hv_Line_Cluster);
                    ExpSetGlobalVar_Line_Cluster(hv_Line_Cluster);
                    HOperatorSet.GetDictTuple(hv_Param_Dict, "ShapeModels", out hv_ShapeModels);
                    ExpSetGlobalVar_ShapeModels(hv_ShapeModels);
                    // ShapeROIs is an iconic entry, so it is read with GetDictObject rather than
                    // GetDictTuple.
                    HOperatorSet.GetDictObject(out ho_ShapeROIs, hv_Param_Dict, "ShapeROIs");
                    ExpSetGlobalVar_ShapeROIs(ho_ShapeROIs);

                    // The outputs are reset a second time. Each object is disposed before it is
                    // replaced with a new empty one, which keeps the handle count balanced.
                    ho_Edge_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Edge_region);
                    ho_Defect_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Defect_region);
                    ho_Point_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Point_region);
                    ho_Line_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Line_region);
                    ho_Surface_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Surface_region);
                    ho_Boundary_errors_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Boundary_errors_region);
                    ho_Screen_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Screen_region);
                    ho_Other_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Other_region);
                    ho_Serious_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Serious_region);
                    hv_Boundary_errors_Rows.Dispose();
                    hv_Boundary_errors_Rows = new HTuple();
                    hv_Boundary_errors_Columns.Dispose();
                    hv_Boundary_errors_Columns = new HTuple();
                    hv_Boundary_errors_Nums.Dispose();
                    // The count outputs start at 0 and not as empty tuples, so a caller reading a
                    // count after a skipped or early-ended run gets 0.
                    hv_Boundary_errors_Nums = 0;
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
                    hv_Points_Phis.Dispose();
                    hv_Points_Phis = new HTuple();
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
                    hv_Surfaces_Nums.Dispose();
                    hv_Surfaces_Nums = 0;
                    hv_Surfaces_Dias.Dispose();
                    hv_Surfaces_Dias = new HTuple();
                    hv_Surfaces_Ras.Dispose();
                    hv_Surfaces_Ras = new HTuple();
                    hv_Surfaces_Rbs.Dispose();
                    hv_Surfaces_Rbs = new HTuple();
                    hv_Surfaces_Phis.Dispose();
                    hv_Surfaces_Phis = new HTuple();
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
                    // The default of 1 is replaced by Picture_State below. It only matters if no
                    // state is computed.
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
                    // 0 means no serious defect. It stays 0 whenever SeriousDefects_Detection does
                    // not run.
                    hv_Serious_Flag = 0;
                    hv_Pic_Mean.Dispose();
                    hv_Pic_Mean = 0;
                    ho__region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho__region);
                    ho_Binary_missing_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Binary_missing_region);
                    ho_Binary_white_region.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_Binary_white_region);

                    // This is the first cancellation point. Checking inside the caller's SpinLock
                    // serializes the check with any other holder of the same lock.
                    if (cts != null && CanIgnore)
                    {
                        lockTaken = false;
                        Spinlock.Enter(ref lockTaken);
                        // If cancellation was requested, this throws while the lock is held and
                        // lockTaken is true. The lines below are skipped, and the finally block
                        // calls Exit instead.
                        cts.Token.ThrowIfCancellationRequested();
                        Spinlock.Exit();
                        // When the check passes, the lock is released here and the flag is
                        // cleared, so the finally block does not release the lock a second time.
                        lockTaken = false;
                    }
                    //* 图片状态检测
                    hv_Pic_State.Dispose();
                    // The returned state decides whether any detection runs. The old tuple is
                    // disposed first because Picture_State assigns a new one.
                    Picture_State(ho_Image, out hv_Pic_State);
                    // This is the second cancellation point, after the image-state check and
                    // before the costly detection work. It follows the same lock-and-release
                    // pattern as the first.
                    if (cts != null && CanIgnore)
                    {
                        lockTaken = false;
                        Spinlock.Enter(ref lockTaken);
                        cts.Token.ThrowIfCancellationRequested();
                        Spinlock.Exit();
                        lockTaken = false;
                    }

                    // TupleEqual compares whole tuples, so only a state of exactly 1 enters the
                    // branch. For example, a state of 0 skips it: the method returns that 0,
                    // Points_Nums stays 0 and all regions stay empty.
                    if ((int)(new HTuple(hv_Pic_State.TupleEqual(1))) != 0)
                    {
                        //* #########################  检测Serious瑕疵 #######################
                        //* 检测Serious瑕疵
                        ho_Emphasize1.Dispose();
                        // Objects and tuples that are out parameters of the next call are disposed
                        // first, because the call overwrites them with new handles.
                        ho_Serious_region.Dispose();
                        hv_Serious_Flag.Dispose(); hv_Seriouss_Rows.Dispose(); hv_Seriouss_Columns.Dispose(); hv_Seriouss_Areas.Dispose(); hv_Seriouss_Nums.Dispose();
                        // Besides the serious-defect results, this call produces ho_Emphasize1.
                        // Every later step reads that enhanced image: ROI splitting, both threads,
                        // classification and measurement.
                        SeriousDefects_Detection(ho_Image, out ho_Emphasize1, out ho_Serious_region,
                            out hv_Serious_Flag, out hv_Seriouss_Rows, out hv_Seriouss_Columns,
                            out hv_Seriouss_Areas, out hv_Seriouss_Nums);
                        // A serious-defect flag of 1 ends the call here. All locals are disposed
                        // and the method returns without edge, screen or classification work.
                        if ((int)(new HTuple(hv_Serious_Flag.TupleEqual(1))) != 0)
                        {
                            ho__region.Dispose();
                            ho_Binary_missing_region.Dispose();
                            ho_Binary_white_region.Dispose();
                            ho_Emphasize1.Dispose();
                            ho_Binary_black_region.Dispose();
                            ho_Binary_outer_region.Dispose();
                            ho_Light_Image1.Dispose();
                            ho_Hole_region.Dispose();
                            ho_Aotu_region.Dispose();
                            hv_Param_Dict.Dispose();
                            hv_Pic_Mean.Dispose();
                            hv_Edge_ThreadID.Dispose();
                            hv_edge_err_information.Dispose();
                            hv_Screen_ThreadID.Dispose();
                            hv_screen_err_information.Dispose();
                            hv_Point_NUMSUM.Dispose();
                            hv_Point_LENGTH.Dispose();
                            hv_Line_DIS.Dispose();
                            hv_Line_NUMSUM.Dispose();
                            hv_Line_RADIUS1.Dispose();
                            hv_Line_RADIUS2.Dispose();
                            hv_Line_PHI.Dispose();
                            hv_Surface_NUMSUM.Dispose();
                            hv_Surface_LENGTH.Dispose();
                            hv_Aotu_NUM.Dispose();
                            hv_Aotu_AREA.Dispose();
                            hv_Aotu_DIS.Dispose();
                            hv_Aotu_NUMSUM.Dispose();
                            hv_Aotu_RADIUS1.Dispose();
                            hv_Aotu_RADIUS2.Dispose();
                            hv_Aotu_PHI.Dispose();
                            hv_Aotu_LENGTH.Dispose();
                            hv_edge_AREA.Dispose();
                            hv_edge_DIS.Dispose();
                            hv_edge_NUMSUM.Dispose();
                            hv_edge_RADIUS1.Dispose();
                            hv_edge_RADIUS2.Dispose();
                            hv_edge_PHI.Dispose();
                            hv_edge_LENGTH.Dispose();

                            // On this path only the serious region and the Seriouss_ tuples carry
                            // results. For example, Points_Nums and Lines_Nums stay 0 and the
                            // point and line regions stay empty.
                            return;
                        }

                        //* #########################  检测边缘和屏下 #########################
                        //* 按检测算法划分区域
                        ho_Edge_region.Dispose();
                        // Each out region of Detection_ROI is disposed first, because the call
                        // replaces them.
                        ho_Screen_region.Dispose();
                        ho__region.Dispose(); ho_Binary_black_region.Dispose(); ho_Binary_missing_region.Dispose(); ho_Binary_outer_region.Dispose();
                        hv_Pic_Mean.Dispose();
                        // Detection_ROI splits the enhanced image into the edge region and the
                        // screen region and also returns the helper regions and the mean value
                        // that the edge thread and get_hole_flaw need.
                        Detection_ROI(ho_Emphasize1, out ho_Edge_region, out ho_Screen_region, out ho__region,
                            out ho_Binary_black_region, out ho_Binary_missing_region, out ho_Binary_outer_region,
                            out hv_Pic_Mean);
                        //* 计算检测区域
                        HTuple hv_Edge_Area, hv_Screen_Area, hv_Area_Row, hv_Area_Column;
                        // Both AreaCenter calls write into the same row and column tuples, so
                        // after the second call those hold the screen region's center.
                        HOperatorSet.AreaCenter(ho_Edge_region, out hv_Edge_Area, out hv_Area_Row, out hv_Area_Column);
                        HOperatorSet.AreaCenter(ho_Screen_region, out hv_Screen_Area, out hv_Area_Row, out hv_Area_Column);

                        // The edge worker reads its inputs by index: iconic inputs 0 to 4 and
                        // control input 5, matching the Set calls below. It stores its two outputs
                        // at indexes 0 and 1, matching the Bind calls. The trailing 6 and 2 give
                        // those input and output counts.
                        HDevThread edgeThread = new HDevThread(threadContext, new HDevThread.ProcCallback((HDevThread devThreadCB) =>
                        {
                            try
                            {
                                HObject ExpTmpLocalVar_ho_Emphasize1 = devThreadCB.GetInputIconicParamObject(
                                    0);
                                HObject ExpTmpLocalVar_ho_Edge_region = devThreadCB.GetInputIconicParamObject(
                                    1);
                                HObject ExpTmpLocalVar_ho__region = devThreadCB.GetInputIconicParamObject(
                                    2);
                                HObject ExpTmpLocalVar_ho_Binary_black_region = devThreadCB.GetInputIconicParamObject(
                                    3);
                                HObject ExpTmpLocalVar_ho_Binary_missing_region = devThreadCB.GetInputIconicParamObject(
                                    4);
                                HTuple ExpTmpLocalVar_hv_Pic_Mean = devThreadCB.GetInputCtrlParamTuple(
                                    5);
                                HObject ExpTmpLocalVar_ho_Boundary_errors_region;
                                HTuple ExpTmpLocalVar_hv_edge_err_information;
                                // EdgeDetection_All produces the boundary-error region from the
                                // enhanced image, the edge region and the black and missing binary
                                // regions, using the picture mean as a control value.
                                EdgeDetection_All(ExpTmpLocalVar_ho_Emphasize1, ExpTmpLocalVar_ho_Edge_region,
                                    ExpTmpLocalVar_ho__region, ExpTmpLocalVar_ho_Binary_black_region, ExpTmpLocalVar_ho_Binary_missing_region,
                                    out ExpTmpLocalVar_ho_Boundary_errors_region, ExpTmpLocalVar_hv_Pic_Mean, out ExpTmpLocalVar_hv_edge_err_information);
                                devThreadCB.StoreOutputIconicParamObject(0, ExpTmpLocalVar_ho_Boundary_errors_region);
                                devThreadCB.StoreOutputCtrlParamTuple(1, ExpTmpLocalVar_hv_edge_err_information);
                                // Both the normal and the error branch call Exit and then Dispose,
                                // so the thread object is released whether or not the procedure
                                // throws.
                                devThreadCB.Exit();
                                devThreadCB.Dispose();
                            }
                            catch (HalconException HDevExpDefaultException1)
                            {
                                // IsDirectCall is read before Exit and Dispose, since the object
                                // is not used after that. Only a direct call rethrows, so an error
                                // in a parallel run does not leave the worker.
                                bool HDevExpDefaultExceptionIsDirectCall1 = devThreadCB.IsDirectCall();
                                devThreadCB.Exit();
                                devThreadCB.Dispose();
                                if (HDevExpDefaultExceptionIsDirectCall1)
                                    throw HDevExpDefaultException1;
                            }
                        }), 6, 2);
                        // The order of these Set calls fixes the indexes the callback reads, so
                        // adding or moving an input means changing both sides.
                        edgeThread.SetInputIconicParamObject(0, ho_Emphasize1);
                        edgeThread.SetInputIconicParamObject(1, ho_Edge_region);
                        edgeThread.SetInputIconicParamObject(2, ho__region);
                        edgeThread.SetInputIconicParamObject(3, ho_Binary_black_region);
                        edgeThread.SetInputIconicParamObject(4, ho_Binary_missing_region);
                        edgeThread.SetInputCtrlParamTuple(5, hv_Pic_Mean);
                        // The worker's boundary-error output is bound to
                        // ho_Boundary_errors_region. This method reads that variable only after
                        // both ParJoin calls.
                        edgeThread.BindOutputIconicParamObject(0, false, ho_Boundary_errors_region);
                        // Binding needs an existing tuple object to receive the result, so a null
                        // reference is replaced with an empty tuple first.
                        if (ReferenceEquals(hv_edge_err_information, null))
                            hv_edge_err_information = new HTuple();
                        edgeThread.BindOutputCtrlParamTuple(1, false, hv_edge_err_information);
                        // This starts the edge worker and writes its thread id into
                        // hv_Edge_ThreadID, which ParJoin uses later.
                        edgeThread.ParStart(ref hv_Edge_ThreadID);

                        // The screen worker takes only the enhanced image and the screen region (2
                        // inputs) and returns the found defect region and an error tuple (2
                        // outputs).
                        HDevThread screenThread = new HDevThread(threadContext, new HDevThread.ProcCallback((HDevThread devThreadCB) =>
                        {
                            try
                            {
                                HObject ExpTmpLocalVar_ho_Emphasize1 = devThreadCB.GetInputIconicParamObject(
                                    0);
                                HObject ExpTmpLocalVar_ho_Screen_region = devThreadCB.GetInputIconicParamObject(
                                    1);
                                HObject ExpTmpLocalVar_ho_Light;
                                HTuple ExpTmpLocalVar_hv_screen_err_information;
                                // ScreenDetection_All's region output is stored as output 0, which
                                // the caller binds to ho_Light_Image1.
                                ScreenDetection_All(ExpTmpLocalVar_ho_Emphasize1, ExpTmpLocalVar_ho_Screen_region, out ExpTmpLocalVar_ho_Light,
                                    out ExpTmpLocalVar_hv_screen_err_information);
                                devThreadCB.StoreOutputIconicParamObject(0, ExpTmpLocalVar_ho_Light);
                                devThreadCB.StoreOutputCtrlParamTuple(1, ExpTmpLocalVar_hv_screen_err_information);
                                devThreadCB.Exit();
                                devThreadCB.Dispose();
                            }
                            catch (HalconException HDevExpDefaultException1)
                            {
                                bool HDevExpDefaultExceptionIsDirectCall1 = devThreadCB.IsDirectCall();
                                devThreadCB.Exit();
                                devThreadCB.Dispose();
                                if (HDevExpDefaultExceptionIsDirectCall1)
                                    throw HDevExpDefaultException1;
                            }
                        }), 2, 2);
                        // The screen worker reads the same enhanced image as the edge worker, so
                        // the two run concurrently on shared input and write to separate outputs.
                        screenThread.SetInputIconicParamObject(0, ho_Emphasize1);
                        screenThread.SetInputIconicParamObject(1, ho_Screen_region);
                        // ho_Light_Image1 receives the screen result. The hole merge and the
                        // classification below read it only after the join.
                        screenThread.BindOutputIconicParamObject(0, false, ho_Light_Image1);
                        if (ReferenceEquals(hv_screen_err_information, null))
                            hv_screen_err_information = new HTuple();
                        screenThread.BindOutputCtrlParamTuple(1, false, hv_screen_err_information);
                        // Both workers are started before either is joined, which lets edge and
                        // screen detection overlap.
                        screenThread.ParStart(ref hv_Screen_ThreadID);
                        // The code waits for both workers here. Nothing below may read
                        // ho_Boundary_errors_region or ho_Light_Image1 before these two joins have
                        // returned.
                        HDevThread.ParJoin(hv_Edge_ThreadID);
                        HDevThread.ParJoin(hv_Screen_ThreadID);

                        //* 搜集边缘和屏下检测出的瑕疵
                        ho_Hole_region.Dispose();
                        // Hole flaws are found on the original image, not the enhanced one, within
                        // the outer binary region from Detection_ROI.
                        get_hole_flaw(ho_Image, ho_Binary_outer_region, out ho_Hole_region);
                        HTuple hv_Defect_Area, hv_Defect_Row, hv_Defect_Column;
                        HTuple hv_Point_Area, hv_Point_Row, hv_Point_Column;
                        {
                            HObject ExpTmpOutVar_0;
                            // Hole flaws are merged into the screen result, so classification and
                            // the defect union treat them like screen defects.
                            HOperatorSet.Union2(ho_Hole_region, ho_Light_Image1, out ExpTmpOutVar_0);
                            ho_Light_Image1.Dispose();
                            ho_Light_Image1 = ExpTmpOutVar_0;
                        }
                        // Each class output region is disposed before Defect_Classification
                        // assigns new ones.
                        ho_Point_region.Dispose();
                        ho_Line_region.Dispose();
                        ho_Surface_region.Dispose();
                        ho_Aotu_region.Dispose();
                        ho_Other_region.Dispose();
                        // Gives the area and center of the merged screen and hole result. The
                        // values are held in method-local tuples.
                        HOperatorSet.AreaCenter(ho_Light_Image1, out hv_Defect_Area, out hv_Defect_Row, out hv_Defect_Column);
                        // Defect_Classification splits the merged result into point, line,
                        // surface, Aotu and other regions, using the enhanced image.
                        Defect_Classification(ho_Emphasize1, ho_Light_Image1, out ho_Point_region, out ho_Line_region,
                            out ho_Surface_region, out ho_Aotu_region, out ho_Other_region);
                        {
                            HObject ExpTmpOutVar_0;
                            // Union1 merges all parts of a region into one region, so each class
                            // output below reaches the caller as a single region object.
                            HOperatorSet.Union1(ho_Serious_region, out ExpTmpOutVar_0);
                            ho_Serious_region.Dispose();
                            ho_Serious_region = ExpTmpOutVar_0;
                        }
                        {
                            HObject ExpTmpOutVar_0;
                            HOperatorSet.Union1(ho_Boundary_errors_region, out ExpTmpOutVar_0);
                            ho_Boundary_errors_region.Dispose();
                            ho_Boundary_errors_region = ExpTmpOutVar_0;
                        }
                        {
                            HObject ExpTmpOutVar_0;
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
                            HOperatorSet.Union1(ho_Aotu_region, out ExpTmpOutVar_0);
                            ho_Aotu_region.Dispose();
                            ho_Aotu_region = ExpTmpOutVar_0;
                        }
                        ho_Defect_region.Dispose();
                        // The overall defect region is the union of the boundary errors and the
                        // merged screen and hole result.
                        HOperatorSet.Union2(ho_Boundary_errors_region, ho_Light_Image1, out ho_Defect_region);
                        {
                            HObject ExpTmpOutVar_0;
                            // Unions are idempotent, so adding the boundary-error region again
                            // leaves the union's extent the same.
                            HOperatorSet.Union2(ho_Defect_region, ho_Boundary_errors_region, out ExpTmpOutVar_0);
                            ho_Defect_region.Dispose();
                            ho_Defect_region = ExpTmpOutVar_0;
                        }
                        // All ten out tuples of the next DefectRegions_Info call are disposed
                        // first, because the call assigns new ones.
                        hv_Points_Nums.Dispose(); hv_Points_Rows.Dispose(); hv_Points_Columns.Dispose(); hv_Points_Areas.Dispose(); hv_Points_Dias.Dispose(); hv_Point_NUMSUM.Dispose(); hv_Points_Ras.Dispose(); hv_Points_Rbs.Dispose(); hv_Points_Phis.Dispose(); hv_Point_LENGTH.Dispose();
                        // DefectRegions_Info returns ten values per class. For points, the count,
                        // rows, columns, areas, diameters, the two radii and the angles go to the
                        // caller. The sum and the length stay in locals.
                        DefectRegions_Info(ho_Emphasize1, ho_Point_region, out hv_Points_Nums, out hv_Points_Rows,
                            out hv_Points_Columns, out hv_Points_Areas, out hv_Points_Dias,
                            out hv_Point_NUMSUM, out hv_Points_Ras, out hv_Points_Rbs, out hv_Points_Phis,
                            out hv_Point_LENGTH);
                        // Area and center of the merged point region. The results stay in
                        // method-local tuples.
                        HOperatorSet.AreaCenter(ho_Point_region, out hv_Point_Area, out hv_Point_Row, out hv_Point_Column);
                        hv_Lines_Nums.Dispose(); hv_Lines_Rows.Dispose(); hv_Lines_Columns.Dispose(); hv_Lines_Areas.Dispose(); hv_Line_DIS.Dispose(); hv_Line_NUMSUM.Dispose(); hv_Line_RADIUS1.Dispose(); hv_Line_RADIUS2.Dispose(); hv_Line_PHI.Dispose(); hv_Lines_Lengths.Dispose();
                        // For lines, the fifth output goes to a local and the tenth (length)
                        // output goes to Lines_Lengths, which is the reverse of the point and
                        // surface calls.
                        DefectRegions_Info(ho_Emphasize1, ho_Line_region, out hv_Lines_Nums, out hv_Lines_Rows,
                            out hv_Lines_Columns, out hv_Lines_Areas, out hv_Line_DIS, out hv_Line_NUMSUM,
                            out hv_Line_RADIUS1, out hv_Line_RADIUS2, out hv_Line_PHI, out hv_Lines_Lengths);
                        hv_Surfaces_Nums.Dispose(); hv_Surfaces_Rows.Dispose(); hv_Surfaces_Columns.Dispose(); hv_Surfaces_Areas.Dispose(); hv_Surfaces_Dias.Dispose(); hv_Surface_NUMSUM.Dispose(); hv_Surfaces_Ras.Dispose(); hv_Surfaces_Rbs.Dispose(); hv_Surfaces_Phis.Dispose(); hv_Surface_LENGTH.Dispose();
                        // Surfaces map the same way as points: the count, positions, areas,
                        // diameters, radii and angles are returned, and the sum and length stay
                        // local.
                        DefectRegions_Info(ho_Emphasize1, ho_Surface_region, out hv_Surfaces_Nums, out hv_Surfaces_Rows,
                            out hv_Surfaces_Columns, out hv_Surfaces_Areas, out hv_Surfaces_Dias,
                            out hv_Surface_NUMSUM, out hv_Surfaces_Ras, out hv_Surfaces_Rbs, out hv_Surfaces_Phis,
                            out hv_Surface_LENGTH);
                        hv_Aotu_NUM.Dispose(); hv_Aotu_Rows.Dispose(); hv_Aotu_Columns.Dispose(); hv_Aotu_AREA.Dispose(); hv_Aotu_DIS.Dispose(); hv_Aotu_NUMSUM.Dispose(); hv_Aotu_RADIUS1.Dispose(); hv_Aotu_RADIUS2.Dispose(); hv_Aotu_PHI.Dispose(); hv_Aotu_LENGTH.Dispose();
                        // For the Aotu class, only rows and columns reach the caller. The count
                        // and the other measurements stay in locals.
                        DefectRegions_Info(ho_Emphasize1, ho_Aotu_region, out hv_Aotu_NUM, out hv_Aotu_Rows,
                            out hv_Aotu_Columns, out hv_Aotu_AREA, out hv_Aotu_DIS, out hv_Aotu_NUMSUM,
                            out hv_Aotu_RADIUS1, out hv_Aotu_RADIUS2, out hv_Aotu_PHI, out hv_Aotu_LENGTH);
                        hv_Boundary_errors_Nums.Dispose(); hv_Boundary_errors_Rows.Dispose(); hv_Boundary_errors_Columns.Dispose(); hv_edge_AREA.Dispose(); hv_edge_DIS.Dispose(); hv_edge_NUMSUM.Dispose(); hv_edge_RADIUS1.Dispose(); hv_edge_RADIUS2.Dispose(); hv_edge_PHI.Dispose(); hv_edge_LENGTH.Dispose();
                        // For boundary errors, only the count, rows and columns are returned. The
                        // area and shape values land in the edge_ locals.
                        DefectRegions_Info(ho_Emphasize1, ho_Boundary_errors_region, out hv_Boundary_errors_Nums,
                            out hv_Boundary_errors_Rows, out hv_Boundary_errors_Columns,
                            out hv_edge_AREA, out hv_edge_DIS,
                            out hv_edge_NUMSUM, out hv_edge_RADIUS1, out hv_edge_RADIUS2,
                            out hv_edge_PHI, out hv_edge_LENGTH);
                    }

                    // The normal exit and the early return both come through this cleanup or a
                    // copy of it. It releases only locals and leaves every out parameter for the
                    // caller to own and dispose.
                    ho__region.Dispose();
                    ho_Binary_missing_region.Dispose();
                    ho_Binary_white_region.Dispose();
                    ho_Emphasize1.Dispose();
                    ho_Binary_black_region.Dispose();
                    ho_Binary_outer_region.Dispose();
                    ho_Light_Image1.Dispose();
                    ho_Hole_region.Dispose();
                    ho_Aotu_region.Dispose();
                    // This disposes the copied dictionary only. The caller's hv_Param_DictHandle
                    // stays valid.
                    hv_Param_Dict.Dispose();
                    hv_Pic_Mean.Dispose();
                    hv_Edge_ThreadID.Dispose();
                    hv_edge_err_information.Dispose();
                    hv_Screen_ThreadID.Dispose();
                    hv_screen_err_information.Dispose();
                    hv_Point_NUMSUM.Dispose();
                    hv_Point_LENGTH.Dispose();
                    hv_Line_DIS.Dispose();
                    hv_Line_NUMSUM.Dispose();
                    hv_Line_RADIUS1.Dispose();
                    hv_Line_RADIUS2.Dispose();
                    hv_Line_PHI.Dispose();
                    hv_Surface_NUMSUM.Dispose();
                    hv_Surface_LENGTH.Dispose();
                    hv_edge_AREA.Dispose();
                    hv_edge_DIS.Dispose();
                    hv_edge_NUMSUM.Dispose();
                    hv_edge_RADIUS1.Dispose();
                    hv_edge_RADIUS2.Dispose();
                    hv_edge_PHI.Dispose();
                    hv_edge_LENGTH.Dispose();

                    return;
                }
                catch (OperationCanceledException)
                {
                    // Cancellation from either check point lands here. The locals are disposed so
                    // no HALCON handles are left over before the exception leaves.
                    ho__region.Dispose();
                    ho_Binary_missing_region.Dispose();
                    ho_Binary_white_region.Dispose();
                    ho_Emphasize1.Dispose();
                    ho_Binary_black_region.Dispose();
                    ho_Binary_outer_region.Dispose();
                    ho_Light_Image1.Dispose();
                    ho_Hole_region.Dispose();
                    hv_Param_Dict.Dispose();
                    hv_Pic_Mean.Dispose();
                    hv_Edge_ThreadID.Dispose();
                    hv_edge_err_information.Dispose();
                    hv_Screen_ThreadID.Dispose();
                    hv_screen_err_information.Dispose();
                    hv_Point_NUMSUM.Dispose();
                    hv_Point_LENGTH.Dispose();
                    hv_Line_DIS.Dispose();
                    hv_Line_NUMSUM.Dispose();
                    hv_Line_RADIUS1.Dispose();
                    hv_Line_RADIUS2.Dispose();
                    hv_Line_PHI.Dispose();
                    hv_Surface_NUMSUM.Dispose();
                    hv_Surface_LENGTH.Dispose();
                    hv_Aotu_NUM.Dispose();
                    hv_Aotu_AREA.Dispose();
                    hv_Aotu_DIS.Dispose();
                    hv_Aotu_NUMSUM.Dispose();
                    hv_Aotu_RADIUS1.Dispose();
                    hv_Aotu_RADIUS2.Dispose();
                    hv_Aotu_PHI.Dispose();
                    hv_Aotu_LENGTH.Dispose();
                    hv_edge_AREA.Dispose();
                    hv_edge_DIS.Dispose();
                    hv_edge_NUMSUM.Dispose();
                    hv_edge_RADIUS1.Dispose();
                    hv_edge_RADIUS2.Dispose();
                    hv_edge_PHI.Dispose();
                    hv_edge_LENGTH.Dispose();

                    // Cancellation is reported as a plain Exception with a fixed message, and the
                    // OperationCanceledException is not attached. The finally block still releases
                    // the lock if a check was holding it.
                    throw new Exception("已被NG");
                }
                catch (HalconException HDevExpDefaultException1)
                {
                    // HALCON errors from any step, including a missing dictionary key or a
                    // directly run worker, are handled here. The locals are disposed before the
                    // exception is passed on.
                    ho__region.Dispose();
                    ho_Binary_missing_region.Dispose();
                    ho_Binary_white_region.Dispose();
                    ho_Emphasize1.Dispose();
                    ho_Binary_black_region.Dispose();
                    ho_Binary_outer_region.Dispose();
                    ho_Light_Image1.Dispose();
                    ho_Hole_region.Dispose();
                    ho_Aotu_region.Dispose();
                    hv_Param_Dict.Dispose();
                    hv_Pic_Mean.Dispose();
                    hv_Edge_ThreadID.Dispose();
                    hv_edge_err_information.Dispose();
                    hv_Screen_ThreadID.Dispose();
                    hv_screen_err_information.Dispose();
                    hv_Point_NUMSUM.Dispose();
                    hv_Point_LENGTH.Dispose();
                    hv_Line_DIS.Dispose();
                    hv_Line_NUMSUM.Dispose();
                    hv_Line_RADIUS1.Dispose();
                    hv_Line_RADIUS2.Dispose();
                    hv_Line_PHI.Dispose();
                    hv_Surface_NUMSUM.Dispose();
                    hv_Surface_LENGTH.Dispose();
                    hv_Aotu_NUM.Dispose();
                    hv_Aotu_AREA.Dispose();
                    hv_Aotu_DIS.Dispose();
                    hv_Aotu_NUMSUM.Dispose();
                    hv_Aotu_RADIUS1.Dispose();
                    hv_Aotu_RADIUS2.Dispose();
                    hv_Aotu_PHI.Dispose();
                    hv_Aotu_LENGTH.Dispose();
                    hv_edge_AREA.Dispose();
                    hv_edge_DIS.Dispose();
                    hv_edge_NUMSUM.Dispose();
                    hv_edge_RADIUS1.Dispose();
                    hv_edge_RADIUS2.Dispose();
                    hv_edge_PHI.Dispose();
                    hv_edge_LENGTH.Dispose();

                    // The same exception object is rethrown to the caller after cleanup.
                    throw HDevExpDefaultException1;
                }
                finally
                {
                    // Runs after every path, including the throws from both catch blocks. It
                    // releases the SpinLock only when a cancellation check left it held.
                    if (lockTaken) { Spinlock.Exit(); }
                }
            }
        }
    }
}
