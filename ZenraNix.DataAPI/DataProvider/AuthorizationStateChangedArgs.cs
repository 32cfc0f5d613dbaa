namespace ZenraNix.DataAPI.DataProvider
{
    internal class AuthorizationStateChangedArgs
    {
        public AuthorizationStateChangedArgs(AuthorizationState state, IDataAccessException exception = null)
        {
            State = state;
            Exception = exception;
        }

        public AuthorizationState State { get; private set; }

        public IDataAccessException Exception { get; private set; }
    }
}
