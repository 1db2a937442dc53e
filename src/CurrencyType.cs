/// <summary>
/// The two currencies a price or reward can use: cash and diamonds.
/// </summary>
public enum CurrencyType
{
    CASH,
    DIAMOND,
} 
