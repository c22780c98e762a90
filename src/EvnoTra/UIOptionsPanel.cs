/*
 * Options panel that toggles sound and music, shows the saved GameManager flags in its toggle
 * graphics and can quit the application. Sound uses the static AudioListener.volume, which
 * silences all audio at once, while music mutes only the AudioSources listed in MusicSource.
 * InitializePanel applies the stored flags, and SetAudio and SetMusic flip them.
 */
using UnityEngine;


namespace EvnoTra
{
    public class UIOptionsPanel : Singleton<UIOptionsPanel>, IUIPanel
    {
        public AudioListener Listener;
        public AudioSource[] MusicSource;

        public GameObject MusicToggleON;
        public GameObject SoundToggleON;

        public PanelType UIPanelType;

        public void ExitGame()
        {
            // Application.Quit has no effect inside the Unity editor.
            Application.Quit();
        }

        public void SetAudio()
        {
            if (GameManager.SoundOff)
            {
                GameManager.SoundOff = false;
                // The ON graphic is shown whenever sound is not off.
                SoundToggleON.SetActive(!GameManager.SoundOff);
                AudioListener.volume = 1f;
            }
            else
            {
                GameManager.SoundOff = true;
                SoundToggleON.SetActive(!GameManager.SoundOff);
                AudioListener.volume = 0;
            }
        }

        public void SetMusic()
        {
            if (GameManager.MusicOff)
            {
                GameManager.MusicOff = false;
                MusicToggleON.SetActive(!GameManager.MusicOff);
                // Only the listed music sources are unmuted; other audio keeps its current state.
                foreach (AudioSource item in MusicSource)
                {
                    item.mute = false;
                }

            }
            else
            {
                GameManager.MusicOff = true;
                MusicToggleON.SetActive(!GameManager.MusicOff);
                foreach (AudioSource item in MusicSource)
                {
                    item.mute = true;
                }
            }
        }

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void InitializePanel()
        {
            MusicToggleON.SetActive(!GameManager.MusicOff);
            foreach (AudioSource item in MusicSource)
            {
                item.mute = GameManager.MusicOff;
            }
            SoundToggleON.SetActive(!GameManager.SoundOff);
            // Volume is only forced to 0 here; when sound is on, AudioListener.volume is left as
            // it is.
            if (GameManager.SoundOff)
            {
                AudioListener.volume = 0;
            }
        }

        public void OpenPanel()
        {
            this.gameObject.SetActive(true);
        }

        public void UpdatePanel()
        {

        }

        public void ClosePanel()
        {
            this.gameObject.SetActive(false);
        }
    }
}
