using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using HalconDotNet;
using Xunit;

// The jobs keep their globals in ElriNiarary's static solution objects, and HALCON's image format (which regions are
// clipped to) is process-wide: the tests run one at a time, as one inspection program calls the library.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elrinia.Tests
{
    /// <summary>Calls an ElriNiarary job as its caller does and hands back every out parameter by its name; and the tests'
    /// shared pieces: the example's data, its dictionaries, regions built by hand.</summary>
    static class Jobs
    {
        public static readonly string Data = Path.Combine(Root(), "example", "data");

        static string Root()
        {
            string d = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "README.md"))) d = Path.GetDirectoryName(d);
            return d;
        }

        public static HObject Image(string name) { HOperatorSet.ReadImage(out HObject image, Path.Combine(Data, name)); return image; }

        /// <summary>The station's dictionary and shape models, built as the example builds them (the job disposes the dictionary).</summary>
        public static HTuple Dict(string station) =>
            Example.Program.BuildDict(station, Path.Combine(Data, station + ".json"), Path.Combine(Data, station + "_reference.png"));

        /// <summary>A factory of the station's dictionary for a glass with features: the settings of example/data with the entries
        /// of <paramref name="settings"/> (a JSON object) in place of theirs and the ROIs of <paramref name="moreRois"/> (a JSON
        /// array) after its ShapeROIs, the models created on <paramref name="reference"/>, as the example builds them.</summary>
        public static Func<HTuple> Dict(string station, HObject reference, string moreRois, string settings)
        {
            string dir = Directory.CreateTempSubdirectory().FullName, json = Path.Combine(dir, station + ".json"), png = Path.Combine(dir, "reference.png");
            var s = JsonNode.Parse(File.ReadAllText(Path.Combine(Data, station + ".json"))).AsObject();
            foreach (var roi in JsonNode.Parse(moreRois).AsArray()) s["ShapeROIs"].AsArray().Add(roi.DeepClone());
            foreach (var kv in JsonNode.Parse(settings).AsObject()) s[kv.Key] = kv.Value.DeepClone();
            File.WriteAllText(json, s.ToJsonString());
            HOperatorSet.WriteImage(reference, "png", 0, png);
            return () => Example.Program.BuildDict(station, json, png);
        }

        /// <summary>A new dictionary with the same entries and the same shape models, for another call.</summary>
        public static HTuple Again(HTuple dict) { HOperatorSet.CopyDict(dict, new HTuple(), new HTuple(), out HTuple copy); return copy; }
        public static HTuple T(Dictionary<string, object> r, string name) => (HTuple)r["hv_" + name];
        public static HObject Rect(int r1, int c1, int r2, int c2) { HOperatorSet.GenRectangle1(out HObject r, r1, c1, r2, c2); return r; }
        public static HObject Disc(double r, double c, double radius) { HOperatorSet.GenCircle(out HObject d, r, c, radius); return d; }
        public static HObject Concat(params HObject[] objs)
        {
            HOperatorSet.GenEmptyObj(out HObject all);
            foreach (var o in objs) HOperatorSet.ConcatObj(all, o, out all);
            return all;
        }
        /// <summary>The image turned by <paramref name="degrees"/> about its centre, each gray value's region moved rigidly; the corner's gray fills.</summary>
        public static HObject Turned(HObject image, double degrees)
        {
            HOperatorSet.GetImageSize(image, out HTuple w, out HTuple h);
            HOperatorSet.Intensity(Rect(0, 0, 0, 0), image, out HTuple corner, out _);
            HOperatorSet.GenImageConst(out HObject turned, "byte", w, h);
            HOperatorSet.PaintRegion(Rect(0, 0, h.I - 1, w.I - 1), turned, out turned, corner, "fill");
            HOperatorSet.VectorAngleToRigid((h.D - 1) / 2, (w.D - 1) / 2, 0, (h.D - 1) / 2, (w.D - 1) / 2, new HTuple(degrees).TupleRad(), out HTuple m);
            for (int g = 0; g < 256; g++)
            {
                HOperatorSet.Threshold(image, out HObject r, g, g);
                HOperatorSet.AffineTransRegion(r, out r, m, "nearest_neighbor");
                if (g != corner.I) HOperatorSet.PaintRegion(r, turned, out turned, g, "fill");
            }
            return turned;
        }
        public static HTuple Areas(HObject regions) { HOperatorSet.AreaCenter(regions, out HTuple a, out _, out _); return a; }

        /// <summary>Sets a global of UP_solution, DOWN_solution or MID_solution with its private ExpSetGlobalVar_* setter,
        /// as the main functions do from the dictionary.</summary>
        public static void Set(object solution, string name, HTuple value) => SetGlobal(solution, name, value);
        public static void Set(object solution, string name, HObject value) => SetGlobal(solution, name, value);
        static void SetGlobal(object solution, string name, object value) =>
            solution.GetType().GetMethod("ExpSetGlobalVar_" + name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(solution, new[] { value });

        public static Dictionary<string, object> Call(string job, HObject image, HTuple dict, CancellationTokenSource cts, bool canIgnore = false)
        {
            MethodInfo m = typeof(ElriNiarary).GetMethod(job);
            ParameterInfo[] ps = m.GetParameters();
            var args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                if (ps[i].ParameterType == typeof(HObject)) args[i] = image;
                else if (ps[i].ParameterType == typeof(HTuple)) args[i] = dict;
                else if (ps[i].ParameterType == typeof(CancellationTokenSource)) args[i] = cts;
                else if (ps[i].ParameterType == typeof(SpinLock).MakeByRefType()) args[i] = new SpinLock();
                else if (ps[i].ParameterType == typeof(bool)) args[i] = canIgnore;
            }
            try { m.Invoke(null, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            var result = new Dictionary<string, object>();
            for (int i = 0; i < ps.Length; i++) if (ps[i].IsOut) result[ps[i].Name] = args[i];
            return result;
        }
    }
}
