using System;
using System.Runtime.InteropServices;

namespace PointCloudSetter
{
    /// <summary>
    /// Descrizione di riepilogo per CSetter
    /// </summary>
    public class CSetter : IDisposable
    {
        /// <summary>
        /// Raw native pointer, null until assigned. ___dtor frees it and resets it to null, so a
        /// second call skips the delete.
        /// </summary>
        public unsafe AcGeMatrix3d* _cur_matrix; // matrice di trasformazione per tutti i punti nelle nuvole di punti caricate su ram

        public unsafe CSetter()
        {
            _cur_matrix = null;
        }


        private unsafe void ___dtor()
        {
            // ResetData runs on every call, even when _cur_matrix is null.
            Module1.ResetData();

            // delete _cur_matrix
            if (_cur_matrix != null)
            {
                Module1.delete(_cur_matrix, sizeof(AcGeMatrix3d));
                _cur_matrix = null;
            }
            GC.KeepAlive(this);
            return;
        }
        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ___dtor();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
