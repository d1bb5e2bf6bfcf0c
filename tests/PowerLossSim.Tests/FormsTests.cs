/*
 * Tests NumericTextBox key filtering, text checks and completion on leave, and the
 * MessageBoxWrapper methods, all on forms that are really shown. A subclass raises the box's
 * protected key press and leave handlers directly. For message boxes, a timer finds the open box,
 * records its settings through reflection and clicks a button, so that the blocking show call can
 * return.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jp.Co.GalleRex.PowerLossSim.Forms;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Jobs 13 and 14: the WinForms pieces on a real form (a display is needed: xvfb-run).
    /// </summary>
    public class FormsTests
    {
        [Fact]
        public void NumericTextBox_AcceptsOnlyNumericInput()
        {
            using (var form = new Form())
            {
                // The box is put on a shown form before any key is pressed.
                var box = new KeyedNumericTextBox();
                form.Controls.Add(box);
                form.Show();

                // '-' and '.' are accepted on an empty box, letters are refused, and backspace
                // passes.
                Assert.True(box.Press('-'));
                Assert.True(box.Press('.'));
                Assert.True(box.Press('5'));
                Assert.False(box.Press('a'));
                Assert.True(box.Press('\b'));

                // With the caret at the end of "12.5", a second '.' is refused. Assigning "12.5x"
                // is undone, and the box keeps "12.5".
                box.Text = "12.5";
                box.SelectionStart = 4;
                Assert.False(box.Press('.'));
                Assert.True(box.Press('0'));
                box.Text = "12.5x";
                Assert.Equal("12.5", box.Text);
                Assert.Equal(12.5m, box.DecimalValue);
                Assert.Equal(12.5, box.DoubleValue);
                // Int32Value is null for text that has a fraction.
                Assert.Null(box.Int32Value);

                // A lone '-' has no decimal value.
                box.Text = "-";
                Assert.Null(box.DecimalValue);
                box.Text = "-12";
                Assert.Equal(-12, box.Int32Value);

                // With decimals off, '.' is refused anywhere. Assigning "1.5" brings the text back
                // to its previous value, which here is the empty string.
                box.AllowDecimal = false;
                box.SelectionStart = 3;
                Assert.False(box.Press('.'));
                box.Text = string.Empty;
                Assert.False(box.Press('.'));
                box.Text = "1.5";
                Assert.Equal(string.Empty, box.Text);
            }
        }

        /// <summary>
        /// On leave, a leading '.' gets a 0 in front, even after '-', while a trailing '.' is kept.
        /// </summary>
        [Theory]
        [InlineData(".5", "0.5")]
        [InlineData("-.5", "-0.5")]
        [InlineData("5.", "5.")]
        public void NumericTextBox_CompletesTextOnLeave(string text, string expected)
        {
            using (var form = new Form())
            {
                var box = new KeyedNumericTextBox();
                form.Controls.Add(box);
                form.Show();
                box.Text = text;

                box.LeaveBox();

                Assert.Equal(expected, box.Text);
            }
        }

        [Fact]
        public void MessageBoxWrapper_ShowsEachKindAndReturnsTheAnswer()
        {
            using (var owner = new Form())
            {
                owner.Show();

                // The description lists the caption, the text, the buttons, the icon and the
                // default button. A yes/no question defaults to Button2.
                var shown = ShowAndClick(owner, "Yes", () => MessageBoxWrapper.ShowYesNoQuestionFormat(owner, "Question", "Value {0} of {1}", 1, 2));
                Assert.Equal(DialogResult.Yes, shown.Result);
                Assert.Equal("Question|Value 1 of 2|YesNo|Question|Button2", shown.Description);
                Assert.Equal(DialogResult.No, ShowAndClick(owner, "No", () => MessageBoxWrapper.ShowYesNoQuestion(owner, "Question", "Delete?")).Result);

                // The plain variants show the text as given, so "Saved {0}" keeps its placeholder.
                Assert.Equal("Info|Saved {0}|OK|Information|Button1", ShowAndClick(owner, "OK", () => Show(() => MessageBoxWrapper.ShowInformation(owner, "Info", "Saved {0}"))).Description);
                Assert.Equal("Warn|W 3|OK|Warning|Button1", ShowAndClick(owner, "OK", () => Show(() => MessageBoxWrapper.ShowWarningFormat(owner, "Warn", "W {0}", 3))).Description);
                Assert.Equal("Error|E|OK|Error|Button1", ShowAndClick(owner, "OK", () => Show(() => MessageBoxWrapper.ShowError(owner, "Error", "E"))).Description);
                Assert.Equal("Error|E 4|OK|Error|Button1", ShowAndClick(owner, "OK", () => Show(() => MessageBoxWrapper.ShowErrorFormat(owner, "Error", "E {0}", 4))).Description);
                Assert.Equal("Info|I 5|OK|Information|Button1", ShowAndClick(owner, "OK", () => Show(() => MessageBoxWrapper.ShowInformationFormat(owner, "Info", "I {0}", 5))).Description);
                Assert.Equal("Warn|W|OK|Warning|Button1", ShowAndClick(owner, "OK", () => Show(() => MessageBoxWrapper.ShowWarning(owner, "Warn", "W"))).Description);
            }
        }

        /// <summary>
        /// Turns a show method that returns nothing into one that returns OK, so that it fits
        /// ShowAndClick.
        /// </summary>
        private static DialogResult Show(Action show)
        {
            show();
            return DialogResult.OK;
        }

        /// <summary>
        /// Shows a box, and from a timer describes the open box (caption, text, buttons, icon,
        /// default button) and clicks the button with the given text.
        /// </summary>
        private static Shown ShowAndClick(Form owner, string buttonText, Func<DialogResult> show)
        {
            var shown = new Shown();
            // A WinForms timer ticks on the UI thread, and the modal box runs a message loop, so
            // Tick fires while show() is blocked. Each tick polls every 100 ms until the box is
            // open.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The first open form that is not the owner is taken to be the message box.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(item => item != owner);
                    if (box == null)
                    {
                        return;
                    }
                    // The timer is stopped before the click, so that a later tick does not act on
                    // the box again.
                    timer.Stop();
                    Func<string, object> field = name => box.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    shown.Description = string.Join("|", box.Text, field("msgbox_text"), field("msgbox_buttons"), field("alert_type"), field("msgbox_default"));
                    box.Controls.OfType<Button>().First(item => item.Text == buttonText).PerformClick();
                };
                timer.Start();
                shown.Result = show();
            }
            return shown;
        }

        private class Shown
        {
            public string Description;

            public DialogResult Result;
        }

        /// <summary>
        /// Raises the box's key press and leave handling as the form does.
        /// </summary>
        private class KeyedNumericTextBox : NumericTextBox
        {
            /// <summary>
            /// Returns true when the handler left the key unhandled, which means the box accepted
            /// it.
            /// </summary>
            public bool Press(char key)
            {
                var e = new KeyPressEventArgs(key);
                OnKeyPress(e);
                return !e.Handled;
            }

            public void LeaveBox()
            {
                OnLeave(EventArgs.Empty);
            }
        }
    }
}
