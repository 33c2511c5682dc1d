/*
 * Calls Module1.clean_data when a CTriangulator is disposed. Repeated Dispose calls repeat the
 * cleanup, since no state records it.
 */
using System;
using System.Runtime.InteropServices;

namespace PointCloudTriangulator
{
    public class CTriangulator : IDisposable
    {
        public CTriangulator()
        {
        }

        private void ___dtor()
        {
            Module1.clean_data();
            return;
        }


        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The false path leaves the data alone.
            if (disposing)
            {
                Module1.clean_data();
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
