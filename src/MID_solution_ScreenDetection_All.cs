/*
 * Divides the image into a grid of blocks, runs Screen_each_column on them in six parallel
 * threads, and merges the defect regions the threads return. The screen ROI is first eroded and
 * split into an inner area and an edge band. The global Emphasize tuple supplies two four-value
 * parameter sets and the inner erosion radius, and the global BlockNumber tuple supplies the grid
 * size. The blocks are what remains of the image after a 2-pixel border frame and one-pixel grid
 * lines are removed, sorted so that their numbering follows their position. Each thread receives
 * the same blocks, ROI parts, image and parameters and differs only in a column index from 1 to 6;
 * the six results are joined, unioned, clipped to a further-eroded screen ROI, hole-filled and
 * split into connected components.
 */
using HalconDotNet;
namespace Elrinia
{
    partial class MID_solution
    {
        /// <summary>
        /// On success, ho_DefectRegions holds one region per connected defect component and
        /// hv_Thread_Label is 1. On a HalconException every local is released and the exception is
        /// rethrown, so the outputs carry no result. The global Emphasize tuple must hold at least
        /// nine values (indices 0 to 8 are read) and BlockNumber at least two (indices 0 and 1).
        /// </summary>
        public void ScreenDetection_All(HObject ho_Image, HObject ho_ScreenROI, out HObject ho_DefectRegions, out HTuple hv_Thread_Label)
        {
            // All six worker threads are created on this context. The context is disposed when the
            // block ends, which happens only after every worker has been joined or an exception
            // has left the method.
            using (HDevThreadContext devThreadContext = new HDevThreadContext())
            {
                // Local iconic variables 
                HObject ho_ScreenROI_Inner, ho_ScreenROI_Edge;
                // ho_Rectangle is the whole image and ho_Rectangle1 the same area inset by 2
                // pixels; their difference is the border frame ho_ROI_0.
                HObject ho_Rectangle, ho_Rectangle1, ho_ROI_0, ho_mura_ROI_Temp;
                HObject ho_gap_ROI_Temp, ho_ImageReduced, ho_UpDownLeftRight_Diff;
                // ho_ImageEmphasize and ho_Erosion are never filled with image data here: they
                // reach the workers as empty regions.
                HObject ho_Sleeks, ho_UpDownLeftRight, ho_ImageEmphasize, ho_Erosion;
                // These six objects are the holders bound to the six workers' outputs, one per
                // worker, in the order worker 1 to worker 6.
                HObject ho_CrackCheckFrame_Poi, ho_CrackCheckFrame_ROI, ho_check_frame_Up;
                HObject ho_check_frame_down, ho_check_frame_left, ho_check_frame_right;
                HObject ho_RegionFillUp;
                HObject ho_ScreenROI_COPY_INP_TMP;
                // The ROI is handled through this separate variable, so the replace-and-dispose
                // steps below only ever dispose this variable and never the caller's ho_ScreenROI
                // parameter.
                ho_ScreenROI_COPY_INP_TMP = new HObject(ho_ScreenROI);

                // Local control variables 

                HTuple hv_DindT = new HTuple(), hv_Radius_gray = new HTuple();
                HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
                // Despite the names, Var_width_size counts horizontal bands (it divides Height)
                // and Var_height_size counts vertical bands (it divides Width).
                HTuple hv_Var_width_size = new HTuple(), hv_Var_height_size = new HTuple();
                // hv_Var_width collects the row positions of the horizontal grid lines, and
                // hv_Var_column collects the column positions of the vertical ones.
                HTuple hv_Var_width = new HTuple(), hv_Index_width = new HTuple();
                HTuple hv_Var_height = new HTuple(), hv_Var_column = new HTuple();
                HTuple hv_Index_height = new HTuple(), hv_Var_width_center = new HTuple();
                HTuple hv_Var_width_offset = new HTuple(), hv_Var_height_offset = new HTuple();
                // The scale tuples, hv_Row_1 and hv_Column_1 hold the half-lengths of the grid
                // strips, not coordinates, despite their names.
                HTuple hv_Var_width_scale = new HTuple(), hv_Var_height_scale = new HTuple();
                HTuple hv_Row_1 = new HTuple(), hv_Column_1 = new HTuple();
                HTuple hv_Row2_1 = new HTuple(), hv_Column2_1 = new HTuple();
                HTuple hv_Phi2_1 = new HTuple(), hv_Length1_1 = new HTuple();
                HTuple hv_Length2_1 = new HTuple(), hv_Count_time = new HTuple();
                // Each ThreadID is filled by ParStart and consumed by ParJoin to wait for that
                // worker.
                HTuple hv_Number = new HTuple(), hv_ThreadID1 = new HTuple();
                HTuple hv_ThreadID2 = new HTuple(), hv_ThreadID3 = new HTuple();
                HTuple hv_ThreadID4 = new HTuple(), hv_ThreadID5 = new HTuple();
                HTuple hv_ThreadID6 = new HTuple(), hv_Count_time_end = new HTuple();
                HTuple hv_Time_used = new HTuple();
                // Initialize local and output iconic variables 
                HOperatorSet.GenEmptyObj(out ho_DefectRegions);
                // Every iconic local starts as an empty object, so each Dispose before a
                // reassignment and in either cleanup path acts on a valid object even if an
                // exception occurs at the first operator.
                HOperatorSet.GenEmptyObj(out ho_ScreenROI_Inner);
                HOperatorSet.GenEmptyObj(out ho_ScreenROI_Edge);
                HOperatorSet.GenEmptyObj(out ho_Rectangle);
                HOperatorSet.GenEmptyObj(out ho_Rectangle1);
                HOperatorSet.GenEmptyObj(out ho_ROI_0);
                HOperatorSet.GenEmptyObj(out ho_mura_ROI_Temp);
                HOperatorSet.GenEmptyObj(out ho_gap_ROI_Temp);
                HOperatorSet.GenEmptyObj(out ho_ImageReduced);
                HOperatorSet.GenEmptyObj(out ho_UpDownLeftRight_Diff);
                HOperatorSet.GenEmptyObj(out ho_Sleeks);
                HOperatorSet.GenEmptyObj(out ho_UpDownLeftRight);
                HOperatorSet.GenEmptyObj(out ho_ImageEmphasize);
                HOperatorSet.GenEmptyObj(out ho_Erosion);
                HOperatorSet.GenEmptyObj(out ho_CrackCheckFrame_Poi);
                HOperatorSet.GenEmptyObj(out ho_CrackCheckFrame_ROI);
                HOperatorSet.GenEmptyObj(out ho_check_frame_Up);
                HOperatorSet.GenEmptyObj(out ho_check_frame_down);
                HOperatorSet.GenEmptyObj(out ho_check_frame_left);
                HOperatorSet.GenEmptyObj(out ho_check_frame_right);
                HOperatorSet.GenEmptyObj(out ho_RegionFillUp);

                // hv_Thread_Label stays an empty tuple until the very last step of the success
                // path sets it.
                hv_Thread_Label = new HTuple();
                try
                {
                    {
                        HObject ExpTmpOutVar_0;
                        // This first erosion by a radius-10 circle pulls the ROI away from its
                        // outline. The result goes through a temporary because input and output
                        // are the same variable; disposing first would release the input before
                        // the operator reads it.
                        HOperatorSet.ErosionCircle(ho_ScreenROI_COPY_INP_TMP, out ExpTmpOutVar_0, 10);
                        ho_ScreenROI_COPY_INP_TMP.Dispose();
                        ho_ScreenROI_COPY_INP_TMP = ExpTmpOutVar_0;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_ScreenROI_Inner.Dispose();
                        // The inner area is the ROI eroded again by Emphasize[8]. For example,
                        // with Emphasize[8] = 20, the inner area lies roughly 30 pixels inside the
                        // original outline. HDevDisposeHelper releases the temporary tuples
                        // created by TupleSelect.
                        HOperatorSet.ErosionCircle(ho_ScreenROI_COPY_INP_TMP, out ho_ScreenROI_Inner, ExpGetGlobalVar_Emphasize().TupleSelect(8));
                    }
                    ho_ScreenROI_Edge.Dispose();
                    // The edge band is the 10-eroded ROI minus the inner area: a ring about
                    // Emphasize[8] pixels wide. Together with the inner area, it covers the eroded
                    // ROI without overlap.
                    HOperatorSet.Difference(ho_ScreenROI_COPY_INP_TMP, ho_ScreenROI_Inner, out ho_ScreenROI_Edge);
                    hv_DindT.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_DindT = new HTuple();
                        // DindT gathers Emphasize elements 0 to 3 into one four-value tuple. It is
                        // passed unchanged to every worker as control input 8.
                        hv_DindT = hv_DindT.TupleConcat(ExpGetGlobalVar_Emphasize().TupleSelect(0));
                        hv_DindT = hv_DindT.TupleConcat(ExpGetGlobalVar_Emphasize().TupleSelect(1));
                        hv_DindT = hv_DindT.TupleConcat(ExpGetGlobalVar_Emphasize().TupleSelect(2));
                        hv_DindT = hv_DindT.TupleConcat(ExpGetGlobalVar_Emphasize().TupleSelect(3));
                    }
                    hv_Radius_gray.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Radius_gray = new HTuple();
                        // Radius_gray gathers Emphasize elements 4 to 7. It is passed unchanged to
                        // every worker as control input 9.
                        hv_Radius_gray = hv_Radius_gray.TupleConcat(ExpGetGlobalVar_Emphasize().TupleSelect(4));
                        hv_Radius_gray = hv_Radius_gray.TupleConcat(ExpGetGlobalVar_Emphasize().TupleSelect(5));
                        hv_Radius_gray = hv_Radius_gray.TupleConcat(ExpGetGlobalVar_Emphasize().TupleSelect(6));
                        hv_Radius_gray = hv_Radius_gray.TupleConcat(ExpGetGlobalVar_Emphasize().TupleSelect(7));
                    }
                    hv_Width.Dispose(); hv_Height.Dispose();
                    // The image size sets the border frame, the grid-line spacing and the strip
                    // lengths. The image itself is not altered in this method.
                    HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                    hv_Var_width_size.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // BlockNumber[0] sets the number of horizontal bands.
                        hv_Var_width_size = ExpGetGlobalVar_BlockNumber().TupleSelect(0);
                    }
                    hv_Var_height_size.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // BlockNumber[1] sets the number of vertical bands.
                        hv_Var_height_size = ExpGetGlobalVar_BlockNumber().TupleSelect(1);
                    }
                    {
                        HTuple ExpTmpOutVar_0;
                        // TupleInt truncates, so 4.7 becomes 4. This keeps the loop bounds
                        // integral and makes the divisions below integer divisions: with integer
                        // operands HTuple division truncates, so 1*1001/4 gives 250.
                        HOperatorSet.TupleInt(hv_Var_width_size, out ExpTmpOutVar_0);
                        hv_Var_width_size.Dispose();
                        hv_Var_width_size = ExpTmpOutVar_0;
                    }
                    {
                        HTuple ExpTmpOutVar_0;
                        HOperatorSet.TupleInt(hv_Var_height_size, out ExpTmpOutVar_0);
                        hv_Var_height_size.Dispose();
                        hv_Var_height_size = ExpTmpOutVar_0;
                    }
                    //***************************************************
                    hv_Var_width.Dispose();
                    hv_Var_width = new HTuple();
                    // The loop runs Index_width from 1 to size-1, producing size-1 evenly spaced
                    // rows. With Height 1000 and size 4, it yields [250, 500, 750]. With size 1,
                    // the end value is 0, the loop body never runs, no horizontal line is made and
                    // the image stays one band high.
                    HTuple end_val16 = hv_Var_width_size - 1;
                    HTuple step_val16 = 1;
                    for (hv_Index_width = 1; hv_Index_width.Continue(end_val16, step_val16); hv_Index_width = hv_Index_width.TupleAdd(step_val16))
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // The multiplication happens before the division, so 3*1000/4 gives
                            // 750. Dividing first would give (3/4)*1000 = 0 under integer division
                            // and would put every line on row 0.
                            HTuple ExpTmpLocalVar_Var_width = hv_Var_width.TupleConcat(hv_Index_width * hv_Height / hv_Var_width_size);
                            hv_Var_width.Dispose();
                            hv_Var_width = ExpTmpLocalVar_Var_width;
                        }
                    }
                    hv_Var_height.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Every vertical line is centred on row Height/2, for example 500, with
                        // one entry per vertical line. This keeps the tuple the same length as
                        // hv_Var_column.
                        hv_Var_height = HTuple.TupleGenConst(hv_Var_height_size - 1, hv_Height / 2);
                    }
                    hv_Var_column.Dispose();
                    hv_Var_column = new HTuple();
                    HTuple end_val22 = hv_Var_height_size - 1;
                    HTuple step_val22 = 1;
                    // This loop is the column counterpart of the loop above. With Width 1200 and
                    // Var_height_size 3, hv_Var_column becomes [400, 800], so three vertical bands
                    // of 400 columns each.
                    for (hv_Index_height = 1; hv_Index_height.Continue(end_val22, step_val22); hv_Index_height = hv_Index_height.TupleAdd(step_val22))
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_Var_column = hv_Var_column.TupleConcat(hv_Index_height * hv_Width / hv_Var_height_size);
                            hv_Var_column.Dispose();
                            hv_Var_column = ExpTmpLocalVar_Var_column;
                        }
                    }
                    hv_Var_width_center.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // The horizontal strips are centred on column Width/2. With the
                        // half-length Width/2 set below, each strip spans the full image width.
                        hv_Var_width_center = HTuple.TupleGenConst(hv_Var_width_size - 1, hv_Width / 2);
                    }
                    hv_Var_width_offset.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // An angle of zero for every strip keeps all strips axis-aligned. That way
                        // Length1 runs along the columns and Length2 along the rows.
                        hv_Var_width_offset = HTuple.TupleGenConst(hv_Var_width_size - 1, 0);
                    }
                    hv_Var_height_offset.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Var_height_offset = HTuple.TupleGenConst(hv_Var_height_size - 1, 0);
                    }
                    hv_Var_width_scale.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // This is the column half-length of the horizontal strips. With Width
                        // 1200, it is 600, so a strip centred on column 600 reaches from column 0
                        // to 1200.
                        hv_Var_width_scale = HTuple.TupleGenConst(hv_Var_width_size - 1, hv_Width / 2);
                    }
                    hv_Var_height_scale.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // A column half-length of 0.5 makes each vertical strip about one pixel
                        // wide.
                        hv_Var_height_scale = HTuple.TupleGenConst(hv_Var_height_size - 1, 0.5);
                    }
                    hv_Row_1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // A row half-length of 0.5 makes each horizontal strip about one pixel
                        // high.
                        hv_Row_1 = HTuple.TupleGenConst(hv_Var_width_size - 1, 0.5);
                    }
                    hv_Column_1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // A row half-length of Height/2 around the centre row Height/2 makes each
                        // vertical strip span the full image height.
                        hv_Column_1 = HTuple.TupleGenConst(hv_Var_height_size - 1, hv_Height / 2);
                    }
                    hv_Row2_1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Row2_1 = new HTuple();
                        // All five rectangle tuples are built the same way: the first width_size-1
                        // entries describe horizontal strips and the next height_size-1 entries
                        // describe vertical strips. This gives the five tuples equal length and
                        // makes entry k of each describe the same strip. For example, horizontal
                        // strip 1 is centre (250, 600), angle 0, half-lengths 600 and 0.5.
                        hv_Row2_1 = hv_Row2_1.TupleConcat(new HTuple[2] { hv_Var_width, hv_Var_height });
                    }
                    hv_Column2_1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Column2_1 = new HTuple();
                        hv_Column2_1 = hv_Column2_1.TupleConcat(new HTuple[2] { hv_Var_width_center, hv_Var_column });
                    }
                    hv_Phi2_1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Phi2_1 = new HTuple();
                        hv_Phi2_1 = hv_Phi2_1.TupleConcat(new HTuple[2] { hv_Var_width_offset, hv_Var_height_offset });
                    }
                    hv_Length1_1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Length1_1 = new HTuple();
                        hv_Length1_1 = hv_Length1_1.TupleConcat(new HTuple[2] { hv_Var_width_scale, hv_Var_height_scale });
                    }
                    hv_Length2_1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Length2_1 = new HTuple();
                        hv_Length2_1 = hv_Length2_1.TupleConcat(new HTuple[2] { hv_Row_1, hv_Column_1 });
                    }
                    //***************************************************
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_Rectangle.Dispose();
                        // This rectangle covers the whole image, rows 0 to Height-1 and columns 0
                        // to Width-1.
                        HOperatorSet.GenRectangle1(out ho_Rectangle, 0, 0, hv_Height - 1, hv_Width - 1);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_Rectangle1.Dispose();
                        // This rectangle is the image inset by 2 pixels on every side. Subtracting
                        // it from the whole image leaves a frame that is 2 pixels wide.
                        HOperatorSet.GenRectangle1(out ho_Rectangle1, 2, 2, hv_Height - 3, hv_Width - 3);
                    }
                    ho_ROI_0.Dispose();
                    // The frame covers rows 0-1 and Height-2 to Height-1 and columns 0-1 and
                    // Width-2 to Width-1. Removing it keeps blocks at the image border from
                    // touching the edge.
                    HOperatorSet.Difference(ho_Rectangle, ho_Rectangle1, out ho_ROI_0);
                    {
                        HObject ExpTmpOutVar_0;
                        // Union1 merges the frame into a single region, so it can be combined with
                        // the grid below as one region.
                        HOperatorSet.Union1(ho_ROI_0, out ExpTmpOutVar_0);
                        ho_ROI_0.Dispose();
                        ho_ROI_0 = ExpTmpOutVar_0;
                    }
                    ho_mura_ROI_Temp.Dispose();
                    // One rectangle is generated per tuple entry. With BlockNumber [4, 3], that
                    // gives 3 horizontal strips and 2 vertical strips, 5 rectangles in all.
                    HOperatorSet.GenRectangle2(out ho_mura_ROI_Temp, hv_Row2_1, hv_Column2_1, hv_Phi2_1, hv_Length1_1, hv_Length2_1);
                    {
                        HObject ExpTmpOutVar_0;
                        // The strips are merged into one region, so the following Union2 combines
                        // exactly two single regions: the frame and the grid.
                        HOperatorSet.Union1(ho_mura_ROI_Temp, out ExpTmpOutVar_0);
                        ho_mura_ROI_Temp.Dispose();
                        ho_mura_ROI_Temp = ExpTmpOutVar_0;
                    }
                    //***************************************************
                    ho_gap_ROI_Temp.Dispose();
                    // The result is the border frame together with every grid line, which together
                    // form the separators between blocks.
                    HOperatorSet.Union2(ho_ROI_0, ho_mura_ROI_Temp, out ho_gap_ROI_Temp);
                    ho_ImageReduced.Dispose();
                    // Intersecting with the whole-image rectangle clips the separators to the
                    // image area before they are subtracted.
                    HOperatorSet.Intersection(ho_Rectangle, ho_gap_ROI_Temp, out ho_ImageReduced);
                    ho_UpDownLeftRight_Diff.Dispose();
                    // Subtracting the separators from the image leaves one region made of separate
                    // rectangular pieces, one piece per grid cell.
                    HOperatorSet.Difference(ho_Rectangle, ho_ImageReduced, out ho_UpDownLeftRight_Diff);
                    ho_Sleeks.Dispose();
                    // Connection splits that region into its pieces. With BlockNumber [4, 3], that
                    // gives 4 bands times 3 columns, so 12 blocks.
                    HOperatorSet.Connection(ho_UpDownLeftRight_Diff, out ho_Sleeks);
                    //增加排序功能，以便后续处理中，可按编号顺序查询比较Poi显示位置等参数
                    ho_UpDownLeftRight.Dispose();
                    // The blocks are sorted in ascending order of the upper-left corner of their
                    // bounding boxes, by column first and then by row. With a 4 by 3 grid, blocks
                    // 1-4 form the left column from top to bottom, 5-8 the middle column and 9-12
                    // the right column.
                    HOperatorSet.SortRegion(ho_Sleeks, out ho_UpDownLeftRight, "upper_left", "true", "column");

                    ho_DefectRegions.Dispose();
                    // DefectRegions is reset to one empty region, giving the Union2 chain after
                    // the join a valid starting operand.
                    HOperatorSet.GenEmptyRegion(out ho_DefectRegions);
                    ho_ImageEmphasize.Dispose();
                    // This empty region is what the workers receive as iconic input 3.
                    HOperatorSet.GenEmptyRegion(out ho_ImageEmphasize);
                    ho_Erosion.Dispose();
                    // This empty region is what the workers receive as iconic input 5.
                    HOperatorSet.GenEmptyRegion(out ho_Erosion);
                    ho_CrackCheckFrame_Poi.Dispose();
                    // The six holders are reset to empty objects before being bound as worker
                    // outputs. Each one is overwritten only by the worker it is bound to.
                    HOperatorSet.GenEmptyObj(out ho_CrackCheckFrame_Poi);
                    ho_CrackCheckFrame_ROI.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_CrackCheckFrame_ROI);
                    ho_check_frame_Up.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_check_frame_Up);
                    ho_check_frame_down.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_check_frame_down);
                    ho_check_frame_left.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_check_frame_left);
                    ho_check_frame_right.Dispose();
                    HOperatorSet.GenEmptyObj(out ho_check_frame_right);

                    hv_Count_time.Dispose();
                    // The timer starts just before the parallel stage, so the difference taken
                    // later covers the threads and the merge.
                    HOperatorSet.CountSeconds(ref hv_Count_time);
                    hv_Number.Dispose();
                    // Number is the count of sorted blocks. Every worker receives it as control
                    // input 7, next to the block tuple in iconic input 0.
                    HOperatorSet.CountObj(ho_UpDownLeftRight, out hv_Number);

                    // Worker 1 is created with 11 input slots and 1 output slot. The lambda runs
                    // Screen_each_column on the inputs and stores its result in output slot 0.
                    HDevThread work1 = new HDevThread(devThreadContext, new HDevThread.ProcCallback((HDevThread devThreadCB) =>
                    {
                        try
                        {
                            // Slot indices must match the Set calls below: slots 0 to 5 are iconic
                            // and 6 to 10 are control. Reordering either side silently swaps
                            // arguments.
                            HObject ho_UpDownLeftRightt = devThreadCB.GetInputIconicParamObject(0);
                            HObject ho_ScreenROI_Innerr = devThreadCB.GetInputIconicParamObject(1);
                            HObject ho_Imagee = devThreadCB.GetInputIconicParamObject(2);
                            HObject ho_ImageEmphasizee = devThreadCB.GetInputIconicParamObject(3);
                            HObject ho_ScreenROI_Edgee = devThreadCB.GetInputIconicParamObject(4);
                            HObject ho_Erosionn = devThreadCB.GetInputIconicParamObject(5);
                            HTuple hv_Var_width_sizee = devThreadCB.GetInputCtrlParamTuple(6);
                            HTuple hv_Numberr = devThreadCB.GetInputCtrlParamTuple(7);
                            HTuple hv_DindTt = devThreadCB.GetInputCtrlParamTuple(8);
                            HTuple hv_Radius_grayy = devThreadCB.GetInputCtrlParamTuple(9);
                            HTuple hv_Column_Indexx = devThreadCB.GetInputCtrlParamTuple(10);

                            HObject ho_DefectRegionsout;

                            // The only per-worker difference in the call is hv_Column_Indexx, read
                            // from slot 10. The other ten inputs are the same objects and tuples
                            // in every worker.
                            Screen_each_column(ho_UpDownLeftRightt, ho_ScreenROI_Innerr, ho_Imagee, ho_ImageEmphasizee,
                            ho_ScreenROI_Edgee, ho_Erosionn, out ho_DefectRegionsout, hv_Var_width_sizee,
                                hv_Numberr, hv_DindTt, hv_Radius_grayy, hv_Column_Indexx);

                            // Storing the result in output slot 0 is what fills the holder bound
                            // by BindOutputIconicParamObject once the thread is joined.
                            devThreadCB.StoreOutputIconicParamObject(0, ho_DefectRegionsout);

                            // Exit and then Dispose release the thread on both the success and the
                            // exception path.
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                        }
                        catch (HalconException HDevExpDefaultException)
                        {
                            // If the procedure was called directly on the calling thread, the
                            // exception propagates to that caller. When it runs via ParStart, the
                            // exception is not rethrown and no output is stored for this worker,
                            // so the merge after the join proceeds without its result.
                            bool isl = devThreadCB.IsDirectCall();
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                            if (isl == true)
                                throw HDevExpDefaultException;
                        }
                    }
                    ), 11, 1);
                    // Inputs must be set before ParStart. All six workers receive the same blocks,
                    // ROI parts and image.
                    work1.SetInputIconicParamObject(0, ho_UpDownLeftRight);
                    work1.SetInputIconicParamObject(1, ho_ScreenROI_Inner);
                    work1.SetInputIconicParamObject(2, ho_Image);
                    work1.SetInputIconicParamObject(3, ho_ImageEmphasize);
                    work1.SetInputIconicParamObject(4, ho_ScreenROI_Edge);
                    work1.SetInputIconicParamObject(5, ho_Erosion);
                    // These four control inputs are identical for all six workers.
                    work1.SetInputCtrlParamTuple(6, hv_Var_width_size);
                    work1.SetInputCtrlParamTuple(7, hv_Number);
                    work1.SetInputCtrlParamTuple(8, hv_DindT);
                    work1.SetInputCtrlParamTuple(9, hv_Radius_gray);
                    // Worker 1 gets column index 1; workers 2 to 6 get 2 to 6.
                    work1.SetInputCtrlParamTuple(10, 1);
                    // Worker 1's result lands in ho_CrackCheckFrame_Poi.
                    work1.BindOutputIconicParamObject(0, false, ho_CrackCheckFrame_Poi);
                    // ParStart launches the worker on its own thread and returns its ID
                    // immediately, so the remaining workers are started without waiting.
                    work1.ParStart(ref hv_ThreadID1);

                    // Workers 2 to 6 repeat worker 1 exactly; only the column index and the bound
                    // holder change. Any change to one lambda has to be made in all six.
                    HDevThread work2 = new HDevThread(devThreadContext, new HDevThread.ProcCallback((HDevThread devThreadCB) =>
                    {
                        try
                        {
                            HObject ho_UpDownLeftRightt = devThreadCB.GetInputIconicParamObject(0);
                            HObject ho_ScreenROI_Innerr = devThreadCB.GetInputIconicParamObject(1);
                            HObject ho_Imagee = devThreadCB.GetInputIconicParamObject(2);
                            HObject ho_ImageEmphasizee = devThreadCB.GetInputIconicParamObject(3);
                            HObject ho_ScreenROI_Edgee = devThreadCB.GetInputIconicParamObject(4);
                            HObject ho_Erosionn = devThreadCB.GetInputIconicParamObject(5);
                            HTuple hv_Var_width_sizee = devThreadCB.GetInputCtrlParamTuple(6);
                            HTuple hv_Numberr = devThreadCB.GetInputCtrlParamTuple(7);
                            HTuple hv_DindTt = devThreadCB.GetInputCtrlParamTuple(8);
                            HTuple hv_Radius_grayy = devThreadCB.GetInputCtrlParamTuple(9);
                            HTuple hv_Column_Indexx = devThreadCB.GetInputCtrlParamTuple(10);

                            HObject ho_DefectRegionsout;

                            Screen_each_column(ho_UpDownLeftRightt, ho_ScreenROI_Innerr, ho_Imagee, ho_ImageEmphasizee,
                            ho_ScreenROI_Edgee, ho_Erosionn, out ho_DefectRegionsout, hv_Var_width_sizee,
                                hv_Numberr, hv_DindTt, hv_Radius_grayy, hv_Column_Indexx);

                            devThreadCB.StoreOutputIconicParamObject(0, ho_DefectRegionsout);
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                        }
                        catch (HalconException HDevExpDefaultException)
                        {
                            bool isl = devThreadCB.IsDirectCall();
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                            if (isl == true)
                                throw HDevExpDefaultException;
                        }
                    }
                    ), 11, 1);
                    work2.SetInputIconicParamObject(0, ho_UpDownLeftRight);
                    work2.SetInputIconicParamObject(1, ho_ScreenROI_Inner);
                    work2.SetInputIconicParamObject(2, ho_Image);
                    work2.SetInputIconicParamObject(3, ho_ImageEmphasize);
                    work2.SetInputIconicParamObject(4, ho_ScreenROI_Edge);
                    work2.SetInputIconicParamObject(5, ho_Erosion);
                    work2.SetInputCtrlParamTuple(6, hv_Var_width_size);
                    work2.SetInputCtrlParamTuple(7, hv_Number);
                    work2.SetInputCtrlParamTuple(8, hv_DindT);
                    work2.SetInputCtrlParamTuple(9, hv_Radius_gray);
                    // Worker 2 has column index 2, and its result goes to ho_CrackCheckFrame_ROI.
                    work2.SetInputCtrlParamTuple(10, 2);
                    work2.BindOutputIconicParamObject(0, false, ho_CrackCheckFrame_ROI);
                    work2.ParStart(ref hv_ThreadID2);

                    HDevThread work3 = new HDevThread(devThreadContext, new HDevThread.ProcCallback((HDevThread devThreadCB) =>
                    {
                        try
                        {
                            HObject ho_UpDownLeftRightt = devThreadCB.GetInputIconicParamObject(0);
                            HObject ho_ScreenROI_Innerr = devThreadCB.GetInputIconicParamObject(1);
                            HObject ho_Imagee = devThreadCB.GetInputIconicParamObject(2);
                            HObject ho_ImageEmphasizee = devThreadCB.GetInputIconicParamObject(3);
                            HObject ho_ScreenROI_Edgee = devThreadCB.GetInputIconicParamObject(4);
                            HObject ho_Erosionn = devThreadCB.GetInputIconicParamObject(5);
                            HTuple hv_Var_width_sizee = devThreadCB.GetInputCtrlParamTuple(6);
                            HTuple hv_Numberr = devThreadCB.GetInputCtrlParamTuple(7);
                            HTuple hv_DindTt = devThreadCB.GetInputCtrlParamTuple(8);
                            HTuple hv_Radius_grayy = devThreadCB.GetInputCtrlParamTuple(9);
                            HTuple hv_Column_Indexx = devThreadCB.GetInputCtrlParamTuple(10);
                            HObject ho_DefectRegionsou;

                            Screen_each_column(ho_UpDownLeftRightt, ho_ScreenROI_Innerr, ho_Imagee, ho_ImageEmphasizee,
                            ho_ScreenROI_Edgee, ho_Erosionn, out ho_DefectRegionsou, hv_Var_width_sizee,
                            hv_Numberr, hv_DindTt, hv_Radius_grayy, hv_Column_Indexx);


                            devThreadCB.StoreOutputIconicParamObject(0, ho_DefectRegionsou);
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                        }
                        catch (HalconException HDevExpDefaultException)
                        {
                            bool isl = devThreadCB.IsDirectCall();
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                            if (isl == true)
                                throw HDevExpDefaultException;
                        }
                    }
                    ), 11, 1);
                    work3.SetInputIconicParamObject(0, ho_UpDownLeftRight);
                    work3.SetInputIconicParamObject(1, ho_ScreenROI_Inner);
                    work3.SetInputIconicParamObject(2, ho_Image);
                    work3.SetInputIconicParamObject(3, ho_ImageEmphasize);
                    work3.SetInputIconicParamObject(4, ho_ScreenROI_Edge);
                    work3.SetInputIconicParamObject(5, ho_Erosion);
                    work3.SetInputCtrlParamTuple(6, hv_Var_width_size);
                    work3.SetInputCtrlParamTuple(7, hv_Number);
                    work3.SetInputCtrlParamTuple(8, hv_DindT);
                    work3.SetInputCtrlParamTuple(9, hv_Radius_gray);
                    // Worker 3 has column index 3, and its result goes to ho_check_frame_Up.
                    work3.SetInputCtrlParamTuple(10, 3);
                    work3.BindOutputIconicParamObject(0, false, ho_check_frame_Up);
                    work3.ParStart(ref hv_ThreadID3);

                    HDevThread work4 = new HDevThread(devThreadContext, new HDevThread.ProcCallback((HDevThread devThreadCB) =>
                    {
                        try
                        {
                            HObject ho_UpDownLeftRightt = devThreadCB.GetInputIconicParamObject(0);
                            HObject ho_ScreenROI_Innerr = devThreadCB.GetInputIconicParamObject(1);
                            HObject ho_Imagee = devThreadCB.GetInputIconicParamObject(2);
                            HObject ho_ImageEmphasizee = devThreadCB.GetInputIconicParamObject(3);
                            HObject ho_ScreenROI_Edgee = devThreadCB.GetInputIconicParamObject(4);
                            HObject ho_Erosionn = devThreadCB.GetInputIconicParamObject(5);
                            HTuple hv_Var_width_sizee = devThreadCB.GetInputCtrlParamTuple(6);
                            HTuple hv_Numberr = devThreadCB.GetInputCtrlParamTuple(7);
                            HTuple hv_DindTt = devThreadCB.GetInputCtrlParamTuple(8);
                            HTuple hv_Radius_grayy = devThreadCB.GetInputCtrlParamTuple(9);
                            HTuple hv_Column_Indexx = devThreadCB.GetInputCtrlParamTuple(10);
                            HObject ho_DefectRegionsou;

                            Screen_each_column(ho_UpDownLeftRightt, ho_ScreenROI_Innerr, ho_Imagee, ho_ImageEmphasizee,
                            ho_ScreenROI_Edgee, ho_Erosionn, out ho_DefectRegionsou, hv_Var_width_sizee,
                            hv_Numberr, hv_DindTt, hv_Radius_grayy, hv_Column_Indexx);


                            devThreadCB.StoreOutputIconicParamObject(0, ho_DefectRegionsou);
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                        }
                        catch (HalconException HDevExpDefaultException)
                        {
                            bool isl = devThreadCB.IsDirectCall();
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                            if (isl == true)
                                throw HDevExpDefaultException;
                        }
                    }
                    ), 11, 1);
                    work4.SetInputIconicParamObject(0, ho_UpDownLeftRight);
                    work4.SetInputIconicParamObject(1, ho_ScreenROI_Inner);
                    work4.SetInputIconicParamObject(2, ho_Image);
                    work4.SetInputIconicParamObject(3, ho_ImageEmphasize);
                    work4.SetInputIconicParamObject(4, ho_ScreenROI_Edge);
                    work4.SetInputIconicParamObject(5, ho_Erosion);
                    work4.SetInputCtrlParamTuple(6, hv_Var_width_size);
                    work4.SetInputCtrlParamTuple(7, hv_Number);
                    work4.SetInputCtrlParamTuple(8, hv_DindT);
                    work4.SetInputCtrlParamTuple(9, hv_Radius_gray);
                    // Worker 4 has column index 4, and its result goes to ho_check_frame_down.
                    work4.SetInputCtrlParamTuple(10, 4);
                    work4.BindOutputIconicParamObject(0, false, ho_check_frame_down);
                    work4.ParStart(ref hv_ThreadID4);

                    HDevThread work5 = new HDevThread(devThreadContext, new HDevThread.ProcCallback((HDevThread devThreadCB) =>
                    {
                        try
                        {
                            HObject ho_UpDownLeftRightt = devThreadCB.GetInputIconicParamObject(0);
                            HObject ho_ScreenROI_Innerr = devThreadCB.GetInputIconicParamObject(1);
                            HObject ho_Imagee = devThreadCB.GetInputIconicParamObject(2);
                            HObject ho_ImageEmphasizee = devThreadCB.GetInputIconicParamObject(3);
                            HObject ho_ScreenROI_Edgee = devThreadCB.GetInputIconicParamObject(4);
                            HObject ho_Erosionn = devThreadCB.GetInputIconicParamObject(5);
                            HTuple hv_Var_width_sizee = devThreadCB.GetInputCtrlParamTuple(6);
                            HTuple hv_Numberr = devThreadCB.GetInputCtrlParamTuple(7);
                            HTuple hv_DindTt = devThreadCB.GetInputCtrlParamTuple(8);
                            HTuple hv_Radius_grayy = devThreadCB.GetInputCtrlParamTuple(9);
                            HTuple hv_Column_Indexx = devThreadCB.GetInputCtrlParamTuple(10);
                            HObject ho_DefectRegionsou;

                            Screen_each_column(ho_UpDownLeftRightt, ho_ScreenROI_Innerr, ho_Imagee, ho_ImageEmphasizee,
                            ho_ScreenROI_Edgee, ho_Erosionn, out ho_DefectRegionsou, hv_Var_width_sizee,
                            hv_Numberr, hv_DindTt, hv_Radius_grayy, hv_Column_Indexx);


                            devThreadCB.StoreOutputIconicParamObject(0, ho_DefectRegionsou);
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                        }
                        catch (HalconException HDevExpDefaultException)
                        {
                            bool isl = devThreadCB.IsDirectCall();
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                            if (isl == true)
                                throw HDevExpDefaultException;
                        }
                    }
                    ), 11, 1);
                    work5.SetInputIconicParamObject(0, ho_UpDownLeftRight);
                    work5.SetInputIconicParamObject(1, ho_ScreenROI_Inner);
                    work5.SetInputIconicParamObject(2, ho_Image);
                    work5.SetInputIconicParamObject(3, ho_ImageEmphasize);
                    work5.SetInputIconicParamObject(4, ho_ScreenROI_Edge);
                    work5.SetInputIconicParamObject(5, ho_Erosion);
                    work5.SetInputCtrlParamTuple(6, hv_Var_width_size);
                    work5.SetInputCtrlParamTuple(7, hv_Number);
                    work5.SetInputCtrlParamTuple(8, hv_DindT);
                    work5.SetInputCtrlParamTuple(9, hv_Radius_gray);
                    // Worker 5 has column index 5, and its result goes to ho_check_frame_left.
                    work5.SetInputCtrlParamTuple(10, 5);
                    work5.BindOutputIconicParamObject(0, false, ho_check_frame_left);
                    work5.ParStart(ref hv_ThreadID5);

                    HDevThread work6 = new HDevThread(devThreadContext, new HDevThread.ProcCallback((HDevThread devThreadCB) =>
                    {
                        try
                        {
                            HObject ho_UpDownLeftRightt = devThreadCB.GetInputIconicParamObject(0);
                            HObject ho_ScreenROI_Innerr = devThreadCB.GetInputIconicParamObject(1);
                            HObject ho_Imagee = devThreadCB.GetInputIconicParamObject(2);
                            HObject ho_ImageEmphasizee = devThreadCB.GetInputIconicParamObject(3);
                            HObject ho_ScreenROI_Edgee = devThreadCB.GetInputIconicParamObject(4);
                            HObject ho_Erosionn = devThreadCB.GetInputIconicParamObject(5);
                            HTuple hv_Var_width_sizee = devThreadCB.GetInputCtrlParamTuple(6);
                            HTuple hv_Numberr = devThreadCB.GetInputCtrlParamTuple(7);
                            HTuple hv_DindTt = devThreadCB.GetInputCtrlParamTuple(8);
                            HTuple hv_Radius_grayy = devThreadCB.GetInputCtrlParamTuple(9);
                            HTuple hv_Column_Indexx = devThreadCB.GetInputCtrlParamTuple(10);
                            HObject ho_DefectRegionsou;

                            Screen_each_column(ho_UpDownLeftRightt, ho_ScreenROI_Innerr, ho_Imagee, ho_ImageEmphasizee,
                            ho_ScreenROI_Edgee, ho_Erosionn, out ho_DefectRegionsou, hv_Var_width_sizee,
                            hv_Numberr, hv_DindTt, hv_Radius_grayy, hv_Column_Indexx);
                            devThreadCB.StoreOutputIconicParamObject(0, ho_DefectRegionsou);
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                        }
                        catch (HalconException HDevExpDefaultException)
                        {
                            bool isl = devThreadCB.IsDirectCall();
                            devThreadCB.Exit();
                            devThreadCB.Dispose();
                            if (isl == true)
                                throw HDevExpDefaultException;
                        }
                    }
                    ), 11, 1);
                    work6.SetInputIconicParamObject(0, ho_UpDownLeftRight);
                    work6.SetInputIconicParamObject(1, ho_ScreenROI_Inner);
                    work6.SetInputIconicParamObject(2, ho_Image);
                    work6.SetInputIconicParamObject(3, ho_ImageEmphasize);
                    work6.SetInputIconicParamObject(4, ho_ScreenROI_Edge);
                    work6.SetInputIconicParamObject(5, ho_Erosion);
                    work6.SetInputCtrlParamTuple(6, hv_Var_width_size);
                    work6.SetInputCtrlParamTuple(7, hv_Number);
                    work6.SetInputCtrlParamTuple(8, hv_DindT);
                    work6.SetInputCtrlParamTuple(9, hv_Radius_gray);
                    // Worker 6 has column index 6, and its result goes to ho_check_frame_right.
                    work6.SetInputCtrlParamTuple(10, 6);
                    work6.BindOutputIconicParamObject(0, false, ho_check_frame_right);
                    work6.ParStart(ref hv_ThreadID6);

                    // Each ParJoin blocks until its worker ends. The bound holders only carry
                    // results after the joins, so all six must complete before the unions below.
                    // The join order does not change the outcome, because each worker writes its
                    // own holder.
                    HDevThread.ParJoin(hv_ThreadID1);
                    HDevThread.ParJoin(hv_ThreadID2);
                    HDevThread.ParJoin(hv_ThreadID3);
                    HDevThread.ParJoin(hv_ThreadID4);
                    HDevThread.ParJoin(hv_ThreadID5);
                    HDevThread.ParJoin(hv_ThreadID6);
                    {
                        HObject ExpTmpOutVar_0;
                        // The six results are folded into DefectRegions one at a time, each time
                        // replacing it through a temporary. Union is order-independent, so the
                        // sequence of these six steps does not affect the region.
                        HOperatorSet.Union2(ho_CrackCheckFrame_Poi, ho_DefectRegions, out ExpTmpOutVar_0);
                        ho_DefectRegions.Dispose();
                        ho_DefectRegions = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union2(ho_CrackCheckFrame_ROI, ho_DefectRegions, out ExpTmpOutVar_0);
                        ho_DefectRegions.Dispose();
                        ho_DefectRegions = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union2(ho_check_frame_Up, ho_DefectRegions, out ExpTmpOutVar_0);
                        ho_DefectRegions.Dispose();
                        ho_DefectRegions = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union2(ho_check_frame_down, ho_DefectRegions, out ExpTmpOutVar_0);
                        ho_DefectRegions.Dispose();
                        ho_DefectRegions = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union2(ho_check_frame_left, ho_DefectRegions, out ExpTmpOutVar_0);
                        ho_DefectRegions.Dispose();
                        ho_DefectRegions = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union2(ho_check_frame_right, ho_DefectRegions, out ExpTmpOutVar_0);
                        ho_DefectRegions.Dispose();
                        ho_DefectRegions = ExpTmpOutVar_0;
                    }
                    hv_Count_time_end.Dispose();
                    // A second timestamp is taken after the merge. The subtraction below gives the
                    // elapsed seconds of the parallel stage.
                    HOperatorSet.CountSeconds(ref hv_Count_time_end);
                    hv_Time_used.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Time_used = hv_Count_time_end - hv_Count_time;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        // A further radius-5 erosion leaves the ROI about 15 pixels inside the
                        // caller's outline in total, because the 10-pixel erosion was applied
                        // first.
                        HOperatorSet.ErosionCircle(ho_ScreenROI_COPY_INP_TMP, out ExpTmpOutVar_0, 5);
                        ho_ScreenROI_COPY_INP_TMP.Dispose();
                        ho_ScreenROI_COPY_INP_TMP = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        // Clipping to that shrunken ROI drops any defect pixels within about 15
                        // pixels of the screen outline, and anything outside the screen.
                        HOperatorSet.Intersection(ho_DefectRegions, ho_ScreenROI_COPY_INP_TMP, out ExpTmpOutVar_0);
                        ho_DefectRegions.Dispose();
                        ho_DefectRegions = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        // Connection turns the merged single region into separate regions, one per
                        // connected defect, so the holes can be filled per component.
                        HOperatorSet.Connection(ho_DefectRegions, out ExpTmpOutVar_0);
                        ho_DefectRegions.Dispose();
                        ho_DefectRegions = ExpTmpOutVar_0;
                    }
                    ho_RegionFillUp.Dispose();
                    // Holes with an area from 1 to 1000 pixels are filled. For example, a 40-pixel
                    // gap inside a defect is closed, while a 2000-pixel enclosed area stays open.
                    HOperatorSet.FillUpShape(ho_DefectRegions, out ho_RegionFillUp, "area", 1, 1000);
                    ho_DefectRegions.Dispose();
                    // Connection again makes the returned object hold one region per connected
                    // component.
                    HOperatorSet.Connection(ho_RegionFillUp, out ho_DefectRegions);
                    hv_Thread_Label.Dispose();
                    // A label of 1 is reached only when every step above has succeeded.
                    hv_Thread_Label = 1;

                    // Every local is released on the success path. Only the two out parameters
                    // survive for the caller.
                    ho_ScreenROI_COPY_INP_TMP.Dispose();
                    ho_ScreenROI_Inner.Dispose();
                    ho_ScreenROI_Edge.Dispose();
                    ho_Rectangle.Dispose();
                    ho_Rectangle1.Dispose();
                    ho_ROI_0.Dispose();
                    ho_mura_ROI_Temp.Dispose();
                    ho_gap_ROI_Temp.Dispose();
                    ho_ImageReduced.Dispose();
                    ho_UpDownLeftRight_Diff.Dispose();
                    ho_Sleeks.Dispose();
                    ho_UpDownLeftRight.Dispose();
                    ho_ImageEmphasize.Dispose();
                    ho_Erosion.Dispose();
                    ho_CrackCheckFrame_Poi.Dispose();
                    ho_CrackCheckFrame_ROI.Dispose();
                    ho_check_frame_Up.Dispose();
                    ho_check_frame_down.Dispose();
                    ho_check_frame_left.Dispose();
                    ho_check_frame_right.Dispose();
                    ho_RegionFillUp.Dispose();

                    hv_DindT.Dispose();
                    hv_Radius_gray.Dispose();
                    hv_Width.Dispose();
                    hv_Height.Dispose();
                    hv_Var_width_size.Dispose();
                    hv_Var_height_size.Dispose();
                    hv_Var_width.Dispose();
                    hv_Index_width.Dispose();
                    hv_Var_height.Dispose();
                    hv_Var_column.Dispose();
                    hv_Index_height.Dispose();
                    hv_Var_width_center.Dispose();
                    hv_Var_width_offset.Dispose();
                    hv_Var_height_offset.Dispose();
                    hv_Var_width_scale.Dispose();
                    hv_Var_height_scale.Dispose();
                    hv_Row_1.Dispose();
                    hv_Column_1.Dispose();
                    hv_Row2_1.Dispose();
                    hv_Column2_1.Dispose();
                    hv_Phi2_1.Dispose();
                    hv_Length1_1.Dispose();
                    hv_Length2_1.Dispose();
                    hv_Count_time.Dispose();
                    hv_Number.Dispose();
                    hv_ThreadID1.Dispose();
                    hv_ThreadID2.Dispose();
                    hv_ThreadID3.Dispose();
                    hv_ThreadID4.Dispose();
                    hv_ThreadID5.Dispose();
                    hv_ThreadID6.Dispose();
                    hv_Count_time_end.Dispose();
                    hv_Time_used.Dispose();

                    // Returning here skips the catch, whose cleanup duplicates the block above.
                    return;
                }
                catch (HalconException HDevExpDefaultException1)
                {
                    // The failure path releases the same locals before rethrowing, so an exception
                    // from any operator or from a direct-called worker does not leave HALCON
                    // objects undisposed.
                    ho_ScreenROI_COPY_INP_TMP.Dispose();
                    ho_ScreenROI_Inner.Dispose();
                    ho_ScreenROI_Edge.Dispose();
                    ho_Rectangle.Dispose();
                    ho_Rectangle1.Dispose();
                    ho_ROI_0.Dispose();
                    ho_mura_ROI_Temp.Dispose();
                    ho_gap_ROI_Temp.Dispose();
                    ho_ImageReduced.Dispose();
                    ho_UpDownLeftRight_Diff.Dispose();
                    ho_Sleeks.Dispose();
                    ho_UpDownLeftRight.Dispose();
                    ho_ImageEmphasize.Dispose();
                    ho_Erosion.Dispose();
                    ho_CrackCheckFrame_Poi.Dispose();
                    ho_CrackCheckFrame_ROI.Dispose();
                    ho_check_frame_Up.Dispose();
                    ho_check_frame_down.Dispose();
                    ho_check_frame_left.Dispose();
                    ho_check_frame_right.Dispose();
                    ho_RegionFillUp.Dispose();

                    hv_DindT.Dispose();
                    hv_Radius_gray.Dispose();
                    hv_Width.Dispose();
                    hv_Height.Dispose();
                    hv_Var_width_size.Dispose();
                    hv_Var_height_size.Dispose();
                    hv_Var_width.Dispose();
                    hv_Index_width.Dispose();
                    hv_Var_height.Dispose();
                    hv_Var_column.Dispose();
                    hv_Index_height.Dispose();
                    hv_Var_width_center.Dispose();
                    hv_Var_width_offset.Dispose();
                    hv_Var_height_offset.Dispose();
                    hv_Var_width_scale.Dispose();
                    hv_Var_height_scale.Dispose();
                    hv_Row_1.Dispose();
                    hv_Column_1.Dispose();
                    hv_Row2_1.Dispose();
                    hv_Column2_1.Dispose();
                    hv_Phi2_1.Dispose();
                    hv_Length1_1.Dispose();
                    hv_Length2_1.Dispose();
                    hv_Count_time.Dispose();
                    hv_Number.Dispose();
                    hv_ThreadID1.Dispose();
                    hv_ThreadID2.Dispose();
                    hv_ThreadID3.Dispose();
                    hv_ThreadID4.Dispose();
                    hv_ThreadID5.Dispose();
                    hv_ThreadID6.Dispose();
                    hv_Count_time_end.Dispose();
                    hv_Time_used.Dispose();

                    // The caller receives the same HalconException after every local has been
                    // released.
                    throw HDevExpDefaultException1;
                }
            }
        }

    }
}
