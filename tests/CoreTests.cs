/*
 * Unit tests of the core's static state and object lifecycles. They check the weighted mean z
 * translation of RotoTrasla and the loader's importation flag, and how the loader links to Module1
 * fields. They also check that FinalizeMgd empties every Module1 list, that CRenderer behaves as a
 * singleton, and that disposing a selector, setter or triangulator clears the Module1 list it
 * owns.
 */
using System.Collections;
using PointCloudInitializer;
using PointCloudLoader;
using PointCloudRenderer;
using PointCloudRotoTransla;
using PointCloudSelector;
using PointCloudSetter;
using PointCloudTriangulator;
using Xunit;

public class CoreTests
{
    [Fact]
    public void MeanWeightedTranslaZ()
    {
        var rt = new RotoTrasla();
        var pts = new ArrayList
        {
            new JoinPtData { _orz = 10, _dez = 11, _weight = 1 }, // traslazione 1
            new JoinPtData { _orz = 20, _dez = 25, _weight = 3 }, // traslazione 5
        };
        // The z translations (dez minus orz) are 1 and 5, with weights 1 and 3, so the mean is
        // (1*1 + 5*3) / (1 + 3) = 16 / 4 = 4. An empty list gives 0 rather than a division by
        // zero.
        Assert.Equal(4.0, rt.GetMeanWeightedTransla_z(pts), 9);
        Assert.Equal(0.0, rt.GetMeanWeightedTransla_z(new ArrayList()));
    }

    [Fact]
    public void LoaderState()
    {
        var loader = new CLoader();
        // The setter returns 1, and the getter reports the flag as 1 or 0.
        Assert.Equal(1, loader.SetIsInImportationMgd(true));
        Assert.Equal(1, loader.GetIsInImportationMgd());
        loader.SetIsInImportationMgd(false);
        Assert.Equal(0, loader.GetIsInImportationMgd());

        loader.SetDialogSaveRamMgd(true);
        Assert.True(Module1.dialogSaveRam);

        Module1.elist.Add(42);
        Assert.Equal(1, loader.ResetGlobalElistMgd());
        Assert.Empty(Module1.elist);
    }

    [Fact]
    public void InitializeThenFinalizeLeavesCoreEmpty()
    {
        CInitializer.InitializeMgd();
        Module1.dialogSaveRam = true;
        Module1.elist.Add(1);
        Module1.signals.Add(2);
        Module1.ram_data.Add(new CPointMgd());
        Module1.triangulation_data.Add(new CPointMgd());

        // Every field is filled after InitializeMgd, so only FinalizeMgd can be what brings them
        // back to false and empty.
        CInitializer.FinalizeMgd();

        Assert.False(Module1.dialogSaveRam);
        Assert.Empty(Module1.elist);
        Assert.Empty(Module1.signals);
        Assert.Empty(Module1.ram_data);
        Assert.Empty(Module1.triangulation_data);
    }

    [Fact]
    public void RendererSingleton()
    {
        CRenderer first = CRenderer.GetInstance();
        Assert.Same(first, CRenderer.GetInstance());
        // DestroyInstance returns 1, and the next GetInstance builds a new object.
        Assert.Equal(1, CRenderer.DestroyInstance());
        Assert.NotSame(first, CRenderer.GetInstance());
    }

    [Fact]
    public unsafe void DisposeReleasesData()
    {
        Module1.signals.Add(1);
        new CSelector().Dispose();
        Assert.Empty(Module1.signals);

        Module1.ram_data.Add(new CPointMgd());
        var setter = new CSetter();
        // The matrix is allocated from Module1's native heap with the 128-byte size of
        // AcGeMatrix3d. The test expects Dispose to clear ram_data and leave the pointer null.
        setter._cur_matrix = (AcGeMatrix3d*)Module1.malloc(sizeof(AcGeMatrix3d));
        setter.Dispose();
        Assert.Empty(Module1.ram_data);
        Assert.True(setter._cur_matrix == null);

        Module1.triangulation_data.Add(new CPointMgd());
        new CTriangulator().Dispose();
        Assert.Empty(Module1.triangulation_data);
    }
}
