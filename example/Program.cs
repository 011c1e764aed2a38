// The start plays the Unity engine's part: it builds the scene that a round and a rewarded video
// need, as a Unity scene would hold it, runs the frame loop and presses the game's buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using com.Veltavex.Baseclass;
using com.Veltavex.Game;
using com.Veltavex.Game.Info;
using com.Veltavex.Tools;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

Console.OutputEncoding = System.Text.Encoding.UTF8;
Application.version = "1.0.0";
Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;

AudioManager audio = Place<AudioManager>("AudioManager");
audio.SoundSource = audio.gameObject.AddComponent<AudioSource>();
audio.MusicSource = audio.gameObject.AddComponent<AudioSource>();
audio.A_Number = Clip("Number");
audio.A_Click = Clip("Click");
audio.A_Lose = Clip("Lose");
audio.A_Win = Clip("Win");
audio.A_Default = Clip("Default");

Place<Player>("Player").Money = 10000;
GameLogic logic = Place<GameLogic>("GameLogic");

PlayHold_Tools tools = Place<PlayHold_Tools>("PlayHold_Tools");
tools.NormalGroup = Place<RectTransform>("NormalGroup");
tools.Money = Place<Image>("Money", false).gameObject;
tools.TipGroup = Place<RectTransform>("TipGroup");
tools.Tip = Place<Text>("Tip", false);
tools.ShowTextRect = Place<Animation>("ShowTextRect", false);
tools.ShowText = Place<Text>("ShowText");
tools.ShowText.transform.SetParent(tools.ShowTextRect.transform);
tools.A_Coin = Clip("Coin");

AdManager ads = Place<AdManager>("AdManager");
ads.Android = "ca-app-pub-0000000000000000~0000000000";
ads.BannerAndroid = "ca-app-pub-0000000000000000/0000000001";
ads.RewardAndroid = "ca-app-pub-0000000000000000/0000000002";

Number store = Place<Text>("StoreMoney").gameObject.AddComponent<Number>();
GameObject storeClose = Place<Image>("StoreClose").gameObject;

Engine.Frame();
tools.SetStoreItem(new Vector3(0, 800), store, new[] { storeClose });

Card[] cards = logic.Play(100);
Console.WriteLine("Bet 100, dealt: " + Show(cards));
Console.WriteLine("Positions to keep (0 to 4, space-separated):");
List<int> keep = (Console.ReadLine() ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
List<object> result = logic.SecondPlay(keep);
Console.WriteLine("Cards: " + Show((Card[])result[0]));
Console.WriteLine($"Hand: {result[1]}, earn: {result[2]}, bonus: {result[3]} {result[4]}, money: {Player.instance.Money}");

RewardBasedVideoAd.Instance.WatchToEnd(new Reward { Amount = 500 });
Engine.Run(2);
Console.WriteLine($"After a rewarded video of 500: money: {Player.instance.Money}, store counter: {store.GetComponent<Text>().text}");

T Place<T>(string name, bool active = true) where T : Component
{
    GameObject o = new GameObject(name);
    o.transform.SetParent(canvas);
    o.SetActive(active);
    return o.AddComponent<T>();
}

static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

static string Show(Card[] cards) => string.Join(", ", cards.Select(c => $"{c.type} {c.number}"));
