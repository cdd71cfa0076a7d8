namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Country Language type
  /// </summary>
  public struct TLanguage
  {
    /// <summary>
    /// Both fields are passed to WriteCountry_96, while ReadCountry_95 returns only a uint.
    /// </summary>
    public uint Language; // Language code

    /// <summary>
    /// Language group (13):
    /// Russia(1024);USA(1);Spain(12);Italy(4);France(3);
    /// Brazil(14);Eastern Europe(1024);Scanimavia(26);
    /// Asia1(1024);Asia2(1024);China(0x52);Holland(0x56);
    /// Belgium(0x6b)
    /// </summary>
    public ushort LangCode;
  }
}
