/*
 * Static entry points for image defect detection and line overpainting, built on HALCON. Four
 * solver objects are created once when the type is first used, and every caller shares them. Each
 * of the three detection methods passes the image, a cancellation source and a parameter
 * dictionary handle to one solver. It returns that solver's regions and HTuple results through its
 * own out parameters, in the same order. After a call that succeeds, each detection method
 * disposes the dictionary handle and forces a full garbage collection. The two overpaint methods
 * only forward their call and rethrow any exception.
 */
using System;
using HalconDotNet;

namespace Elrinia
{
    /// <summary>
    /// Static class, so there is no per-caller state: every call on any thread goes through the
    /// same four solver instances held in the fields below.
    /// </summary>
    public static class ElriNiarary
    {
        /// <summary>
        /// Solver for mid_solution, created once by the static initializer and reused for every
        /// call, so any state it keeps carries over between images.
        /// </summary>
        static MID_solution MID = new MID_solution ();
        /// <summary>
        /// Solver behind up_solution. It is shared the same way as MID.
        /// </summary>
        static UP_solution UP = new UP_solution ();
        /// <summary>
        /// Solver behind down_solution. It is shared the same way as MID.
        /// </summary>
        static DOWN_solution DOWN = new DOWN_solution ();
        /// <summary>
        /// Preprocessing object used by both overpaint methods.
        /// </summary>
        static Preprocess_image PRE = new Preprocess_image ();
        /// <summary>
        /// Runs the UP detection on one image. Every out argument is handed straight to
        /// UP_detection_main_function by position, so the list here must match the callee's
        /// parameter order exactly. The parameter dictionary handle is disposed once the detection
        /// returns, so the caller must not use it again after a successful call.
        /// </summary>
        public static void up_solution (HObject ho_Image,
            System.Threading.CancellationTokenSource cts,
            out HObject ho_Inkpart_region, out HObject ho_Defect_region,
            out HObject ho_Point_region, out HObject ho_Line_region, out HObject ho_Surface_region,
            out HObject ho_Boundary_error_region, out HObject ho_IR_error_region, out HObject ho_Text_error_region,
            out HObject ho_Other_region, out HObject ho_Serious_region, HTuple hv_Param_DictHandle,
            out HTuple hv_Points_Rows, out HTuple hv_Points_Columns,
            out HTuple hv_Points_Areas, out HTuple hv_Points_Dias, out HTuple hv_Points_Nums,
            out HTuple hv_Points_Ras, out HTuple hv_Points_Rbs, out HTuple hv_Points_Phis,
            out HTuple hv_Lines_Rows, out HTuple hv_Lines_Columns, out HTuple hv_Lines_Areas,
            out HTuple hv_Lines_Lengths, out HTuple hv_Lines_Nums, out HTuple hv_Surfaces_Rows,
            out HTuple hv_Surfaces_Columns, out HTuple hv_Surfaces_Areas, out HTuple hv_Surfaces_Dias,
            out HTuple hv_Surfaces_Nums, out HTuple hv_Surfaces_Ras, out HTuple hv_Surfaces_Rbs,
            out HTuple hv_Surfaces_Phis, out HTuple hv_Boundary_errors_Rows,
            out HTuple hv_Boundary_errors_Columns, out HTuple hv_Boundary_errors_Nums, out HTuple hv_IR_errors_Rows,
            out HTuple hv_IR_errors_Columns, out HTuple hv_IR_errors_Areas,
            out HTuple hv_IR_errors_Nums, out HTuple hv_Text_Angle_Offset,
            out HTuple hv_Text_errors_Rows,  out HTuple hv_Text_errors_Columns,
            out HTuple hv_Text_errors_Areas, out HTuple hv_Text_errors_Nums, out HTuple hv_Others_Rows,
            out HTuple hv_Others_Columns, out HTuple hv_Others_Areas,
            out HTuple hv_Others_Dias, out HTuple hv_Others_Nums, out HTuple hv_Others_Ras,
            out HTuple hv_Others_Rbs, out HTuple hv_Others_Phis, out HTuple hv_Pic_State,
            out HTuple hv_Seriouss_Rows, out HTuple hv_Seriouss_Columns, out HTuple hv_Seriouss_Areas,
            out HTuple hv_Seriouss_Nums, out HTuple hv_Serious_Flag)
        {
            // The dispose and collection steps sit inside the try after the detection call. If the
            // detection throws, they are skipped and the dictionary handle stays undisposed.
            try
            {
                UP.UP_detection_main_function(ho_Image, cts, out ho_Inkpart_region, out ho_Defect_region, out ho_Point_region,
                    out ho_Line_region, out ho_Surface_region,
                    out ho_Boundary_error_region, out ho_IR_error_region, out ho_Text_error_region,
                    out ho_Other_region, out ho_Serious_region, hv_Param_DictHandle,
                    out hv_Points_Rows, out hv_Points_Columns, out hv_Points_Areas,
                    out hv_Points_Dias, out hv_Points_Nums, out hv_Points_Ras, out hv_Points_Rbs,
                    out hv_Points_Phis, out hv_Lines_Rows, out hv_Lines_Columns,
                    out hv_Lines_Areas, out hv_Lines_Lengths, out hv_Lines_Nums, out hv_Surfaces_Rows,
                    out hv_Surfaces_Columns, out hv_Surfaces_Areas, out hv_Surfaces_Dias,
                    out hv_Surfaces_Nums, out hv_Surfaces_Ras, out hv_Surfaces_Rbs, out hv_Surfaces_Phis,
                    out hv_Boundary_errors_Rows, out hv_Boundary_errors_Columns, out hv_Boundary_errors_Nums,
                    out hv_IR_errors_Rows, out hv_IR_errors_Columns, out hv_IR_errors_Areas,
                    out hv_IR_errors_Nums, out hv_Text_Angle_Offset, out hv_Text_errors_Rows,
                    out hv_Text_errors_Columns, out hv_Text_errors_Areas, out hv_Text_errors_Nums,
                    out hv_Others_Rows, out hv_Others_Columns, out hv_Others_Areas, out hv_Others_Dias,
                    out hv_Others_Nums, out hv_Others_Ras, out hv_Others_Rbs, out hv_Others_Phis,
                    out hv_Pic_State, out hv_Seriouss_Rows, out hv_Seriouss_Columns,
                    out hv_Seriouss_Areas, out hv_Seriouss_Nums, out hv_Serious_Flag);
                // Disposing releases the caller's dictionary tuple here rather than leaving it to
                // the caller. Any later use of the same HTuple by the caller works on a disposed
                // object.
                hv_Param_DictHandle.Dispose();
                // A full blocking collection runs on every successful image. This lets finalizers
                // of unreachable HALCON objects release their native memory, but it adds
                // collection time to each call.
                GC.Collect();
                // Waits until those finalizers have actually run before returning, so their memory
                // is freed by the time the caller gets control back.
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Runs the DOWN detection on one image. Its output list has the same names and order as
        /// up_solution, and it forwards them positionally to DOWN_detection_main_function. It
        /// disposes the dictionary handle and collects garbage in the same way after success.
        /// </summary>
        public static void down_solution (HObject ho_Image,
            System.Threading.CancellationTokenSource cts, out HObject ho_Inkpart_region, out HObject ho_Defect_region,
            out HObject ho_Point_region, out HObject ho_Line_region, out HObject ho_Surface_region,
            out HObject ho_Boundary_error_region, out HObject ho_IR_error_region, out HObject ho_Text_error_region,
            out HObject ho_Other_region, out HObject ho_Serious_region, HTuple hv_Param_DictHandle,
            out HTuple hv_Points_Rows, out HTuple hv_Points_Columns, out HTuple hv_Points_Areas,
            out HTuple hv_Points_Dias, out HTuple hv_Points_Nums, out HTuple hv_Points_Ras,
            out HTuple hv_Points_Rbs, out HTuple hv_Points_Phis, out HTuple hv_Lines_Rows,
            out HTuple hv_Lines_Columns, out HTuple hv_Lines_Areas, out HTuple hv_Lines_Lengths,
            out HTuple hv_Lines_Nums, out HTuple hv_Surfaces_Rows, out HTuple hv_Surfaces_Columns,
            out HTuple hv_Surfaces_Areas, out HTuple hv_Surfaces_Dias, out HTuple hv_Surfaces_Nums,
            out HTuple hv_Surfaces_Ras, out HTuple hv_Surfaces_Rbs, out HTuple hv_Surfaces_Phis,
            out HTuple hv_Boundary_errors_Rows, out HTuple hv_Boundary_errors_Columns,
            out HTuple hv_Boundary_errors_Nums, out HTuple hv_IR_errors_Rows, out HTuple hv_IR_errors_Columns,
            out HTuple hv_IR_errors_Areas, out HTuple hv_IR_errors_Nums,
            out HTuple hv_Text_Angle_Offset, out HTuple hv_Text_errors_Rows, out HTuple hv_Text_errors_Columns,
            out HTuple hv_Text_errors_Areas, out HTuple hv_Text_errors_Nums, out HTuple hv_Others_Rows,
            out HTuple hv_Others_Columns, out HTuple hv_Others_Areas, out HTuple hv_Others_Dias,
            out HTuple hv_Others_Nums, out HTuple hv_Others_Ras, out HTuple hv_Others_Rbs,
            out HTuple hv_Others_Phis, out HTuple hv_Pic_State, out HTuple hv_Seriouss_Rows,
            out HTuple hv_Seriouss_Columns, out HTuple hv_Seriouss_Areas, out HTuple hv_Seriouss_Nums,
            out HTuple hv_Serious_Flag)
        {
            // As in up_solution, the cleanup below runs only when the detection returns normally.
            try
            {
                DOWN.DOWN_detection_main_function(ho_Image, cts, out ho_Inkpart_region, out ho_Defect_region, out ho_Point_region,
                       out ho_Line_region, out ho_Surface_region, out ho_Boundary_error_region,
                       out ho_IR_error_region, out ho_Text_error_region, out ho_Other_region,
                       out ho_Serious_region, hv_Param_DictHandle, out hv_Points_Rows,
                       out hv_Points_Columns, out hv_Points_Areas, out hv_Points_Dias, out hv_Points_Nums,
                       out hv_Points_Ras, out hv_Points_Rbs, out hv_Points_Phis, out hv_Lines_Rows,
                       out hv_Lines_Columns, out hv_Lines_Areas, out hv_Lines_Lengths,
                       out hv_Lines_Nums, out hv_Surfaces_Rows, out hv_Surfaces_Columns,
                       out hv_Surfaces_Areas, out hv_Surfaces_Dias, out hv_Surfaces_Nums, out hv_Surfaces_Ras,
                       out hv_Surfaces_Rbs, out hv_Surfaces_Phis, out hv_Boundary_errors_Rows,
                       out hv_Boundary_errors_Columns, out hv_Boundary_errors_Nums,
                       out hv_IR_errors_Rows, out hv_IR_errors_Columns, out hv_IR_errors_Areas,
                       out hv_IR_errors_Nums, out hv_Text_Angle_Offset, out hv_Text_errors_Rows,
                       out hv_Text_errors_Columns, out hv_Text_errors_Areas, out hv_Text_errors_Nums,
                       out hv_Others_Rows, out hv_Others_Columns, out hv_Others_Areas,
                       out hv_Others_Dias, out hv_Others_Nums, out hv_Others_Ras, out hv_Others_Rbs,
                       out hv_Others_Phis, out hv_Pic_State, out hv_Seriouss_Rows, out hv_Seriouss_Columns,
                       out hv_Seriouss_Areas, out hv_Seriouss_Nums, out hv_Serious_Flag);

                hv_Param_DictHandle.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                // The exception is written to standard output before it leaves this method, so
                // failures appear in the console even if a caller swallows them.
                Console.WriteLine(ex);
                // The bare throw passes the same exception object up with its stack trace intact.
                throw;
            }
        }
        /// <summary>
        /// Runs the MID detection, which returns a different set of results from up and down. There
        /// are edge and screen regions, with no ink, IR or text outputs, plus Aotu row and column
        /// tuples. The surface outputs come in the order Nums, then Dias, the reverse of
        /// up_solution. A positional swap would fill the wrong variables without any compile error,
        /// because they share one type.
        /// </summary>
        public static void mid_solution(HObject ho_Image,
            System.Threading.CancellationTokenSource cts, ref System.Threading.SpinLock Spinlock, bool CanIgnore, out HObject ho_Edge_region, out HObject ho_Defect_region,
            out HObject ho_Point_region, out HObject ho_Line_region, out HObject ho_Surface_region,
            out HObject ho_Boundary_errors_region, out HObject ho_Screen_region, out HObject ho_Other_region,
            out HObject ho_Serious_region, HTuple hv_Param_DictHandle, out HTuple hv_Points_Rows,
            out HTuple hv_Points_Columns, out HTuple hv_Points_Areas, out HTuple hv_Points_Dias,
            out HTuple hv_Points_Nums, out HTuple hv_Points_Ras, out HTuple hv_Points_Rbs,
            out HTuple hv_Points_Phis, out HTuple hv_Lines_Rows, out HTuple hv_Lines_Columns,
            out HTuple hv_Lines_Areas, out HTuple hv_Lines_Lengths, out HTuple hv_Lines_Nums,
            out HTuple hv_Surfaces_Rows, out HTuple hv_Surfaces_Columns, out HTuple hv_Surfaces_Areas,
            out HTuple hv_Surfaces_Nums, out HTuple hv_Surfaces_Dias, out HTuple hv_Surfaces_Ras,
            out HTuple hv_Surfaces_Rbs, out HTuple hv_Surfaces_Phis, out HTuple hv_Boundary_errors_Rows,
            out HTuple hv_Boundary_errors_Columns, out HTuple hv_Boundary_errors_Nums, out HTuple hv_Others_Rows,
            out HTuple hv_Others_Columns, out HTuple hv_Others_Areas, out HTuple hv_Others_Dias,
            out HTuple hv_Others_Nums, out HTuple hv_Others_Ras, out HTuple hv_Others_Rbs,
            out HTuple hv_Others_Phis, out HTuple hv_Pic_State, out HTuple hv_Seriouss_Rows,
            out HTuple hv_Seriouss_Columns, out HTuple hv_Seriouss_Areas, out HTuple hv_Seriouss_Nums,
            out HTuple hv_Serious_Flag, out HTuple hv_Aotu_Rows, out HTuple hv_Aotu_Columns)
        {
            try
            {
                // Spinlock is passed on by ref. SpinLock is a struct, so a by-value copy would be
                // a separate lock, and taking it would not exclude other callers holding the
                // original. CanIgnore is forwarded unchanged and is not checked here.
                MID.HRegion_MidImg_EdgeScreen(ho_Image, cts,ref Spinlock,CanIgnore, out ho_Edge_region, out ho_Defect_region,
                    out ho_Point_region, out ho_Line_region, out ho_Surface_region,
                    out ho_Boundary_errors_region, out ho_Screen_region, out ho_Other_region,
                    out ho_Serious_region, hv_Param_DictHandle, out hv_Points_Rows,
                    out hv_Points_Columns, out hv_Points_Areas, out hv_Points_Dias, out hv_Points_Nums,
                    out hv_Points_Ras, out hv_Points_Rbs, out hv_Points_Phis, out hv_Lines_Rows,
                    out hv_Lines_Columns, out hv_Lines_Areas, out hv_Lines_Lengths,
                    out hv_Lines_Nums, out hv_Surfaces_Rows, out hv_Surfaces_Columns,
                    out hv_Surfaces_Areas, out hv_Surfaces_Nums, out hv_Surfaces_Dias, out hv_Surfaces_Ras,
                    out hv_Surfaces_Rbs, out hv_Surfaces_Phis, out hv_Boundary_errors_Rows,
                    out hv_Boundary_errors_Columns, out hv_Boundary_errors_Nums, out hv_Others_Rows,
                    out hv_Others_Columns, out hv_Others_Areas, out hv_Others_Dias, out hv_Others_Nums,
                    out hv_Others_Ras, out hv_Others_Rbs, out hv_Others_Phis, out hv_Pic_State,
                    out hv_Seriouss_Rows, out hv_Seriouss_Columns, out hv_Seriouss_Areas,
                    out hv_Seriouss_Nums, out hv_Serious_Flag, out hv_Aotu_Rows, out hv_Aotu_Columns);

                // Same cleanup as the other detection methods: dispose the caller's dictionary
                // handle, then run a blocking full collection.
                hv_Param_DictHandle.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                // Logs the exception and rethrows it unchanged, so HALCON errors and cancellation
                // exceptions from the solver both reach the caller.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Forwards the image and the integer array to the shared PRE object and returns its
        /// cleaned image and the removed region. Unlike the detection methods, it does no disposal
        /// or forced collection, so the caller owns both output objects.
        /// </summary>
        public static void overpaint_MID_Lines(HObject ho_Image, int[] overpaint_ink_line, out HObject ho_Image_NoNoise, out HObject ho_Region_Remove)
        {
            try
            {
                // Any exception from the preprocessing call is written to the console and rethrown
                // with its original stack trace.
                PRE.overpaint_MID_lines(ho_Image, overpaint_ink_line, out ho_Image_NoNoise, out ho_Region_Remove);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
        /// <summary>
        /// Variant for UP and DOWN images that takes no line list and returns only the cleaned
        /// image. It runs no cleanup step, and the caller owns the returned HObject.
        /// </summary>
        public static void overpaint_UD_lines(HObject ho_Image, out HObject ho_Image_NoNoise)
        {
            try
            {
                // Runs on the same PRE instance as overpaint_MID_Lines, so calls to either method
                // from several threads reach one shared object.
                PRE.overpaint_UD_lines(ho_Image, out ho_Image_NoNoise);
            }
            catch (Exception ex)
            {
                // Same logging and rethrow pattern as the other wrappers.
                Console.WriteLine(ex);
                throw;
            }
        }
        
    }
}
