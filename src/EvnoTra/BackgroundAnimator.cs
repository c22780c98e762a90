/*
 * Cycles a set of background images like a flipbook. Update adds frame time until it exceeds
 * AnimationSpeed seconds, then hides the current image and shows the next one, wrapping to the
 * first after the last.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class BackgroundAnimator : MonoBehaviour
    {
        public float AnimationSpeed;
        public GameObject[] AnimationImages;

        private float timer;
        private int activeImage;

        void Update()
        {
            timer += Time.deltaTime;

            if (timer > AnimationSpeed)
            {
                timer = 0;
                NextImage();
            }
        }

        private void NextImage()
        {
            Debug.Log(activeImage);
            AnimationImages[activeImage].SetActive(false);
            activeImage++;
            if (activeImage >= AnimationImages.Length)
            {
                activeImage = 0;
            }

            AnimationImages[activeImage].SetActive(true);
        }
    }
}
