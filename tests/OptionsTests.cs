/*
 * Switches sound and music off, exits, and loads the scene again from the same save folder to
 * check that both settings were kept. Then switches them back on and checks the toggles show ON.
 */
using UnityEngine;
using Xunit;

namespace EvnoTra.Tests
{
    public class OptionsTests : GameTest
    {
        [Fact]
        public void SoundAndMusicSwitchOffAndStayOffInTheSaveThatExitWrites()
        {
            OpenPanel("Options");
            UIOptionsPanel options = Scene.Get<UIOptionsPanel>();
            options.SetAudio();
            options.SetMusic();
            Assert.Equal(0, AudioListener.volume);
            Assert.True(options.MusicSource[0].mute);
            Assert.DoesNotContain("ToggleON", Shown("OptionsPanel"));
            // ExitGame is expected to set EngineLoop.QuitRequested. The scene is then loaded again
            // from the same SaveFolder, so the checks below read what was saved.
            options.ExitGame();
            Assert.True(EngineLoop.QuitRequested);

            Scene = Example.Scene.Load(SaveFolder);
            options = Scene.Get<UIOptionsPanel>();
            Assert.True(GameManager.SoundOff);
            Assert.True(options.MusicSource[1].mute);
            Assert.False(options.MusicToggleON.activeSelf);

            options.SetAudio();
            options.SetMusic();
            Assert.Equal(1, AudioListener.volume);
            Assert.False(options.MusicSource[0].mute);
            OpenPanel("Options");
            Assert.Contains("SoundButton/SoundToggleON: ON", Shown("OptionsPanel"));
        }
    }
}
