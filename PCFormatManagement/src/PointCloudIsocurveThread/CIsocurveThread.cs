using System.Windows.Forms;

namespace PointCloudIsocurveThread
{
    /// <summary>
    /// Descrizione di riepilogo per CIsocurveThread
    /// </summary>
    public class CIsocurveThread
    {
        /// <summary>
        /// Has no fields or behaviour beyond this empty constructor.
        /// </summary>
        public CIsocurveThread()
        {
        }
    }
}
