// Esempio: elenca le scansioni di un file, ne scrive le immagini e legge un punto
using System;
using System.Collections.Generic;
using System.IO;
using PCFormat_Management;
using PointCloudInitializer;
using PointCloudLoaderThread;

static class Program
{
    /// <summary>
    /// The exit code is 2 for a wrong argument count, 1 when the file lists no scans, and 0 after
    /// the report.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.WriteLine("usage: Example.exe <scan file> <output folder>");
            return 2;
        }
        string scanFile = Path.GetFullPath(args[0]);
        string outDir = Path.GetFullPath(args[1]);
        Directory.CreateDirectory(outDir);

        CInitializer.InitializeMgd();
        using (var e57 = new E57ManagerMgd())
        using (var faro = new FaroManagerMgd())
        {
            var scans = new List<PCDataFormatMgd>();
            // The command name is passed as the first argument, and a result of 0 is treated as no
            // scans found.
            if (e57.GetGeneralData2("GetGeneralData2", scanFile, scans) == 0)
            {
                Console.WriteLine("no scans in " + scanFile);
                return 1;
            }
            foreach (PCDataFormatMgd scan in scans)
            {
                string image = scan._name + ".bmp";
                // _scanIndex selects the scan within the file, applymask is 0, and the two-element
                // array is the rowCol in/out buffer. A result of 1 means the image was written.
                int written = e57.GetImage(scanFile, image, outDir, scan._scanIndex, 0, new double[2]);
                Console.WriteLine("{0}: {1}, {2}, {3} x {4}{5}", scan._name, scan._sensormodel, scan._date,
                    scan._rowNum, scan._colNum, written == 1 ? ", image " + Path.Combine(outDir, image) : "");
            }

            var point = new double[4];
            // The point is read at position 0,0 of scan 0 and holds x, y, z and intensity.
            // scans[0] exists here because an empty list returned earlier.
            if (faro.ReadSinglePoint(scanFile, 0, 0, 0, 0, 1, 2, point) == 1)
                Console.WriteLine("first point of {0}: x={1} y={2} z={3} intensity={4}",
                    scans[0]._name, point[0], point[1], point[2], point[3]);
        }
        // Both managers have been disposed by the end of the using blocks before the core is
        // finalized.
        CInitializer.FinalizeMgd();
        return 0;
    }
}
