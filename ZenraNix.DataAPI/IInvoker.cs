internal interface IInvoker
{
    object Invoke(object target, object[] arguments);
}
