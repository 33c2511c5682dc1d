/*
 * Keeps a per-instance importation flag and forwards two actions to Module1: setting dialogSaveRam
 * and calling ResetElist. Every method returns a UInt16, with the flag getter giving 0 or 1 and
 * the others giving 1.
 */
using System;
using System.Runtime.InteropServices;

namespace PointCloudLoader
{
    /// <summary>
    /// Descrizione di riepilogo per CLoader
    /// </summary>
    public class CLoader : IDisposable
    {
        /// <summary>
        /// Starts false in the constructor and changes only through SetIsInImportationMgd.
        /// </summary>
        private bool m_isInImportation;

        public CLoader()
        {
            m_isInImportation = false;
        }



        private void ___dtor()
        {

            return;
        }
        #region exported

        /// <summary>
        /// Maps the flag to a number: 1 while set, 0 otherwise.
        /// </summary>
        public UInt16 GetIsInImportationMgd()
        {

            if (!m_isInImportation)
            {
                return 0;
            }

            return 1;
        }

        public UInt16 SetIsInImportationMgd([MarshalAs(UnmanagedType.U1)] bool val)
        {


            m_isInImportation = val;
            return 1;
        }

        public UInt16 SetDialogSaveRamMgd([MarshalAs(UnmanagedType.U1)] bool mode)
        {
            // dialogSaveRam is a static on Module1, so the setting is shared by all CLoader
            // instances rather than kept per object.
            Module1.dialogSaveRam = mode;
            return 1;
        }
        public UInt16 ResetGlobalElistMgd()
        {

            Module1.ResetElist();
            return 1;
        }
        #endregion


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
