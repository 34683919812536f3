/*
 * Defines a field change on a backend object: its encoded form, how it merges with an earlier
 * change to the same key, and the new value it produces.
 */
namespace NCMB.Internal
{
    // 各フィールド操作を表すためのインターフェイスです。
    internal interface INCMBFieldOperation
    {
        object Encode();
        
        // 同じkeyを対象に２回以上操作をしたときに実行されます。
        INCMBFieldOperation MergeWithPrevious(INCMBFieldOperation previous);

        // 操作を実施します。
        // Increment・addUnique・removeの時に値が変わります。
        object Apply(object oldValue, NCMBObject obj, string key);

        
    }
}
