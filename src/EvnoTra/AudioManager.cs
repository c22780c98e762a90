/*
 * Plays the game's sound effects and background music through the singleton instance. Each PlayX
 * method starts the one AudioSource assigned in the Inspector for that event. ChangeMusic switches
 * between the MusicPlayers tracks, and Start selects the first one.
 */
using UnityEngine;

namespace EvnoTra
{
    public class AudioManager : Singleton<AudioManager>
    {
        public AudioSource ClickAudio;
        public AudioSource OpenChestAudio;
        public AudioSource BuyAudio;
        public AudioSource NextWorkAudio;
        public AudioSource UpgradeAudio;
        public AudioSource CoinAudio;
        public AudioSource TapCoinAudio;
        public AudioSource GemAudio;
        public AudioSource UnlockWork;
        public AudioSource Bad;
        public AudioSource LevelUp;
        public AudioSource Eat;
        public AudioSource BuyFood;
        /// <summary>
        /// Background tracks. ChangeMusic indexes into this array, so it needs at least one entry
        /// before Start runs.
        /// </summary>
        public AudioSource[] MusicPlayers;

        private void Start()
        {
            ChangeMusic(0);
        }

        /// <summary>
        /// Stops every music source before playing the chosen one, so switching tracks never layers
        /// two of them. An index outside the array throws after the stops, which leaves all music
        /// silent.
        /// </summary>
        public void ChangeMusic(int index)
        {
            foreach (AudioSource AS in MusicPlayers)
            {
                AS.Stop();
            }

            MusicPlayers[index].Play();
        }
        public void PlayClick()
        {
            ClickAudio.Play();
        }
        public void PlayOpenChest()
        {
            OpenChestAudio.Play();
        }
        public void PlayBuy()
        {
            BuyAudio.Play();
        }
        public void PlayNextWork()
        {
            NextWorkAudio.Play();
        }
        public void PlayUpgrade()
        {
            UpgradeAudio.Play();
        }
        public void PlayCoin()
        {
            CoinAudio.Play();
        }
        public void PlayCoinTap()
        {
            TapCoinAudio.Play();
        }
        public void PlayGem()
        {
            GemAudio.Play();
        }
        public void PlayBad()
        {
            Bad.Play();
        }
        public void PlayUnlockWork()
        {
            UnlockWork.Play();
        }
        public void PlayLevelUp()
        {
            LevelUp.Play();
        }
        public void PlayEat()
        {
            Eat.Play();
        }
        public void PlayBuyFood()
        {
            BuyFood.Play();
        }
    }
}
