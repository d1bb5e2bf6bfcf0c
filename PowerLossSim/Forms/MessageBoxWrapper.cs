using System.Windows.Forms;

namespace Jp.Co.GalleRex.PowerLossSim.Forms
{
    /// <summary>
    /// メッセージ ボックスを表示するためのラッパー クラスです。
    /// </summary>
    public static class MessageBoxWrapper
    {
        #region パブリック メソッド

        /// <summary>
        /// 標準のアイコンを付けた INFO メッセージ ボックスを表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="text">メッセージ ボックスに表示されるテキストです。</param>
        public static void ShowInformation(IWin32Window owner, string caption, string text)
        {
            // 標準のアイコンを付けた INFO メッセージ ボックスを表示
            ShowInformationFormat(owner, caption, "{0}", text);
        }

        /// <summary>
        /// 標準のアイコンを付けた INFO メッセージ ボックスをフォーマット設定で表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="format">メッセージ ボックスに表示されるテキストのフォーマットを表わすフォーマット文字列です。</param>
        /// <param name="args">フォーマット設定する際に使用するオブジェクトの配列です。</param>
        public static void ShowInformationFormat(IWin32Window owner, string caption, string format, params object[] args)
        {
            // 標準のアイコンを付けた INFO メッセージ ボックスを表示
            Show(owner, format, args, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 標準のアイコンを付けた WARN メッセージ ボックスを表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="text">メッセージ ボックスに表示されるテキストです。</param>
        public static void ShowWarning(IWin32Window owner, string caption, string text)
        {
            // 標準のアイコンを付けた WARN メッセージ ボックスを表示
            ShowWarningFormat(owner, caption, "{0}", text);
        }

        /// <summary>
        /// 標準のアイコンを付けた WARN メッセージ ボックスをフォーマット設定で表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="format">メッセージ ボックスに表示されるテキストのフォーマットを表わすフォーマット文字列です。</param>
        /// <param name="args">フォーマット設定する際に使用するオブジェクトの配列です。</param>
        public static void ShowWarningFormat(IWin32Window owner, string caption, string format, params object[] args)
        {
            // 標準のアイコンを付けた WARN メッセージ ボックスを表示
            Show(owner, format, args, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 標準のアイコンを付けたエラーのメッセージ ボックスを表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="text">メッセージ ボックスに表示されるテキストです。</param>
        public static void ShowError(IWin32Window owner, string caption, string text)
        {
            // 標準のアイコンを付けたエラーのメッセージ ボックスを表示
            ShowErrorFormat(owner, caption, "{0}", text);
        }

        /// <summary>
        /// 標準のアイコンを付けたエラーのメッセージ ボックスをフォーマット設定で表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="format">メッセージ ボックスに表示されるテキストのフォーマットを表わすフォーマット文字列です。</param>
        /// <param name="args">フォーマット設定する際に使用するオブジェクトの配列です。</param>
        public static void ShowErrorFormat(IWin32Window owner, string caption, string format, params object[] args)
        {
            // 標準のアイコンを付けたエラーのメッセージ ボックスを表示
            Show(owner, format, args, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 標準のアイコンを付けた YES/NO の問合わせメッセージ ボックスを表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="text">メッセージ ボックスに表示されるテキストです。</param>
        public static DialogResult ShowYesNoQuestion(IWin32Window owner, string caption, string text)
        {
            // 標準のアイコンを付けた YES/NO の問合わせメッセージ ボックスを表示
            return ShowYesNoQuestionFormat(owner, caption, "{0}", text);
        }

        /// <summary>
        /// 標準のアイコンを付けた YES/NO の問合わせメッセージ ボックスをフォーマット設定で表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="format">メッセージ ボックスに表示されるテキストのフォーマットを表わすフォーマット文字列です。</param>
        /// <param name="args">フォーマット設定する際に使用するオブジェクトの配列です。</param>
        public static DialogResult ShowYesNoQuestionFormat(IWin32Window owner, string caption, string format, params object[] args)
        {
            // 標準のアイコンを付けた YES/NO の問合わせメッセージ ボックスを表示
            return Show(owner, format, args, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
        
        #endregion

        #region private メソッド

        /// <summary>
        /// 仕様に沿ったメッセージ ボックスを表示します。
        /// </summary>
        /// <param name="owner">モーダル メッセージ ボックスを所有する最上位ウィンドウです。</param>
        /// <param name="format">メッセージ ボックスに表示されるテキストのフォーマットを表わすフォーマット文字列です。</param>
        /// <param name="args">フォーマット設定する際に使用するオブジェクトの配列です。</param>
        /// <param name="caption">メッセージ ボックスのキャプションです。</param>
        /// <param name="buttons">メッセージ ボックスに表示するボタンを指定します。</param>
        /// <param name="icon">メッセージ ボックスに表示するアイコンを指定します。</param>
        /// <param name="defaultButton">メッセージ ボックスの既定のボタンを指定します。</param>
        /// <returns>ダイアログ ボックスの戻り値です。</returns>
        private static DialogResult Show(IWin32Window owner, string format, object[] args, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // メッセージ ボックスに表示されるテキストのフォーマット文字列を作成
            string text = string.Format(format, args);

            // モーダル ダイアログ メッセージを表示し、ダイアログ ボックスの戻り値を返す
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
        
        #endregion
    }
}
