/*
 * Plain data holder for a point-cloud model's name, path, source flag, point count and elevation
 * range, exposed through get/set properties. The string setters ignore null, and disposing does
 * nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace PointCloudModel
{
    public class CManagedModel : IDisposable
    {


        public CManagedModel()
        {

        }

        /// <summary>
        /// Stays null until Name is first set to a non-null value.
        /// </summary>
        private string		m_pName;
        private string		m_pPath;
        private Int32		m_by_file;
	    private UInt32		m_pointsnum;
	    /// <summary>
	    /// No rule ties m_minZ to m_maxZ; MinElev and MaxElev set each one independently.
	    /// </summary>
	    private double		m_minZ;
	    private double		m_maxZ;


        private void ___dtor()
        {

            return;
        }
        #region IDisposable Members

        public Int32 ByFile
        {
            get { return m_by_file; }
            set { m_by_file = value; }
        }


        public UInt32 PointsNum
        {
            get { return m_pointsnum; }
            set { m_pointsnum = value; }
        }

        public double MinElev
        {
            get { return m_minZ; }
            set { m_minZ = value; }
        }

        public double MaxElev
        {
            get { return m_maxZ; }
            set { m_maxZ = value; }
        }

        public String Name
        {
            get { return m_pName; }
            set
            {

                // Assigning null is ignored, so Name keeps its previous value rather than being
                // cleared.
                if (value == null)
                    return;
                m_pName = System.String.Copy(value);

            }
        }
        public String Path
        {
            get
            {
                return m_pPath;
            }
            set
            {
                // Same null rule as Name: a null path leaves the stored one in place.
                if (value == null)
                {
                    return;
                }
                m_pPath = System.String.Copy(value);
            }

        }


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
