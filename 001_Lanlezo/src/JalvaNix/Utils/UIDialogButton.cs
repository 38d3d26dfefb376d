using UnityEngine.UI;

namespace JalvaNix.Utils
{
    /// <summary>
    /// A dialog's button; BMUtils wires its clicks in place of a plain Button's when the object has one.
    /// </summary>
    public class UIDialogButton : Button
    {
    }
}
