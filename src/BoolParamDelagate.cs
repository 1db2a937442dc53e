/// <summary>
/// Callback signature for handlers that take one bool and return nothing.
/// </summary>
public delegate void BoolParamDelagate(bool _bool);
