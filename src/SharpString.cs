using System.Windows.Forms;

namespace Garvirel {
    /// <summary>
    /// Methods and variables for manipulating strings (char arrays)
    /// </summary>
    class SharpString {}
	
}
