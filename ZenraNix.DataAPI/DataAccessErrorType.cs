/*
 * Data-access error codes, from connection and authorization failures through invalid-request,
 * server and resource errors to UnexpectedError. None is 0, so a default-initialized value means
 * no error.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    [ComVisible(true), Guid("762315F4-0091-41EF-AB39-6A80BBD0BA4D")]
    public enum DataAccessErrorType
    {
        None,
        ConnectFailed,
        InvalidRequest,
        AuthorizationFailed,
        InvalidSymbol,
        InvalidFeed,
        InvalidView,
        InvalidInterval,
        ServerError,
        OutOfMemory,
        FatalError,
        RequestLimitExceeded,
        AuthorizationUserCanceled,
        AuthorizationMultipleLogIn,
        AuthorizationNoProductPermission,
        DataFeedConnectionLimitReached,
        InsufficientPermission,
        UnexpectedError
    }
}
