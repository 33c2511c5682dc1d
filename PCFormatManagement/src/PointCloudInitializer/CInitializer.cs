/*
 * Exposes the Module1 plugin core startup and shutdown as two static calls that need no instance.
 * CInitializer objects themselves hold no state, and disposing them does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PointCloudInitializer
{
    public class CInitializer : IDisposable
    {

        public CInitializer()
        {
        }

        private void ___dtor()
        {
            return;
        }

        /// <summary>
        /// Forwards straight to Module1, so any order between startup and shutdown is left to the
        /// caller.
        /// </summary>
        public static void InitializeMgd()
        {
            Module1.InitializePluginCore();
        }
        public static void FinalizeMgd()
        {
            Module1.FinalizePluginCore();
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
