/*
 * Two HALCON routines remove line-shaped marks from a gray image. Each finds the lines with
 * thresholds and morphology, builds a band-shaped mask around them, fills the masked pixels with
 * gray-morphology values and pastes those into a new image. The first routine takes a two-element
 * array of gray limits. It looks for long dark components inside the largest concavity of the
 * biggest dark area, and it also returns the mask it repainted. The second uses fixed limits and
 * fits one rotated band to flat components found away from a large dark area. When too little line
 * area is found, or a HALCON error occurs during processing, either routine returns the input
 * image object itself instead of a new image. Locals are disposed before each return and before
 * the outer handlers rethrow.
 */
using HalconDotNet;
namespace Elrinia
{
    /// <summary>
    /// Holds no fields, so its two methods share no state and can be called in any order on any
    /// image.
    /// </summary>
    class Preprocess_image
    {
        #region public void overpaint_MID_lines(HObject ho_Image, int[] overpaint_ink_line, out HObject ho_Image_NoNoise, out HObject ho_Region_Remove)
        /// <summary>
        /// Writes the repainted image to ho_Image_NoNoise and the repainted mask to
        /// ho_Region_Remove. overpaint_ink_line[0] is the upper gray limit for finding the large
        /// dark area, and overpaint_ink_line[1] is the upper limit for finding the lines inside it.
        /// On the early-return and inner-error paths, ho_Image_NoNoise is the same object as
        /// ho_Image. The caller must then not dispose both objects independently.
        /// </summary>
        public void overpaint_MID_lines(HObject ho_Image,int[]overpaint_ink_line, out HObject ho_Image_NoNoise, out HObject ho_Region_Remove)

        {
            // Iconic intermediates; each is disposed just before an operator writes a new value
            // into it, so a reassignment never drops a live object.
            HObject ho_Rectangle = null, ho_ImageReduced = null;
            HObject ho_Regions = null, ho_ConnectedRegions = null, ho_RegionOpening = null;
            HObject ho_SelectedRegions = null, ho_RegionConvex = null;
            HObject ho_RegionDifference = null, ho_ConnectedRegions1 = null;
            HObject ho_SelectedRegions1 = null, ho_RegionErosion = null, ho_Regions1 = null;
            HObject ho_ConnectedRegions2 = null, ho_SelectedRegions2 = null;
            HObject ho_SelectedRegions3 = null, ho_RegionDifference1 = null;
            HObject ho_SelectedRegions4 = null, ho_RegionDilation = null;
            HObject ho_SelectedRegions5 = null, ho_Rectangle1 = null;
            HObject ho_RegionIntersection = null, ho_Rectangle2 = null;
            HObject ho_RegionLines2 = null, ho_RegionErosion2 = null;
            HObject ho_ImageReduced3 = null, ho_ImageGrayclosed3 = null;
            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            // Control tuples hold areas, centers and rectangle parameters; hv_Number, hv_Number3
            // and hv_Number4 are 0/1 flags that decide which pair of band shapes is joined into
            // the final mask.
            HTuple hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Area_Max = new HTuple();
            HTuple hv_Area2 = new HTuple(), hv_Row2 = new HTuple();
            HTuple hv_Column2 = new HTuple(), hv_Area2_Max = new HTuple();
            HTuple hv_Area1 = new HTuple(), hv_Row1 = new HTuple();
            HTuple hv_Column1 = new HTuple(), hv_Area1_Max = new HTuple();
            HTuple hv_Area3 = new HTuple(), hv_Row3 = new HTuple();
            HTuple hv_Column3 = new HTuple(), hv_Area3_Max = new HTuple();
            HTuple hv_Row31 = new HTuple(), hv_Column31 = new HTuple();
            HTuple hv_Phi3 = new HTuple(), hv_Length31 = new HTuple();
            HTuple hv_Length32 = new HTuple();
            HTuple hv_Row41 = new HTuple(), hv_Column41 = new HTuple();
            HTuple hv_Phi4 = new HTuple(), hv_Length41 = new HTuple();
            HTuple hv_Length42 = new HTuple();
            HTuple hv_Phi3_n = new HTuple(), hv_Phi4_n = new HTuple();
            HTuple hv_Number = new HTuple();
            HTuple hv_Number3 = new HTuple(), hv_Number4 = new HTuple();
            HTuple hv_Row311 = new HTuple(), hv_Column311 = new HTuple();
            HTuple hv_Row312 = new HTuple(), hv_Column312 = new HTuple();
            HTuple hv_Row411 = new HTuple(), hv_Column411 = new HTuple();
            HTuple hv_Row412 = new HTuple(), hv_Column412 = new HTuple();
            HTuple hv_Area4 = new HTuple(), hv_Row4 = new HTuple();
            HTuple hv_Column4 = new HTuple();
            HTuple hv_Exception = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionConvex);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_RegionErosion);
            HOperatorSet.GenEmptyObj(out ho_Regions1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions3);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions4);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions5);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            HOperatorSet.GenEmptyObj(out ho_Rectangle2);
            HOperatorSet.GenEmptyObj(out ho_RegionLines2);
            HOperatorSet.GenEmptyObj(out ho_RegionErosion2);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced3);
            HOperatorSet.GenEmptyObj(out ho_ImageGrayclosed3);
            HOperatorSet.GenEmptyObj(out ho_Image_NoNoise);
            HOperatorSet.GenEmptyObj(out ho_Region_Remove);
            try
            {
                // The outputs are reset to empty objects, so a caller gets an empty
                // ho_Region_Remove when the method leaves through the early return or the inner
                // catch.
                ho_Image_NoNoise.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Image_NoNoise);
                ho_Region_Remove.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Region_Remove);
                // The array must have at least two elements. A shorter array throws
                // IndexOutOfRangeException here, and the HalconException handlers below do not
                // catch it.
                int overpaint_ink_line_min = overpaint_ink_line[0];
                int overpaint_ink_line_max = overpaint_ink_line[1];
                
                // The limits are wrapped as HTuple values because Threshold takes tuple bounds.
                HTuple overpaint_ink_line_mintup = (HTuple)overpaint_ink_line_min;
                HTuple overpaint_ink_line_maxtup = (HTuple)overpaint_ink_line_max;
                    // Any HalconException raised while processing is caught below. In that case
                    // the input image is returned unchanged instead of failing the call.
                    try
                    {
                        hv_Width.Dispose();hv_Height.Dispose();
                    HOperatorSet.GetImageSize(ho_Image,out hv_Width, out hv_Height);

              
                    // The helper disposes the temporary tuples created by expressions such as
                    // hv_Height-100 when the block ends.
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_Rectangle.Dispose();
                        // The search area excludes a 100-pixel border on every side. Example: for
                        // a 3000-wide, 2000-high image, the rectangle covers rows 100 to 1900 and
                        // columns 100 to 2900.
                        HOperatorSet.GenRectangle1(out ho_Rectangle, 
                            (HTuple)100, (HTuple)100, hv_Height-100, hv_Width - 100);
                    }
                    ho_ImageReduced.Dispose();
                    HOperatorSet.ReduceDomain(ho_Image, ho_Rectangle, out ho_ImageReduced
                        );
                    ho_Regions.Dispose();
                    // Keeps pixels from gray 0 up to the first limit, both inclusive, and only
                    // inside the bordered rectangle.
                    HOperatorSet.Threshold(ho_ImageReduced, out ho_Regions, 0, overpaint_ink_line_mintup
                        );
                    ho_ConnectedRegions.Dispose();
                    HOperatorSet.Connection(ho_Regions, out ho_ConnectedRegions);
                    ho_RegionOpening.Dispose();
                    // An opening with radius 100 removes every part into which a disc about 201
                    // pixels across does not fit. Thin dark lines and small specks therefore drop
                    // out, and only broad dark areas survive.
                    HOperatorSet.OpeningCircle(ho_ConnectedRegions, out ho_RegionOpening,
                        100);
                    hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    
                    HOperatorSet.AreaCenter(ho_RegionOpening, out hv_Area, out hv_Row, 
                        out hv_Column);
                    hv_Area_Max.Dispose();
                    // The largest area among the opened components becomes the lower bound of the
                    // selection below. Selecting area >= max keeps only the biggest component, or
                    // all components tied with it.
                    HOperatorSet.TupleMax(hv_Area, out hv_Area_Max);
                    ho_SelectedRegions.Dispose();
                    HOperatorSet.SelectShape(ho_RegionOpening, out ho_SelectedRegions, "area",
                        "and", hv_Area_Max, 9999999999999999);
                    ho_RegionConvex.Dispose();
                    // The convex hull minus the area itself leaves the bays and gaps along the
                    // dark area's outline; the lines are searched for in these bays.
                    HOperatorSet.ShapeTrans(ho_SelectedRegions, out ho_RegionConvex, "convex");
                    ho_RegionDifference.Dispose();
                    HOperatorSet.Difference(ho_RegionConvex, ho_SelectedRegions, out ho_RegionDifference
                        );
                    ho_ConnectedRegions1.Dispose();
                    HOperatorSet.Connection(ho_RegionDifference, out ho_ConnectedRegions1);
                    hv_Area2.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
                    HOperatorSet.AreaCenter(ho_ConnectedRegions1, out hv_Area2, out hv_Row2,
                        out hv_Column2);
                    hv_Area2_Max.Dispose();
                    HOperatorSet.TupleMax(hv_Area2, out hv_Area2_Max);
                    ho_SelectedRegions1.Dispose();
                    // Keeps only the largest bay, again including any bay tied with it in area.
                    HOperatorSet.SelectShape(ho_ConnectedRegions1, out ho_SelectedRegions1,
                        "area", "and", hv_Area2_Max, 99999999999999999);
                    ho_RegionErosion.Dispose();
                    // Erosion by a radius-300 disc shrinks the bay from every side. Only pixels at
                    // least 300 away from its outline remain, so the bay's borders do not appear
                    // as lines.
                    HOperatorSet.ErosionCircle(ho_SelectedRegions1, out ho_RegionErosion,
                        300);
                    ho_ImageReduced.Dispose();
                    HOperatorSet.ReduceDomain(ho_Image, ho_RegionErosion, out ho_ImageReduced
                        );
                    ho_Regions1.Dispose();
                    // Inside the shrunken bay, keeps pixels from gray 0 up to the second limit.
                    HOperatorSet.Threshold(ho_ImageReduced, out ho_Regions1, 0, overpaint_ink_line_maxtup
                        );
                    ho_ConnectedRegions2.Dispose();
                    HOperatorSet.Connection(ho_Regions1, out ho_ConnectedRegions2);
                    ho_SelectedRegions2.Dispose();
                    // The feature "ra" is the major radius of the equivalent ellipse. Requiring
                    // 1500 to 10000 keeps only long, stretched components. Short blobs are dropped
                    // even when their area is large.
                    HOperatorSet.SelectShape(ho_ConnectedRegions2, out ho_SelectedRegions2,
                        "ra", "and", 1500, 10000);

                    hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                    HOperatorSet.AreaCenter(ho_SelectedRegions2, out hv_Area1, out hv_Row1,
                        out hv_Column1);
                    hv_Area1_Max.Dispose();
                    HOperatorSet.TupleMax(hv_Area1, out hv_Area1_Max);
                    // If the largest remaining line has less than 100000 pixels, nothing is
                    // repainted and the method returns early.
                    if ((int)(new HTuple(hv_Area1_Max.TupleLess(100000))) != 0)
                    {
                        ho_Image_NoNoise.Dispose();
                        // The output becomes the very same object as the input, not a copy.
                        ho_Image_NoNoise = ho_Image;
                        ho_Rectangle.Dispose();
                        ho_ImageReduced.Dispose();
                        ho_Regions.Dispose();
                        ho_ConnectedRegions.Dispose();
                        ho_RegionOpening.Dispose();
                        ho_SelectedRegions.Dispose();
                        ho_RegionConvex.Dispose();
                        ho_RegionDifference.Dispose();
                        ho_ConnectedRegions1.Dispose();
                        ho_SelectedRegions1.Dispose();
                        ho_RegionErosion.Dispose();
                        ho_Regions1.Dispose();
                        ho_ConnectedRegions2.Dispose();
                        ho_SelectedRegions2.Dispose();
                        ho_SelectedRegions3.Dispose();
                        ho_RegionDifference1.Dispose();
                        ho_SelectedRegions4.Dispose();
                        ho_RegionDilation.Dispose();
                        ho_SelectedRegions5.Dispose();
                        ho_Rectangle1.Dispose();
                        ho_RegionIntersection.Dispose();
                        ho_Rectangle2.Dispose();
                        ho_RegionLines2.Dispose();
                        ho_RegionErosion2.Dispose();
                        ho_ImageReduced3.Dispose();
                        ho_ImageGrayclosed3.Dispose();

                        hv_Width.Dispose();hv_Height.Dispose();hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                        hv_Area_Max.Dispose();
                        hv_Area2.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
                        hv_Area2_Max.Dispose();
                        hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                        hv_Area1_Max.Dispose();
                        hv_Area3.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();
                        hv_Area3_Max.Dispose();
                        hv_Row31.Dispose(); hv_Column31.Dispose(); hv_Phi3.Dispose();
                        hv_Length31.Dispose(); hv_Length32.Dispose();
                        hv_Row41.Dispose(); hv_Column41.Dispose(); hv_Phi4.Dispose();
                        hv_Length41.Dispose(); hv_Length42.Dispose();
                        hv_Phi3_n.Dispose(); hv_Phi4_n.Dispose();
                        hv_Number.Dispose(); hv_Number3.Dispose(); hv_Number4.Dispose();
                        hv_Row311.Dispose(); hv_Column311.Dispose(); hv_Row312.Dispose(); hv_Column312.Dispose();
                        hv_Row411.Dispose(); hv_Column411.Dispose(); hv_Row412.Dispose(); hv_Column412.Dispose();
                        hv_Area4.Dispose(); hv_Row4.Dispose(); hv_Column4.Dispose();
                        hv_Exception.Dispose();

                        // ho_Region_Remove stays the empty object created at the start.
                        return;
                    }
                        ho_SelectedRegions3.Dispose();
                        // ho_SelectedRegions3 is the largest line, or all lines tied at that area.
                        HOperatorSet.SelectShape(ho_SelectedRegions2, out ho_SelectedRegions3,
                            "area", "and", hv_Area1_Max, 99999999999999999);
                        ho_RegionDifference1.Dispose();
                        // Difference subtracts the largest line from each line in the set, leaving
                        // the remaining lines as candidates for the second line.
                        HOperatorSet.Difference(ho_SelectedRegions2, ho_SelectedRegions3, out ho_RegionDifference1
                            );
                        hv_Area3.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();
                        HOperatorSet.AreaCenter(ho_RegionDifference1, out hv_Area3, out hv_Row3,
                            out hv_Column3);

                    hv_Area3_Max.Dispose();
                        HOperatorSet.TupleMax(hv_Area3, out hv_Area3_Max);
                        ho_SelectedRegions4.Dispose();
                        // The largest of the remaining lines becomes the second line,
                        // ho_SelectedRegions4.
                        HOperatorSet.SelectShape(ho_RegionDifference1, out ho_SelectedRegions4,
                            "area", "and", hv_Area3_Max, 99999999999999999);
                        ho_RegionDilation.Dispose();
                        // The second line is grown by a radius-3.5 disc before fitting. Its fitted
                        // half-thickness Length42 therefore comes out larger than that of the raw
                        // component. The largest line is fitted without this growth.
                        HOperatorSet.DilationCircle(ho_SelectedRegions4, out ho_RegionDilation,
                            3.5);
                        hv_Row31.Dispose(); hv_Column31.Dispose(); hv_Phi3.Dispose(); hv_Length31.Dispose(); hv_Length32.Dispose();
                        // SmallestRectangle2 returns the center, the orientation Phi measured
                        // against the horizontal axis, the half-length along the line and the
                        // half-length across it.
                        HOperatorSet.SmallestRectangle2(ho_SelectedRegions3, out hv_Row31,
                            out hv_Column31, out hv_Phi3, out hv_Length31, out hv_Length32);
                        hv_Row41.Dispose(); hv_Column41.Dispose(); hv_Phi4.Dispose(); hv_Length41.Dispose(); hv_Length42.Dispose();
                        HOperatorSet.SmallestRectangle2(ho_RegionDilation, out hv_Row41,
                            out hv_Column41, out hv_Phi4, out hv_Length41, out hv_Length42);
                       
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_SelectedRegions5.Dispose();
                        // Builds a rotated band through the second line's center at its angle. The
                        // band's half-length is image width minus 500, so it reaches past both
                        // image edges. Example: width 3000 gives half-length 2500, for 5000 pixels
                        // in total. Its half-thickness is Length42 minus 5; Length42 = 12 gives a
                        // 7-pixel half-thickness, so the band is about 15 pixels thick.
                        HOperatorSet.GenRectangle2(out ho_SelectedRegions5, hv_Row41, hv_Column41,
                            hv_Phi4, hv_Width - 500, hv_Length42 - 5);

                    }
                           using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            ho_Rectangle1.Dispose();
                            // Builds the same kind of band for the largest line, with its
                            // undilated half-thickness Length32 minus 5.
                            HOperatorSet.GenRectangle2(out ho_Rectangle1, hv_Row31, hv_Column31,
                                hv_Phi3, hv_Width - 500, hv_Length32 - 5);

                        }
                        hv_Phi3_n.Dispose();
                        // Only the size of the tilt matters here; the direction of the tilt is
                        // ignored.
                        HOperatorSet.TupleAbs(hv_Phi3, out hv_Phi3_n);
                        hv_Phi4_n.Dispose();
                        HOperatorSet.TupleAbs(hv_Phi4, out hv_Phi4_n);
                        hv_Number.Dispose();
                        // All three flags are cleared before each run, so only the angle tests
                        // below can set them.
                        hv_Number = 0;
                        hv_Number3.Dispose();
                        hv_Number3 = 0;
                        hv_Number4.Dispose();
                        hv_Number4 = 0;
                        // 3 degrees is about 0.0524 radians. A line tilted more than that is
                        // masked by its widened bounding box rather than by the long rotated band.
                        // Example: Phi3 = -0.07 gives 0.07, which exceeds 0.0524, so this branch
                        // runs.
                        if ((int)(new HTuple(hv_Phi3_n.TupleGreater(new HTuple(3).TupleRad()
                            ))) != 0)
                        {
                             
                            hv_Row311.Dispose(); hv_Column311.Dispose(); hv_Row312.Dispose(); hv_Column312.Dispose();
                            // The axis-parallel bounding box covers the tilted line's whole
                            // vertical extent. A rotated band of fitted thickness would not cover
                            // that extent.
                            HOperatorSet.SmallestRectangle1(ho_SelectedRegions3, out hv_Row311,
                                out hv_Column311, out hv_Row312, out hv_Column312);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                            ho_RegionIntersection.Dispose();
                            // Extends the box by 1000 columns on each side and keeps its rows.
                            // Example: a box with rows 800 to 860 and columns 200 to 2700 becomes
                            // rows 800 to 860 and columns -800 to 3700.
                            HOperatorSet.GenRectangle1(out ho_RegionIntersection, hv_Row311,
                                hv_Column311 - 1000, hv_Row312, hv_Column312 + 1000);

                    }
                            hv_Number.Dispose();
                            // Records that the largest line is tilted.
                            hv_Number = 1;

                        }
                        // Applies the same 3-degree test to the second line; its box is taken from
                        // the undilated component.
                        if ((int)(new HTuple(hv_Phi4_n.TupleGreater(new HTuple(3).TupleRad()
                            ))) != 0)
                        {
                            

                            hv_Row411.Dispose(); hv_Column411.Dispose(); hv_Row412.Dispose(); hv_Column412.Dispose();
                            HOperatorSet.SmallestRectangle1(ho_SelectedRegions4, out hv_Row411,
                                out hv_Column411, out hv_Row412, out hv_Column412);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                            ho_Rectangle2.Dispose();
                            HOperatorSet.GenRectangle1(out ho_Rectangle2, hv_Row411, hv_Column411 - 1000,
                                hv_Row412, hv_Column412 + 1000);

                        }
                            // When both lines are tilted, hv_Number4 is set. When only the second
                            // line is tilted, hv_Number3 is set.
                            if ((int)(new HTuple(hv_Number.TupleEqual(1))) != 0)
                            {
                                hv_Number4.Dispose();
                                hv_Number4 = 1;
                            }
                            else
                            {
                                hv_Number3.Dispose();
                                hv_Number3 = 1;
                            }

                        
                    }
                        // Picks the mask: only the largest line tilted gives its box plus the
                        // second band. Only the second tilted gives the largest band plus the
                        // second box. Both tilted give both boxes. Neither tilted gives both
                        // rotated bands.
                        if ((int)(new HTuple(hv_Number.TupleEqual(1).TupleAnd(hv_Number4.TupleEqual(0)))) != 0)
                        {
                            ho_RegionLines2.Dispose();
                            HOperatorSet.Union2(ho_RegionIntersection, ho_SelectedRegions5, out ho_RegionLines2
                                );
                        }
                        else if ((int)(new HTuple(hv_Number3.TupleEqual(1))) != 0)
                        {
                            ho_RegionLines2.Dispose();
                            // Only the second line is tilted: the largest line keeps its rotated
                            // band and the second line uses its widened box.
                            HOperatorSet.Union2(ho_Rectangle1, ho_Rectangle2, out ho_RegionLines2
                                );

                        }
                        else if ((int)(new HTuple(hv_Number4.TupleEqual(1))) != 0)
                        {
                            ho_RegionLines2.Dispose();
                            // Both lines are tilted, so both are masked by their widened bounding
                            // boxes.
                            HOperatorSet.Union2(ho_RegionIntersection, ho_Rectangle2, out ho_RegionLines2
                                );

                        }
                        else
                        {
                            ho_RegionLines2.Dispose();
                            // Neither line is tilted, so both long rotated bands are joined.
                            HOperatorSet.Union2(ho_Rectangle1, ho_SelectedRegions5, out ho_RegionLines2
                                );
                        }
                        ho_Region_Remove.Dispose();
                    
                    HOperatorSet.DilationCircle(ho_RegionLines2, out ho_Region_Remove, 20);
         
                        ho_RegionErosion2.Dispose();
                    // The biggest dark area found first is subtracted, so the band mask does not
                    // overwrite that area where the bands cross it.
                    HOperatorSet.Difference(ho_RegionLines2, ho_SelectedRegions, out ho_RegionErosion2
                            );


                    ho_Region_Remove.Dispose();
                    // Grows the mask with a 10-wide, 30-high rectangle, which adds about 5 columns
                    // on each side and about 15 rows above and below. The result is the returned
                    // ho_Region_Remove.
                    HOperatorSet.DilationRectangle1(ho_RegionErosion2, out ho_Region_Remove, 10,30);
                    hv_Area4.Dispose(); hv_Row4.Dispose(); hv_Column4.Dispose();
                    HOperatorSet.AreaCenter(ho_Region_Remove, out hv_Area4, out hv_Row4, out hv_Column4
                            );
                        ho_ImageReduced3.Dispose();
                        // Restricts the image to the mask, so the gray closing below only produces
                        // values inside it.
                        HOperatorSet.ReduceDomain(ho_Image, ho_Region_Remove, out ho_ImageReduced3
                            );
                        ho_ImageGrayclosed3.Dispose();
                        // Gray closing uses a mask 50 rows high and 3 columns wide. It replaces
                        // dark structures thinner than about 50 rows, such as horizontal dark
                        // lines, with the brighter values above and below them.
                        HOperatorSet.GrayClosingRect(ho_ImageReduced3, out ho_ImageGrayclosed3,
                            50, 3);
                        ho_Image_NoNoise.Dispose();
                        // PaintGray copies the closed values inside the mask onto a new image
                        // built from the original. Pixels outside the mask keep their original
                        // gray values.
                        HOperatorSet.PaintGray(ho_ImageGrayclosed3, ho_Image, out ho_Image_NoNoise
                            );
                    }
                    catch (HalconException HDevExpDefaultException)
                    {
                        // The error is only stored. The output becomes the input object itself,
                        // and ho_Region_Remove keeps whatever it held when the error occurred.
                        HDevExpDefaultException.ToHTuple(out hv_Exception);
                        ho_Image_NoNoise.Dispose();
                        ho_Image_NoNoise = ho_Image;
                    }
               
                // Releases all intermediates on both the success path and the inner-error path.
                // The input image and the two outputs are not disposed.
                ho_Rectangle.Dispose();
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionOpening.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionConvex.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_RegionErosion.Dispose();
                ho_Regions1.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_SelectedRegions3.Dispose();
                ho_RegionDifference1.Dispose();
                ho_SelectedRegions4.Dispose();
                ho_RegionDilation.Dispose();
                ho_SelectedRegions5.Dispose();
                ho_Rectangle1.Dispose();
                ho_RegionIntersection.Dispose();
                ho_Rectangle2.Dispose();
                ho_RegionLines2.Dispose();
                ho_RegionErosion2.Dispose();
                ho_ImageReduced3.Dispose();
                ho_ImageGrayclosed3.Dispose();

                hv_Width.Dispose();hv_Height.Dispose();hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                hv_Area_Max.Dispose();
                hv_Area2.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
                hv_Area2_Max.Dispose();
                hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                hv_Area1_Max.Dispose();
                hv_Area3.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();
                hv_Area3_Max.Dispose();
                hv_Row31.Dispose(); hv_Column31.Dispose(); hv_Phi3.Dispose();
                hv_Length31.Dispose(); hv_Length32.Dispose();
                hv_Row41.Dispose(); hv_Column41.Dispose(); hv_Phi4.Dispose();
                hv_Length41.Dispose(); hv_Length42.Dispose();
                hv_Phi3_n.Dispose(); hv_Phi4_n.Dispose();
                hv_Number.Dispose(); hv_Number3.Dispose(); hv_Number4.Dispose();
                hv_Row311.Dispose(); hv_Column311.Dispose(); hv_Row312.Dispose(); hv_Column312.Dispose();
                hv_Row411.Dispose(); hv_Column411.Dispose(); hv_Row412.Dispose(); hv_Column412.Dispose();
                hv_Area4.Dispose(); hv_Row4.Dispose(); hv_Column4.Dispose();
                hv_Exception.Dispose();


                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Reached only for HALCON errors outside the inner try, such as in the setup
                // steps. Locals are released first, then the error goes to the caller.
                ho_Rectangle.Dispose();
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionOpening.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionConvex.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_RegionErosion.Dispose();
                ho_Regions1.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_SelectedRegions3.Dispose();
                ho_RegionDifference1.Dispose();
                ho_SelectedRegions4.Dispose();
                ho_RegionDilation.Dispose();
                ho_SelectedRegions5.Dispose();
                ho_Rectangle1.Dispose();
                ho_RegionIntersection.Dispose();
                ho_Rectangle2.Dispose();
                ho_RegionLines2.Dispose();
                ho_RegionErosion2.Dispose();
                ho_ImageReduced3.Dispose();
                ho_ImageGrayclosed3.Dispose();

                hv_Width.Dispose();hv_Height.Dispose();hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                hv_Area_Max.Dispose();
                hv_Area2.Dispose(); hv_Row2.Dispose(); hv_Column2.Dispose();
                hv_Area2_Max.Dispose();
                hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                hv_Area1_Max.Dispose();
                hv_Area3.Dispose(); hv_Row3.Dispose(); hv_Column3.Dispose();
                hv_Area3_Max.Dispose();
                hv_Row31.Dispose(); hv_Column31.Dispose(); hv_Phi3.Dispose();
                hv_Length31.Dispose(); hv_Length32.Dispose();
                hv_Row41.Dispose(); hv_Column41.Dispose(); hv_Phi4.Dispose();
                hv_Length41.Dispose(); hv_Length42.Dispose();
                hv_Phi3_n.Dispose(); hv_Phi4_n.Dispose();
                hv_Number.Dispose(); hv_Number3.Dispose(); hv_Number4.Dispose();
                hv_Row311.Dispose(); hv_Column311.Dispose(); hv_Row312.Dispose(); hv_Column312.Dispose();
                hv_Row411.Dispose(); hv_Column411.Dispose(); hv_Row412.Dispose(); hv_Column412.Dispose();
                hv_Area4.Dispose(); hv_Row4.Dispose(); hv_Column4.Dispose();
                hv_Exception.Dispose();

                throw HDevExpDefaultException;
            }
        }
        #endregion

        #region public void overpaint_UD_lines(HObject ho_Image, out HObject ho_Image_NoNoise)
        /// <summary>
        /// Returns a new image in which one band, fitted to flat components, is repainted with
        /// vertical gray closing and then opening. If fewer than 100 pixels of such components are
        /// found, or a HALCON error occurs while processing, ho_Image_NoNoise is the input object
        /// itself.
        /// </summary>
        public void overpaint_UD_lines(HObject ho_Image, out HObject ho_Image_NoNoise)
        {
            // Local iconic variables 
            HObject ho_Rectangle, ho_ImageReduced = null, ho_Regions = null;
            HObject ho_ConnectedRegions = null, ho_RegionOpening = null;
            HObject ho_SelectedRegions = null, ho_RegionFillUp = null;
            HObject ho_RegionDilation = null, ho_RegionDifference = null;
            HObject ho_ImageReduced1 = null, ho_Regions1 = null, ho_ConnectedRegions1 = null;
            HObject ho_SelectedRegions1 = null, ho_RegionUnion = null;
            HObject ho_ConnectedRegions2 = null, ho_SelectedRegions2 = null;
            HObject ho_RegionUnion1 = null, ho_Rectangle1 = null, ho_Rectangle2 = null;
            HObject ho_Intersection = null, ho_RegionDifference1 = null;
            HObject ho_RegionDilation1 = null, ho_ImageReduced2 = null;
            HObject ho_ImageGrayclosed = null, ho_ImageGrayopened = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Area100_Max = new HTuple();
            HTuple hv_Area1_Max = new HTuple();
            HTuple hv_Row_Line = new HTuple();
            HTuple hv_Column_Line = new HTuple(), hv_Width_Rec = new HTuple();
            HTuple hv_Height1 = new HTuple(), hv_Phi1 = new HTuple();
            HTuple hv_H = new HTuple(), hv_Exception = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Image_NoNoise);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced1);
            HOperatorSet.GenEmptyObj(out ho_Regions1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion1);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            HOperatorSet.GenEmptyObj(out ho_Rectangle2);
            HOperatorSet.GenEmptyObj(out ho_Intersection);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference1);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation1);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced2);
            HOperatorSet.GenEmptyObj(out ho_ImageGrayclosed);
            HOperatorSet.GenEmptyObj(out ho_ImageGrayopened);
            try
            {
            // HALCON errors raised while processing are caught below and turned into returning the
            // unchanged input image.
            try
            {
                    hv_Width.Dispose(); hv_Height.Dispose();
                    HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);

   
                // The helper disposes the temporary tuples from hv_Height - 100 when the block
                // ends.
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_Rectangle.Dispose();
                    // Cuts 100 pixels from the top, left and bottom edges, but runs to the full
                    // width on the right.
                    HOperatorSet.GenRectangle1(out ho_Rectangle, (HTuple)100, (HTuple)100,
                        hv_Height - 100, hv_Width);
                }
                ho_ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(ho_Image, ho_Rectangle, out ho_ImageReduced);
                ho_Regions.Dispose();
                // Keeps dark pixels with gray 0 to 100 anywhere in the image, not only inside the
                // rectangle.
                HOperatorSet.Threshold(ho_Image, out ho_Regions, 0,100 );
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_Regions, out ho_ConnectedRegions);
                ho_RegionOpening.Dispose();
                // An opening with radius 100 removes thin or small dark parts, leaving only broad
                // dark areas.
                HOperatorSet.OpeningCircle(ho_ConnectedRegions, out ho_RegionOpening, 100
                    );
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_RegionOpening, out hv_Area, out hv_Row,
                    out hv_Column);
                hv_Area100_Max.Dispose();
                HOperatorSet.TupleMax(hv_Area, out hv_Area100_Max);
                ho_SelectedRegions.Dispose();
                // Keeps the largest broad dark area, including any area tied with it.
                HOperatorSet.SelectShape(ho_RegionOpening, out ho_SelectedRegions, "area",
                    "and", hv_Area100_Max, 999999999999999999L);
                ho_RegionFillUp.Dispose();
                // Fills the holes in that area; the filled area is reused later as an exclusion
                // region.
                HOperatorSet.FillUp(ho_SelectedRegions, out ho_RegionFillUp);
                ho_RegionDilation.Dispose();
                // Grows the filled area by 100 pixels, so its edges are kept out of the search
                // below.
                HOperatorSet.DilationCircle(ho_RegionFillUp, out ho_RegionDilation, 100
                    );
                ho_RegionDifference.Dispose();
                // The search region is the bordered rectangle minus the grown dark area.
                HOperatorSet.Difference(ho_Rectangle, ho_RegionDilation, out ho_RegionDifference
                    );
                ho_ImageReduced1.Dispose();
                HOperatorSet.ReduceDomain(ho_Image, ho_RegionDifference, out ho_ImageReduced1
                    );



                ho_Regions1.Dispose();
                // Keeps every pixel up to gray 240, which is nearly everything except very bright
                // background.
                HOperatorSet.Threshold(ho_ImageReduced1, out ho_Regions1, 0, 240);
                ho_ConnectedRegions1.Dispose();
                HOperatorSet.Connection(ho_Regions1, out ho_ConnectedRegions1);
                ho_SelectedRegions1.Dispose();
                // Keeps only components at most 50 rows tall, that is, flat pieces such as
                // horizontal strokes.
                HOperatorSet.SelectShape(ho_ConnectedRegions1, out ho_SelectedRegions1,
                    "height", "and", 0, 50);
                ho_RegionUnion.Dispose();
                // Grows each flat piece by a radius-100 disc. The result is stored in
                // ho_RegionUnion even though it is not yet a union.
                HOperatorSet.DilationCircle(ho_SelectedRegions1, out ho_RegionUnion, 100
                    );
                ho_RegionUnion1.Dispose();
                HOperatorSet.Union1(ho_RegionUnion, out ho_RegionUnion1);
                ho_ConnectedRegions2.Dispose();
                // After merging, pieces within about 200 pixels of each other fall into one
                // connected cluster.
                HOperatorSet.Connection(ho_RegionUnion1, out ho_ConnectedRegions2);
                ho_SelectedRegions2.Dispose();
                // Both conditions must hold: area between 100000 and 5000000000, and width between
                // 600 and 20000 columns. Small or narrow clusters are discarded.
                HOperatorSet.SelectShape(ho_ConnectedRegions2, out ho_SelectedRegions2,
                    new HTuple("area").TupleConcat("width"), "and", new HTuple(100000).TupleConcat(
                    600), new HTuple(5000000000).TupleConcat(20000));
                ho_RegionUnion.Dispose();
                // Intersecting the clusters with the original flat pieces recovers the undilated
                // pixels, one region per surviving cluster.
                HOperatorSet.Intersection(ho_SelectedRegions2, ho_SelectedRegions1, out ho_RegionUnion
                    );
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    HOperatorSet.AreaCenter(ho_RegionUnion, out hv_Area, out hv_Row, out hv_Column
                        );
                hv_Area1_Max.Dispose();
                    HOperatorSet.TupleMax(hv_Area, out hv_Area1_Max);
                    // If the largest cluster holds fewer than 100 pixels of flat pieces, nothing
                    // is repainted.
                    if ((int)(new HTuple(hv_Area1_Max.TupleLess(100))) != 0)
                    {
                        ho_Image_NoNoise.Dispose();
                        // The output becomes the same object as the input, not a copy.
                        ho_Image_NoNoise = ho_Image;
                        ho_Rectangle.Dispose();
                        ho_ImageReduced.Dispose();
                        ho_Regions.Dispose();
                        ho_ConnectedRegions.Dispose();
                        ho_RegionOpening.Dispose();
                        ho_SelectedRegions.Dispose();
                        ho_RegionFillUp.Dispose();
                        ho_RegionDilation.Dispose();
                        ho_RegionDifference.Dispose();
                        ho_ImageReduced1.Dispose();
                        ho_Regions1.Dispose();
                        ho_ConnectedRegions1.Dispose();
                        ho_SelectedRegions1.Dispose();
                        ho_RegionUnion.Dispose();
                        ho_ConnectedRegions2.Dispose();
                        ho_SelectedRegions2.Dispose();
                        ho_RegionUnion1.Dispose();
                        ho_Rectangle1.Dispose();
                        ho_Rectangle2.Dispose();
                        ho_Intersection.Dispose();
                        ho_RegionDifference1.Dispose();
                        ho_RegionDilation1.Dispose();
                        ho_ImageReduced2.Dispose();
                        ho_ImageGrayclosed.Dispose();
                        ho_ImageGrayopened.Dispose();

                        hv_Width.Dispose(); hv_Height.Dispose();
                        hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                        hv_Area100_Max.Dispose();
                        hv_Area1_Max.Dispose();
                        hv_Row_Line.Dispose();
                        hv_Column_Line.Dispose(); hv_Width_Rec.Dispose();
                        hv_Height1.Dispose(); hv_Phi1.Dispose(); hv_H.Dispose();
                        hv_Exception.Dispose();

                        return;
                    }
                    ho_RegionUnion1.Dispose();
                    // Merges all surviving pieces into one region, so one rotated rectangle is
                    // fitted to them all.
                    HOperatorSet.Union1(ho_RegionUnion, out ho_RegionUnion1);
                
                hv_Row_Line.Dispose(); hv_Column_Line.Dispose(); hv_Width_Rec.Dispose(); hv_Height1.Dispose(); hv_Phi1.Dispose();
                    // The outputs arrive in the order row, column, angle, first half-length,
                    // second half-length. hv_Width_Rec therefore holds the angle, hv_Height1 the
                    // half-length along the band, and hv_Phi1 the half-thickness.
                    HOperatorSet.SmallestRectangle2(ho_RegionUnion1, out hv_Row_Line, out hv_Column_Line,
                        out hv_Width_Rec, out hv_Height1, out hv_Phi1);
                    ho_Rectangle1.Dispose();
                    HOperatorSet.GenRectangle2(out ho_Rectangle1, hv_Row_Line, hv_Column_Line,
                        hv_Width_Rec, hv_Height1, hv_Phi1);
                    // The band's half-thickness is at least 30. Thicker fits get a 10-pixel
                    // margin. Example: hv_Phi1 = 45 gives 55, while hv_Phi1 = 12 or 30 gives 30.
                    if ((int)(new HTuple(hv_Phi1.TupleGreater(30))) != 0)
                    {
                hv_H.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                hv_H = hv_Phi1 + 10;
                }
                    }
                    else
                    {
                        hv_H.Dispose();
                        hv_H = 30;
                    }
                    ho_Rectangle2.Dispose();
                    // Builds a band at the fitted center and angle with half-length equal to the
                    // image width, so it spans the whole image along the lines.
                    HOperatorSet.GenRectangle2(out ho_Rectangle2, hv_Row_Line, hv_Column_Line,
                        hv_Width_Rec, hv_Width, hv_H);
                    ho_Intersection.Dispose();
                    // Clips the band to the bordered rectangle, so the top, left and bottom
                    // 100-pixel margins are never repainted.
                    HOperatorSet.Intersection(ho_Rectangle2, ho_Rectangle, out ho_Intersection
                        );
                    ho_RegionDifference1.Dispose();
                    // Removes the filled dark area itself, not the grown one, from the band.
                    HOperatorSet.Difference(ho_Intersection, ho_RegionFillUp, out ho_RegionDifference1
                        );



                ho_RegionDilation1.Dispose();
                // A 20-wide, 1-high rectangle grows the band by about 10 columns on each side
                // without changing its rows.
                HOperatorSet.DilationRectangle1(ho_RegionDifference1, out ho_RegionDilation1,
                    20, 1);
                ho_RegionDifference1.Dispose();
                // The grown region replaces the band for the steps below; CopyObj(1, -1) copies
                // all of its objects.
                ho_RegionDifference1 = ho_RegionDilation1.CopyObj(1, -1);
                ho_ImageReduced2.Dispose();
                HOperatorSet.ReduceDomain(ho_Image, ho_RegionDifference1, out ho_ImageReduced2
                    );
                ho_ImageGrayclosed.Dispose();
                // Closing with a 50-row by 1-column mask removes dark features thinner than about
                // 50 rows inside the band.
                HOperatorSet.GrayClosingRect(ho_ImageReduced2, out ho_ImageGrayclosed, 50,
                    1);
                ho_ImageGrayopened.Dispose();
                // A following opening with the same mask removes bright features of the same size,
                // so both dark and bright thin lines are flattened.
                HOperatorSet.GrayOpeningRect(ho_ImageGrayclosed, out ho_ImageGrayopened,
                    50, 1);
                ho_Image_NoNoise.Dispose();
                // Pastes the smoothed band into a new copy of the original image. Pixels outside
                // the band keep their values.
                HOperatorSet.PaintGray(ho_ImageGrayopened, ho_Image, out ho_Image_NoNoise
                    );
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The error is only stored, and the output becomes the input object itself.
                HDevExpDefaultException.ToHTuple(out hv_Exception);
                ho_Image_NoNoise.Dispose();
                ho_Image_NoNoise=ho_Image;
            }
            // Releases all intermediates on both the success path and the inner-error path. The
            // input image and the output are not disposed.
            ho_Rectangle.Dispose();
            ho_ImageReduced.Dispose();
            ho_Regions.Dispose();
            ho_ConnectedRegions.Dispose();
            ho_RegionOpening.Dispose();
            ho_SelectedRegions.Dispose();
            ho_RegionFillUp.Dispose();
            ho_RegionDilation.Dispose();
            ho_RegionDifference.Dispose();
            ho_ImageReduced1.Dispose();
            ho_Regions1.Dispose();
            ho_ConnectedRegions1.Dispose();
            ho_SelectedRegions1.Dispose();
            ho_RegionUnion.Dispose();
            ho_ConnectedRegions2.Dispose();
            ho_SelectedRegions2.Dispose();
            ho_RegionUnion1.Dispose();
            ho_Rectangle1.Dispose();
            ho_Rectangle2.Dispose();
            ho_Intersection.Dispose();
            ho_RegionDifference1.Dispose();
            ho_RegionDilation1.Dispose();
            ho_ImageReduced2.Dispose();
            ho_ImageGrayclosed.Dispose();
            ho_ImageGrayopened.Dispose();

            hv_Width.Dispose(); hv_Height.Dispose();
            hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
            hv_Area100_Max.Dispose();
            hv_Area1_Max.Dispose();
            hv_Row_Line.Dispose();
            hv_Column_Line.Dispose(); hv_Width_Rec.Dispose();
            hv_Height1.Dispose(); hv_Phi1.Dispose(); hv_H.Dispose();
            hv_Exception.Dispose();

            return;
            }
            catch (HalconException HDevExpDefaultException)
            {
            // Reached only for HALCON errors outside the inner try. Locals are released before the
            // error goes to the caller.
            ho_Rectangle.Dispose();
            ho_ImageReduced.Dispose();
            ho_Regions.Dispose();
            ho_ConnectedRegions.Dispose();
            ho_RegionOpening.Dispose();
            ho_SelectedRegions.Dispose();
            ho_RegionFillUp.Dispose();
            ho_RegionDilation.Dispose();
            ho_RegionDifference.Dispose();
            ho_ImageReduced1.Dispose();
            ho_Regions1.Dispose();
            ho_ConnectedRegions1.Dispose();
            ho_SelectedRegions1.Dispose();
            ho_RegionUnion.Dispose();
            ho_ConnectedRegions2.Dispose();
            ho_SelectedRegions2.Dispose();
            ho_RegionUnion1.Dispose();
            ho_Rectangle1.Dispose();
            ho_Rectangle2.Dispose();
            ho_Intersection.Dispose();
            ho_RegionDifference1.Dispose();
            ho_RegionDilation1.Dispose();
            ho_ImageReduced2.Dispose();
            ho_ImageGrayclosed.Dispose();
            ho_ImageGrayopened.Dispose();
            hv_Width.Dispose(); hv_Height.Dispose();
            hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
            hv_Area100_Max.Dispose();
            hv_Area1_Max.Dispose();
            hv_Row_Line.Dispose();
            hv_Column_Line.Dispose(); hv_Width_Rec.Dispose();
            hv_Height1.Dispose(); hv_Phi1.Dispose(); hv_H.Dispose();
            hv_Exception.Dispose();
            throw HDevExpDefaultException;
            }
        }
        #endregion
    }
}
