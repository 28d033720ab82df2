/*
 * A multiline text box that pairs brackets as the user types. The key-press handler inserts a
 * matching closing bracket, or wraps the selection in a pair. The key-down handler deletes a
 * closing bracket when Backspace is pressed between an adjacent pair. Both handlers read their
 * pairs from BracketsList, which keeps each opening bracket at an even index followed by its
 * closing bracket, for example { "(", ")", "[", "]" }.
 */
namespace AutoBracketsTextBox
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class AutoBracketsTextBox : TextBox
    {
        /// <summary>
        /// Pairs are stored flat, with the opener at even index i and its closer at i + 1, so an
        /// opener found at an odd index is ignored.
        /// </summary>
        public string[] BracketsList { get; set; }

        /// <summary>
        /// Gates only the key-press pairing; the Backspace pair deletion in OnKeyDown runs whatever
        /// this is set to.
        /// </summary>
        public bool AllowAutoComplete { get; set; }

        public AutoBracketsTextBox()
        {
            this.KeyPress += new KeyPressEventHandler(OnKeyPress);
            this.Font = new Font("Consolas", 9.75f);
            this.WordWrap = false;
            this.ScrollBars = ScrollBars.Both;
            this.Multiline = true;
            this.AllowAutoComplete = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // At least two characters, and one before the caret, are needed because the characters
            // on both sides of the caret are read.
            if (e.KeyCode == Keys.Back && this.Text.Length > 1 && this.SelectionStart > 0 && this.SelectedText == String.Empty)
            {
                int currentCaretPostion = this.SelectionStart;
                // select the next char after the caret
                this.Select(currentCaretPostion, 1);
                // When the caret is at the end of the text this selects nothing, so secondChar is
                // empty.
                string secondChar = this.SelectedText;
                // select the previous char before the caret
                this.Select(currentCaretPostion - 1, 1);
                string firstChar = this.SelectedText;


                if (BracketsList.Contains(firstChar) && BracketsList.Contains(secondChar))
                {
                    for (int i = 0; i < BracketsList.Length - 1; i += 2)
                    {
                        if (BracketsList[i] == firstChar && BracketsList[i + 1] == secondChar)
                        {
                            // Only the closing bracket after the caret is removed here, and the
                            // caret is put back right after the opening bracket.
                            this.Text = this.Text.Remove(currentCaretPostion - 1, 0).Remove(currentCaretPostion, 1);
                            this.Select(currentCaretPostion, 0);
                            e.Handled = true;
                            break;
                        }
                    }
                }
            }
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.AllowAutoComplete == true)
            {
                string openBrace;
                string closeBrace;
                string temp = String.Empty;
                openBrace = e.KeyChar.ToString();
                int currentCaretPostion = this.SelectionStart;

                int counter = 0;
                foreach (string x in this.BracketsList)
                {
                    // The even-index test restricts matches to openers, so a typed closing bracket
                    // gets the normal key handling.
                    if (x == openBrace && counter % 2 == 0)
                    {
                        if (this.SelectedText != String.Empty)
                        {
                            // enclosed the selectedText  within the select braces ( 2 char whether it's "{} ,[], or ())
                            temp = this.BracketsList[counter];
                            closeBrace = this.BracketsList[counter + 1];
                            int selectedTextLenght = this.SelectedText.Length;

                            this.SelectedText = temp + this.SelectedText + closeBrace;
                            e.Handled = true;
                            // This puts the caret just before the closing bracket: selecting "ab"
                            // at 3 and typing "(" gives "(ab)" over positions 3 to 6, with the
                            // caret at 3 + 2 + 1 = 6.
                            this.Select(currentCaretPostion + selectedTextLenght + 1, 0);

                        }
                        else
                        {
                            temp = this.BracketsList[counter];
                            closeBrace = this.BracketsList[counter + 1];
                            // The whole Text is rebuilt with the pair inserted, and the caret then
                            // goes between the two brackets; for example, with the caret at 4, "("
                            // lands at 4, ")" at 5, and the caret at 5.
                            this.Text = this.Text.Insert(currentCaretPostion, temp + closeBrace);
                            this.SelectionStart = currentCaretPostion + 1;
                            // Handled stops the typed character from being inserted a second time
                            // after the pair.
                            e.Handled = true;
                        }
                        break;
                    }
                    counter++;
                }
            }
        }
    }
}
