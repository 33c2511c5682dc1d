// Stand-in for the outside converter programs E57Manager.exe (an E57 reader) and FaroManager.exe
// (built on FARO's scanner SDK), which can't be had here. Built twice from this one source, it reads
// the stand-in's own plain text scan file instead: per scan a header line
// "<name>;<sensormodel>;<date>;<rows>;<cols>", then rows x cols lines "<x> <y> <z> <intensity>".
// Exit code 1 when done; 0, printing nothing, when the file, the scan or the point can't be had.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

class ConverterStub
{
    class Scan
    {
        public string[] Header; // name, sensormodel, date, rows, cols
        public int Rows, Cols;
        public List<double[]> Points = new List<double[]>(); // x, y, z, intensity, row 0 first
    }

    static List<Scan> ReadScans(string file)
    {
        var scans = new List<Scan>();
        foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
        {
            if (line.Contains(';'))
            {
                string[] h = line.Split(';');
                scans.Add(new Scan { Header = h, Rows = int.Parse(h[3]), Cols = int.Parse(h[4]) });
            }
            else
            {
                scans.Last().Points.Add(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray());
            }
        }
        if (scans.Any(s => s.Points.Count != s.Rows * s.Cols))
            throw new InvalidDataException(file);
        return scans;
    }

    static string Num(double v)
    {
        return v.ToString("R", CultureInfo.InvariantCulture);
    }

    static void WriteBmp(Scan scan, string path)
    {
        using (var bmp = new Bitmap(scan.Cols, scan.Rows))
        {
            for (int r = 0; r < scan.Rows; r++)
                for (int c = 0; c < scan.Cols; c++)
                {
                    int grey = (int)scan.Points[r * scan.Cols + c][3];
                    bmp.SetPixel(c, r, Color.FromArgb(grey, grey, grey));
                }
            bmp.Save(path, ImageFormat.Bmp);
        }
    }

    static int Main(string[] args)
    {
        try
        {
            string output;
            switch (args[0])
            {
                case "GetGeneralData":
                {
                    Scan s = ReadScans(args[1])[int.Parse(args[2])];
                    output = s.Rows + ";" + s.Cols + ";" + s.Header[1] + ";" + s.Header[2];
                    break;
                }
                case "GetGeneralData2":
                {
                    string[] files = Directory.Exists(args[1])
                        ? Directory.GetFiles(args[1]).OrderBy(f => f, StringComparer.Ordinal).ToArray()
                        : new[] { args[1] };
                    var parts = new List<string>();
                    foreach (string file in files)
                    {
                        List<Scan> scans = ReadScans(file);
                        for (int i = 0; i < scans.Count; i++)
                            parts.Add(string.Join(";", scans[i].Header[0], scans[i].Header[1], scans[i].Header[2],
                                i, scans[i].Rows, scans[i].Cols, scans.Count));
                    }
                    if (parts.Count == 0)
                        return 0;
                    output = string.Join("|", parts);
                    break;
                }
                case "GetBmpImage": // file destpath fileName scan applymask
                    WriteBmp(ReadScans(args[1])[int.Parse(args[4])], Path.Combine(args[2], args[3]));
                    output = "";
                    break;
                case "GetFaroBitmap": // file filename destpath scan scan scanLoadColor reflectionMode
                {
                    Scan s = ReadScans(args[1])[int.Parse(args[4])];
                    WriteBmp(s, Path.Combine(args[3], args[2]));
                    output = s.Rows + ";" + s.Cols;
                    break;
                }
                case "ReadSinglePoint": // file scan withrototrans posx posy scanLoadColor reflectionMode
                {
                    Scan s = ReadScans(args[1])[int.Parse(args[2])];
                    int x = int.Parse(args[4]), y = int.Parse(args[5]);
                    if (x < 0 || x >= s.Cols || y < 0 || y >= s.Rows)
                        return 0;
                    output = string.Join(";", s.Points[y * s.Cols + x].Select(Num));
                    break;
                }
                default:
                    return 0;
            }
            Console.Write(output);
            return 1;
        }
        catch (Exception)
        {
            return 0;
        }
    }
}
