/*
 * A TextBox that keeps only text that is empty, a lone sign or point, or a number under
 * ConvertUtility's fixed en-US rules, and shows it right-aligned. Each typed key is checked in
 * OnKeyPress against the text it would produce. Anything that gets past that check, such as pasted
 * text, is undone in OnTextChanged by restoring the last accepted text held in _prevText. OnLeave
 * completes a leading point, and the Int32Value, DecimalValue and DoubleValue properties read the
 * text back as nullable numbers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Jp.Co.GalleRex.PowerLossSim.Utility;

namespace Jp.Co.GalleRex.PowerLossSim.Forms
{
    public class NumericTextBox : TextBox
    {
        #region [フィールド]

        /// <summary>
        /// Chooses the parser IsNumeric uses: decimal when true, Int32 when false, which also
        /// decides whether a lone "." is accepted.
        /// </summary>
        private bool _allowDecimal;

        /// <summary>直前の入力値テキスト</summary>
        private string _prevText;

        #endregion

        #region [コンストラクタ]

        /// <summary>コンストラクタ</summary>
        public NumericTextBox()
        {
            TextAlign = HorizontalAlignment.Right;
            AllowDecimal = true;	// Designer で AllowDecimal をセットしてもコンストラクタしか呼ばれないので、そのための対策
            // Seeds the rollback text, so the first rejected change in OnTextChanged has something
            // to restore.
            _prevText = Text;
        }

        #endregion

        #region [プロパティ]

        /// <summary>小数を入力可能かどうかを示します。</summary>
        [Description("小数を入力可能かどうかを示します。")]
        [DefaultValue(true)]
        public bool AllowDecimal
        {
            get
            {
                return _allowDecimal;
            }

            set
            {
                _allowDecimal = value;
            }
        }

        /// <summary>テキストが表すint値を取得します。</summary>
        [Browsable(false)]
        public int? Int32Value
        {
            get
            {
                int result;
                // Returns null for empty text and also for the partial entries the box accepts,
                // such as "-", because they do not parse.
                if (!ConvertUtility.TryParseAsInt32(Text, out result)) return null;

                return result;
            }
        }

        /// <summary>テキストが表すdecimal値を取得します。</summary>
        [Browsable(false)]
        public decimal? DecimalValue
        {
            get
            {
                decimal result;
                // Same rules as Int32Value, but a point is allowed: "1.5" gives 1.5, while "."
                // gives null.
                if (!ConvertUtility.TryParseAsDecimal(Text, out result)) return null;

                return result;
            }
        }

        /// <summary>テキストが表すdouble値を取得します。</summary>
        [Browsable(false)]
        public double? DoubleValue
        {
            get
            {
                double result;
                if (!ConvertUtility.TryParseAsDouble(Text, out result)) return null;

                return result;
            }
        }

        #endregion

        #region [TextBox メソッドのオーバーライド]

        /// <summary>KeyPressイベントをオーバーライドします。</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Backspace and Ctrl combinations skip the check below, so deletions and shortcuts
            // such as paste are filtered only afterwards, by OnTextChanged.
            base.OnKeyPress(e);

            // BackSpace
            if (e.KeyChar == '\b') return;

            // Ctrl + 他のキー
            if ((ModifierKeys & Keys.Control) == Keys.Control) return;

            // 現在の入力値
            var text = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);

            // The candidate is the current text with the selection replaced by the typed key. For
            // example, Text "12" with the caret at 1 and key "a" gives "1a2", which fails, so
            // Handled is set and the key is dropped.
            if (IsNumeric(text)) return;

            // 無視
            e.Handled = true;
        }

        /// <summary>TextChangedイベントをオーバーライドします。</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            // Runs after every change, however it was made, so it is the second line of defence
            // behind OnKeyPress.
            base.OnTextChanged(e);

            // 数値以外の入力を制限。
            if (IsNumeric())
            {
                // Only accepted text becomes the rollback point.
                _prevText = Text;
            }
            else
            {
                // Assigning Text re-enters this method, which checks the restored value like any
                // other.
                Text = _prevText;
            }
        }

        /// <summary>Leaveイベントをオーバーライドします。</summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            // Runs only when focus leaves. For example, ".5" becomes "0.5", "-.5" becomes "-0.5"
            // and a lone "." becomes "0.".
            if (Text.StartsWith("."))
            {
                Text = "0." + Text.Substring(".".Length);
            }
            else if (Text.StartsWith("-."))
            {
                Text = "-0." + Text.Substring("-.".Length);
            }
        }

        #endregion

        #region [プライベート メソッド]

        /// <summary>テキストが数値フォーマットに従っているかどうかを確認します。</summary>
        private bool IsNumeric()
        {
            return IsNumeric(Text);
        }

        /// <summary>テキストが数値フォーマットに従っているかどうかを確認します。</summary>
        private bool IsNumeric(string text)
        {
            // 空文字 OK
            if (text == string.Empty) return true;

            // 小数の「.」のみ OK
            if (text == "." && AllowDecimal) return true;

            // マイナス記号のみ OK
            if (text == "-") return true;

            // Empty text, "." in decimal mode and "-" are accepted before this point because the
            // parsers reject them. In integer mode the Int32 parse also limits the size, so
            // "3000000000" and "1.5" are refused.
            if (AllowDecimal)
            {
                decimal returnResult;
                if (ConvertUtility.TryParseAsDecimal(text, out returnResult))
                {
                    return true;
                }
            }
            else
            {
                int returnResult;
                if (ConvertUtility.TryParseAsInt32(text, out returnResult))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
