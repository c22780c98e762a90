/*
 * Runs jobs through UIWork and WorkManager. Checks pay per cycle, energy drain and recovery, the
 * end of a shift, unlocking, switching and stopping jobs, and moving between jobs with keys and
 * swipes.
 */
using UnityEngine;
using Xunit;

namespace EvnoTra.Tests
{
    public class WorkTests : GameTest
    {
        private FactoryData Job(int index)
        {
            return Scene.Get<WorkManager>().WorkplacesData[index];
        }

        [Fact]
        public void AutomatedJobEarnsEachCycleDrainsEnergyAndEndsItsShift()
        {
            // Automation leaves 800 of the 1000. After 30 s of work the balance is 830 and one
            // energy point is spent.
            GameManager.CurrentBalance = 1000;
            Scene.Get<UIUpgrade>(0).AutomateFactory();
            OpenPanel("Work");
            Scene.Get<UIWork>(0).StartWork();
            Assert.Contains("StopWorkingButton", Shown("Job0/"));
            Scene.Wait(30);
            Assert.Equal(830, GameManager.CurrentBalance, 3);
            Assert.Equal(19, GameManager.CurrentResourceB);

            // With energy at 0 the job keeps running, but 10.2 s earns only 1 more, and the HUD
            // adds TIRED.
            GameManager.CurrentResourceB = 0;
            Scene.Wait(10.2f);
            Assert.Equal(831, GameManager.CurrentBalance, 3);
            Assert.Contains("Energy 0/20 TIRED", Scene.Hud());

            // After 300.2 s in all the shift has ended, so the job stops and its start button
            // shows again.
            Scene.Wait(260);
            Assert.False(Job(0).Running);
            Assert.Contains("StartWorkingButton", Shown("Job0/"));
        }

        [Fact]
        public void JobThatIsNotAutomatedStopsAfterOneCycle()
        {
            // Without automation, the tap pays 1 at once (100 to 101), the cycle pays 1 more
            // within 6 s, and then the job stops.
            OpenPanel("Work");
            Scene.Get<UIWork>(0).StartWork();
            Scene.Get<UIWork>(0).WorkTap();
            Assert.Equal(101, GameManager.CurrentBalance, 3);
            Scene.Wait(6);
            Assert.Equal(102, GameManager.CurrentBalance, 3);
            Assert.False(Job(0).Running);
            Assert.Contains("StartWorkingButton", Shown("Job0/"));
        }

        [Fact]
        public void LockedJobUnlocksAtItsLevelAndJobsChangeAndStop()
        {
            OpenPanel("Work");
            // Job 1 needs level 1. Once CurrentResourceA is 1, unlocking starts it and stops job
            // 0, so one job runs at a time.
            UILockedWork locked = Scene.Get<UILockedWork>(1);
            Scene.Get<UIWork>(0).StartWork();
            Scene.Get<UIWorksManager>().MoveRight();
            Assert.Contains("LVLRequirement: LEVEL NEEDED: 1", Shown("Job1/LockedPanel"));
            Assert.False(locked.UnlockButton.interactable);

            GameManager.CurrentResourceA = 1;
            Scene.Wait(0.5f);
            locked.Unlock();
            Assert.True(Job(1).Running);
            Assert.False(Job(0).Running);
            Assert.DoesNotContain("LockedPanel", Shown("Job1/"));
            Assert.Contains("WorkSystem", Shown("WorkPanel/WorkSystem"));

            // ChangeWork on job 0 switches back to it and stops job 1; StopWork then stops it.
            Scene.Get<UIWork>(0).ChangeWork();
            Assert.True(Job(0).Running);
            Assert.False(Job(1).Running);
            Scene.Get<UIWork>(0).StopWork();
            Assert.False(Job(0).Running);
        }

        [Fact]
        public void ArrowKeysAndSwipesMoveBetweenJobsAndStopAtTheEnds()
        {
            OpenPanel("Work");
            // Left at the first job stays there, and right moves to job 1. A touch that begins and
            // then moves to x −200 moves on to job 2, and clearing the touches ends it.
            Input.KeysDown.Add(KeyCode.LeftArrow);
            Scene.Wait(0.1f);
            Assert.True(Scene.Get<UIWork>(0).gameObject.activeSelf);

            Input.KeysDown.Add(KeyCode.RightArrow);
            Scene.Wait(0.1f);
            Assert.True(Scene.Get<UIWork>(1).gameObject.activeSelf);
            Assert.False(Scene.Get<UIWork>(0).gameObject.activeSelf);

            Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
            Scene.Wait(0.1f);
            Input.touches = new[] { new Touch { position = new Vector2(-200, 10), phase = TouchPhase.Moved } };
            Scene.Wait(0.1f);
            Input.touches = new Touch[0];
            Assert.True(Scene.Get<UIWork>(2).gameObject.activeSelf);
        }
    
        [Fact]
        public void EnergyComesBackAPointAMinuteUpToItsMaximumOnlyWhileNoJobRuns()
        {
            // At 18, energy gains a point after 60 s: none by 59 s, one by 61 s.
            GameManager.CurrentResourceB = 18;
            Scene.Wait(59);
            Assert.Equal(18, GameManager.CurrentResourceB);
            Scene.Wait(2);
            Assert.Equal(19, GameManager.CurrentResourceB);

            // While the automated job runs, energy falls instead of recovering, to 17 after 61 s.
            Scene.Get<UIWork>(0).StartWork();
            Scene.Wait(3);
            GameManager.CurrentBalance = 1000;
            Scene.Get<UIUpgrade>(0).AutomateFactory();
            Scene.Get<UIWork>(0).StartWork();
            Scene.Wait(61);
            Assert.Equal(17, GameManager.CurrentResourceB);

            // Once the job is stopped, energy recovers to its maximum of 20 within 300 s and stays
            // there.
            Scene.Get<UIWork>(0).StopWork();
            Scene.Wait(300);
            Assert.Equal(20, GameManager.CurrentResourceB);
        }
    }
}
