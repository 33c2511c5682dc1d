using System;
using System.Runtime.InteropServices;

namespace PointCloudLoaderThread
{
    /// <summary>
    /// Holds the load and import parameters. Every field is public and written directly, with no
    /// checks.
    /// </summary>
    public class PCDataFormatMgd
    {
        public int _rowNum;
        public int _colNum;



        // PARAMETRI DI CARICAMENTO
        public int _withrototrasla;// se con rotazione/trasla

        // sampling per righe colonne : a step
        // parametro val che consente di prendere 1 cella ogni val
        // per formato 2D
        public int _sample_incolums; // valore di sampling per righe*incolums
        public int _sample_inrows;

        // colore usato per caricare rgb
        public int _scanLoadColor;// ---- scan color achievement

        // far riflettere il punto al contrario ( prendere punti dal basso o dall'alto )
        public int _scanreflectionMode;

        // FINE PARAMETRI DI CARICAMENTO 

        // SOLO PARAMETRI IMPORT 

        // numero di scansioni totali per il dispositivo
        public int _scanNum;
        // scan in import
        public int _scanIndex;
    // in caso di load a streaming
        public int _inImport;

        //solo in lettura
        public string _name;
        /// <summary>
        /// Read-only only by convention: nothing blocks writes, and these stay null until assigned.
        /// </summary>
        public string _sensormodel;
        public string _date;

        /// <summary>
        /// Sampling steps start at 1, no rototranslation, zero size and the import flag at 1. The
        /// three strings stay null.
        /// </summary>
        public PCDataFormatMgd()
        {
            _scanIndex = 0;
            _scanNum = 0;

            // PARAMETRI PASSATI AL Loader
            _withrototrasla = 0;
            _colNum = 0;
            _rowNum = 0;

            // A step of n keeps one cell in n. For example, 100 columns with step 4 keep 25, and
            // step 1 keeps every cell.
            _sample_inrows = 1;
            _sample_incolums = 1;

            _inImport = 1;

            _scanreflectionMode = 2;
            _scanLoadColor = 1;

        }

    }

    /// <summary>
    /// Descrizione di riepilogo per CLoaderThread
    /// </summary>
    public class CLoaderThread : IDisposable
    {
        public CLoaderThread()
        {
        }


        private void ___dtor()
        {

            return;
        }
        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
