using System.Runtime.InteropServices;

namespace WordRedirectorLib
{
    // The add-in's COMAddIn.Object for other programs.
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AddInUtilities
    {
    }
}
