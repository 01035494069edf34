using System.Windows.Forms;

namespace NorlaRex
{
    /// <summary>
    /// Offers to save the unsaved project; Yes saves it through the workspace.
    /// </summary>
    public class Exit
    {
        public Exit(WorkSpace workspace, LabelText lt)
        {
            if (MessageBox.Show(lt.Word(20), lt.Word(21), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                workspace.Save();
            }
        }
    }
}
