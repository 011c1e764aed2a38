/*
 * Plays sound effects on one AudioSource and looping background music on another, and keeps both
 * volumes in PlayerPrefs. isMusicPause records only pauses asked for by hand (isAuto false).
 * Automatic resumes, after an effect or when the app returns, check it, so music the user paused
 * stays paused. SoundVolume and MusicVolume keep the last nonzero volumes, so CloseAudio can drop
 * both sources to zero and OpenAudio can bring them back. Start turns on music looping and loads
 * the saved volumes.
 */
using UnityEngine;
using System.Collections;
using com.Veltavex.Baseclass;

namespace com.Veltavex.Baseclass
{
    public class AudioManager : Singleton<AudioManager>
    {
        [Header("音效-數字"), SerializeField]
        public AudioClip A_Number;
        [Header("音效-點擊"), SerializeField]
        public AudioClip A_Click;
        [Header("音效-失敗"), SerializeField]
        public AudioClip A_Lose;
        [Header("音效-勝利"), SerializeField]
        public AudioClip A_Win;
        [Header("音效-預設"), SerializeField]
        public AudioClip A_Default;
        [Header("音效聲道"), SerializeField]
        public AudioSource SoundSource;
        [Header("音樂聲道"), SerializeField]
        public AudioSource MusicSource;

        /// <summary>
        /// True only while the music is paused by a manual PauseMusic call; automatic pauses leave
        /// it unchanged.
        /// </summary>
        bool isMusicPause;
        /// <summary>
        /// The last nonzero volumes set; they start at 0 until a nonzero volume is applied.
        /// </summary>
        float SoundVolume, MusicVolume;
        private void Start()
        {
            MusicSource.loop = true;
            // Saved volumes default to 0.5 when no key exists yet.
            SetDefault();
        }

        //=========================================聲音設定============================================
        /// <summary>
        /// 改變音效音量
        /// </summary>
        /// <param name="volume"></param>
        public void SetSoundVolume(float volume)
        {
            // A zero volume leaves the saved value untouched. The stored value is the last nonzero
            // volume set, and OpenAudio restores it after CloseAudio.
            if (volume != 0)
            {
                SoundVolume = volume;
            }
            SoundSource.volume = volume;
            // The applied value is saved, zero included, so a closed state lasts into the next
            // run. SetDefault then loads 0 without filling SoundVolume, and OpenAudio falls back
            // to 0.5.
            PlayerPrefs.SetFloat("播放音效", SoundSource.volume);
        }
        /// <summary>
        /// 改變音樂音量
        /// </summary>
        /// <param name="volume"></param>
        public void SetMusicVolume(float volume)
        {
            // Same rule as for effects: a zero volume mutes the source and is saved, but the
            // remembered MusicVolume is kept.
            if (volume != 0)
            {
                MusicVolume = volume;
            }
            MusicSource.volume = volume;
            PlayerPrefs.SetFloat("播放音樂", MusicSource.volume);
        }

        //=========================================播放音效============================================
        /// <summary>
        /// 預設按下音效
        /// </summary>
        public void PlaySound()
        {
            PlaySound(A_Default);
        }
        /// <summary>
        /// 播放音樂
        /// </summary>
        /// <param name="audioclip"></param>
        /// <param name="volume"></param>
        /// <param name="overlapping"></param>
        public void PlaySound(AudioClip audioclip, float volume = 1f, bool overlapping = true)
        {
            if (audioclip == null)
            {
                return;
            }
            // The non-short-circuit | evaluates both sides. A clip is skipped only when
            // overlapping is false and the source is already playing.
            if (!SoundSource.isPlaying | overlapping)
            {
                SoundSource.PlayOneShot(audioclip, volume);
            }
        }
        /// <summary>
        /// 播放音樂，由指定的時間自動暫停/恢復背景音樂
        /// </summary>
        /// <param name="audioclip"></param>
        /// <param name="volume"></param>
        public void PlaySoundWithoutMusic(AudioClip audioclip, float volume = 1f)
        {
            if (audioclip == null)
            {
                return;
            }
            SoundSource.PlayOneShot(audioclip, volume);
            float sec = audioclip.length;
            // The clip length decides how long the music stays paused.
            StartCoroutine(PlaySoundWithoutMusicA(sec));
        }

        /// <summary>
        /// 播放音效的指定秒數，由指定的時間自動暫停/恢復背景音樂
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        IEnumerator PlaySoundWithoutMusicA(float sec)
        {
            // An automatic pause, so music the user paused by hand stays paused afterwards.
            PauseMusic(true);
            // Music resumes at 90% of the clip length, so a 2 s clip brings the music back after
            // 1.8 s.
            float wait = sec * 0.9f;
            yield return new WaitForSeconds(wait);
            // If the user paused the music by hand during the wait, it is not resumed.
            if (!isMusicPause)
            {
                UnPauseMusic(true);
            }
        }
        /// <summary>
        /// 設定背景音樂
        /// </summary>
        /// <param name="audioclip"></param>
        /// <param name="playSpeed"></param>
        public void SetMusic(AudioClip audioclip, float playSpeed = 1f)
        {
            if (audioclip == null)
            {
                return;
            }
            MusicSource.clip = audioclip;
            // Pitch also changes the playback speed of the music.
            MusicSource.pitch = playSpeed;
            if (!MusicSource.isPlaying)
            {
                MusicSource.Play();
            }
        }
        /// <summary>
        /// 暫停音效
        /// </summary>
        public void StopSound()
        {
            SoundSource.Stop();
        }
        /// <summary>
        /// 暫停背景音樂
        /// </summary>
        /// <param name="isAuto">此次暫停是否為自動</param>
        public void PauseMusic(bool isAuto = false)
        {
            // Only manual pauses set the flag, so automatic resumes know to leave a user pause
            // alone.
            if (!isAuto)
            {
                isMusicPause = true;
            }
            MusicSource.Pause();
        }
        /// <summary>
        /// 恢復背景音樂
        /// </summary>
        /// <param name="isAuto">此次繼續音樂是否為自動</param>
        public void UnPauseMusic(bool isAuto = false)
        {
            // A manual resume clears the flag, so later automatic resumes are allowed again.
            if (!isAuto)
            {
                isMusicPause = false;
            }
            MusicSource.UnPause();

        }

        /// <summary>
        /// 獲取聲音音量
        /// </summary>
        /// <returns></returns>
        public float GetSoundVolume()
        {
            return SoundSource.volume;
        }
        /// <summary>
        /// 獲取音樂音量
        /// </summary>
        /// <returns></returns>
        public float GetMusicVolume()
        {
            return MusicSource.volume;
        }
        /// <summary>
        /// Muting goes through PauseMusic without isAuto, so isMusicPause is set and focus changes
        /// will not restart the music. The zero volumes are saved, while the remembered nonzero
        /// levels are kept for OpenAudio.
        /// </summary>
        public void CloseAudio()
        {
            StopSound();        //強制停止所有音效
            PauseMusic();       //強制暫停背景音樂

            SetMusicVolume(0);
            SetSoundVolume(0);
        }
        /// <summary>
        /// Clears the manual pause and restores the remembered levels, or 0.5 when no nonzero level
        /// was ever set in this run.
        /// </summary>
        public void OpenAudio()
        {
            UnPauseMusic();     //取消暫停背景音樂
            SetMusicVolume(MusicVolume != 0 ? MusicVolume : .5f);       //設定音樂音量
            SetSoundVolume(SoundVolume != 0 ? SoundVolume : .5f);       //設定音效音量
        }
        /// <summary>
        /// 設置為預設值
        /// </summary>
        public void SetDefault()
        {
            SetMusicVolume(PlayerPrefs.GetFloat("播放音樂", .5f));
            SetSoundVolume(PlayerPrefs.GetFloat("播放音效", .5f));
        }
        /// <summary>
        /// 獲取音樂是否未開啟
        /// </summary>
        /// <returns></returns>
        public bool GetisOpen()
        {
            // True when either source has a nonzero volume, so the audio counts as open if only
            // one channel is muted.
            return ((MusicSource.volume != 0) || (SoundSource.volume != 0));
        }

        /// <summary>
        /// Going into the background stops effects and pauses the music automatically. On return
        /// the music resumes only if the user had not paused it.
        /// </summary>
        private void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                PauseMusic(true);
                StopSound();
            }
            else if (!isMusicPause)
            {
                UnPauseMusic(true);
            }

        }

        /// <summary>
        /// Focus changes follow the same rule as app pause.
        /// </summary>
        private void OnApplicationFocus(bool isFocus)
        {
            if (!isFocus)
            {
                PauseMusic(true);
                StopSound();
            }
            else if (!isMusicPause)
            {
                UnPauseMusic(true);
            }

        }
    }

}
