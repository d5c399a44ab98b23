/*
 * Finds defect regions inside the IR watermark area of a gray image and returns them as one
 * region. Extract_IR_defect widens the matched region, builds a bright mask from thresholds taken
 * from the global tuple ExpGetGlobalVar_IR_mean_gray (elements 0, 1 and 2), and cleans it up. It
 * then gathers candidates from four sources: mask parts outside the convex hulls of its opened
 * pieces, hull parts the mask leaves uncovered, dark patches inside the emphasized mask, and
 * bright spots. Area limits for these candidates come from ExpGetGlobalVar_IR_select_area
 * (elements 0 and 1). Both globals must hold those elements before the call. All intermediate
 * iconic and control objects are released on the normal path and on the exception path, and the
 * caller owns ho_IR_defect.
 */
using HalconDotNet;

namespace Elrinia
{
    /// <summary>
    ///   <para lang="zh-tw">影像處理</para>
    ///   <para lang="en">The Image Processing of this algorithm</para>
    /// </summary>
    internal partial class UP_solution
    {
        /// <summary>
        /// ho_IR_defect ends as a single unioned region. It is an empty region when no mask
        /// component of at least 2000 pixels survives. When the inner mask is dark (mean below 60),
        /// only bright spots can contribute. Each intermediate starts as an empty object so that
        /// the Dispose call before every reassignment is valid.
        /// </summary>
        public void Extract_IR_defect(HObject ho_pre_image, HObject ho_match_IR_region, out HObject ho_IR_defect)
        {

            // Local iconic variables 

            HObject ho_RegionDilation11, ho_ImageReduced11, ho_CanbeDefeat, ho_bTemp;
            HObject ho_Region = null;
            HObject ho_RegionUnion3, ho_ConnectedRegions6;
            HObject ho_RegionErosion1 = null, ho_RegionTrans = null, ho_RegionDifference3 = null;
            HObject ho_ConnectedRegions7 = null, ho_SelectedRegions7 = null, ho_RegionDifference4 = null;
            HObject ho_RegionOpening = null, ho_ConnectedRegions8 = null, ho_SelectedRegions8 = null;
            HObject ho_RegionUnion4 = null, ho_ImageReduced = null, ho_RegionErosion = null;
            HObject ho_RegionDifference2 = null, ho_ImageEmphasize = null, ho_RegionErosion2 = null;
            HObject ho_ImageReduced2 = null, ho_RegionErosion3 = null, ho_ImageReduced4 = null;
            HObject ho_DarkRegion1 = null, ho_DarkRegion2 = null, ho_RegionUnion5 = null;
            HObject ho_ConnectedRegions9 = null, ho_RegionClosing = null, ho_SelectedRegions9 = null;
            HObject ho_RegionFillUp = null, ho_FillUpUnion = null, ho_ImageReduced7 = null;
            HObject ho_BrightRegion = null, ho_ConnectedRegions10 = null, ho_RegionDifference1 = null;
            HObject ho_SelectedRegions10 = null, ho_RegionFillUp1 = null, ho_BrightDefect = null;
            HObject ho_ConnectedRegions11 = null, ho_SelectedRegions11 = null, ho_RegionUnion7 = null;

            // Local control variables 

            HTuple hv_value = new HTuple(), hv_Mean = new HTuple();
            HTuple hv_Deviation = new HTuple(), hv_Area = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Area1 = new HTuple(), hv_Row1 = new HTuple();
            HTuple hv_Column1 = new HTuple(), hv_Row2 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_Phi = new HTuple();
            HTuple hv_Length1 = new HTuple(), hv_Length2 = new HTuple();
            HTuple hv_MeanLength = new HTuple(), hv_Mean1 = new HTuple();
            HTuple hv_Deviation1 = new HTuple(), hv_Max = new HTuple();
            HTuple hv_Min = new HTuple(), hv_value1 = new HTuple();
            HTuple hv_Radius = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_IR_defect);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation11);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced11);
            HOperatorSet.GenEmptyObj(out ho_CanbeDefeat);
            HOperatorSet.GenEmptyObj(out ho_bTemp);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion3);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions6);
            HOperatorSet.GenEmptyObj(out ho_RegionErosion1);
            HOperatorSet.GenEmptyObj(out ho_RegionTrans);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference3);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions7);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions7);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference4);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions8);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions8);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion4);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_RegionErosion);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference2);
            HOperatorSet.GenEmptyObj(out ho_ImageEmphasize);
            HOperatorSet.GenEmptyObj(out ho_RegionErosion2);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced2);
            HOperatorSet.GenEmptyObj(out ho_RegionErosion3);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced4);
            HOperatorSet.GenEmptyObj(out ho_DarkRegion1);
            HOperatorSet.GenEmptyObj(out ho_DarkRegion2);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion5);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions9);
            HOperatorSet.GenEmptyObj(out ho_RegionClosing);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions9);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_FillUpUnion);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced7);
            HOperatorSet.GenEmptyObj(out ho_BrightRegion);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions10);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions10);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp1);
            HOperatorSet.GenEmptyObj(out ho_BrightDefect);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions11);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions11);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion7);
            try
            {
                //get IR watermark
                ho_RegionDilation11.Dispose();
                // Widening the match by 10.5 pixels lets the later thresholds catch bright pixels
                // just outside the matched outline.
                HOperatorSet.DilationCircle(ho_match_IR_region, out ho_RegionDilation11, 10.5);
                ho_ImageReduced11.Dispose();
                HOperatorSet.ReduceDomain(ho_pre_image, ho_RegionDilation11, out ho_ImageReduced11
                    );
                hv_value.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The first cut sits 20 gray levels above element 1 of the mean-gray tuple.
                    // HDevDisposeHelper releases the temporary tuples made by TupleSelect and the
                    // addition. For example, element 1 = 180 gives 200.
                    hv_value = ExpGetGlobalVar_IR_mean_gray()
            .TupleSelect(1) + 20;
                }
                // Clamps the cut to the 8-bit range. For example, element 1 = 240 gives 260, which
                // becomes 255, so only saturated pixels pass.
                if ((int)(new HTuple(hv_value.TupleGreater(255))) != 0)
                {
                    hv_value.Dispose();
                    hv_value = 255;
                }
                //需要鎖 CanbeDefeat 區域
                ho_CanbeDefeat.Dispose();
                // CanbeDefeat holds every pixel at or above the cut in the widened area. These are
                // the over-bright spots that would otherwise skew the scaling below.
                HOperatorSet.Threshold(ho_ImageReduced11, out ho_CanbeDefeat, hv_value, 255);
                //求抓到的區域灰階平均值
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                HOperatorSet.Intensity(ho_CanbeDefeat, ho_ImageReduced11, out hv_Mean, out hv_Deviation);
                //求抓到的區域面積
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                // Area is checked because painting is only done when the over-bright set actually
                // has pixels.
                HOperatorSet.AreaCenter(ho_CanbeDefeat, out hv_Area, out hv_Row, out hv_Column);
                if ((int)(new HTuple(hv_Area.TupleGreater(0))) != 0)
                {
                    HObject ExpTmpOutVar_0;
                    // Overwrites the over-bright pixels with their own mean gray. Every other
                    // pixel lies below the cut, so the image maximum drops to that mean. This step
                    // must come before ScaleImageMax; otherwise isolated hot pixels would set the
                    // top of the stretch.
                    HOperatorSet.PaintRegion(ho_CanbeDefeat, ho_ImageReduced11, out ExpTmpOutVar_0,
                        hv_Mean, "fill");
                    ho_ImageReduced11.Dispose();
                    ho_ImageReduced11 = ExpTmpOutVar_0;
                }
                {
                    HObject ExpTmpOutVar_0;
                    // Stretches the reduced image's gray range to 0..255. A fixed global threshold
                    // then behaves the same across images with different brightness.
                    HOperatorSet.ScaleImageMax(ho_ImageReduced11, out ExpTmpOutVar_0);
                    ho_ImageReduced11.Dispose();
                    ho_ImageReduced11 = ExpTmpOutVar_0;
                }
                using (new HDevDisposeHelper())
                {
                    ho_bTemp.Dispose();
                    // Marks the stretched pixels at or above element 1 of the mean-gray tuple as
                    // the raw watermark mask.
                    HOperatorSet.Threshold(ho_ImageReduced11, out ho_bTemp, ExpGetGlobalVar_IR_mean_gray()
                  .TupleSelect(1), 255);
                }

                //ho_CanbeDefeat 取的區域有大有小 需要統一
                {
                    HObject ExpTmpOutVar_0;
                    // A 3.5-pixel closing joins nearby fragments of the mask so that pieces of
                    // very different size merge before union and hole filling.
                    HOperatorSet.ClosingCircle(ho_bTemp, out ExpTmpOutVar_0, 3.5);
                    ho_bTemp.Dispose();
                    ho_bTemp = ExpTmpOutVar_0;
                }
                //合併多個mask
                ho_RegionUnion3.Dispose();
                HOperatorSet.Union1(ho_bTemp, out ho_RegionUnion3);
                //一些有問題的camber 中間有黑洞出現 需要將其填平
                {
                    HObject ExpTmpOutVar_0;
                    // Filling holes makes dark spots enclosed by the mask part of it. The hull and
                    // dark-patch steps below rely on this.
                    HOperatorSet.FillUp(ho_RegionUnion3, out ExpTmpOutVar_0);
                    ho_RegionUnion3.Dispose();
                    ho_RegionUnion3 = ExpTmpOutVar_0;
                }
                //篩出較小的區域
                ho_ConnectedRegions6.Dispose();
                // Splits the filled mask into components, keeps those with area of at least 2000
                // pixels, and reunites them, so small specks never start the defect search.
                HOperatorSet.Connection(ho_RegionUnion3, out ho_ConnectedRegions6);
                ho_RegionUnion3.Dispose();
                HOperatorSet.SelectShape(ho_ConnectedRegions6, out ho_RegionUnion3, "area",
                    "and", 2000, 20000000000000);
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.Union1(ho_RegionUnion3, out ExpTmpOutVar_0);
                    ho_RegionUnion3.Dispose();
                    ho_RegionUnion3 = ExpTmpOutVar_0;
                }
                //RegionUnion 有可能包含多個個/1個個區域
                //如果沒東西  Area=0
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                // After Union1 this is one region, so Area1 is a single value and is 0 when
                // nothing survived. The else branch then returns an empty region.
                HOperatorSet.AreaCenter(ho_RegionUnion3, out hv_Area1, out hv_Row1, out hv_Column1
                    );
                if ((int)(new HTuple(hv_Area1.TupleGreater(0))) != 0)
                {
                    hv_Row2.Dispose();
                    hv_Column2.Dispose();
                    hv_Phi.Dispose();
                    hv_Length1.Dispose();
                    hv_Length2.Dispose();
                    // Length2 is half the short side of the smallest rotated rectangle around the
                    // mask. It sets the scale of the opening that follows.
                    HOperatorSet.SmallestRectangle2(ho_RegionUnion3, out hv_Row2, out hv_Column2,
                        out hv_Phi, out hv_Length1, out hv_Length2);
                    hv_MeanLength.Dispose();
                    HOperatorSet.TupleMean(hv_Length2, out hv_MeanLength);
                    using (new HDevDisposeHelper())
                    {
                        ho_RegionErosion1.Dispose();
                        // The opening radius is 20% of that half-width. For example, Length2 = 50
                        // gives radius 10, which strips parts narrower than about 20 pixels and
                        // leaves the bulk of the watermark.
                        HOperatorSet.OpeningCircle(ho_RegionUnion3, out ho_RegionErosion1, hv_MeanLength * 0.2);
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Connection(ho_RegionErosion1, out ExpTmpOutVar_0);
                        ho_RegionErosion1.Dispose();
                        ho_RegionErosion1 = ExpTmpOutVar_0;
                    }
                    //shape_trans 需要投影成多邊形才可以做拓樸關係
                    ho_RegionTrans.Dispose();
                    // Each opened component is replaced by its convex hull. The hulls are then
                    // unioned so the two differences below compare one hull region against the
                    // mask.
                    HOperatorSet.ShapeTrans(ho_RegionErosion1, out ho_RegionTrans, "convex");
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union1(ho_RegionTrans, out ExpTmpOutVar_0);
                        ho_RegionTrans.Dispose();
                        ho_RegionTrans = ExpTmpOutVar_0;
                    }
                    //除去 Convex 面積
                    ho_RegionDifference3.Dispose();
                    // Mask minus hull keeps what sticks out beyond the convex shape of the opened
                    // bulk. A 3.5-pixel opening then removes thin slivers left along the hull
                    // edge.
                    HOperatorSet.Difference(ho_RegionUnion3, ho_RegionTrans, out ho_RegionDifference3
                        );
                    ho_Region.Dispose();
                    HOperatorSet.OpeningCircle(ho_RegionDifference3, out ho_Region, 3.5);
                    //找出各個區域
                    ho_ConnectedRegions7.Dispose();
                    HOperatorSet.Connection(ho_Region, out ho_ConnectedRegions7);
                    using (new HDevDisposeHelper())
                    {
                        ho_SelectedRegions7.Dispose();
                        // A component is kept only when its inner radius is between 1.5 and 1000
                        // and its area is at least element 0 of the select-area tuple. Both
                        // conditions must hold, because of "and".
                        HOperatorSet.SelectShape(ho_ConnectedRegions7, out ho_SelectedRegions7, new HTuple("inner_radius").TupleConcat(
                            "area"), "and", new HTuple(1.5).TupleConcat(ExpGetGlobalVar_IR_select_area()
                            .TupleSelect(0)), new HTuple(1000).TupleConcat(100000000000L));
                    }
                    //除去 hole面積
                    ho_RegionDifference4.Dispose();
                    // Hull minus mask gives the areas inside the convex outline that the mask
                    // fails to cover, such as notches or bites in the watermark. They get the same
                    // opening and filter as the protrusions.
                    HOperatorSet.Difference(ho_RegionTrans, ho_RegionUnion3, out ho_RegionDifference4
                        );
                    ho_RegionOpening.Dispose();
                    HOperatorSet.OpeningCircle(ho_RegionDifference4, out ho_RegionOpening, 3.5);
                    ho_ConnectedRegions8.Dispose();
                    HOperatorSet.Connection(ho_RegionOpening, out ho_ConnectedRegions8);
                    using (new HDevDisposeHelper())
                    {
                        ho_SelectedRegions8.Dispose();
                        HOperatorSet.SelectShape(ho_ConnectedRegions8, out ho_SelectedRegions8, new HTuple("inner_radius").TupleConcat(
                            "area"), "and", new HTuple(1.5).TupleConcat(ExpGetGlobalVar_IR_select_area()
                            .TupleSelect(0)), new HTuple(1000).TupleConcat(100000000000L));
                    }
                    ho_RegionUnion4.Dispose();
                    // ConcatObj keeps the protrusion and notch candidates as separate objects in
                    // RegionUnion4. They are unioned only at the end.
                    HOperatorSet.ConcatObj(ho_SelectedRegions7, ho_SelectedRegions8, out ho_RegionUnion4
                        );
                    //用final mask 將抓到的區域框出 並減少 threshold 造成區域不完整的現象
                    ho_ImageReduced.Dispose();
                    // The unstretched image, limited to the final mask, is used by the brightness
                    // check and the bright-defect threshold that follow.
                    HOperatorSet.ReduceDomain(ho_pre_image, ho_RegionUnion3, out ho_ImageReduced
                        );
                    //當有稍微黑一點的影像影響抓取區域
                    ho_RegionErosion.Dispose();
                    // Eroding the mask by 20.5 pixels measures the mean gray away from its border,
                    // so the edge falloff does not pull the value down.
                    HOperatorSet.ErosionCircle(ho_RegionUnion3, out ho_RegionErosion, 20.5);
                    hv_Mean1.Dispose();
                    hv_Deviation1.Dispose();
                    HOperatorSet.Intensity(ho_RegionErosion, ho_ImageReduced, out hv_Mean1, out hv_Deviation1);
                    // A mean below 60 marks a dark watermark. In that case both the dark-patch
                    // result and the hull candidates are emptied, and only bright spots found
                    // later can form the output.
                    if ((int)(new HTuple(hv_Mean1.TupleLess(60))) != 0)
                    {
                        ho_RegionDifference2.Dispose();
                        HOperatorSet.GenEmptyRegion(out ho_RegionDifference2);
                        ho_RegionUnion4.Dispose();
                        HOperatorSet.GenEmptyRegion(out ho_RegionUnion4);
                    }
                    else
                    {
                        ho_ImageEmphasize.Dispose();
                        // Emphasize with a 9 by 9 mask and factor 5 boosts local contrast, so
                        // faint dark patches separate from their surroundings.
                        HOperatorSet.Emphasize(ho_ImageReduced, out ho_ImageEmphasize, 9, 9, 5);
                        hv_Max.Dispose();
                        hv_Max = 30.5;
                        ho_RegionErosion2.Dispose();
                        // Two inner bands are cut from the emphasized image. One is eroded by 30.5
                        // pixels; the other by 30.5 - 25 = 5.5 pixels, which reaches closer to the
                        // corners.
                        HOperatorSet.ErosionCircle(ho_RegionUnion3, out ho_RegionErosion2, hv_Max);
                        ho_ImageReduced2.Dispose();
                        HOperatorSet.ReduceDomain(ho_ImageEmphasize, ho_RegionErosion2, out ho_ImageReduced2
                            );
                        using (new HDevDisposeHelper())
                        {
                            ho_RegionErosion3.Dispose();
                            HOperatorSet.ErosionCircle(ho_RegionUnion3, out ho_RegionErosion3, hv_Max - 25);
                        }

                        ho_ImageReduced4.Dispose();
                        HOperatorSet.ReduceDomain(ho_ImageEmphasize, ho_RegionErosion3, out ho_ImageReduced4
                            );
                        hv_Min.Dispose();
                        using (new HDevDisposeHelper())
                        {
                            // Min becomes the smaller of elements 0 and 1 of the mean-gray tuple.
                            // For example, element 0 = 90 and element 1 = 70 give 70.
                            hv_Min = ExpGetGlobalVar_IR_mean_gray()
                      .TupleSelect(0);
                        }
                        if ((int)(new HTuple(hv_Min.TupleGreater(ExpGetGlobalVar_IR_mean_gray()
                            .TupleSelect(1)))) != 0)
                        {
                            hv_Min.Dispose();
                            using (new HDevDisposeHelper())
                            {
                                hv_Min = ExpGetGlobalVar_IR_mean_gray()
                          .TupleSelect(1);
                            }
                        }
                        ho_DarkRegion1.Dispose();
                        // Pixels at or below Min in each inner band count as dark. The two results
                        // are unioned into one region.
                        HOperatorSet.Threshold(ho_ImageReduced2, out ho_DarkRegion1, 0, hv_Min);
                        //角落部分較難抓也需抓出
                        ho_DarkRegion2.Dispose();
                        HOperatorSet.Threshold(ho_ImageReduced4, out ho_DarkRegion2, 0, hv_Min);
                        ho_RegionUnion5.Dispose();
                        HOperatorSet.Union2(ho_DarkRegion1, ho_DarkRegion2, out ho_RegionUnion5
                            );
                        {
                            HObject ExpTmpOutVar_0;
                            HOperatorSet.Union1(ho_RegionUnion5, out ExpTmpOutVar_0);
                            ho_RegionUnion5.Dispose();
                            ho_RegionUnion5 = ExpTmpOutVar_0;
                        }
                        //找出多餘的區域(source:頂上缺陷) 需避免過暗的灰階被抓取
                        //並將區域連通
                        ho_ConnectedRegions9.Dispose();
                        // Each dark component is closed by 10 pixels on its own, and components
                        // under 36 pixels are dropped. A second closing of 20 then merges what is
                        // left into solid patches.
                        HOperatorSet.Connection(ho_RegionUnion5, out ho_ConnectedRegions9);
                        ho_RegionClosing.Dispose();
                        HOperatorSet.ClosingCircle(ho_ConnectedRegions9, out ho_RegionClosing, 10);
                        ho_SelectedRegions9.Dispose();
                        HOperatorSet.SelectShape(ho_RegionClosing, out ho_SelectedRegions9, "area",
                            "and", 36, 5000000000);
                        {
                            HObject ExpTmpOutVar_0;
                            HOperatorSet.ClosingCircle(ho_SelectedRegions9, out ExpTmpOutVar_0, 20);
                            ho_SelectedRegions9.Dispose();
                            ho_SelectedRegions9 = ExpTmpOutVar_0;
                        }
                        ho_RegionFillUp.Dispose();
                        // Fill-up makes each patch solid. The union of all patches limits the
                        // emphasized image for the bright check that follows.
                        HOperatorSet.FillUp(ho_SelectedRegions9, out ho_RegionFillUp);
                        ho_FillUpUnion.Dispose();
                        HOperatorSet.Union1(ho_RegionFillUp, out ho_FillUpUnion);
                        ho_ImageReduced7.Dispose();
                        HOperatorSet.ReduceDomain(ho_ImageEmphasize, ho_FillUpUnion, out ho_ImageReduced7
                            );
                        ho_BrightRegion.Dispose();
                        // Pixels from 200 to 255 inside the dark patches are bright cores. Only
                        // cores with an inner radius of at least 1.5 are kept, which drops
                        // one-pixel specks.
                        HOperatorSet.Threshold(ho_ImageReduced7, out ho_BrightRegion, 200, 255);
                        ho_ConnectedRegions10.Dispose();
                        HOperatorSet.Connection(ho_BrightRegion, out ho_ConnectedRegions10);
                        ho_BrightRegion.Dispose();
                        HOperatorSet.SelectShape(ho_ConnectedRegions10, out ho_BrightRegion, "inner_radius",
                            "and", 1.5, 5000);
                        ho_RegionDifference1.Dispose();
                        // Removing the bright cores from each filled patch punches holes where
                        // cores lay. Patches with at least one hole are therefore exactly those
                        // that surround a bright core.
                        HOperatorSet.Difference(ho_RegionFillUp, ho_BrightRegion, out ho_RegionDifference1
                            );
                        ho_SelectedRegions10.Dispose();
                        HOperatorSet.SelectShape(ho_RegionDifference1, out ho_SelectedRegions10, "holes_num",
                            "and", 1, 100000);
                        ho_RegionFillUp1.Dispose();
                        HOperatorSet.FillUp(ho_SelectedRegions10, out ho_RegionFillUp1);

                        ho_RegionDifference2.Dispose();
                        // Those patches are filled and subtracted from the closed dark patches.
                        // Dark rings around bright spots are discarded, and the remaining dark
                        // areas become the candidates in RegionDifference2.
                        HOperatorSet.Difference(ho_SelectedRegions9, ho_RegionFillUp1, out ho_RegionDifference2);
                    }

                    hv_value1.Dispose();
                    using (new HDevDisposeHelper())
                    {
                        // The bright-defect cut is element 2 of the mean-gray tuple. It is forced
                        // to 255 when it lies below element 1 or above 255. For example, element 1
                        // = 70 and element 2 = 50 give 255.
                        hv_value1 = ExpGetGlobalVar_IR_mean_gray()
                  .TupleSelect(2);
                    }
                    if ((int)((new HTuple(hv_value1.TupleLess(ExpGetGlobalVar_IR_mean_gray().TupleSelect(
                        1)))).TupleOr(new HTuple(hv_value1.TupleGreater(255)))) != 0)
                    {
                        hv_value1.Dispose();
                        hv_value1 = 255;
                    }
                    ho_BrightDefect.Dispose();
                    // The threshold runs on the unstretched masked image. Components with an inner
                    // radius under 1.5 are dropped.
                    HOperatorSet.Threshold(ho_ImageReduced, out ho_BrightDefect, hv_value1, 255);
                    ho_ConnectedRegions11.Dispose();
                    HOperatorSet.Connection(ho_BrightDefect, out ho_ConnectedRegions11);
                    ho_BrightDefect.Dispose();
                    HOperatorSet.SelectShape(ho_ConnectedRegions11, out ho_BrightDefect, "inner_radius",
                        "and", 1.5, 10000000);
                    ho_SelectedRegions11.Dispose();
                    // Dark candidates and bright spots are pooled. Connection then splits any
                    // multi-part object, so the area filter judges each piece on its own.
                    HOperatorSet.ConcatObj(ho_RegionDifference2, ho_BrightDefect, out ho_SelectedRegions11);
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Connection(ho_SelectedRegions11, out ExpTmpOutVar_0);
                        ho_SelectedRegions11.Dispose();
                        ho_SelectedRegions11 = ExpTmpOutVar_0;
                    }
                    //抓取移除較小的面積
                    using (new HDevDisposeHelper())
                    {
                        HObject ExpTmpOutVar_0;
                        // Pieces smaller than element 1 of the select-area tuple are removed. This
                        // second area limit applies only to dark and bright candidates; the hull
                        // candidates were filtered by element 0.
                        HOperatorSet.SelectShape(ho_SelectedRegions11, out ExpTmpOutVar_0, "area",
                            "and", ExpGetGlobalVar_IR_select_area().TupleSelect(1), 50000000000000000);
                        ho_SelectedRegions11.Dispose();
                        ho_SelectedRegions11 = ExpTmpOutVar_0;
                    }
                    ho_RegionUnion7.Dispose();
                    // The hull candidates join the rest and are unioned into one region.
                    HOperatorSet.ConcatObj(ho_RegionUnion4, ho_SelectedRegions11, out ho_RegionUnion7);
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union1(ho_RegionUnion7, out ExpTmpOutVar_0);
                        ho_RegionUnion7.Dispose();
                        ho_RegionUnion7 = ExpTmpOutVar_0;
                    }
                    hv_Radius.Dispose();
                    hv_Radius = 1.5;
                    //避免mask 太接近變形部位 可能有擾動的變異
                    ho_IR_defect.Dispose();
                    // A 1.5-pixel dilation gives the result a small margin, and the final Union1
                    // ensures ho_IR_defect is a single region object.
                    HOperatorSet.DilationCircle(ho_RegionUnion7, out ho_IR_defect, hv_Radius);
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.Union1(ho_IR_defect, out ExpTmpOutVar_0);
                        ho_IR_defect.Dispose();
                        ho_IR_defect = ExpTmpOutVar_0;
                    }
                }
                else
                {
                    ho_IR_defect.Dispose();
                    HOperatorSet.GenEmptyRegion(out ho_IR_defect);
                }
                // Normal-path cleanup releases every intermediate but leaves ho_IR_defect alone,
                // because the caller takes ownership of it.
                ho_RegionDilation11.Dispose();
                ho_ImageReduced11.Dispose();
                ho_CanbeDefeat.Dispose();
                ho_bTemp.Dispose();
                ho_Region.Dispose();
                ho_RegionUnion3.Dispose();
                ho_ConnectedRegions6.Dispose();
                ho_RegionErosion1.Dispose();
                ho_RegionTrans.Dispose();
                ho_RegionDifference3.Dispose();
                ho_ConnectedRegions7.Dispose();
                ho_SelectedRegions7.Dispose();
                ho_RegionDifference4.Dispose();
                ho_RegionOpening.Dispose();
                ho_ConnectedRegions8.Dispose();
                ho_SelectedRegions8.Dispose();
                ho_RegionUnion4.Dispose();
                ho_ImageReduced.Dispose();
                ho_RegionErosion.Dispose();
                ho_RegionDifference2.Dispose();
                ho_ImageEmphasize.Dispose();
                ho_RegionErosion2.Dispose();
                ho_ImageReduced2.Dispose();
                ho_RegionErosion3.Dispose();
                ho_ImageReduced4.Dispose();
                ho_DarkRegion1.Dispose();
                ho_DarkRegion2.Dispose();
                ho_RegionUnion5.Dispose();
                ho_ConnectedRegions9.Dispose();
                ho_RegionClosing.Dispose();
                ho_SelectedRegions9.Dispose();
                ho_RegionFillUp.Dispose();
                ho_FillUpUnion.Dispose();
                ho_ImageReduced7.Dispose();
                ho_BrightRegion.Dispose();
                ho_ConnectedRegions10.Dispose();
                ho_RegionDifference1.Dispose();
                ho_SelectedRegions10.Dispose();
                ho_RegionFillUp1.Dispose();
                ho_BrightDefect.Dispose();
                ho_ConnectedRegions11.Dispose();
                ho_SelectedRegions11.Dispose();
                ho_RegionUnion7.Dispose();

                hv_value.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_MeanLength.Dispose();
                hv_Mean1.Dispose();
                hv_Deviation1.Dispose();
                hv_Max.Dispose();
                hv_Min.Dispose();
                hv_value1.Dispose();
                hv_Radius.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The exception path releases the same intermediates before rethrowing.
                // ho_IR_defect is not released and holds whatever was last assigned to it.
                ho_RegionDilation11.Dispose();
                ho_ImageReduced11.Dispose();
                ho_CanbeDefeat.Dispose();
                ho_bTemp.Dispose();
                ho_Region.Dispose();
                ho_RegionUnion3.Dispose();
                ho_ConnectedRegions6.Dispose();
                ho_RegionErosion1.Dispose();
                ho_RegionTrans.Dispose();
                ho_RegionDifference3.Dispose();
                ho_ConnectedRegions7.Dispose();
                ho_SelectedRegions7.Dispose();
                ho_RegionDifference4.Dispose();
                ho_RegionOpening.Dispose();
                ho_ConnectedRegions8.Dispose();
                ho_SelectedRegions8.Dispose();
                ho_RegionUnion4.Dispose();
                ho_ImageReduced.Dispose();
                ho_RegionErosion.Dispose();
                ho_RegionDifference2.Dispose();
                ho_ImageEmphasize.Dispose();
                ho_RegionErosion2.Dispose();
                ho_ImageReduced2.Dispose();
                ho_RegionErosion3.Dispose();
                ho_ImageReduced4.Dispose();
                ho_DarkRegion1.Dispose();
                ho_DarkRegion2.Dispose();
                ho_RegionUnion5.Dispose();
                ho_ConnectedRegions9.Dispose();
                ho_RegionClosing.Dispose();
                ho_SelectedRegions9.Dispose();
                ho_RegionFillUp.Dispose();
                ho_FillUpUnion.Dispose();
                ho_ImageReduced7.Dispose();
                ho_BrightRegion.Dispose();
                ho_ConnectedRegions10.Dispose();
                ho_RegionDifference1.Dispose();
                ho_SelectedRegions10.Dispose();
                ho_RegionFillUp1.Dispose();
                ho_BrightDefect.Dispose();
                ho_ConnectedRegions11.Dispose();
                ho_SelectedRegions11.Dispose();
                ho_RegionUnion7.Dispose();

                hv_value.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_MeanLength.Dispose();
                hv_Mean1.Dispose();
                hv_Deviation1.Dispose();
                hv_Max.Dispose();
                hv_Min.Dispose();
                hv_value1.Dispose();
                hv_Radius.Dispose();

                throw HDevExpDefaultException;
            }
        }

    }
}
