/*
 * Keeps one lazily created CRenderer in a static field. GetInstance builds it on the first call
 * and returns that same object afterwards. DestroyInstance disposes it and clears the field, so a
 * later GetInstance creates a fresh one. The private constructor makes GetInstance the only way to
 * obtain an instance. CPointMgd is a plain x, y, z holder.
 */
using System;
using System.Runtime.InteropServices;

namespace PointCloudRenderer
{
    public class CPointMgd
    {
        public double x_coord;
        public double y_coord;
        public double z_coord;



    }


    /// <summary>
    /// Descrizione di riepilogo per CRenderer
    /// gestisce la visualizzazione grafica dei punti passati
    /// </summary>
    public class CRenderer : IDisposable
    {
        // prima istanza
	    private static CRenderer m_pRenderer;
               


        // costruttore : inizializza attributi
        private CRenderer()
        {
        }

        static CRenderer()
        {
            m_pRenderer = null;

        }

        private void ___dtor()
        {
            
            return;
        }

        /**************************************** VISIBILITY *******************************************/

        public static CRenderer GetInstance()
        {

            // Creates the instance only when none exists, so repeated calls return the same
            // object.
            if (m_pRenderer == null)
            {

                m_pRenderer = new CRenderer();
         

            }

            return m_pRenderer;
        }

        /// <summary>
        /// Distrugge l'istanza singleton
        /// </summary>
        /// <returns>Stato dell'operazione di distruzione</returns>
        public static UInt16 DestroyInstance()
        {

            // Returns 1 whether or not an instance existed; after this call the field is null.
            if (m_pRenderer != null)
            {
                m_pRenderer.Dispose();
                m_pRenderer = null;
            }

            return 1;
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

    } // fine classe


}
