/*
 * Plays a frame animation by switching which of several GameObjects is active, one frame per step,
 * after a set delay. Update advances frames while Running is set. NextImage counts completed
 * passes and, unless InfiniteLoop is set, stops after CycleLoops passes, optionally hides itself
 * and then calls OnCompletionDelegate. ShopChest uses that callback to show its rewards.
 */
using UnityEngine;


namespace EvnoTra
{
    public class SpriteAnimator : MonoBehaviour
    {
        public bool Running;
        public bool InfiniteLoop;
        public bool DissapearAfterFinition;
        public float AnimationSpeed;
        public GameObject[] AnimationImages;
        public int CycleLoops;

        [HideInInspector]
        public float TimerMultiplier = 1;
        private float timer;
        private int activeImage;

        public delegate void OnCompletion();

        public OnCompletion OnCompletionDelegate;

        private int loops;

        void Update()
        {

            if (Running)
            {
                timer = timer + Time.deltaTime;

                // With AnimationSpeed 0.1 and multiplier 1, a frame lasts just over 0.1 s. The
                // timer restarts at 0, so time left over from the tick is dropped.
                if (timer > AnimationSpeed * TimerMultiplier)
                {
                    timer = 0;
                    NextImage();
                }
            }
        }

        void NextImage()
        {

            AnimationImages[activeImage].SetActive(false);

            activeImage++;

            // Wrapping back to frame 0 counts as one full pass.
            if (activeImage >= AnimationImages.Length)
            {
                activeImage = 0;
                loops++;
            }
            AnimationImages[activeImage].SetActive(true);

            if (!InfiniteLoop)
            {
                // With four frames and CycleLoops 1, the animation stops when frame 0 shows again
                // after frames 1 to 3. With CycleLoops 0 it stops after the first step.
                if (loops >= CycleLoops)
                {
                    Running = false;
                    // loops is cleared here so the next run counts its passes from zero.
                    loops = 0;

                    if (DissapearAfterFinition)
                        this.gameObject.SetActive(false);

                    // If DissapearAfterFinition is set, the object is already inactive when the
                    // callback runs.
                    if (OnCompletionDelegate != null)
                        OnCompletionDelegate();
                }
            }
        }

        public void PlayOnce()
        {
            Restart();
            gameObject.SetActive(true);
            Running = true;
        }

        public void ButtonClicked()
        {
            this.gameObject.SetActive(false);
        }

        private void Restart()
        {
            // Hides whichever frame was left showing, so only frame 0 is visible after a restart.
            // The loops count is not touched here.
            AnimationImages[activeImage].SetActive(false);
            activeImage = 0;
            timer = 0;
            AnimationImages[activeImage].SetActive(true);

        }
    }
}
