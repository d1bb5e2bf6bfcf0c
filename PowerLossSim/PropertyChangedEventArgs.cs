using System;

namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// プロパティ変更イベントの引数を表すクラス。
    /// </summary>
    public class PropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// プロパティのパス。
        /// </summary>
        private PropertyPath _path;

        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        /// <param name="propertyName">プロパティの名称。</param>
        public PropertyChangedEventArgs(string propertyName)
            : this(propertyName, -1)
        {
        }

        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        /// <param name="propertyName">プロパティの名称。</param>
        /// <param name="index">プロパティのインデックス。</param>
        public PropertyChangedEventArgs(string propertyName, int index)
        {
            // The path is created here and never replaced, so Path returns the same instance for
            // the lifetime of the arguments.
            _path = new PropertyPath();
            // The single-argument constructor passes -1 as the index, used for a property that is
            // not an indexed element.
            Path.AppendLast(propertyName, index);
        }

        /// <summary>
        /// プロパティのパスを取得する。
        /// </summary>
        public PropertyPath Path
        {
            get { return _path; }
        }
    }
}
