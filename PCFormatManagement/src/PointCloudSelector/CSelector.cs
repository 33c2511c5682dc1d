/*
 * Clears Module1's signals when a CSelector is disposed. Each Dispose call clears them again,
 * since nothing records an earlier disposal.
 */
using System;
using System.Runtime.InteropServices;

namespace PointCloudSelector
{
    /// <summary>
    /// Descrizione di riepilogo per CSelector
    /// </summary>
    public class CSelector : IDisposable
    {
        public CSelector()
        {
        }
        private void ___dtor()
        {

            Module1.ClearSignals();
        }
        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path clears the signals; a call with false does nothing.
            if (disposing)
            {
                Module1.ClearSignals();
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
