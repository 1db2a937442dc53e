/// <summary>
/// Callback signature for handlers that take one float and return nothing.
/// </summary>
public delegate void FloatParamDelegate(float _float);
