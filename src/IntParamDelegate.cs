/// <summary>
/// Callback signature for handlers that take one int and return nothing.
/// </summary>
public delegate void IntParamDelegate(int _int);
