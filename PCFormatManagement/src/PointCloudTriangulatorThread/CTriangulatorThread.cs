using System.Windows.Forms;
using PointCloudTriangulator;

namespace PointCloudTriangulatorThread
{
    /// <summary>
    /// Descrizione di riepilogo per CTriangulatorThread
    /// </summary>
    public class CTriangulatorThread
    {
        /// <summary>
        /// Has no fields or behaviour beyond this empty constructor.
        /// </summary>
        public CTriangulatorThread()
        {
        }
    }
}
