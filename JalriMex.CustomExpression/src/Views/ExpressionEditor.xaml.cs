/*
 * Builds an expression in a text box from operator buttons and from field names picked in a combo
 * box, which are inserted as "#name#". Caret and key handlers treat each "#name#" field token and
 * each multi-character operator as one unit, so a click or arrow key selects it whole and Delete
 * or Backspace removes it whole. SetSelectRange, IsRemainExpressionContainsOper and the key
 * handler all use operArray and the '#' delimiter. Typed, composed and pasted text is rejected
 * when Kernels.CYExpression.IsOnlyNumberChineseEnglishLetter returns false. A hyperlink switches
 * between the edit view and the help view.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JalriMex.CustomExpression.Views
{
    /// <summary>
    /// Interaction logic for ExpressionEditor.xaml
    /// </summary>
    public partial class ExpressionEditor : UserControl
    {
        /// <summary>
        /// True while helpView is shown; only Hyperlink_Click changes it.
        /// </summary>
        bool isShowHelp = false;
        /// <summary>
        /// Field names are wrapped in this character, so an odd count of it left of the caret means
        /// the caret is inside a field token.
        /// </summary>
        char sharp = '#';
        /// <summary>
        /// The entries longer than one character (In, NotIn, And, Or) are selected as whole words;
        /// the one-character entries are only compared against the character before the caret.
        /// </summary>
        string[] operArray = { "+", "-", "×", "÷", "(", ")", "=", ">", "≥", "<", "≤", "In", "NotIn", "And", "Or" };
        public ExpressionEditor()
        {
            InitializeComponent();
            // Runs DesignerViewHelper.GetVisualTree on the UI thread through the Dispatcher,
            // started from a task that nothing waits on.
            cb.DropDownOpened += (s, e) =>
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    return Dispatcher.Invoke((Delegate)new Action(() => Kernels.DesignerViewHelper.GetVisualTree(cb)));
                });
            };
            // Dragging, double-click and right-press never reach the text box, so selections come
            // only from the handlers here and cannot split a token.
            tbExpression.PreviewMouseMove += (s, e) =>
            {
                e.Handled = true;
            };
            tbExpression.PreviewMouseDoubleClick += (s, e) =>
            {
                e.Handled = true;
            };
            tbExpression.PreviewMouseRightButtonDown += (s, e) =>
            {
                e.Handled = true;
            };
            tbExpression.Focus();

            // Also catches the start of IME composition, so composed text passes the same filter
            // as typed text.
            TextCompositionManager.AddPreviewTextInputStartHandler(tbExpression, tbExpression_PreviewTextInput);


        }

        private void UniformGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is Button)
            {
                // The button's Tag is the operator text, padded with spaces.
                var text = string.Format(" {0} ", ((Button)e.Source).Tag);
                InsertTextToExpression(text);
            }
        }

        private void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cb.SelectedItem != null)
            {
                // Resolved at run time: the item must expose DisplayName or the binder throws.
                dynamic obj = cb.SelectedItem;
                var text = string.Format(" #{0}# ", obj.DisplayName);
                InsertTextToExpression(text);
                // Clearing lets the same field be picked again; the SelectionChanged this raises
                // has a null SelectedItem and is ignored.
                cb.SelectedIndex = -1;
            }
        }

        private void InsertTextToExpression(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            // Inserts after the selection instead of replacing it: with the caret at 3 and 4
            // characters selected, the text goes in at 7.
            var pos = tbExpression.CaretIndex + tbExpression.SelectedText.Length;
            tbExpression.Text = tbExpression.Text.Insert(pos, text);
            // Caret after the insert, so consecutive insertions follow each other.
            tbExpression.CaretIndex = pos + text.Length;
            tbExpression.Focus();
        }

        private void tbExpression_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            SetSelectRange();
        }

        private void tbExpression_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only horizontal arrows move the caret along a line; other keys leave the selection
            // alone.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                SetSelectRange();
            }
        }

        private void tbExpression_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With a non-blank selection the key acts normally on that selection.
            if (string.IsNullOrWhiteSpace(tbExpression.SelectedText))
            {
                var pos = tbExpression.CaretIndex;
                // Longest first, so "NotIn" is matched before "In": Backspace after "NotIn"
                // selects 5 characters, not 2.
                var arrOper = operArray.Where(f => f.Length > 1).OrderByDescending(f => f.Length);
                if (e.Key == Key.Delete)
                {

                    var forward = tbExpression.Text.Substring(pos);
                    // Steps into the token so SetSelectRange selects all of "#name#"; the
                    // unhandled Delete then removes the selection.
                    if (forward.StartsWith(sharp.ToString()))
                    {
                        tbExpression.CaretIndex += 1;
                        SetSelectRange();
                        return;
                    }
                    foreach (var oper in arrOper)
                    {
                        if (forward.StartsWith(oper))
                        {
                            // Selects the operator starting at the caret so Delete removes the
                            // whole word.
                            tbExpression.Select(pos, oper.Length);
                            break;
                        }
                    }
                }
                else if (e.Key == Key.Back)
                {
                    var back = tbExpression.Text.Substring(0, pos);
                    // Steps back into the token so Backspace removes all of "#name#".
                    if (back.EndsWith(sharp.ToString()))
                    {
                        tbExpression.CaretIndex -= 1;
                        SetSelectRange();
                        return;
                    }
                    foreach (var oper in arrOper)
                    {
                        if (back.EndsWith(oper))
                        {
                            // Selects the operator ending at the caret so Backspace removes the
                            // whole word.
                            tbExpression.Select(pos - oper.Length, oper.Length);
                            break;
                        }
                    }
                }
            }
        }

        private void tbExpression_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Shift+click would extend the selection across token boundaries.
            if (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
            {
                e.Handled = true;
            }
        }

        private void tbExpression_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }
        private void SetSelectRange()
        {
            try
            {
                var pos = tbExpression.CaretIndex;
                var left = tbExpression.Text.Substring(0, pos);
                var count = left.Count(f => f == sharp);
                if (count % 2 == 1)
                {
                    // For "a #x# b" with the caret at 4, the left part "a #x" holds one '#', so
                    // the selection runs from 2 to the '#' at 4 and covers "#x#".
                    var selStart = left.LastIndexOf(sharp);
                    var right = tbExpression.Text.Substring(pos).IndexOf(sharp) + pos;
                    tbExpression.Select(selStart, right - selStart + 1);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(tbExpression.SelectedText))
                    {
                        tbExpression.SelectedText = tbExpression.SelectedText;
                    }
                    else if (pos > 0)
                    {
                        // A one-character operator just before the caret means the caret is not
                        // inside a word operator.
                        var before = tbExpression.Text.Substring(pos - 1, 1);
                        if (!operArray.Contains(before))
                        {
                            var arrOper = operArray.Where(f => f.Length > 1).OrderByDescending(f => f.Length);
                            foreach (var oper in arrOper)
                            {
                                // Stops at the first word operator that contains the caret.
                                if (IsRemainExpressionContainsOper(pos, 0, oper))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Searches successive occurrences of oper, cutting the text after each miss; leftLength
        /// keeps the cut offset so indices map back to the full text. The caret must be strictly
        /// inside: for "a And b", caret 4 selects 2..5, while caret 2 or 5 keeps searching. Returns
        /// false when no occurrence contains the caret.
        /// </summary>
        private bool IsRemainExpressionContainsOper(int cursorPos, int leftLength, string oper, string expression = null)
        {
            expression = expression ?? tbExpression.Text;
            var operIndex = expression.IndexOf(oper);
            if (operIndex >= 0)
            {
                var caretPosition = cursorPos - leftLength;
                if (caretPosition > operIndex && caretPosition < operIndex + oper.Length)
                {
                    tbExpression.Select(operIndex + leftLength, oper.Length);
                    return true;
                }
                else
                {
                    leftLength += operIndex + oper.Length;
                    var newExpression = expression.Substring(operIndex + oper.Length);
                    return IsRemainExpressionContainsOper(cursorPos, leftLength, oper, newExpression);
                }
            }
            return false;
        }
        private void tbExpression_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // During IME composition Text is empty, so the composition text is checked instead.
            var text = string.IsNullOrEmpty(e.TextComposition.Text) ? e.TextComposition.CompositionText : e.TextComposition.Text;
            // Whitespace is let through unchecked.
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            var isValid = Kernels.CYExpression.IsOnlyNumberChineseEnglishLetter(text);
            if (!isValid)
            {
                e.Handled = true;
            }
        }

        private void DataObject_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Non-string data is cancelled as well.
            if (e.DataObject.GetDataPresent(typeof(System.String)))
            {
                string text = (string)e.DataObject.GetData(typeof(System.String));
                if (!Kernels.CYExpression.IsOnlyNumberChineseEnglishLetter(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (isShowHelp)
            {
                isShowHelp = false;
                editView.Visibility = Visibility.Visible;
                // Hidden keeps the layout space of the view that is not shown.
                helpView.Visibility = Visibility.Hidden;
            }
            else
            {
                isShowHelp = true;
                helpView.Visibility = Visibility.Visible;
                editView.Visibility = Visibility.Hidden;
            }
        }

    }
}
