/*
 * Tests of E57ManagerMgd and FaroManagerMgd against a two-scan text file, written to a fresh
 * temporary folder for each test instance and deleted in Dispose. Scan0 is 1 row by 2 columns and
 * Scan1 is 2 rows by 3 columns. Each point line gives x, y, z and intensity, with row 0 first. The
 * tests check scan listing, general data, image writing, single point reads and the zero results
 * after disposal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using PCFormat_Management;
using PointCloudLoaderThread;
using Xunit;

public class ManagerTests : IDisposable
{
    /// <summary>
    /// A random name under the temp path gives each test instance its own folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly string file;

    public ManagerTests()
    {
        Directory.CreateDirectory(dir);
        // The file name holds a space, so the path has to reach the converter as one argument for
        // these tests to pass.
        file = Path.Combine(dir, "two scans.txt");
        // The blank line between the scans is skipped by the reader. Scan1's point at row 1,
        // column 1 has index 1*3 + 1 = 4, which is (1.5, -2.25, 2, 200).
        File.WriteAllText(file,
            "Scan0;Focus3D;2020-01-01;1;2\n" +
            "0 0 0 10\n1 0 0 20\n\n" +
            "Scan1;X330;2021-02-03;2;3\n" +
            "0 0 1 0\n1 0 1 50\n2 0 1 100\n" +
            "0 1 2 150\n1.5 -2.25 2 200\n2 1 2 255\n");
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void E57ScanList()
    {
        using (var e57 = new E57ManagerMgd())
        {
            var list = new List<PCDataFormatMgd>();
            // One entry is appended per scan, in file order. The fields of list[1] are: name,
            // model, date, scan index 1, rows 2, columns 3 and a scan count of 2.
            Assert.Equal(1, e57.GetGeneralData2("GetGeneralData2", file, list));
            Assert.Equal(2, list.Count);
            PCDataFormatMgd s = list[1];
            Assert.Equal(new object[] { "Scan1", "X330", "2021-02-03", 1, 2, 3, 2 },
                new object[] { s._name, s._sensormodel, s._date, s._scanIndex, s._rowNum, s._colNum, s._scanNum });
            Assert.Equal(0, list[0]._scanIndex);

            string empty = Path.Combine(dir, "empty.txt");
            File.WriteAllText(empty, "");
            var none = new List<PCDataFormatMgd>();
            // An empty file yields no scans, so the call returns 0 and adds nothing.
            Assert.Equal(0, e57.GetGeneralData2("GetGeneralData2", empty, none));
            Assert.Empty(none);

            // a folder whose scan list is larger than the pipe buffer
            string many = Path.Combine(dir, "many");
            Directory.CreateDirectory(many);
            var text = new StringBuilder();
            // This builds 2000 scans of one point each, whose joined list runs to tens of
            // kilobytes of output.
            for (int i = 0; i < 2000; i++)
                text.Append("Scan" + i + ";Focus3D;2020-01-01;1;1\n0 0 0 10\n");
            File.WriteAllText(Path.Combine(many, "many scans.txt"), text.ToString());
            var all = new List<PCDataFormatMgd>();
            int status = 0;
            // The call runs on a background thread, so a hang fails the 60-second Join instead of
            // blocking the test run and the process exit.
            var run = new Thread(() => status = e57.GetGeneralData2("GetGeneralData2", many, all)) { IsBackground = true };
            run.Start();
            Assert.True(run.Join(60000), "GetGeneralData2 hangs on a long scan list");
            Assert.Equal(1, status);
            Assert.Equal(2000, all.Count);
            Assert.Equal(1999, all[1999]._scanIndex);
        }
    }

    [Fact]
    public void E57GeneralData()
    {
        using (var e57 = new E57ManagerMgd())
        {
            var rowCol = new double[2];
            string model = null, date = null;
            // For scan 1, rowCol receives 2 rows and 3 columns, and the model and date come back
            // through the ref parameters.
            Assert.Equal(1, e57.GetGeneralData("GetGeneralData", file, 1, rowCol, ref model, ref date));
            Assert.Equal(new double[] { 2, 3 }, rowCol);
            Assert.Equal("X330", model);
            Assert.Equal("2021-02-03", date);
        }
    }

    [Fact]
    public void E57Image()
    {
        using (var manager = new E57ManagerMgd())
        {
            // Calling through the interface checks that E57ManagerMgd implements IPCFormatMgd.
            IPCFormatMgd e57 = manager;
            Assert.Equal(1, e57.GetImage(file, "scan1.bmp", dir, 1, 0, new double[2]));
            using (var bmp = new Bitmap(Path.Combine(dir, "scan1.bmp")))
            {
                Assert.Equal(new Size(3, 2), bmp.Size);
                // Grey level equals intensity. Pixel (1,0) is point 0*3 + 1, with intensity 50,
                // and pixel (2,1) is point 1*3 + 2 = 5, with intensity 255.
                Assert.Equal(50, bmp.GetPixel(1, 0).R);
                Assert.Equal(255, bmp.GetPixel(2, 1).G);
            }
            // No scan 5 exists, so the result is 0 and no file is written.
            Assert.Equal(0, e57.GetImage(file, "none.bmp", dir, 5, 0, new double[2]));
            Assert.False(File.Exists(Path.Combine(dir, "none.bmp")));
        }
    }

    [Fact]
    public void FaroGeneralData()
    {
        using (var faro = new FaroManagerMgd())
        {
            var rowCol = new double[2];
            Assert.Equal(1, faro.GetGeneralData("GetGeneralData", file, 0, rowCol));
            Assert.Equal(new double[] { 1, 2 }, rowCol);
        }
    }

    [Fact]
    public void FaroBitmap()
    {
        using (var faro = new FaroManagerMgd())
        {
            var rowCol = new double[2];
            // The trailing separator on the folder must still give a valid path. For scan 1,
            // rowCol[0] receives 2 rows, and pixel (0,1) is point 3, with intensity 150.
            Assert.Equal(1, faro.GetFaroBitmap("GetFaroBitmap", file, "faro.bmp", dir + "/", 1, 1, 2, rowCol));
            Assert.Equal(2, rowCol[0]);
            using (var bmp = new Bitmap(Path.Combine(dir, "faro.bmp")))
            {
                Assert.Equal(new Size(3, 2), bmp.Size);
                Assert.Equal(150, bmp.GetPixel(0, 1).B);
            }
        }
    }

    [Fact]
    public void FaroSinglePoint()
    {
        using (var faro = new FaroManagerMgd())
        {
            var point = new double[4];
            // Scan 1 at posx 1, posy 1 selects point 1*3 + 1 = 4.
            Assert.Equal(1, faro.ReadSinglePoint(file, 1, 0, 1, 1, 1, 2, point));
            Assert.Equal(new double[] { 1.5, -2.25, 2, 200 }, point);
        }
    }

    [Fact]
    public void E57AfterDisposeDoesNothing()
    {
        var e57 = new E57ManagerMgd();
        e57.Dispose();
        var list = new List<PCDataFormatMgd>();
        // After Dispose both calls return 0 and leave the list untouched.
        Assert.Equal(0, e57.GetGeneralData2("GetGeneralData2", file, list));
        Assert.Equal(0, e57.GetImage(file, "after.bmp", dir, 0, 0, new double[2]));
        Assert.Empty(list);
    }
}
