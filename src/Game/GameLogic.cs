/*
 * Deals and scores a five-card draw-poker round with at most one joker per round. Start builds a
 * 54-card array and two tables, win flags and payout odds, both listed from the highest hand to
 * the lowest. Play charges the bet, re-allows a joker and deals five cards into RoundCards.
 * SecondPlay must follow Play, because it keeps the reserved positions of that hand and redraws
 * the rest. It then evaluates every hand type into isWin and pays the first true entry. Some hands
 * also add a bonus from Player, and the result comes back as a positional list.
 */
using com.Veltavex.Baseclass;
using com.Veltavex.Game.Format;
using com.Veltavex.Game.Info;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.Veltavex.Game
{
    public class GameLogic : MonoBehaviour
    {
        Card[] RoundCards, AllCard;
        Dictionary<WinType, bool> isWin;
        Dictionary<WinType, int> WinOdds;
        bool HasJoker;
        void Start()
        {
            // Holds 52 suited cards numbered 1 to 13, followed by two jokers numbered 0 and 1.
            AllCard = new Card[54];
            CardType[] ct = { CardType.Clover, CardType.Diamond, CardType.Heart, CardType.Spade };
            int j = 0;
            foreach (CardType c in ct)
            { 
                for (int i = 1; i <= 13; i++)
                {
                    Card C = new Card();
                    C.Setvalue(c, i);
                    AllCard[j] = C;
                    j++;
                }
            }
            Card Joker1 = new Card();
            Joker1.Setvalue(CardType.Joker, 0);
            Card Joker2 = new Card();
            Joker2.Setvalue(CardType.Joker, 1);
            AllCard[52] = Joker1;
            AllCard[53] = Joker2;
            // The payout loop takes the first true entry in the order isWin enumerates, so this
            // order, highest odds first, decides which hand is paid.
            isWin = new Dictionary<WinType, bool>{
                { WinType.同花大順,false},
                { WinType.五枚,false},
                { WinType.同花順,false},
                { WinType.鐵支,false},
                { WinType.葫蘆,false},
                { WinType.同花,false},
                { WinType.順子,false},
                { WinType.三條,false},
                { WinType.二對,false},
                { WinType.對子,false} };
            WinOdds = new Dictionary<WinType, int>(10) {
                { WinType.同花大順,500},
                { WinType.五枚,200},
                { WinType.同花順,120},
                { WinType.鐵支,50},
                { WinType.葫蘆,10},
                { WinType.同花,7},
                { WinType.順子,5},
                { WinType.三條,3},
                { WinType.二對,2},
                { WinType.對子,1},
            };
        }

        public Card[] Play(int pay)
        {
            Player.instance.Pay(pay);
            // Only one joker can appear across a deal and its redraw, because ProduceCard clears
            // this flag on the first joker.
            HasJoker = true;
            RoundCards = ProduceCard();
            return RoundCards;
        }
        public List<object> SecondPlay(List<int> Reserved)
        {
            // Reserved holds hand positions 0 to 4 to keep from the hand Play dealt.
            RoundCards = ProduceCard(Reserved);
            isWin[WinType.同花大順] = false;
            isWin[WinType.五枚] = false;
            isWin[WinType.同花順] = false;
            isWin[WinType.鐵支] = false;
            isWin[WinType.葫蘆] = false;
            isWin[WinType.同花] = false;
            isWin[WinType.順子] = false;
            isWin[WinType.三條] = false;
            isWin[WinType.二對] = false;
            isWin[WinType.對子] = false;
            // Types is indexed by suit value, with 0 for jokers and 1 to 4 for suits. NumberCount
            // is indexed by card number 1 to 13, and jokers are left out of it.
            int Joker = 0;
            int[] Types = new int[5];
            int[] NumberCount = new int[14];
            for (int i = 0; i < RoundCards.Length; i++)
            {
                Types[(int)RoundCards[i].type]++;
                if (RoundCards[i].type != CardType.Joker)
                {
                    NumberCount[RoundCards[i].number]++;
                }
                else
                    Joker++;
            }
            //順子
            int Continuous = 0;
            // The scan counts a run of present numbers, bridges a gap with a spare joker only once
            // a run has started, and stops when a gap can't be bridged and run plus jokers already
            // reaches 5. For example, 3, 4, 6, 7 and a joker: the run reaches 2, the joker bridges
            // 5, the run reaches 4, the gap at 8 triggers 4 + 1 ≥ 5, and the scan stops.
            int tempJoker = Joker;
            for (int i = 0; i < NumberCount.Length; i++)
            {
                if (NumberCount[i] > 0)
                {
                    Continuous++;
                }
                else
                if (Continuous > 0 && tempJoker > 0)
                {
                    tempJoker--;
                }
                else
                {
                    if (Continuous + Joker >= 5)
                    {
                        break;
                    }
                    Continuous = 0;
                }
            }
            // A run ending at 13 is not extended to Ace, so 10-J-Q-K-A gives only 4 here and is
            // caught by the check below.
            isWin[WinType.順子] = Continuous + Joker >= 5;
            //同花
            for (int i = 1; i < Types.Length; i++)
            {
                //鬼牌改成所有可能花色湊同花
                if ((Types[i] + Joker) >= 5)
                {
                    // The loop starts at 1 to skip the joker count, and the joker is added to
                    // every suit, so four hearts plus a joker is a flush.
                    isWin[WinType.同花] = true;
                    break;
                }
            }
            //同花順
            isWin[WinType.同花順] = isWin[WinType.同花] && isWin[WinType.順子];
            if (!isWin[WinType.順子] || Joker > 0)
            {//特殊例外：如果沒順子或有鬼牌，就判斷是不是10 J Q K A
                // Ace is number 1, so 10-J-Q-K-A is checked separately, also when a joker has made a
                // lower straight. Each number may appear at most once, with jokers filling the rest.
                List<int> limit = new List<int> { 10, 11, 12, 13, 1 };
                bool Specialcheck = true;
                for (int i = 0; i < RoundCards.Length; i++)
                {
                    if (RoundCards[i].type != CardType.Joker)//抓非鬼牌
                    {
                        if ((!limit.Contains(RoundCards[i].number)) || NumberCount[RoundCards[i].number] != 1)//有不屬於10~A的卡牌 或 超過一張相同牌則為否
                        {
                            Specialcheck = false;
                            break;
                        }
                    }
                }
                // The |= keeps any straight already found by the scan above.
                isWin[WinType.順子] |= Specialcheck;
                // The royal flush is set only in this branch; a jokerless 10-J-Q-K-A always
                // reaches it, because the scan above scores that hand as a run of 4.
                isWin[WinType.同花大順] = isWin[WinType.同花] && Specialcheck;
            }
            //對子雙重判定
            //即使全鬼牌
            bool haveTriple = false;
            // The joker is added to every number. The first number reaching 5 or 4 sets five of a
            // kind or four of a kind and ends the loop, so pairs and triples after it are not
            // counted.
            for (int i = 0; i < NumberCount.Length; i++)
            {
                if (NumberCount[i] + Joker >= 5)
                {
                    isWin[WinType.五枚] = true;
                    break;
                }
                if (NumberCount[i] + Joker >= 4)
                {
                    isWin[WinType.鐵支] = true;
                    break;
                }
                if (NumberCount[i] + Joker >= 3)
                {
                    // A second triple sets haveTriple, which then stands for a second group.
                    if (isWin[WinType.三條])
                        haveTriple = true;
                    isWin[WinType.三條] = true;
                    continue;
                }
                else if (NumberCount[i] >= 2)
                {
                    // A pair after an earlier pair or triple makes two pair. For 4,4,7,7,K the 4s
                    // set haveTriple, and the 7s set two pair.
                    isWin[WinType.二對] = haveTriple;
                    haveTriple = true;
                    // Only pairs of Aces or of J, Q and K count as a paying pair; a pair of fives
                    // can still feed two pair and full house.
                    if ((i <= 1 | i > 10))//如果是AA不能跟大小王配對
                        isWin[WinType.對子] = true;
                }
            }
            // A full house is a triple plus another group. For 3,3,3,8,8 the triple sets three of
            // a kind and the 8s set haveTriple.
            isWin[WinType.葫蘆] = isWin[WinType.三條] && haveTriple;
            //補充大王配對的對子
            if (!isWin[WinType.對子])
            {
                // One joker with any J, Q, K or Ace makes a paying pair.
                isWin[WinType.對子] = Joker > 0 && (NumberCount[11] > 0 | NumberCount[12] > 0 | NumberCount[13] > 0 | NumberCount[1] > 0);
            }
            //暫存type
            WinType cache_type = WinType.無;
            // The payout is odds × 100, so three of a kind pays 300 and a pair pays 100.
            int earn = 0;
            foreach (KeyValuePair<WinType, bool> k in isWin)
            {
                if (k.Value)
                {
                    cache_type = k.Key;
                    earn = (WinOdds[k.Key] * 100);
                    break;
                }
            }
            //送分
            ExWinType br_ex = ExWinType.無;
            int br_price = 0;
            // Straight-flush hands and four/five of a kind call Player's matching Add and Result
            // methods. A positive result becomes the bonus and sets the bonus type.
            switch (cache_type)
            {
                case WinType.同花大順:
                case WinType.同花順:
                    Player.instance.AddConsole2();
                    br_price = Player.instance.ResultConsole2();
                    if (br_price > 0)
                        br_ex = ExWinType.大船入港;
                    break;
                case WinType.五枚:
                case WinType.鐵支:
                    Player.instance.AddConsole1();
                    br_price = Player.instance.ResultConsole1();
                    if (br_price > 0)
                        br_ex = ExWinType.鐵樹開花;
                    break;
            }
            // The base payout and the bonus are paid together.
            Player.instance.Reward(earn + br_price);
            // Callers read the list by position: cards, hand type, base payout, bonus type, bonus
            // amount.
            return new List<object> { RoundCards, cache_type, earn, br_ex, br_price };
        }
        /// <summary>
        /// Reserved slots are copied from the current RoundCards, and the other slots are drawn at
        /// random. Each draw is repeated until Card.Compare matches no card already in the hand.
        /// </summary>
        Card[] ProduceCard(List<int> ReservedIndex = null)
        {
            Card[] temp = new Card[5];//最後的牌
            List<Card> alreadyGetList = new List<Card>();//檢查專用
            if (ReservedIndex != null)//重新摸牌模式，要先把保留的牌契入
            {
                for (int i = 0; i < ReservedIndex.Count; i++)
                {
                    int index = ReservedIndex[i];
                    temp[index] = RoundCards[index];
                    alreadyGetList.Add(RoundCards[index]);
                }
            }
            else
            {
                // An empty list lets the Contains check below treat every slot as open on a fresh
                // deal.
                ReservedIndex = new();
            }
            for (int i = 0; i < temp.Length; i++)
            {
                if (!ReservedIndex.Contains(i))
                {
                    // A new Card per slot is needed, because the loop changes it in place and then
                    // stores it in both the hand and the check list.
                    Card get = new Card();
                    do
                    {
                        // The upper bounds are exclusive, so suits run 1 to 4 and numbers 1 to 13.
                        int type = UnityEngine.Random.Range(1, 5);
                        int num = UnityEngine.Random.Range(1, 14);
                        // Each attempt has a 1 in 30 chance of turning into a joker while one is
                        // still allowed; the joker gets suit 0 and number 0 or 1.
                        if (UnityEngine.Random.Range(0, 30) <= 0 && HasJoker == true)
                        {
                            HasJoker = false;
                            type = 0;
                            num = UnityEngine.Random.Range(0, 2);
                        }
                        get.Setvalue((CardType)type, num);
                    } while (alreadyGetList.Exists(x=>x.Compare(get) == true));
                    temp[i] = get;
                    alreadyGetList.Add(get);
                }
            }
            return temp;
        }
    }
}
