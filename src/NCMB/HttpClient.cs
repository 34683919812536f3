/*
 * Declares the HTTP result callback and the four request methods the client distinguishes.
 */
using UnityEngine;


namespace NCMB
{
    internal delegate void HttpClientCallback(int statusCode, string responseData, NCMBException e);
}

namespace NCMB.Internal
{
    internal enum ConnectType
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
