using System.Collections;

namespace JalriMex.Shared.WizardFramework
{
    /// <summary> 
    /// A structure to hold user input collected through a wizard dialog. 
    /// </summary> 
    public sealed class WizardInputs : System.Collections.Hashtable
    { 
    }
}
