using com.Veltavex.Baseclass;
using com.Veltavex.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a scene of its own.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    protected static T Make<T>(Transform parent = null, bool active = true) where T : Component
    {
        GameObject o = new GameObject(typeof(T).Name);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o.AddComponent<T>();
    }

    protected static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

    protected static AudioManager Audio()
    {
        AudioManager audio = Make<AudioManager>();
        audio.SoundSource = audio.gameObject.AddComponent<AudioSource>();
        audio.MusicSource = audio.gameObject.AddComponent<AudioSource>();
        return audio;
    }

    /// <summary>
    /// PlayHold_Tools with its groups, coin prefab and tips, the audio it plays and a Player.
    /// </summary>
    protected static PlayHold_Tools Tools()
    {
        Audio();
        Make<Player>().Money = 1000;
        PlayHold_Tools tools = Make<PlayHold_Tools>();
        tools.NormalGroup = Make<RectTransform>();
        tools.Money = Make<Image>(null, false).gameObject;
        tools.TipGroup = Make<RectTransform>();
        tools.Tip = Make<Text>(null, false);
        tools.ShowTextRect = Make<Animation>(null, false);
        tools.ShowText = Make<Text>();
        tools.A_Coin = Clip(1);
        Engine.Frame();
        return tools;
    }
}
