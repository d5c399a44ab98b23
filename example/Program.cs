// The caller's part for Elrinia's five jobs (README.md, section "Example"): it loads the images, builds the station's
// parameter dictionary and shape models from a settings file, calls ElriNiarary and prints what the job returned.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using HalconDotNet;

namespace Elrinia.Example
{
    public static class Program
    {
        const string Usage = "usage: example up|down|mid <settings.json> <reference.png> <image.png>\n" +
            "       example overpaint-mid <image.png> <ink_frame_max> <ink_line_max> <out.png>\n" +
            "       example overpaint-ud <image.png> <out.png>";

        public static int Main(string[] args)
        {
            string cmd = args.Length > 0 ? args[0] : "";
            int n = cmd == "overpaint-mid" ? 5 : cmd == "overpaint-ud" ? 3 : cmd == "up" || cmd == "down" || cmd == "mid" ? 4 : -1;
            if (args.Length != n) { Console.Error.WriteLine(Usage); return 2; }
            // Paths are taken relative to where the user ran the program; then the working directory becomes the output
            // folder, where the library looks for its classifier files (GetCurrentDir + "/Line_Point_MLP").
            string[] a = args.Select((s, i) => i == 0 || (cmd == "overpaint-mid" && (i == 2 || i == 3)) ? s : Path.GetFullPath(s)).ToArray();
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            try
            {
                HOperatorSet.ReadImage(out HObject image, a[n == 4 ? 3 : 1]);
                if (n == 4) RunJob(cmd, image, BuildDict(cmd, a[1], a[2]));
                else if (cmd == "overpaint-mid")
                {
                    ElriNiarary.overpaint_MID_Lines(image, new[] { int.Parse(a[2]), int.Parse(a[3]) }, out HObject clean, out HObject removed);
                    HOperatorSet.CountObj(removed, out HTuple count);
                    HOperatorSet.AreaCenter(removed, out HTuple area, out _, out _);
                    Console.WriteLine($"Region_Remove: {count} regions, area {area}");
                    Write(image, clean, a[4]);
                }
                else
                {
                    ElriNiarary.overpaint_UD_lines(image, out HObject clean);
                    Write(image, clean, a[2]);
                }
                return 0;
            }
            catch (Exception e) { Console.Error.WriteLine($"{e.GetType().Name}: {e.Message}"); return 1; }
        }

        /// <summary>The station's dictionary from a settings file: every key but ShapeROIs and ShapeModels is set as a tuple
        /// (integers stay integers, reals reals); ShapeROIs is a list of ROIs, each [row1, col1, row2, col2] or a list of such
        /// rectangles united; each ShapeModels slot is a number (0: no such model) or the ROI on the reference image, zoomed as
        /// the job zooms it, from which a new shape model is created. Build it anew for each call: the jobs consume both.</summary>
        public static HTuple BuildDict(string job, string settingsFile, string referenceFile)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(settingsFile));
            // Read first, as a caller holds its images before it builds ROIs: regions are clipped to the largest image seen.
            HOperatorSet.ReadImage(out HObject reference, referenceFile);
            HOperatorSet.CreateDict(out HTuple dict);
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                if (p.Name == "ShapeROIs")
                {
                    HOperatorSet.GenEmptyObj(out HObject rois);
                    foreach (JsonElement r in p.Value.EnumerateArray()) HOperatorSet.ConcatObj(rois, Roi(r), out rois);
                    HOperatorSet.SetDictObject(rois, dict, "ShapeROIs");
                }
                else if (p.Name == "ShapeModels")
                {
                    HObject zoomed = null;
                    var models = new List<HTuple>();
                    foreach (JsonElement m in p.Value.EnumerateArray())
                    {
                        if (m.ValueKind != JsonValueKind.Array) { models.Add(Tuple(m)); continue; }
                        if (zoomed == null)
                        {
                            // The jobs match on the image zoomed by 0.25 (UP, DOWN) or 0.5 (MID), the same for every slot.
                            double zoom = job == "mid" ? 0.5 : 0.25;
                            HOperatorSet.ZoomImageFactor(reference, out zoomed, zoom, zoom, "constant");
                        }
                        HOperatorSet.ReduceDomain(zoomed, Roi(m), out HObject template);
                        HOperatorSet.CreateShapeModel(template, "auto", -0.6, 1.2, "auto", "none", "use_polarity", "auto", "auto", out HTuple model);
                        models.Add(model);
                    }
                    HOperatorSet.SetDictTuple(dict, "ShapeModels", new HTuple(models.ToArray()));
                }
                else HOperatorSet.SetDictTuple(dict, p.Name, Tuple(p.Value));
            }
            return dict;
        }

        static HTuple Tuple(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Array => new HTuple(e.EnumerateArray().Select(Tuple).ToArray()),
            JsonValueKind.String => new HTuple(e.GetString()),
            _ => e.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 ? new HTuple(e.GetInt64()) : new HTuple(e.GetDouble())
        };

        static HObject Roi(JsonElement e)
        {
            if (e[0].ValueKind != JsonValueKind.Array)
            {
                HOperatorSet.GenRectangle1(out HObject rect, Tuple(e[0]), Tuple(e[1]), Tuple(e[2]), Tuple(e[3]));
                return rect;
            }
            HOperatorSet.GenEmptyObj(out HObject parts);
            foreach (JsonElement r in e.EnumerateArray()) HOperatorSet.ConcatObj(parts, Roi(r), out parts);
            HOperatorSet.Union1(parts, out HObject union);
            return union;
        }

        /// <summary>Calls up_solution, down_solution or mid_solution and prints each returned tuple and region count by name.</summary>
        static void RunJob(string job, HObject image, HTuple dict)
        {
            MethodInfo m = typeof(ElriNiarary).GetMethod(job + "_solution");
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Select(p => p.ParameterType == typeof(HObject) ? image : p.ParameterType == typeof(HTuple) ? dict
                : p.ParameterType == typeof(CancellationTokenSource) ? new CancellationTokenSource()
                : p.ParameterType == typeof(SpinLock).MakeByRefType() ? new SpinLock() : p.ParameterType == typeof(bool) ? (object)false : null).ToArray();
            try { m.Invoke(null, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            for (int i = 0; i < ps.Length; i++)
            {
                if (!ps[i].IsOut) continue;
                string name = ps[i].Name.Substring(3);
                if (args[i] is HObject o)
                {
                    HOperatorSet.AreaCenter(o, out HTuple areas, out _, out _);
                    Console.WriteLine($"{name}: {o.CountObj()} regions, areas {areas}");
                }
                else Console.WriteLine($"{name} = {args[i]}");
            }
        }

        /// <summary>Writes the returned image as PNG and prints how many pixels differ from the input.</summary>
        static void Write(HObject input, HObject output, string file)
        {
            HOperatorSet.WriteImage(output, "png", 0, file);
            long changed = 0;
            HOperatorSet.GetDomain(input, out HObject domain);
            HOperatorSet.GrayHisto(domain, input, out HTuple histo, out _);
            for (int g = 0; g < 256; g++)
            {
                if (histo[g].D == 0) continue;
                HOperatorSet.Threshold(input, out HObject same, g, g);
                HOperatorSet.GrayHisto(same, output, out HTuple h, out _);
                changed += (long)(histo[g].D - h[g].D);
            }
            Console.WriteLine($"changed pixels: {changed}; written to {file}");
        }
    }
}
