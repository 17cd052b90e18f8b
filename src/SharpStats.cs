using System.Windows.Forms;

namespace Garvirel
{
    /// <summary>
    /// Methods and variables for fundamental statistical calculations
    /// </summary>
    class SharpStats
    {
    }
}
