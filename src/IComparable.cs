/// <summary>
/// Ordering contract in the global namespace, separate from System.IComparable, that compares two
/// instances.
/// </summary>
public interface IComparable
{
    bool GreaterThan(IComparable c);
}
