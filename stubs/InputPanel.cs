// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft keyboard of a Windows CE device,
// which is not here. It only keeps the Enabled flag that Main toggles; no keyboard is shown.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; }
    }
}
