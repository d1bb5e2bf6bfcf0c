/*
 * Builds a slash-separated property path as an ordered list of elements, and every element holds a
 * reference to that same list. Each element computes its Path on demand by walking the shared list
 * up to itself, so inserting at the front with AppendFirst changes the Path of every element
 * already added. Value is the Path of the last element, which is the full path. For example,
 * AppendLast("A"), then AppendLast("B"), then AppendFirst("R") gives "R/A/B".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// プロパティのパスです。
    /// </summary>
    public sealed class PropertyPath
    {
        #region private メンバ変数

        /// <summary>
        /// 各要素が格納されたリストです。
        /// </summary>
        private List<PropertyPathElement> _elements;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public PropertyPath()
        {
            // プロパティのパスで使用される各要素が格納されたリストを生成
            _elements = new List<PropertyPathElement>();
        }

        #endregion

        #region パブリック プロパティ

        /// <summary>
        /// 引数で指定されたインデックスの要素の参照を取得します。
        /// </summary>
        /// <param name="index">取得する要素のインデックスです。</param>
        /// <returns>引数で指定されたインデックスの要素の参照です。</returns>
        public PropertyPathElement this[int index]
        {
            // Looks up the element by position directly in the list. An index outside 0..Count-1
            // throws the List's ArgumentOutOfRangeException.
            get { return _elements[index]; }
        }

        /// <summary>
        /// 引数で指定された名前の要素の参照を取得します。
        /// </summary>
        /// <param name="path">取得する要素のプロパティ パスです。</param>
        /// <returns>引数で指定された名前の要素の参照です。</returns>
        public PropertyPathElement this[string path]
        {
            get
            {
                // Compares against each element's full cumulative path, not its bare name. In the
                // "R/A/B" example, this["A"] returns null while this["R/A"] finds A. Each Path
                // read walks the list again, so this lookup costs time quadratic in the path
                // length.
                foreach (var item in _elements)
                {
                    // 引数で指定された名前と一致するプロパティ パスの要素の場合
                    if (item.Path == path)
                    {
                        // 要素の参照を返す
                        return item;
                    }
                }

                // 一致する要素がない場合は null を返す
                return null;
            }
        }

        /// <summary>
        /// プロパティのパスです。
        /// </summary>
        public string Value
        {
            // An empty path gives an empty string. Property indexes never appear in the result,
            // because Path joins names only.
            get
            {
                // プロパティのパスで何も使用されていない場合
                if (0 >= _elements.Count)
                {
                    // 空文字列
                    return string.Empty;
                }

                // 最後の要素のパスを返す
                return _elements[_elements.Count - 1].Path;
            }
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// プロパティのパスで使用するプロパティの名前を先頭に挿入します。
        /// </summary>
        /// <param name="propertyName">プロパティの名前です。</param>
        public void AppendFirst(string propertyName)
        {
            // 先頭にプロパティの名前を挿入
            AppendFirst(propertyName, -1);
        }

        /// <summary>
        /// プロパティのパスで使用するプロパティの名前をインデックス付きで先頭に挿入します。
        /// </summary>
        /// <param name="propertyName">プロパティの名前です。</param>
        /// <param name="propertyIndex">プロパティのインデックスです。</param>
        public void AppendFirst(string propertyName, int propertyIndex)
        {
            // 先頭にプロパティの名前を挿入
            _elements.Insert(0, new PropertyPathElement(_elements, propertyName, propertyIndex));
        }

        /// <summary>
        /// プロパティのパスで使用するプロパティの名前を末尾に追加します。
        /// </summary>
        /// <param name="propertyName">プロパティの名前です。</param>
        public void AppendLast(string propertyName)
        {
            // -1 is the value that means no index; the element rejects every other negative
            // number.
            AppendLast(propertyName, -1);
        }

        /// <summary>
        /// プロパティのパスで使用するプロパティの名前をインデックス付きで末尾に追加します。
        /// </summary>
        /// <param name="propertyName">プロパティの名前です。</param>
        /// <param name="propertyIndex">プロパティのインデックスです。</param>
        public void AppendLast(string propertyName, int propertyIndex)
        {
            // 末尾にプロパティの名前を追加
            _elements.Add(new PropertyPathElement(_elements, propertyName, propertyIndex));
        }

        #endregion
    }
}
