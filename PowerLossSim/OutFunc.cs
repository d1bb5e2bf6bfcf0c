namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// オペランドをとらないデリゲートで、引数の参照渡しが可能な戻り値を返すパラメータを取得します。
    /// </summary>
    public delegate TResult OutFunc<T, TResult>(out T arg);
}
