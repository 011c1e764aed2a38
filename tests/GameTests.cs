/*
 * Tests the card game's logic: dealing takes the bet from the player's money, a second draw keeps
 * the chosen positions and redraws the rest, and settlement ranks the hand and pays. Settle plants
 * a chosen hand in the private RoundCards field by reflection and keeps all five cards, so the
 * rank comes from that hand alone. The result list holds the cards, the hand type, its pay, the
 * bonus type and the bonus pay, in that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.Veltavex.Baseclass;
using com.Veltavex.Game;
using com.Veltavex.Game.Format;
using com.Veltavex.Game.Info;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    readonly GameLogic logic;

    public GameTests()
    {
        Make<Player>().Money = 1000;
        logic = Make<GameLogic>();
        Engine.Frame();
    }

    static void AssertDistinct(Card[] cards)
    {
        Assert.Equal(5, cards.Length);
        // Each card must match exactly one card in the hand, itself, so no two cards compare
        // equal.
        Assert.All(cards, c => Assert.Single(cards, d => d.Compare(c)));
    }

    // "S13" is the king of spades, "J0" a joker.
    static Card[] Hand(string hand) => hand.Split(' ').Select(s =>
    {
        Card c = new Card();
        // The letter's place in "JCDHS" is cast to CardType, so "H5" gives type 3 and value 5.
        c.Setvalue((CardType)"JCDHS".IndexOf(s[0]), int.Parse(s.Substring(1)));
        return c;
    }).ToArray();

    List<object> Settle(string hand)
    {
        typeof(GameLogic).GetField("RoundCards", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(logic, Hand(hand));
        return logic.SecondPlay(new List<int> { 0, 1, 2, 3, 4 });
    }

    [Fact]
    public void Job01_Deal()
    {
        // The 100 bet leaves 900 of the 1000.
        Card[] cards = logic.Play(100);
        Assert.Equal(900, Player.instance.Money);
        AssertDistinct(cards);
        Assert.True(cards.Count(c => c.type == CardType.Joker) <= 1);
    }

    [Fact]
    public void Job02_RedrawAndSettle()
    {
        Card[] kept = (Card[])Settle("S13 H13 D13 C2 H5")[0];
        int money = Player.instance.Money;
        List<object> result = logic.SecondPlay(new List<int> { 0, 1, 2 });
        Card[] cards = (Card[])result[0];
        Assert.Equal(kept.Take(3), cards.Take(3));
        AssertDistinct(cards);
        Assert.Contains((WinType)result[1], new[] { WinType.三條, WinType.葫蘆, WinType.鐵支, WinType.五枚 });
        // Kings in the first three places guarantee at least three of a kind; money rises by the
        // pay plus the bonus.
        Assert.Equal(money + (int)result[2] + (int)result[4], Player.instance.Money);
    }

    /// <summary>
    /// J0 and J1 are jokers standing in for the missing card; Settle places no bet, so money ends
    /// at 1000 plus the pay.
    /// </summary>
    [Theory]
    [InlineData("S1 S10 S11 S12 S13", WinType.同花大順, 50000)]
    [InlineData("S10 S11 S12 S13 J0", WinType.同花大順, 50000)]
    [InlineData("S7 H7 D7 C7 J0", WinType.五枚, 20000)]
    [InlineData("H5 H6 H7 H8 H9", WinType.同花順, 12000)]
    [InlineData("H5 H6 J1 H8 H9", WinType.同花順, 12000)]
    [InlineData("S7 H7 D7 C7 H2", WinType.鐵支, 5000)]
    [InlineData("S7 H7 D7 J1 H2", WinType.鐵支, 5000)]
    [InlineData("S7 H7 D7 C2 H2", WinType.葫蘆, 1000)]
    [InlineData("S7 H7 D2 C2 J0", WinType.葫蘆, 1000)]
    [InlineData("H2 H5 H7 H9 H12", WinType.同花, 700)]
    [InlineData("H2 H5 H7 H9 J0", WinType.同花, 700)]
    [InlineData("S2 H3 D4 C5 H6", WinType.順子, 500)]
    [InlineData("S10 H11 D12 C13 H1", WinType.順子, 500)]
    [InlineData("S2 H3 J0 C5 H6", WinType.順子, 500)]
    [InlineData("S7 H7 D7 C2 H9", WinType.三條, 300)]
    [InlineData("S7 H7 J0 C2 H9", WinType.三條, 300)]
    [InlineData("S7 H7 D2 C2 H9", WinType.二對, 200)]
    [InlineData("S13 H13 D2 C5 H9", WinType.對子, 100)]
    [InlineData("S1 J0 D2 C5 H9", WinType.對子, 100)]
    [InlineData("S7 H7 D2 C5 H9", WinType.無, 0)]
    [InlineData("S13 H2 D5 C7 S9", WinType.無, 0)]
    public void HandsRankAndPay(string hand, WinType type, int earn)
    {
        List<object> result = Settle(hand);
        Assert.Equal(type, result[1]);
        Assert.Equal(earn, result[2]);
        Assert.Equal(1000 + earn, Player.instance.Money);
    }

    [Theory]
    [InlineData("S7 H7 D7 C7 H2", ExWinType.鐵樹開花, 10000)]
    [InlineData("H5 H6 H7 H8 H9", ExWinType.大船入港, 30000)]
    public void BonusCounterPaysOnItsThirdHitAndStartsAgain(string hand, ExWinType type, int bonus)
    {
        // The same hand four times in a row: only the third settlement pays the bonus, and the
        // fourth pays nothing because the count has started over.
        for (int hit = 1; hit <= 4; hit++)
        {
            List<object> result = Settle(hand);
            Assert.Equal(hit == 3 ? type : ExWinType.無, result[3]);
            Assert.Equal(hit == 3 ? bonus : 0, result[4]);
        }
    }

    [Fact]
    public void RoundsNeverRepeatACardNorDealASecondJoker()
    {
        for (int round = 0; round < 300; round++)
        {
            Card[] first = logic.Play(0);
            // An empty list keeps no cards, so all five are redrawn; the two hands of a round
            // together hold at most one joker.
            Card[] second = (Card[])logic.SecondPlay(new List<int>())[0];
            AssertDistinct(first);
            AssertDistinct(second);
            Assert.True(first.Concat(second).Count(c => c.type == CardType.Joker) <= 1);
        }
    }
}
