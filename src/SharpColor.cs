using System.Windows.Forms;

namespace Garvirel
{
    /// <summary>
    /// Methods and variables for dealing with color
    /// </summary>
    class SharpColor
    {
    }
}
