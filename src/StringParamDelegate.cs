/// <summary>
/// Callback signature for handlers that take one string and return nothing.
/// </summary>
public delegate void StringParamDelegate(string _string);
