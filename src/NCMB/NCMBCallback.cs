/*
 * Declares the callback shapes used by the backend's asynchronous operations. Each one receives
 * its result, if the operation has one, followed by an NCMBException for the error case. Callers
 * pass a method of the matching shape, and the operation calls it once the work completes.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace NCMB
{
    /// <summary>
    /// 保存・削除等の処理を実行した後に実行するコールバックのデリゲート
    /// </summary>
    public delegate void NCMBCallback (NCMBException error);
    /// <summary>
    /// オブジェクトを取得した後に実行するコールバックのデリゲート
    /// </summary>
    public delegate void NCMBGetCallback<T> (T obj, NCMBException error);
    /// <summary>
    /// 検索条件に合致するオブジェクトの取得を完了した後に実行するコールバックのデリゲート
    /// </summary>
    public delegate void NCMBQueryCallback<T> (List<T> objects, NCMBException error);
    /// <summary>
    /// 一致するオブジェクトの件数を取得完了した後に実行するコールバックのデリゲート
    /// </summary>
    public delegate void NCMBCountCallback (int count, NCMBException error);
    /// <summary>
    /// ファイル取得後に呼び出されるコールバックのデリゲート
    /// </summary>
    public delegate void NCMBGetFileCallback(byte[] data, NCMBException error);
        /// <summary>
    /// NCMBScriptの実行が完了した時に呼ばれるコールバック
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="error">Error.</param>
    public delegate void NCMBExecuteScriptCallback (byte[] data, NCMBException error);
    /// <summary>
    /// Receives a token string and the error, in the same result-then-error order as the other
    /// callbacks.
    /// </summary>
    public delegate void NCMBGetTokenCallback (string token,NCMBException error);
    /// <summary>
    /// The internal counterpart to HttpClientCallback, carrying the response body as raw bytes
    /// instead of a string.
    /// </summary>
    internal delegate void HttpClientFileDataCallback (int statusCode, byte[] responseData, NCMBException e);
}
