using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PointCloudRenderer;

/// <summary>
/// Parte nativa del plug-in: heap nativo, percorso dei programmi di conversione
/// e stato globale del core
/// </summary>
internal static unsafe class Module1
{
    // salvataggio dei dati in RAM chiesto con dialogo
    public static bool dialogSaveRam;

    // lista globale delle entità
    public static readonly List<long> elist = new List<long>();

    // segnali di selezione
    public static readonly List<int> signals = new List<int>();

    // dati delle nuvole di punti tenuti in RAM
    public static readonly List<CPointMgd> ram_data = new List<CPointMgd>();

    // dati della triangolazione
    public static readonly List<CPointMgd> triangulation_data = new List<CPointMgd>();

    public static void* malloc(int size)
    {
        // Memory comes from AllocHGlobal and must be released with delete, not with any other
        // allocator.
        return (void*)Marshal.AllocHGlobal(size);
    }

    public static void delete(void* p, int size)
    {
        // The size argument is ignored; FreeHGlobal releases the whole block.
        Marshal.FreeHGlobal((IntPtr)p);
    }

    // memorizza nel manager il nome del programma di conversione
    public static void ctor_PCFormat_Manager(PCFormat_Manager* manager, string binary_name)
    {
        *(sbyte**)manager = (sbyte*)Marshal.StringToHGlobalAnsi(binary_name);
    }

    public static void dtor_PCFormat_Manager(PCFormat_Manager* manager)
    {
        // The name pointer is set to null after freeing, so the manager no longer holds the
        // released string.
        Marshal.FreeHGlobal((IntPtr)(*(sbyte**)manager));
        *(sbyte**)manager = null;
    }

    // scrive nel buffer di 2048 byte il percorso completo dell'assembly della libreria
    public static void getBinPath(PCFormat_Manager* manager, char* buffer)
    {
        string path = typeof(Module1).Assembly.Location;
        // 2048 bytes hold 1024 chars, so at most 1023 path chars plus the terminator fit; longer
        // paths are cut.
        int len = Math.Min(path.Length, 2048 / sizeof(char) - 1);
        for (int i = 0; i < len; i++)
            buffer[i] = path[i];
        buffer[len] = '\0';
    }

    public static void ResetElist()
    {
        elist.Clear();
    }

    public static void ClearSignals()
    {
        signals.Clear();
    }

    public static void ResetData()
    {
        ram_data.Clear();
    }

    public static void clean_data()
    {
        triangulation_data.Clear();
    }

    // il core parte con lo stato globale vuoto
    public static void InitializePluginCore()
    {
        // Clearing first means a core started twice still begins with empty lists and
        // dialogSaveRam false.
        FinalizePluginCore();
    }

    // rilascia tutto lo stato globale del core
    public static void FinalizePluginCore()
    {
        dialogSaveRam = false;
        ResetElist();
        ClearSignals();
        ResetData();
        clean_data();
    }
}
