internal struct TypedValue
{
    public ValueKind Kind;
    public object Value;
}
