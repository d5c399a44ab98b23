/*
 * Region and image procedures for a HALCON vision pipeline, kept as methods of a partial class
 * that also supplies the ExpGetGlobalVar_ accessors they read. PRE_processing narrows an image's
 * domain by cutting out large components that span nearly the full width or height. Match_boundry
 * finds a shape model in a zoomed copy of an image and maps two stored ROIs onto the found pose.
 * Line_cluster grows, groups and closes line fragments, and Select_overlap_region keeps the area
 * enclosed where two region sets meet. Each method first creates its outputs empty, releases its
 * local objects on both the normal and the HalconException path, and leaves the outputs for the
 * caller to dispose.
 */
namespace Elrinia 
{
	using HalconDotNet;
	
	// Local procedures 
	internal partial class UP_solution
	{
		/// <summary>
		/// Joins nearby line fragments. Each input region is dilated by a rectangle turned to its
		/// own orientation, and the dilated results are grouped into connected clusters. A cluster
		/// that holds at least the threshold number of original pieces is rebuilt by adding its
		/// pieces left to right, with a closing after each one, and is then hole-filled. The output
		/// is the union of all input pieces plus those rebuilt clusters, and an input whose union
		/// has zero area yields an empty output.
		/// </summary>
		public void Line_cluster(
			HObject ho_Line_Region_Raw, out HObject ho_Line_Region_RawOut)
		{



			// Local iconic variables 

			HObject ho_so_union, ho_temp_result_region, ho_temp_result_mer_ini;
			HObject ho_ObjectSelected=null, ho_Rectangle_filter=null;
			HObject ho_RegionDilation=null, ho_re_region=null, ho_le_reco=null;
			HObject ho_connected_region=null, ho_RegionIntersection=null;
			HObject ho_connected_region1=null, ho_SortedRegions=null;
			HObject ho_Empty_region=null, ho_ObjectSelected1=null;
			HObject ho_ClosingRectangle=null;

			// Local control variables 

			HTuple hv_Width_of_filter = new HTuple();
			HTuple hv_Height_of_filter = new HTuple();
			HTuple hv_Remove_hole_region_threshold = new HTuple();
			HTuple hv_Image_zhongxing = new HTuple();
			HTuple hv_Area1 = new HTuple(), hv_RowCentroid1 = new HTuple();
			HTuple hv_ColumnCentroid1 = new HTuple(), hv_Number = new HTuple();
			HTuple hv_index = new HTuple(), hv_row1 = new HTuple();
			HTuple hv_colum1 = new HTuple(), hv_phi3 = new HTuple();
			HTuple hv_length13 = new HTuple(), hv_length23 = new HTuple();
			HTuple hv_num_cc = new HTuple(), hv_index1 = new HTuple();
			HTuple hv_connected_region_count = new HTuple(), hv_j = new HTuple();
			HTuple hv_row2 = new HTuple(), hv_colum2 = new HTuple();
			HTuple hv_phi2 = new HTuple(), hv_length12 = new HTuple();
			HTuple hv_length22 = new HTuple(), hv_Area = new HTuple();
			HTuple hv_RowCentroid = new HTuple(), hv_ColumnCentroid = new HTuple();

			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_Line_Region_RawOut);
			// Every iconic local starts as an empty object, so the Dispose calls in both exit
			// paths are valid even when an early operator throws.
			HOperatorSet.GenEmptyObj(out ho_so_union);
			HOperatorSet.GenEmptyObj(out ho_temp_result_region);
			HOperatorSet.GenEmptyObj(out ho_temp_result_mer_ini);
			HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
			HOperatorSet.GenEmptyObj(out ho_Rectangle_filter);
			HOperatorSet.GenEmptyObj(out ho_RegionDilation);
			HOperatorSet.GenEmptyObj(out ho_re_region);
			HOperatorSet.GenEmptyObj(out ho_le_reco);
			HOperatorSet.GenEmptyObj(out ho_connected_region);
			HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
			HOperatorSet.GenEmptyObj(out ho_connected_region1);
			HOperatorSet.GenEmptyObj(out ho_SortedRegions);
			HOperatorSet.GenEmptyObj(out ho_Empty_region);
			HOperatorSet.GenEmptyObj(out ho_ObjectSelected1);
			HOperatorSet.GenEmptyObj(out ho_ClosingRectangle);
			try
			{
				ho_Line_Region_RawOut.Dispose();
				ho_Line_Region_RawOut = new HObject(ho_Line_Region_Raw);
				//*膨胀矩形宽度与长度
				hv_Width_of_filter.Dispose();
				// The Line_Cluster global tuple is read by position. Elements 2 and 3 are the
				// half-lengths of the dilation rectangle along and across a region's direction,
				// and element 1 is the minimum piece count that triggers merging.
				hv_Width_of_filter = ((ExpGetGlobalVar_Line_Cluster()).TupleSelect(
					2)).Clone();
				hv_Height_of_filter.Dispose();
				hv_Height_of_filter = ((ExpGetGlobalVar_Line_Cluster()).TupleSelect(
					3)).Clone();
				hv_Remove_hole_region_threshold.Dispose();
				hv_Remove_hole_region_threshold = ((ExpGetGlobalVar_Line_Cluster()).TupleSelect(
					1)).Clone();
				hv_Image_zhongxing.Dispose();
				hv_Image_zhongxing = ((ExpGetGlobalVar_Line_Cluster()).TupleSelect(
					0)).Clone();
				// The copy made above is replaced by an empty object here, so when the input union
				// has no area the caller receives an empty region rather than the input.
				ho_Line_Region_RawOut.Dispose();
				HOperatorSet.GenEmptyObj(out ho_Line_Region_RawOut);
				ho_so_union.Dispose();
				// All input pieces merged into one region. It serves as the area test, as the mask
				// that maps each cluster back to its original pieces, and as the base of the
				// output.
				HOperatorSet.Union1(ho_Line_Region_Raw, out ho_so_union);
				hv_Area1.Dispose(); hv_RowCentroid1.Dispose(); hv_ColumnCentroid1.Dispose();
				HOperatorSet.AreaCenter(ho_so_union, out hv_Area1, out hv_RowCentroid1, out hv_ColumnCentroid1);
				ho_temp_result_region.Dispose();
				HOperatorSet.GenEmptyRegion(out ho_temp_result_region);
				ho_temp_result_mer_ini.Dispose();
				HOperatorSet.GenEmptyRegion(out ho_temp_result_mer_ini);
				
				// Area1 holds a single value because so_union is one region; a zero-area input
				// skips all clustering.
				if ((int)(new HTuple(hv_Area1.TupleGreater(0))) != 0)
				{
					hv_Number.Dispose();
					HOperatorSet.CountObj(ho_Line_Region_Raw, out hv_Number);
					HTuple end_val = hv_Number;
					HTuple step_val = 1;
					// The HTuple loop runs index from 1 to Number inclusive, matching HALCON's
					// 1-based object indices; when Number is 0 the body never runs.
					for (hv_index = 1; hv_index.Continue(end_val, step_val); hv_index = hv_index.TupleAdd(step_val))
					{
						//每个区域按矩形膨胀
						ho_ObjectSelected.Dispose();
						HOperatorSet.SelectObj(ho_Line_Region_Raw, out ho_ObjectSelected, hv_index);
						hv_row1.Dispose(); hv_colum1.Dispose(); hv_phi3.Dispose(); hv_length13.Dispose(); hv_length23.Dispose();
						// The smallest rotated rectangle supplies only the centre and angle; its
						// half-lengths are not used, so every piece gets a filter of the same size
						// taken from the globals.
						HOperatorSet.SmallestRectangle2(ho_ObjectSelected, out hv_row1, out hv_colum1, 
							out hv_phi3, out hv_length13, out hv_length23);
						ho_Rectangle_filter.Dispose();
						HOperatorSet.GenRectangle2(out ho_Rectangle_filter, hv_row1, hv_colum1, hv_phi3, 
							hv_Width_of_filter, hv_Height_of_filter);
						ho_RegionDilation.Dispose();
						// Dilating with the oriented rectangle stretches each piece along its own
						// direction, so collinear fragments separated by a gap within the dilation
						// reach end up touching; the final 1 is the iteration count.
						HOperatorSet.Dilation1(ho_ObjectSelected, ho_Rectangle_filter, out ho_RegionDilation, 
							1);
						{
							HObject ExpTmpOutVar_0;
							// Union2 reads the old accumulator while producing the new one, so the
							// old object is disposed only after the call and the temporary takes
							// its place; the same pattern recurs below.
							HOperatorSet.Union2(ho_temp_result_mer_ini, ho_RegionDilation, out ExpTmpOutVar_0
								);
							ho_temp_result_mer_ini.Dispose();
							ho_temp_result_mer_ini = ExpTmpOutVar_0;
						}
					}
					ho_re_region.Dispose();
					// Union1 followed by Connection splits the merged dilations into clusters,
					// where each connected component is one group of fragments that reached one
					// another.
					HOperatorSet.Union1(ho_temp_result_mer_ini, out ho_re_region);
					ho_le_reco.Dispose();
					HOperatorSet.Connection(ho_re_region, out ho_le_reco);
					hv_num_cc.Dispose();
					HOperatorSet.CountObj(ho_le_reco, out hv_num_cc);
					HTuple end_val1 = hv_num_cc;
					HTuple step_val1 = 1;
					for (hv_index1 = 1; hv_index1.Continue(end_val1, step_val1); hv_index1 = hv_index1.TupleAdd(step_val1))
					{
						ho_connected_region.Dispose();
						HOperatorSet.SelectObj(ho_le_reco, out ho_connected_region, hv_index1);
						ho_RegionIntersection.Dispose();
						// Intersecting a cluster with the undilated union strips the dilation off
						// again, and Connection then counts the separate original pieces inside
						// that cluster. Example: with threshold 3, a cluster holding two fragments
						// gives count 2 and is skipped, so it adds nothing beyond so_union.
						HOperatorSet.Intersection(ho_connected_region, ho_so_union, out ho_RegionIntersection
							);
						ho_connected_region1.Dispose();
						HOperatorSet.Connection(ho_RegionIntersection, out ho_connected_region1);
						hv_connected_region_count.Dispose();
						HOperatorSet.CountObj(ho_connected_region1, out hv_connected_region_count);
						//*连在一起的，需要合并的
						if ((int)(new HTuple(hv_connected_region_count.TupleGreaterEqual(
							hv_Remove_hole_region_threshold))) != 0)
						{
							ho_SortedRegions.Dispose();
							// Sorting by upper-left column, ascending, makes the pieces join from
							// left to right, so each closing below acts on the newly added piece
							// together with everything to its left.
							HOperatorSet.SortRegion(ho_connected_region1, out ho_SortedRegions, "upper_left", 
								"true", "column");
							ho_Empty_region.Dispose();
							HOperatorSet.GenEmptyRegion(out ho_Empty_region);
							ho_ObjectSelected1.Dispose();
							HOperatorSet.SelectObj(ho_SortedRegions, out ho_ObjectSelected1, 1);
							{
								HObject ExpTmpOutVar_0;
								HOperatorSet.Union2(ho_Empty_region, ho_ObjectSelected1, out ExpTmpOutVar_0
									);
								ho_Empty_region.Dispose();
								ho_Empty_region = ExpTmpOutVar_0;
							}
							// The loop starts at 2 because piece 1 is already in the accumulator;
							// when the count is 1 the body does not run and the cluster is just
							// its first piece.
							HTuple end_val2 = hv_connected_region_count;
							HTuple step_val2 = 1;
							for (hv_j = 2; hv_j.Continue(end_val2, step_val2); hv_j = hv_j.TupleAdd(step_val2))
							{
								ho_ObjectSelected1.Dispose();
								HOperatorSet.SelectObj(ho_SortedRegions, out ho_ObjectSelected1, hv_j);
								{
									HObject ExpTmpOutVar_0;
									HOperatorSet.Union2(ho_Empty_region, ho_ObjectSelected1, out ExpTmpOutVar_0
										);
									ho_Empty_region.Dispose();
									ho_Empty_region = ExpTmpOutVar_0;
								}
								hv_row2.Dispose(); hv_colum2.Dispose(); hv_phi2.Dispose(); hv_length12.Dispose(); hv_length22.Dispose();
								// The rectangle of the piece just added gives the centre and angle
								// of the closing element.
								HOperatorSet.SmallestRectangle2(ho_ObjectSelected1, out hv_row2, out hv_colum2, 
									out hv_phi2, out hv_length12, out hv_length22);
								using (HDevDisposeHelper dh = new HDevDisposeHelper())
								{
									ho_ClosingRectangle.Dispose();
									// The closing element is larger than the dilation filter, with
									// half-lengths 2·Width and 2·Height+100. Example: Width 20 and
									// Height 5 give half-lengths 40 and 110, oriented like the
									// current piece. The closing acts on the whole accumulated
									// region, not only on the new piece.
									HOperatorSet.GenRectangle2(out ho_ClosingRectangle, hv_row2, hv_colum2, 
										hv_phi2, 2 * hv_Width_of_filter, 2*hv_Height_of_filter+100);
								}
								{
									HObject ExpTmpOutVar_0;
									HOperatorSet.Closing(ho_Empty_region, ho_ClosingRectangle, out ExpTmpOutVar_0
										);
									ho_Empty_region.Dispose();
									ho_Empty_region = ExpTmpOutVar_0;
								}
							}
							{
								HObject ExpTmpOutVar_0;
								// Each qualifying cluster is added to the running result. FillUp
								// then runs on the whole result each time, so holes enclosed by
								// any earlier cluster's outline are filled as well.
								HOperatorSet.Union2(ho_temp_result_region, ho_Empty_region, out ExpTmpOutVar_0
									);
								ho_temp_result_region.Dispose();
								ho_temp_result_region = ExpTmpOutVar_0;
							}
							{
								HObject ExpTmpOutVar_0;
								HOperatorSet.FillUp(ho_temp_result_region, out ExpTmpOutVar_0);
								ho_temp_result_region.Dispose();
								ho_temp_result_region = ExpTmpOutVar_0;
							}
						}
					}
					hv_Area.Dispose(); hv_RowCentroid.Dispose(); hv_ColumnCentroid.Dispose();
					HOperatorSet.AreaCenter(ho_temp_result_region, out hv_Area, out hv_RowCentroid, 
						out hv_ColumnCentroid);
					// When no cluster reached the threshold, the result has zero area and the
					// output is a plain copy of the input union; otherwise the two are combined.
					if ((int)(new HTuple(hv_Area.TupleGreater(0))) != 0)
					{
						ho_Line_Region_RawOut.Dispose();
						HOperatorSet.Union2(ho_so_union, ho_temp_result_region, out ho_Line_Region_RawOut
							);
					}
					else
					{
						ho_Line_Region_RawOut.Dispose();
						ho_Line_Region_RawOut = new HObject(ho_so_union);
					}
				}
				
				// Local objects hold HALCON-managed memory and are released explicitly; the output
				// object is left for the caller.
				ho_so_union.Dispose();
				ho_temp_result_region.Dispose();
				ho_temp_result_mer_ini.Dispose();
				ho_ObjectSelected.Dispose();
				ho_Rectangle_filter.Dispose();
				ho_RegionDilation.Dispose();
				ho_re_region.Dispose();
				ho_le_reco.Dispose();
				ho_connected_region.Dispose();
				ho_RegionIntersection.Dispose();
				ho_connected_region1.Dispose();
				ho_SortedRegions.Dispose();
				ho_Empty_region.Dispose();
				ho_ObjectSelected1.Dispose();
				ho_ClosingRectangle.Dispose();

				hv_Width_of_filter.Dispose();
				hv_Height_of_filter.Dispose();
				hv_Remove_hole_region_threshold.Dispose();
				hv_Image_zhongxing.Dispose();
				hv_Area1.Dispose();
				hv_RowCentroid1.Dispose();
				hv_ColumnCentroid1.Dispose();
				hv_Number.Dispose();
				hv_index.Dispose();
				hv_row1.Dispose();
				hv_colum1.Dispose();
				hv_phi3.Dispose();
				hv_length13.Dispose();
				hv_length23.Dispose();
				hv_num_cc.Dispose();
				hv_index1.Dispose();
				hv_connected_region_count.Dispose();
				hv_j.Dispose();
				hv_row2.Dispose();
				hv_colum2.Dispose();
				hv_phi2.Dispose();
				hv_length12.Dispose();
				hv_length22.Dispose();
				hv_Area.Dispose();
				hv_RowCentroid.Dispose();
				hv_ColumnCentroid.Dispose();

				return;
			}
			catch (HalconException e1)
			{
				// On a HALCON error the same locals are released before the exception is rethrown;
				// the output is not disposed here.
				ho_so_union.Dispose();
				ho_temp_result_region.Dispose();
				ho_temp_result_mer_ini.Dispose();
				ho_ObjectSelected.Dispose();
				ho_Rectangle_filter.Dispose();
				ho_RegionDilation.Dispose();
				ho_re_region.Dispose();
				ho_le_reco.Dispose();
				ho_connected_region.Dispose();
				ho_RegionIntersection.Dispose();
				ho_connected_region1.Dispose();
				ho_SortedRegions.Dispose();
				ho_Empty_region.Dispose();
				ho_ObjectSelected1.Dispose();
				ho_ClosingRectangle.Dispose();

				hv_Width_of_filter.Dispose();
				hv_Height_of_filter.Dispose();
				hv_Remove_hole_region_threshold.Dispose();
				hv_Image_zhongxing.Dispose();
				hv_Area1.Dispose();
				hv_RowCentroid1.Dispose();
				hv_ColumnCentroid1.Dispose();
				hv_Number.Dispose();
				hv_index.Dispose();
				hv_row1.Dispose();
				hv_colum1.Dispose();
				hv_phi3.Dispose();
				hv_length13.Dispose();
				hv_length23.Dispose();
				hv_num_cc.Dispose();
				hv_index1.Dispose();
				hv_connected_region_count.Dispose();
				hv_j.Dispose();
				hv_row2.Dispose();
				hv_colum2.Dispose();
				hv_phi2.Dispose();
				hv_length12.Dispose();
				hv_length22.Dispose();
				hv_Area.Dispose();
				hv_RowCentroid.Dispose();
				hv_ColumnCentroid.Dispose();

				throw e1;
			}
		}

		/// <summary>
		/// Finds one instance of the first global shape model in the image scaled by the global
		/// zoom factor. If its score reaches 0.4, two stored ROIs are moved from the model's
		/// reference pose to the found pose and scaled back to input size. matching_COVER_info is 1
		/// on success and -1 otherwise.
		/// </summary>
		public void Match_boundry(
			HObject ho_pre_image, out HObject ho_match_COVER_region, out HObject ho_match_COVER_rectangle_region, 
			HTuple hv_Handling_direction, out HTuple hv_matching_COVER_info)
		{



			// Local iconic variables 

			HObject ho_Image, ho_ROI_0=null;
			HObject ho_RegionFillUp=null, ho_ROI_1=null, ho_CoverRegion_small=null;
			HObject ho_ImageAffineTrans2_rec=null;

			// Local control variables 

			HTuple hv_ModelID = new HTuple(), hv_RowCheck = new HTuple();
			HTuple hv_ColumnCheck = new HTuple(), hv_AngleCheck = new HTuple();
			HTuple hv_Score = new HTuple(), hv_Area = new HTuple();
			HTuple hv_RowRef = new HTuple(), hv_ColumnRef = new HTuple();
			HTuple hv_HomMat2D_rota = new HTuple();

			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_match_COVER_region);
			HOperatorSet.GenEmptyObj(out ho_match_COVER_rectangle_region);
			HOperatorSet.GenEmptyObj(out ho_Image);
			HOperatorSet.GenEmptyObj(out ho_ROI_0);
			HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
			HOperatorSet.GenEmptyObj(out ho_ROI_1);
			HOperatorSet.GenEmptyObj(out ho_CoverRegion_small);
			HOperatorSet.GenEmptyObj(out ho_ImageAffineTrans2_rec);
			hv_matching_COVER_info = new HTuple();
			try
			{
				//****相似性搜索,先找到覆膜边缘位置*****
				ho_Image.Dispose();
				using (HDevDisposeHelper dh = new HDevDisposeHelper())
				{
					// Every region derived from the match is later scaled by the reciprocal factor
					// to return to input coordinates. Example: factor 0.5 halves the image, and
					// the ZoomRegion calls below then scale the results by 2.
					HOperatorSet.ZoomImageFactor(ho_pre_image, out ho_Image, 1 * (ExpGetGlobalVar_zoom_factor()
						), 1 * (ExpGetGlobalVar_zoom_factor()), "constant");
				}
				hv_ModelID.Dispose();
				using (HDevDisposeHelper dh = new HDevDisposeHelper())
				{
					hv_ModelID = ExpGetGlobalVar_shape_models().TupleSelect(0);
				}
				using (HDevDisposeHelper dh = new HDevDisposeHelper())
				{
					hv_RowCheck.Dispose(); hv_ColumnCheck.Dispose(); hv_AngleCheck.Dispose(); hv_Score.Dispose();
					// The search covers a start angle of -30° with an extent of 60°, so -30° to
					// +30°. It uses an angle step of 0.001 rad, minimum score 0.4, at most one
					// match, no subpixel refinement, 10 pyramid levels and greediness 0.9.
					HOperatorSet.FindShapeModel(ho_Image, hv_ModelID, (new HTuple(-30)).TupleRad()
						, (new HTuple(60)).TupleRad(), 0.001, 1, 0.4, "none", 10, 
						0.9, out hv_RowCheck, out hv_ColumnCheck, out hv_AngleCheck, out hv_Score);
				}
				if ((int)(new HTuple(hv_Score.TupleGreaterEqual(0.4))) != 0)
				{
					ho_ROI_0.Dispose();
					HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_ROI_0, 1);
					ho_RegionFillUp.Dispose();
					HOperatorSet.FillUp(ho_ROI_0, out ho_RegionFillUp);
					ho_ROI_1.Dispose();
					HOperatorSet.SelectObj(ExpGetGlobalVar_shape_rois(), out ho_ROI_1, 2);

					hv_Area.Dispose(); hv_RowRef.Dispose(); hv_ColumnRef.Dispose();
					// The centroid of the filled first ROI, taken at angle 0, stands for the
					// model's reference pose. VectorAngleToRigid builds the rotation and
					// translation that carry that point onto the found row, column and angle. Both
					// ROIs use this same matrix, so their placement relative to each other is
					// kept.
					HOperatorSet.AreaCenter(ho_RegionFillUp, out hv_Area, out hv_RowRef, out hv_ColumnRef);
					hv_HomMat2D_rota.Dispose();
					HOperatorSet.VectorAngleToRigid(hv_RowRef, hv_ColumnRef, 0, hv_RowCheck, 
						hv_ColumnCheck, hv_AngleCheck, out hv_HomMat2D_rota);
					ho_CoverRegion_small.Dispose();
					// The second ROI is moved into the zoomed image's coordinates and then scaled
					// back by 1/factor to form the cover region.
					HOperatorSet.AffineTransRegion(ho_ROI_1, out ho_CoverRegion_small, hv_HomMat2D_rota, 
						"nearest_neighbor");
					//**放大区域要记得设置缩放参数
					ho_match_COVER_region.Dispose();
					using (HDevDisposeHelper dh = new HDevDisposeHelper())
					{
						HOperatorSet.ZoomRegion(ho_CoverRegion_small, out ho_match_COVER_region, 
							1 / (ExpGetGlobalVar_zoom_factor()), 1 / (ExpGetGlobalVar_zoom_factor()));
					}
					hv_matching_COVER_info.Dispose();
					// Info 1 marks a found match; the failure branch sets -1.
					hv_matching_COVER_info = 1;

					ho_ImageAffineTrans2_rec.Dispose();
					// The unfilled first ROI gets the same transform and rescaling to form the
					// rectangle output; this branch is the only place that output is set.
					HOperatorSet.AffineTransRegion(ho_ROI_0, out ho_ImageAffineTrans2_rec, hv_HomMat2D_rota, 
						"nearest_neighbor");
					ho_match_COVER_rectangle_region.Dispose();
					using (HDevDisposeHelper dh = new HDevDisposeHelper())
					{
						HOperatorSet.ZoomRegion(ho_ImageAffineTrans2_rec, out ho_match_COVER_rectangle_region, 
							1 / (ExpGetGlobalVar_zoom_factor()), 1 / (ExpGetGlobalVar_zoom_factor()));
					}
				}
				else
				{
					// On a failed match only the cover region and the info are reset; the
					// rectangle output keeps the empty object created at the start.
					ho_match_COVER_region.Dispose();
					HOperatorSet.GenEmptyObj(out ho_match_COVER_region);
					//***边缘匹配不到
					hv_matching_COVER_info.Dispose();
					hv_matching_COVER_info = -1;
				}
				ho_Image.Dispose();
				ho_ROI_0.Dispose();
				ho_RegionFillUp.Dispose();
				ho_ROI_1.Dispose();
				ho_CoverRegion_small.Dispose();
				ho_ImageAffineTrans2_rec.Dispose();

				hv_ModelID.Dispose();
				hv_RowCheck.Dispose();
				hv_ColumnCheck.Dispose();
				hv_AngleCheck.Dispose();
				hv_Score.Dispose();
				hv_Area.Dispose();
				hv_RowRef.Dispose();
				hv_ColumnRef.Dispose();
				hv_HomMat2D_rota.Dispose();

				return;
			}
			catch (HalconException e1)
			{
				ho_Image.Dispose();
				ho_ROI_0.Dispose();
				ho_RegionFillUp.Dispose();
				ho_ROI_1.Dispose();
				ho_CoverRegion_small.Dispose();
				ho_ImageAffineTrans2_rec.Dispose();

				hv_ModelID.Dispose();
				hv_RowCheck.Dispose();
				hv_ColumnCheck.Dispose();
				hv_AngleCheck.Dispose();
				hv_Score.Dispose();
				hv_Area.Dispose();
				hv_RowRef.Dispose();
				hv_ColumnRef.Dispose();
				hv_HomMat2D_rota.Dispose();

				throw e1;
			}
		}

		/// <summary>
		/// Components of gray values 0 to 230 are filled, and those whose width or height comes
		/// within 10 pixels of the full image size are kept and closed with a circle of radius
		/// 50.5. These closed components are removed from the image domain. The output is the same
		/// image with its domain reduced to the image rectangle minus that region.
		/// </summary>
		public void PRE_processing(
			HObject ho_Image, out HObject ho_pre_image)
		{



			// Local iconic variables 

			HObject ho_Regions, ho_ConnectedRegions;
			HObject ho_ConnectedRegions2, ho_SelectedRegions;
			HObject ho_RegionClosing, ho_Rectangle, ho_RegionDifference;

			// Local control variables 

			HTuple hv_MinThreshold = new HTuple(), hv_MaxThreshold = new HTuple();
			HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
			HTuple hv_MinWidth = new HTuple(), hv_MaxWidth = new HTuple();
			HTuple hv_MinHeight = new HTuple(), hv_MaxHeight = new HTuple();
			HTuple hv_ClosingRadius = new HTuple();

			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_pre_image);
			HOperatorSet.GenEmptyObj(out ho_Regions);
			HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
			HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
			HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
			HOperatorSet.GenEmptyObj(out ho_RegionClosing);
			HOperatorSet.GenEmptyObj(out ho_Rectangle);
			HOperatorSet.GenEmptyObj(out ho_RegionDifference);
			try
			{
				hv_MinThreshold.Dispose();
				hv_MinThreshold = 0;
				hv_MaxThreshold.Dispose();
				hv_MaxThreshold = 230;
				hv_Width.Dispose(); hv_Height.Dispose();
				HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
				hv_MinWidth.Dispose();
				using (HDevDisposeHelper dh = new HDevDisposeHelper())
				{
					// The size limits require a component to span all but at most 10 pixels of the
					// image in at least one direction.
					hv_MinWidth = hv_Width - 10;
				}
				hv_MaxWidth.Dispose();
				hv_MaxWidth = new HTuple(hv_Width);
				hv_MinHeight.Dispose();
				using (HDevDisposeHelper dh = new HDevDisposeHelper())
				{
					hv_MinHeight = hv_Height - 10;
				}
				hv_MaxHeight.Dispose();
				hv_MaxHeight = new HTuple(hv_Height);
				
				hv_ClosingRadius.Dispose();
				hv_ClosingRadius = 50.5;
				ho_Regions.Dispose();
				HOperatorSet.Threshold(ho_Image, out ho_Regions, hv_MinThreshold, hv_MaxThreshold);
				ho_ConnectedRegions.Dispose();
				HOperatorSet.Connection(ho_Regions, out ho_ConnectedRegions);
				ho_ConnectedRegions2.Dispose();
				// Filling before selection makes each component's enclosed holes part of the area
				// that is later removed.
				HOperatorSet.FillUp(ho_ConnectedRegions, out ho_ConnectedRegions2);
				using (HDevDisposeHelper dh = new HDevDisposeHelper())
				{
					ho_SelectedRegions.Dispose();
					// Example: a 1000×800 image gives widths 990 to 1000 and heights 790 to 800.
					// With "or", a component qualifies on either measure alone.
					HOperatorSet.SelectShape(ho_ConnectedRegions2, out ho_SelectedRegions, new HTuple(
						"width").TupleConcat("height"), "or", hv_MinWidth.TupleConcat(
						hv_MinHeight), hv_MaxWidth.TupleConcat(hv_MaxHeight));
				}
				ho_RegionClosing.Dispose();
				// Closing with radius 50.5 smooths the selected outline and bridges narrow
				// openings, so small gaps between parts of the removed area are cut out as well.
				HOperatorSet.ClosingCircle(ho_SelectedRegions, out ho_RegionClosing, hv_ClosingRadius
					);
				ho_Rectangle.Dispose();
				HOperatorSet.GenRectangle1(out ho_Rectangle, 0, 0, hv_Height, hv_Width
					);
				ho_RegionDifference.Dispose();
				// Subtracting from the full-image rectangle leaves everything outside the closed
				// components. ReduceDomain keeps the pixel data but limits later operators to this
				// area.
				HOperatorSet.Difference(ho_Rectangle, ho_RegionClosing, out ho_RegionDifference
					);
				ho_pre_image.Dispose();
				HOperatorSet.ReduceDomain(ho_Image, ho_RegionDifference, out ho_pre_image);
				ho_Regions.Dispose();
				ho_ConnectedRegions.Dispose();
				ho_ConnectedRegions2.Dispose();
				ho_SelectedRegions.Dispose();
				ho_RegionClosing.Dispose();
				ho_Rectangle.Dispose();
				ho_RegionDifference.Dispose();

				hv_MinThreshold.Dispose();
				hv_MaxThreshold.Dispose();
				hv_Width.Dispose();
				hv_Height.Dispose();
				hv_MinWidth.Dispose();
				hv_MaxWidth.Dispose();
				hv_MinHeight.Dispose();
				hv_MaxHeight.Dispose();
				hv_ClosingRadius.Dispose();

				return;
			}
			catch (HalconException e1)
			{
				ho_Regions.Dispose();
				ho_ConnectedRegions.Dispose();
				ho_ConnectedRegions2.Dispose();
				ho_SelectedRegions.Dispose();
				ho_RegionClosing.Dispose();
				ho_Rectangle.Dispose();
				ho_RegionDifference.Dispose();

				hv_MinThreshold.Dispose();
				hv_MaxThreshold.Dispose();
				hv_Width.Dispose();
				hv_Height.Dispose();
				hv_MinWidth.Dispose();
				hv_MaxWidth.Dispose();
				hv_MinHeight.Dispose();
				hv_MaxHeight.Dispose();
				hv_ClosingRadius.Dispose();

				throw e1;
			}
		}
		/// <summary>
		/// Returns the area enclosed by outlines around the place where the two region sets
		/// overlap. The eroded intersection is removed from the filled union of both sets, and only
		/// connected pieces that then contain 1 to 1000 holes are kept and filled. Example: when
		/// the sets share no pixels, no piece has a hole and the result is empty.
		/// </summary>
		public void Select_overlap_region(
			HObject ho_region1, HObject ho_region2, out HObject ho_overlap_region)
		{
		



			// Local iconic variables 

			HObject ho_Regions1, ho_Regions2, ho_RegionUnion;
			HObject ho_RegionFillUp, ho_RegionIntersection, ho_RegionErosion;
			HObject ho_RegionDifference, ho_ConnectedRegions, ho_SelectedRegions;
			HObject ho_RegionFillUp_1;


			// Initialize local and output iconic variables 
			HOperatorSet.GenEmptyObj(out ho_overlap_region);
			HOperatorSet.GenEmptyObj(out ho_Regions1);
			HOperatorSet.GenEmptyObj(out ho_Regions2);
			HOperatorSet.GenEmptyObj(out ho_RegionUnion);
			HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
			HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
			HOperatorSet.GenEmptyObj(out ho_RegionErosion);
			HOperatorSet.GenEmptyObj(out ho_RegionDifference);
			HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
			HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
			HOperatorSet.GenEmptyObj(out ho_RegionFillUp_1);
			try
			{
				ho_Regions1.Dispose();
				HOperatorSet.Union1(ho_region1, out ho_Regions1);
				ho_Regions2.Dispose();
				HOperatorSet.Union1(ho_region2, out ho_Regions2);
				ho_RegionUnion.Dispose();
				HOperatorSet.Union2(ho_Regions1, ho_Regions2, out ho_RegionUnion);
				ho_RegionFillUp.Dispose();
				// Because the union is filled first it has no holes, so any hole found below must
				// come from removed intersection pixels that lie wholly inside a piece.
				HOperatorSet.FillUp(ho_RegionUnion, out ho_RegionFillUp);
				ho_RegionIntersection.Dispose();
				HOperatorSet.Intersection(ho_Regions1, ho_Regions2, out ho_RegionIntersection);
				ho_RegionErosion.Dispose();
				HOperatorSet.ErosionCircle(ho_RegionIntersection, out ho_RegionErosion, 0.5);
				ho_RegionDifference.Dispose();
				HOperatorSet.Difference(ho_RegionFillUp, ho_RegionErosion, out ho_RegionDifference);
				ho_ConnectedRegions.Dispose();
				HOperatorSet.Connection(ho_RegionDifference, out ho_ConnectedRegions);
				ho_SelectedRegions.Dispose();
				HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "holes_num", 
					"and", 1, 1000);
				ho_RegionFillUp_1.Dispose();
				HOperatorSet.FillUp(ho_SelectedRegions, out ho_RegionFillUp_1);
				ho_overlap_region.Dispose();
				HOperatorSet.Union1(ho_RegionFillUp_1, out ho_overlap_region);
				// Intermediate regions are released here, and the caller owns overlap_region.
				ho_Regions1.Dispose();
				ho_Regions2.Dispose();
				ho_RegionUnion.Dispose();
				ho_RegionFillUp.Dispose();
				ho_RegionIntersection.Dispose();
				ho_RegionErosion.Dispose();
				ho_RegionDifference.Dispose();
				ho_ConnectedRegions.Dispose();
				ho_SelectedRegions.Dispose();
				ho_RegionFillUp_1.Dispose();

				return;
			}
			catch (HalconException e1)
			{
				ho_Regions1.Dispose();
				ho_Regions2.Dispose();
				ho_RegionUnion.Dispose();
				ho_RegionFillUp.Dispose();
				ho_RegionIntersection.Dispose();
				ho_RegionErosion.Dispose();
				ho_RegionDifference.Dispose();
				ho_ConnectedRegions.Dispose();
				ho_SelectedRegions.Dispose();
				ho_RegionFillUp_1.Dispose();

				throw e1;
			}
		}

	}
}
