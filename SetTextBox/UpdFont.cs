/*
 * Copies the text box's font onto its first child control when constructed.
 */
using TextBoxEx;

namespace SetTextBox
{
    public class UpdFont
    {
        public UpdFont(UTextBox uTextBox)
        {
            // Requires a child control at index zero.
            uTextBox.Controls[0].Font = uTextBox.Font;


        }
    }
}
