/*
 * Checks how AutoBracketsTextBox reacts to a single keystroke. Each case sets the text and a
 * selection, then passes a key-down and a character message through the control's own window
 * procedure. It then compares the text and caret, and requires the selection to end empty.
 */
namespace AutoBracketsTextBox.Tests
{
    using System;
    using System.Windows.Forms;
    using Xunit;

    public class AutoBracketsTextBoxTests
    {
        // Sends a real keystroke, WM_KEYDOWN then WM_CHAR, as typing does.
        private class TypingBox : AutoBracketsTextBox
        {
            /// <summary>
            /// WndProc is protected, so this subclass exposes it. Calling it directly handles both
            /// messages at once, without a message loop.
            /// </summary>
            public void Type(Keys key, char keyChar)
            {
                Message down = Message.Create(this.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
                this.WndProc(ref down);
                Message typed = Message.Create(this.Handle, 0x102, (IntPtr)keyChar, IntPtr.Zero);
                this.WndProc(ref typed);
            }
        }

        private static void AssertTyping(string text, int start, int length, Keys key, char keyChar,
            string expected, int caret, bool allowAutoComplete = true)
        {
            TypingBox box = new TypingBox { BracketsList = new[] { "(", ")", "[", "]" } };
            box.AllowAutoComplete = allowAutoComplete;
            // Creates the window handle before the text and selection are set and before Type
            // reads Handle.
            box.CreateControl();
            box.Text = text;
            box.Select(start, length);

            box.Type(key, keyChar);

            Assert.Equal(expected, box.Text);
            Assert.Equal(caret, box.SelectionStart);
            Assert.Equal(0, box.SelectionLength);
        }

        [Theory]
        [InlineData(Keys.D9, '(', "ab()", 3)]
        [InlineData(Keys.D0, ')', "ab)", 3)]
        public void OpenerWithNoSelectionInsertsThePairAndCloserStaysAlone(Keys key, char keyChar, string expected, int caret)
        {
            // From "ab" with the caret at 2, '(' gives "ab()" with the caret between the pair at
            // 3. ')' gives "ab)" with the caret after it, also at 3.
            AssertTyping("ab", 2, 0, key, keyChar, expected, caret);
        }

        [Fact]
        public void OpenerOverASelectionWrapsIt()
        {
            // Selecting "ab" in "xab" (start 1, length 2) and typing '[' gives "x[ab]". The caret
            // lands at 4, just before the added closer.
            AssertTyping("xab", 1, 2, Keys.OemOpenBrackets, '[', "x[ab]", 4);
        }

        [Theory]
        [InlineData("ab()", 3, "ab", 2)]  // between a pair: both go
        [InlineData("abc", 2, "ac", 1)]   // elsewhere: one character
        [InlineData("ab", 0, "ab", 0)]    // at the start: nothing
        [InlineData("x)[]", 2, "x[]", 1)] // between a closer and the next opener: the closer alone
        public void Backspace(string text, int start, string expected, int caret)
        {
            AssertTyping(text, start, 0, Keys.Back, '\b', expected, caret);
        }

        [Fact]
        public void OpenerGoesInAloneWhenAutoCompleteIsOff()
        {
            AssertTyping("ab", 2, 0, Keys.D9, '(', "ab(", 3, false);
        }
    }
}
