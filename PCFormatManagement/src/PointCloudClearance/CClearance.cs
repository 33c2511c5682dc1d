using System.Windows.Forms;

namespace PointCloudClearance
{
    /// <summary>
    /// Descrizione di riepilogo per CClearance
    /// </summary>
    public class CClearance
    {
        /// <summary>
        /// Has no fields or behaviour beyond this empty constructor.
        /// </summary>
        public CClearance()
        {
        }
    }
}
