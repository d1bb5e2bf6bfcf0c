/*
 * Holds an element name for graphs. The name is set once in the constructor, cannot change
 * afterwards and must not be null.
 */
using System;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    public class GraphDeviceEntity
    {
        #region [プロパティ]

        /// <summary>素子名</summary>
        public string Name
        {
            get
            {
                return _name;
            }

            private set
            {
                // A null name throws ArgumentNullException naming the property, so constructing
                // with null fails.
                if (value == null) throw new ArgumentNullException("Name");
                if (value == _name) return;

                _name = value;
            }
        }
        private string _name;

        #endregion

        #region [コンストラクタ]

        /// <summary>コンストラクタ</summary>
        public GraphDeviceEntity(string name)
        {
            Name = name;
        }

        #endregion
    }
}
