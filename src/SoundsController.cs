/*
 * Central audio player reached through the static Instance. Start begins the background music
 * through the shared audio service, using the saved background id. Each effect has its own
 * serialized AudioSource, which a method configures and plays. Several methods randomize pitch,
 * and the cheer is faded out with DOTween rather than stopped.
 */
using DG.Tweening;
using H.Common;
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class SoundsController : MonoBehaviour
    {
        public static SoundsController Instance;

        [SerializeField]
        private AudioClip backgroundMusic;

        [SerializeField]
        private AudioClip city;

        [SerializeField]
        private AudioClip beach;

        [SerializeField]
        AudioSource cheersClip;

        [SerializeField]
        List<AudioSource> bounceClip;

        [SerializeField]
        AudioSource rimBounce;
                      
        [SerializeField]
        AudioSource boardBounce;

        [SerializeField]
        AudioSource scoreNet;

        [SerializeField]
        AudioSource applause;

        [SerializeField]
        AudioSource timeout;

        [SerializeField]
        AudioSource addForce;

        [SerializeField]
        AudioSource flameOn;

        [SerializeField]
        AudioSource collectStar;

        [SerializeField]
        AudioSource highscore;

        [SerializeField]
        AudioSource whistle;

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            var bg = HCommon.Save.GetGameSave<BasketSaveData>().GetSelectedBgId;
            ChangebackgroundMusic(bg);
        }

        /// <summary>
        /// Starts backgroundMusic through SetBackgroundMusic for any bg value.
        /// </summary>
        public void ChangebackgroundMusic(string bg)
        {
            SetBackgroundMusic(backgroundMusic);
        }

        public void PlayCheer()
        {       
            // Kills any fade left running by StopCheer first; otherwise that tween would keep
            // lowering the volume set just after.
            cheersClip.DOKill();
            cheersClip.Play();
            cheersClip.volume = 1f;
        }

        public void StopCheer()
        {
            // Fades the volume to 0 over 3 seconds without stopping the source, so PlayCheer can
            // restart it at full volume.
            cheersClip.DOFade(0, 3);
        }

        void SetBackgroundMusic(AudioClip clip)
        {
            // Stops the current track before starting the new one, then sets the returned source
            // to 0.66 volume.
            HCommon.Audio.StopMusic();
            var audioSource = HCommon.Audio.PlayMusic(clip);
            audioSource.volume = 0.66f;
        }

        public void PlayBounce(float volume)
        {     
            // The integer Random.Range excludes its maximum, so the index stays within the list,
            // which must hold at least one source. Pitch is drawn between 1 and 1.74.
            var sound = bounceClip[Random.Range(0, bounceClip.Count)];
            sound.pitch = Random.Range(1f, 1.74f);
            sound.volume = volume;
            sound.Play();
        }

        public void PlayRimBounce(float volume, float pitch)
        {
            rimBounce.volume = volume;
            // Pitch comes straight from the caller; RingController passes the hinge's reaction
            // force magnitude.
            rimBounce.pitch = pitch;
            rimBounce.Play();
        }

        public void PlayBoardBounce()
        {
            boardBounce.pitch = Random.Range(1f, 2f);
            boardBounce.Play();
        }

        public void PlayScoreNet()
        {
            scoreNet.pitch = Random.Range(1f, 2f);
            scoreNet.Play();        
        }

        public void PlayApplause()
        {
            applause.Play();
        }

        public void TimeOut()
        {        
            timeout.Play();
        }

        public void AddForce()
        {        
            addForce.Play();
        }

        public void FlameOn()
        {        
            flameOn.Play();
        }

        public void CollectStar()
        {        
            collectStar.Play();
        }

        public void Highscore()
        {        
            highscore.Play();
        }

        public void Whistle()
        {
            whistle.Play();
        }
    }
}
