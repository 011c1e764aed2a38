namespace com.Veltavex.Game.Format
{
    /// <summary>
    /// Joker is 0, so the suits are 1 to 4.
    /// </summary>
    public enum CardType
    {
        Joker, Clover, Diamond, Heart, Spade
    }

    /// <summary>
    /// The hand types in ranking order, after 無.
    /// </summary>
    public enum WinType
    {
        無, 同花大順, 五枚, 同花順, 鐵支, 葫蘆, 同花, 順子, 三條, 二對, 對子
    }

    public enum ExWinType
    {
        無, 大船入港, 鐵樹開花
    }
}
