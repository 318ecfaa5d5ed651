using System.Windows.Forms;

namespace DirectoryHelper.Helper
{
    /// <summary>
    /// The rich text box the e-mail template is edited in and converted to plain text with.
    /// </summary>
    public class RichTextBoxPrintCtrl : RichTextBox
    {
    }
}
