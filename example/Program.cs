/*
 * Shows a form filled edge to edge by an AutoBracketsTextBox that handles round, square and curly
 * bracket pairs.
 */
namespace AutoBracketsTextBox.Example
{
    using System;
    using System.Windows.Forms;

    // Example: a form holding one AutoBracketsTextBox.
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Form form = new Form();
            form.Controls.Add(new AutoBracketsTextBox
            {
                Dock = DockStyle.Fill,
                BracketsList = new[] { "(", ")", "[", "]", "{", "}" }
            });
            // Blocks in the message loop until the form closes.
            Application.Run(form);
        }
    }
}
