/*
 * Exercises the audio manager built by SceneTest.Audio with its two sources: saved volumes and the
 * open or closed state, sound effects, music with pitch and a pause around a sound, muting, and
 * application focus and pause messages. The constructor runs one frame so each test starts with
 * the manager awake.
 */
using com.Veltavex.Baseclass;
using UnityEngine;
using Xunit;

public class AudioTests : SceneTest
{
    readonly AudioManager audio;

    public AudioTests()
    {
        audio = Audio();
        Engine.Frame();
    }

    [Fact]
    public void Job05_VolumeSettings()
    {
        Assert.Equal(0.5f, audio.GetMusicVolume());
        Assert.Equal(0.5f, audio.GetSoundVolume());
        audio.SetMusicVolume(0.7f);
        audio.SetSoundVolume(0.3f);
        // Zeroing both sources directly makes GetisOpen report closed, while SetDefault restores
        // the 0.7 and 0.3 set just before.
        audio.MusicSource.volume = audio.SoundSource.volume = 0;
        Assert.False(audio.GetisOpen());
        audio.SetDefault();
        Assert.Equal(0.7f, audio.MusicSource.volume);
        Assert.Equal(0.3f, audio.SoundSource.volume);
        Assert.True(audio.GetisOpen());
    }

    [Fact]
    public void Job06_SoundEffects()
    {
        audio.A_Default = Clip(1);
        audio.PlaySound();
        Assert.True(audio.SoundSource.isPlaying);
        audio.StopSound();
        Assert.False(audio.SoundSource.isPlaying);
        // A null clip must not throw; after 1.1 seconds the source is idle even though a
        // five-second clip was passed last with the flag false.
        audio.PlaySound(null);
        audio.PlaySound(Clip(1), 1, false);
        audio.PlaySound(Clip(5), 1, false);
        Engine.Run(1.1f);
        Assert.False(audio.SoundSource.isPlaying);
    }

    [Fact]
    public void Job07_Music()
    {
        AudioClip music = Clip(2);
        audio.SetMusic(music, 1.5f);
        Assert.Equal(music, audio.MusicSource.clip);
        Assert.Equal(1.5f, audio.MusicSource.pitch);
        Engine.Run(5);
        Assert.True(audio.MusicSource.isPlaying);
        audio.PauseMusic();
        Assert.False(audio.MusicSource.isPlaying);
        audio.UnPauseMusic();
        Assert.True(audio.MusicSource.isPlaying);
        // The one-second sound stops the music, which is still stopped at 0.86 seconds and playing
        // again by 0.92.
        audio.PlaySoundWithoutMusic(Clip(1));
        Assert.True(audio.SoundSource.isPlaying);
        Engine.Run(0.86f);
        Assert.False(audio.MusicSource.isPlaying);
        Engine.Run(0.06f);
        Assert.True(audio.MusicSource.isPlaying);
    }

    [Fact]
    public void Job08_MuteAndUnmute()
    {
        audio.SetMusicVolume(0.8f);
        audio.SetSoundVolume(0.6f);
        audio.SetMusic(Clip(2));
        audio.PlaySound(Clip(2));
        audio.CloseAudio();
        Assert.False(audio.SoundSource.isPlaying);
        Assert.False(audio.MusicSource.isPlaying);
        Assert.False(audio.GetisOpen());
        audio.OpenAudio();
        Assert.True(audio.MusicSource.isPlaying);
        Assert.Equal(0.8f, audio.GetMusicVolume());
        Assert.Equal(0.6f, audio.GetSoundVolume());
    }

    [Fact]
    public void OpenAudioAfterAMutedStartGivesHalfVolume()
    {
        // Both keys are saved as 0 before the manager wakes, so it starts closed; opening it then
        // gives each volume 0.5.
        PlayerPrefs.SetFloat("播放音樂", 0);
        PlayerPrefs.SetFloat("播放音效", 0);
        AudioManager muted = Audio();
        Engine.Frame();
        Assert.False(muted.GetisOpen());
        muted.OpenAudio();
        Assert.Equal(0.5f, muted.GetMusicVolume());
        Assert.Equal(0.5f, muted.GetSoundVolume());
    }

    [Fact]
    public void Job09_AppPauseAndFocus()
    {
        audio.SetMusic(Clip(2));
        audio.PlaySound(Clip(2));
        Engine.SendToAll("OnApplicationFocus", false);
        Assert.False(audio.MusicSource.isPlaying);
        Assert.False(audio.SoundSource.isPlaying);
        Engine.SendToAll("OnApplicationFocus", true);
        Assert.True(audio.MusicSource.isPlaying);
        Engine.SendToAll("OnApplicationPause", true);
        // Pausing the music while the app is paused keeps it stopped after the app resumes.
        audio.PauseMusic();
        Engine.SendToAll("OnApplicationPause", false);
        Assert.False(audio.MusicSource.isPlaying);
    }
}
