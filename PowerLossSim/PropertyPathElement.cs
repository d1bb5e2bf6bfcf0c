/*
 * Represents one named segment of a PropertyPath, with an optional non-negative index where -1
 * means none. The constructor validates the name and index once through private setters. They
 * reject null or empty names, names containing "/", and negatives other than -1. The element keeps
 * the path's shared list rather than its own position, so Path is rebuilt on every read from the
 * names at the start of the list up to this element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// プロパティのパスの要素です。
    /// </summary>
    public sealed class PropertyPathElement
    {
        #region private メンバ変数

        /// <summary>
        /// 各要素が格納されたリストです。
        /// </summary>
        private List<PropertyPathElement> _elements;
        
        /// <summary>
        /// プロパティの名前です。
        /// </summary>
        private string _propertyName;

        /// <summary>
        /// プロパティのインデックスです。
        /// </summary>
        private int _index;

        #endregion

        #region private 静的メンバ変数
        
        /// <summary>
        /// プロパティ パスの要素のパスを分ける文字を表します。
        /// </summary>
        private static readonly string PathSeparator = "/";

        #endregion

        #region コンストラクタ

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="elements">各要素が格納されたリストです。</param>
        /// <param name="propertyName">プロパティの名前です。</param>
        public PropertyPathElement(List<PropertyPathElement> elements, string propertyName) : this(elements, propertyName, -1)
        {
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="elements">各要素が格納されたリストです。</param>
        /// <param name="propertyName">プロパティの名前です。</param>
        /// <param name="index">プロパティのインデックスです。</param>
        public PropertyPathElement(List<PropertyPathElement> elements, string propertyName, int index)
        {
            // 各要素が格納されたリストが null の場合
            if (null == elements)
            {
                // This check runs before anything is stored, because Path walks this list on every
                // read.
                throw new ArgumentNullException("elements");
            }

            // The same list object is kept, not a copy, so this element sees later inserts and
            // adds made by the owning PropertyPath.
            _elements = elements;
            // The name is validated before the index. If either setter throws, the constructor
            // fails, PropertyPath never inserts the element, and the list stays unchanged.
            PropertyName = propertyName;
            Index = index;
        }

        #endregion

        #region パブリック プロパティ

        /// <summary>
        /// プロパティの名前を取得します ( 設定を行なうのは constructor のみです )。
        /// </summary>
        public string PropertyName
        {
            get { return _propertyName; }
            private set
            {
                // プロパティの名前が null の場合
                if (null == value)
                {
                    throw new ArgumentNullException("PropertyName");
                }

                // プロパティの名前が空文字の場合
                if (string.Empty == value)
                {
                    // Names must be non-empty, because Path inserts a separator only when its
                    // accumulator is non-empty. An empty first name would drop the separator
                    // before the second name.
                    throw new ArgumentException("空文字列です。", "PropertyName");
                }

                // プロパティの名前に分割文字が含まれている場合
                if (value.Contains(PathSeparator))
                {
                    // A name holding "/" could not be told apart from two segments in the joined
                    // path, e.g. "a/b".
                    throw new ArgumentException("パスの分割文字が含まれています。", "PropertyName");
                }

                _propertyName = value;
            }
        }

        /// <summary>
        /// プロパティのインデックスを取得します ( 設定を行なうのは constructor のみです )。
        /// </summary>
        public int Index
        {
            get { return _index; }
            // The accepted range is -1 or 0 and above. For example, -2 throws, while 0 and -1 are
            // stored.
            private set
            {
                // プロパティのインデックスが -1 以外の 0 未満の値の場合
                if (0 > value && -1 != value)
                {
                    // -1 はインデックスなしを表すため許可する
                    throw new ArgumentOutOfRangeException("Index", value, "0 未満の値です。");
                }

                _index = value;
            }
        }

        /// <summary>
        /// プロパティ パスを取得します。
        /// </summary>
        public string Path
        {
            get
            {
                // プロパティ パスの文字列
                string path = string.Empty;

                // Elements are matched by reference, so names accumulate in list order until this
                // element is reached. For a list R, A, B, element A returns "R/A". An element that
                // is not in the list, or an empty list, yields an empty string.
                foreach (var item in _elements)
                {
                    // プロパティ パスの文字列が空文字列ではない場合
                    if (path != string.Empty)
                    {
                        // プロパティ パスの文字列に分割文字を連結
                        path += PathSeparator;
                    }

                    // プロパティ パスの文字列にプロパティの名前を連結
                    path += item.PropertyName;

                    // プロパティの名前を連結した要素が、プロパティ パスの要素の場合
                    if (item == this)
                    {
                        // プロパティ パスの文字列を返す
                        return path;
                    }
                }

                // 空文字列( プロパティ パスが空文字列の場合や各プロパティ パスの要素の中にプロパティ パスの要素がない場合 )
                return string.Empty;
            }
        }

        #endregion
    }
}
