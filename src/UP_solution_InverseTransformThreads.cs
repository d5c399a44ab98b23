/*
 * Three HDevThread callbacks wrap Inverse_transform so it can run through a HALCON device thread.
 * Each one reads an iconic input from slot 0 and a control tuple from slot 1, runs the transform,
 * and writes the corrected image and the homography matrix back to output slots 0 and 1. It then
 * exits and disposes the thread handle. The three methods have identical bodies.
 */
using HalconDotNet;

namespace Elrinia
{
    internal partial class UP_solution
    {
        public UP_solution()
        {
        }

        /// <summary>
        /// Takes its inputs from devThreadCB and returns its results through devThreadCB rather
        /// than through parameters or a return value.
        /// </summary>
        private void InverseTransformThread1(HDevThread devThreadCB)
        {
            // A HalconException still runs Exit and Dispose. It is rethrown only when IsDirectCall
            // reports a direct call; otherwise the exception is swallowed.
            try
            {
                HObject iconic = devThreadCB.GetInputIconicParamObject(0);
                // Index 1 follows the order of Inverse_transform's inputs, with the image first
                // and the tuple second.
                HTuple tuple = devThreadCB.GetInputCtrlParamTuple(1);
                HObject ho_ImageCorrected;
                HTuple ho_OutputHomMat2D;
                Inverse_transform(iconic, out ho_ImageCorrected, tuple,out ho_OutputHomMat2D);
                devThreadCB.StoreOutputIconicParamObject(0, ho_ImageCorrected);
                devThreadCB.StoreOutputCtrlParamTuple(1, ho_OutputHomMat2D);
                // Exit comes before Dispose on both the success path and the error path.
                devThreadCB.Exit(); devThreadCB.Dispose();
            }
            catch (HalconException ex) { bool b = devThreadCB.IsDirectCall(); devThreadCB.Exit(); devThreadCB.Dispose(); if (b) throw ex; }
        }

        /// <summary>
        /// Same steps as InverseTransformThread1.
        /// </summary>
        private void InverseTransformThread2(HDevThread devThreadCB)
        {
            try
            {
                HObject iconic = devThreadCB.GetInputIconicParamObject(0);
                HTuple tuple = devThreadCB.GetInputCtrlParamTuple(1);
                HObject ho_ImageCorrected;
                HTuple ho_OutputHomMat2D;
                Inverse_transform(iconic, out ho_ImageCorrected, tuple, out ho_OutputHomMat2D);
                devThreadCB.StoreOutputIconicParamObject(0, ho_ImageCorrected);
                devThreadCB.StoreOutputCtrlParamTuple(1, ho_OutputHomMat2D);
                devThreadCB.Exit(); devThreadCB.Dispose();
            }
            catch (HalconException ex) { bool b = devThreadCB.IsDirectCall(); devThreadCB.Exit(); devThreadCB.Dispose(); if (b) throw ex; }
        }

        /// <summary>
        /// Same steps as InverseTransformThread1.
        /// </summary>
        private void InverseTransformThread3(HDevThread devThreadCB)
        {
            try
            {
                HObject iconic = devThreadCB.GetInputIconicParamObject(0);
                HTuple tuple = devThreadCB.GetInputCtrlParamTuple(1);
                HObject ho_ImageCorrected;
                HTuple ho_OutputHomMat2D;
                Inverse_transform(iconic, out ho_ImageCorrected, tuple, out ho_OutputHomMat2D);
                devThreadCB.StoreOutputIconicParamObject(0, ho_ImageCorrected);
                devThreadCB.StoreOutputCtrlParamTuple(1, ho_OutputHomMat2D);
                devThreadCB.Exit(); devThreadCB.Dispose();
            }
            catch (HalconException ex) { bool b = devThreadCB.IsDirectCall(); devThreadCB.Exit(); devThreadCB.Dispose(); if (b) throw ex; }
        }
    }
}
