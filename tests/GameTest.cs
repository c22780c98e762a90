using System;
using System.IO;
using System.Linq;
using EvnoTra.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvnoTra.Tests
{
    /// <summary>Each test plays a new scene with a save folder of its own.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "evnotra-tests", Guid.NewGuid().ToString());
        protected Scene Scene;

        protected GameTest()
        {
            Scene = Scene.Load(SaveFolder);
        }

        public void Dispose()
        {
            EngineLoop.EndScene();
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }

        /// <summary>Quits, which saves, and starts the game again.</summary>
        protected void Restart()
        {
            Application.Quit();
            Scene = Scene.Load(SaveFolder);
        }

        protected string Shown(string filter)
        {
            return string.Join("\n", Scene.Screen(filter));
        }

        protected void OpenPanel(string name)
        {
            Scene.Get<UIPanelsManager>().OpenPanelWithString(name);
            Scene.Wait(0.5f);
        }

        protected void ClosePanels()
        {
            Scene.Get<UIPanelsManager>().ClosePanels();
            Scene.Wait(1.2f);
        }

        /// <summary>Plays the running quest to its result, tapping every target when perfect.</summary>
        protected void PlayQuest(bool perfect)
        {
            UIQuest quest = Scene.Get<UIQuest>();
            for (int frame = 0; frame < 300 && !quest.QuestResultPanel.activeSelf; frame++)
            {
                for (int i = 0; perfect && quest.ButtonsPanel.activeSelf && i < 8; i++)
                {
                    if (quest.Buttons[i].interactable && quest.Buttons[i].image.sprite.name == "Tap")
                        quest.ButtonClicked(i);
                }
                Scene.Wait(Scene.FrameTime);
            }
        }

        protected void StartQuest(int index)
        {
            UIQuestListItem item = Scene.Get<UIQuestListItem>(index);
            item.UnlockQuest();
            item.StartQuest();
        }

        /// <summary>Opens the Quest panel, plays a quest to its result and closes the quest and the panel.</summary>
        protected void TrainAndClose(int index, bool perfect)
        {
            OpenPanel("Quest");
            StartQuest(index);
            PlayQuest(perfect);
            Scene.Get<UIQuest>().CloseQuest();
            ClosePanels();
        }
    }
}
