/*
 * Thread callbacks for MID_solution that turn HDevThread parameter slots into ordinary calls to
 * Screen_each_column, EdgeDetection_All and ScreenDetection_All. Each callback reads iconic
 * objects and control tuples by slot index, calls the worker method, stores its results in output
 * slots, then exits and disposes the thread handle. The six Screen_each_column callbacks have
 * identical bodies and differ only in the local name of their output. The slot indexes read here
 * must match the order in which whoever starts the thread attached its parameters; a shift by one
 * silently hands the wrong object or tuple to the worker.
 */
using HalconDotNet;

namespace Elrinia
{
	internal partial class MID_solution
	{
		/// <summary>
		/// Runs Screen_each_column with the eleven inputs taken from devThreadCB and publishes its
		/// single iconic result as output slot 0.
		/// </summary>
		private void Screen_each_column_thread1(HDevThread devThreadCB)
		{
			try
			{
				// Input slots 0 to 5 are iconic objects and 6 to 10 are control tuples; the
				// numbering runs across both kinds, so the first control tuple is slot 6, not 0.
				HObject cprimary = devThreadCB.GetInputIconicParamObject(0), cscreen_hole = devThreadCB.GetInputIconicParamObject(1);
				HObject code_edge = devThreadCB.GetInputIconicParamObject(2), code_screen = devThreadCB.GetInputIconicParamObject(3);
				HObject cscreen_find = devThreadCB.GetInputIconicParamObject(4), HM_data = devThreadCB.GetInputIconicParamObject(5);
				HTuple model_number_line = devThreadCB.GetInputCtrlParamTuple(6), reference_column_row = devThreadCB.GetInputCtrlParamTuple(7);
				HTuple border_length = devThreadCB.GetInputCtrlParamTuple(8), screen_line_row = devThreadCB.GetInputCtrlParamTuple(9);
				HTuple screen_line_column = devThreadCB.GetInputCtrlParamTuple(10);
				HObject reference_screen;
				// The result is held in reference_screen only long enough to be stored; whoever
				// reads output slot 0 owns it afterwards.
				Screen_each_column(cprimary, cscreen_hole, code_edge, code_screen, cscreen_find, HM_data, out reference_screen, model_number_line, reference_column_row, border_length, screen_line_row, screen_line_column);
				devThreadCB.StoreOutputIconicParamObject(0, reference_screen);
				// Exit is called before Dispose on both the success and the failure path, so the
				// thread handle is always released once the callback finishes.
				devThreadCB.Exit();
				devThreadCB.Dispose();
			}
			catch (HalconException HDevExpDefaultException1)
			{
				// The direct-call flag is read before Exit and Dispose, because the handle is not
				// queried again once it has been released.
				bool IsDirectCall = devThreadCB.IsDirectCall();
				devThreadCB.Exit();
				devThreadCB.Dispose();
				// When the callback was not called directly, the exception is not rethrown, and
				// output slot 0 is never stored for that run.
				if (IsDirectCall)
				{
					throw HDevExpDefaultException1;
				}
			}
		}

		/// <summary>
		/// Same slot layout and error handling as Screen_each_column_thread1; only the name of the
		/// output local, mid_difference, differs.
		/// </summary>
		private void Screen_each_column_thread2(HDevThread devThreadCB)
		{
			try
			{
				HObject cprimary = devThreadCB.GetInputIconicParamObject(0), cscreen_hole = devThreadCB.GetInputIconicParamObject(1);
				HObject code_edge = devThreadCB.GetInputIconicParamObject(2), code_screen = devThreadCB.GetInputIconicParamObject(3);
				HObject cscreen_find = devThreadCB.GetInputIconicParamObject(4), HM_data = devThreadCB.GetInputIconicParamObject(5);
				HTuple model_number_line = devThreadCB.GetInputCtrlParamTuple(6), reference_column_row = devThreadCB.GetInputCtrlParamTuple(7);
				HTuple border_length = devThreadCB.GetInputCtrlParamTuple(8), screen_line_row = devThreadCB.GetInputCtrlParamTuple(9);
				HTuple screen_line_column = devThreadCB.GetInputCtrlParamTuple(10);
				HObject mid_difference;
				Screen_each_column(cprimary, cscreen_hole, code_edge, code_screen, cscreen_find, HM_data, out mid_difference, model_number_line, reference_column_row, border_length, screen_line_row, screen_line_column);
				devThreadCB.StoreOutputIconicParamObject(0, mid_difference);
				devThreadCB.Exit();
				devThreadCB.Dispose();
			}
			catch (HalconException HDevExpDefaultException1)
			{
				bool IsDirectCall = devThreadCB.IsDirectCall();
				devThreadCB.Exit();
				devThreadCB.Dispose();
				if (IsDirectCall)
				{
					throw HDevExpDefaultException1;
				}
			}
		}

		/// <summary>
		/// Same slot layout and error handling as Screen_each_column_thread1; the output local is
		/// screen_misdistance.
		/// </summary>
		private void Screen_each_column_thread3(HDevThread devThreadCB)
		{
			try
			{
				HObject cprimary = devThreadCB.GetInputIconicParamObject(0), cscreen_hole = devThreadCB.GetInputIconicParamObject(1);
				HObject code_edge = devThreadCB.GetInputIconicParamObject(2), code_screen = devThreadCB.GetInputIconicParamObject(3);
				HObject cscreen_find = devThreadCB.GetInputIconicParamObject(4), HM_data = devThreadCB.GetInputIconicParamObject(5);
				HTuple model_number_line = devThreadCB.GetInputCtrlParamTuple(6), reference_column_row = devThreadCB.GetInputCtrlParamTuple(7);
				HTuple border_length = devThreadCB.GetInputCtrlParamTuple(8), screen_line_row = devThreadCB.GetInputCtrlParamTuple(9);
				HTuple screen_line_column = devThreadCB.GetInputCtrlParamTuple(10);
				HObject screen_misdistance;
				Screen_each_column(cprimary, cscreen_hole, code_edge, code_screen, cscreen_find, HM_data, out screen_misdistance, model_number_line, reference_column_row, border_length, screen_line_row, screen_line_column);
				devThreadCB.StoreOutputIconicParamObject(0, screen_misdistance);
				devThreadCB.Exit();
				devThreadCB.Dispose();
			}
			catch (HalconException HDevExpDefaultException1)
			{
				bool IsDirectCall = devThreadCB.IsDirectCall();
				devThreadCB.Exit();
				devThreadCB.Dispose();
				if (IsDirectCall)
				{
					throw HDevExpDefaultException1;
				}
			}
		}

		/// <summary>
		/// Same slot layout and error handling as Screen_each_column_thread1; the output local is
		/// orgWidth.
		/// </summary>
		private void Screen_each_column_thread4(HDevThread devThreadCB)
		{
			try
			{
				HObject cprimary = devThreadCB.GetInputIconicParamObject(0), cscreen_hole = devThreadCB.GetInputIconicParamObject(1);
				HObject code_edge = devThreadCB.GetInputIconicParamObject(2), code_screen = devThreadCB.GetInputIconicParamObject(3);
				HObject cscreen_find = devThreadCB.GetInputIconicParamObject(4), HM_data = devThreadCB.GetInputIconicParamObject(5);
				HTuple model_number_line = devThreadCB.GetInputCtrlParamTuple(6), reference_column_row = devThreadCB.GetInputCtrlParamTuple(7);
				HTuple border_length = devThreadCB.GetInputCtrlParamTuple(8), screen_line_row = devThreadCB.GetInputCtrlParamTuple(9);
				HTuple screen_line_column = devThreadCB.GetInputCtrlParamTuple(10);
				HObject orgWidth;
				Screen_each_column(cprimary, cscreen_hole, code_edge, code_screen, cscreen_find, HM_data, out orgWidth, model_number_line, reference_column_row, border_length, screen_line_row, screen_line_column);
				devThreadCB.StoreOutputIconicParamObject(0, orgWidth);
				devThreadCB.Exit();
				devThreadCB.Dispose();
			}
			catch (HalconException HDevExpDefaultException1)
			{
				bool IsDirectCall = devThreadCB.IsDirectCall();
				devThreadCB.Exit();
				devThreadCB.Dispose();
				if (IsDirectCall)
				{
					throw HDevExpDefaultException1;
				}
			}
		}

		/// <summary>
		/// Same slot layout and error handling as Screen_each_column_thread1; the output local is
		/// orgWidth1.
		/// </summary>
		private void Screen_each_column_thread5(HDevThread devThreadCB)
		{
			try
			{
				HObject cprimary = devThreadCB.GetInputIconicParamObject(0), cscreen_hole = devThreadCB.GetInputIconicParamObject(1);
				HObject code_edge = devThreadCB.GetInputIconicParamObject(2), code_screen = devThreadCB.GetInputIconicParamObject(3);
				HObject cscreen_find = devThreadCB.GetInputIconicParamObject(4), HM_data = devThreadCB.GetInputIconicParamObject(5);
				HTuple model_number_line = devThreadCB.GetInputCtrlParamTuple(6), reference_column_row = devThreadCB.GetInputCtrlParamTuple(7);
				HTuple border_length = devThreadCB.GetInputCtrlParamTuple(8), screen_line_row = devThreadCB.GetInputCtrlParamTuple(9);
				HTuple screen_line_column = devThreadCB.GetInputCtrlParamTuple(10);
				HObject orgWidth1;
				Screen_each_column(cprimary, cscreen_hole, code_edge, code_screen, cscreen_find, HM_data, out orgWidth1, model_number_line, reference_column_row, border_length, screen_line_row, screen_line_column);
				devThreadCB.StoreOutputIconicParamObject(0, orgWidth1);
				devThreadCB.Exit();
				devThreadCB.Dispose();
			}
			catch (HalconException HDevExpDefaultException1)
			{
				bool IsDirectCall = devThreadCB.IsDirectCall();
				devThreadCB.Exit();
				devThreadCB.Dispose();
				if (IsDirectCall)
				{
					throw HDevExpDefaultException1;
				}
			}
		}

		/// <summary>
		/// Same slot layout and error handling as Screen_each_column_thread1; the output local is
		/// orgWidth3.
		/// </summary>
		private void Screen_each_column_thread6(HDevThread devThreadCB)
		{
			try
			{
				HObject cprimary = devThreadCB.GetInputIconicParamObject(0), cscreen_hole = devThreadCB.GetInputIconicParamObject(1);
				HObject code_edge = devThreadCB.GetInputIconicParamObject(2), code_screen = devThreadCB.GetInputIconicParamObject(3);
				HObject cscreen_find = devThreadCB.GetInputIconicParamObject(4), HM_data = devThreadCB.GetInputIconicParamObject(5);
				HTuple model_number_line = devThreadCB.GetInputCtrlParamTuple(6), reference_column_row = devThreadCB.GetInputCtrlParamTuple(7);
				HTuple border_length = devThreadCB.GetInputCtrlParamTuple(8), screen_line_row = devThreadCB.GetInputCtrlParamTuple(9);
				HTuple screen_line_column = devThreadCB.GetInputCtrlParamTuple(10);
				HObject orgWidth3;
				Screen_each_column(cprimary, cscreen_hole, code_edge, code_screen, cscreen_find, HM_data, out orgWidth3, model_number_line, reference_column_row, border_length, screen_line_row, screen_line_column);
				devThreadCB.StoreOutputIconicParamObject(0, orgWidth3);
				devThreadCB.Exit();
				devThreadCB.Dispose();
			}
			catch (HalconException HDevExpDefaultException1)
			{
				bool IsDirectCall = devThreadCB.IsDirectCall();
				devThreadCB.Exit();
				devThreadCB.Dispose();
				if (IsDirectCall)
				{
					throw HDevExpDefaultException1;
				}
			}
		}

		/// <summary>
		/// Runs EdgeDetection_All on a thread, taking five iconic inputs and one control tuple and
		/// returning one iconic object and one tuple.
		/// </summary>
		private void EdgeDetection_All_thread(HDevThread devThreadCB)
		{
			try
			{
				HObject cprimary = devThreadCB.GetInputIconicParamObject(0), cscreen_hole = devThreadCB.GetInputIconicParamObject(1);
				HObject code_edge = devThreadCB.GetInputIconicParamObject(2), crowprimary = devThreadCB.GetInputIconicParamObject(3);
				// HM_data is an output here, unlike in the Screen_each_column callbacks where slot
				// 5 supplies it as an input; the new HObject is replaced by the out argument.
				HObject models_temp = devThreadCB.GetInputIconicParamObject(4), HM_data = new HObject();
				// Here slot 5 is the only control input, so this layout is not interchangeable
				// with the Screen_each_column one.
				HTuple model_number_line = devThreadCB.GetInputCtrlParamTuple(5), primary_row = new HTuple();
				EdgeDetection_All(cprimary, cscreen_hole, code_edge, crowprimary, models_temp, out HM_data, model_number_line, out primary_row);
				devThreadCB.StoreOutputIconicParamObject(0, HM_data);
				// Output slots also number across kinds: the iconic HM_data takes 0 and the
				// primary_row tuple takes 1.
				devThreadCB.StoreOutputCtrlParamTuple(1, primary_row);
				devThreadCB.Exit();
				devThreadCB.Dispose();
			}
			catch (HalconException HDevExpDefaultException1)
			{
				bool IsDirectCall = devThreadCB.IsDirectCall();
				devThreadCB.Exit();
				devThreadCB.Dispose();
				if (IsDirectCall)
				{
					throw HDevExpDefaultException1;
				}
			}
		}

		/// <summary>
		/// Runs ScreenDetection_All on a thread with two iconic inputs, returning an iconic object
		/// in output slot 0 and a tuple in output slot 1.
		/// </summary>
		private void ScreenDetection_All_thread(HDevThread devThreadCB)
		{
			try
			{
				HObject crowscreen = devThreadCB.GetInputIconicParamObject(0), cscreen_find = devThreadCB.GetInputIconicParamObject(1);
				HObject mid_point_line = new HObject();
				HTuple screen_line_row = new HTuple();
				// mid_point_line and screen_line_row are overwritten by the out arguments, so
				// their initial empty values never reach the output slots.
				ScreenDetection_All(crowscreen, cscreen_find, out mid_point_line, out screen_line_row);
				devThreadCB.StoreOutputIconicParamObject(0, mid_point_line);
				devThreadCB.StoreOutputCtrlParamTuple(1, screen_line_row);
				devThreadCB.Exit();
				devThreadCB.Dispose();
			}
			catch (HalconException HDevExpDefaultException1)
			{
				// Failure handling matches the other callbacks: release the handle, then rethrow
				// only for a direct call.
				bool IsDirectCall = devThreadCB.IsDirectCall();
				devThreadCB.Exit();
				devThreadCB.Dispose();
				if (IsDirectCall)
				{
					throw HDevExpDefaultException1;
				}
			}
		}
	}
}
