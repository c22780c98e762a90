/*
 * Runs the tutorial by revealing interface objects as steps are reached. Start pairs step data
 * from TutorialDataManager with scene objects under shared string keys and restores each object's
 * visibility from its step's Finished flag. It then either starts the intro cutscene or shows
 * loading, and finally activates the "quest" step. ActivateStep marks a step finished once,
 * optionally shows its description, fades its object in and may fade another object out. StepDone
 * lets callers check progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace EvnoTra
{
    public class TutorialManager : Singleton<TutorialManager>
    {
        public GameObject DescriptionPanel;
        public Text Description;
        public TutorialStep[] TutorialSteps;
        /// <summary>
        /// ObjectsKeys[i] names Objects[i]. Objects must be at least as long as ObjectsKeys, and
        /// every step key must be among these keys.
        /// </summary>
        public string[] ObjectsKeys;
        public GameObject[] Objects;
        public GameObject ConsentPanel;

        private Dictionary<string, GameObject> activatedObjects;
        private Dictionary<string, TutorialStep> tutorialStepsDictionary;


        private void Start()
        {
            activatedObjects = new Dictionary<string, GameObject>();
            tutorialStepsDictionary = new Dictionary<string, TutorialStep>();

            foreach (TutorialStep step in TutorialDataManager.Instance.TutorialSteps)
            {
                // Steps are keyed by their object key, so two steps cannot share one object; a
                // duplicate key makes Dictionary.Add throw.
                tutorialStepsDictionary.Add(step.ActivatedObjectKey, step);
            }

            for (int i = 0; i < ObjectsKeys.Length; i++)
            {
                activatedObjects.Add(ObjectsKeys[i], Objects[i]);
            }

            foreach (TutorialStep step in TutorialDataManager.Instance.TutorialSteps)
            {
                // Objects of finished steps start visible and the rest start hidden.
                activatedObjects[step.ActivatedObjectKey].SetActive(step.Finished);

                // Hidden objects get zero alpha so that the fade in ActivateStep starts from
                // invisible. KeepTransparent does the same for visible objects.
                if (!activatedObjects[step.ActivatedObjectKey].activeSelf || step.KeepTransparent)
                {
                    MakeTransparent(activatedObjects[step.ActivatedObjectKey]);
                }
            }

            // This must run before ActivateStep("quest"), which marks that step finished. On a new
            // game the flag is still false here, so the cutscene plays; swapping the two calls
            // would skip it.
            ShowCutsceneIfNewGame();

            ActivateStep("quest");
        }

        public void ActivateStep(string key)
        {
            // A step that is already finished does nothing, so calling again with the same key
            // changes nothing. An unknown key throws KeyNotFoundException.
            if (!tutorialStepsDictionary[key].Finished)
            {
                tutorialStepsDictionary[key].Finished = true;

                if (tutorialStepsDictionary[key].ShowDescription)
                {
                    DescriptionPanel.SetActive(true);
                    Description.text = tutorialStepsDictionary[key].Description;
                }

                SetGameObjectActive(activatedObjects[key]);

                // A step hides another object only when HideObjectKey is not empty. That object
                // fades to zero alpha over one second but stays active.
                if (tutorialStepsDictionary[key].HideObjectKey != string.Empty)
                {
                    HideObject(activatedObjects[tutorialStepsDictionary[key].HideObjectKey]);
                }
            }

        }
     
        public bool StepDone(string key)
        {
            return tutorialStepsDictionary[key].Finished;
        }

        void HideObject(GameObject objectToHide)
        {
            // Fades the object's own Image to zero over one second, along with every Image below
            // it, inactive children included.
            objectToHide.GetComponent<Image>().DOFade(0, 1);
            foreach (Image image in objectToHide.GetComponentsInChildren<Image>(true))
            {
                image.DOFade(0, 1);
            }
        }

        void SetGameObjectActive(GameObject objectToActivate)
        {
            objectToActivate.SetActive(true);
            objectToActivate.GetComponent<Image>().DOFade(1, 1);
            foreach (Image image in objectToActivate.GetComponentsInChildren<Image>(true))
            {
                image.DOFade(1, 1);
            }
        }

        void ShowGameObjectOnce(GameObject objectToActivate)
        {
            objectToActivate.SetActive(true);
            objectToActivate.GetComponent<Image>().DOFade(1, 1);
            foreach (Image image in objectToActivate.GetComponentsInChildren<Image>(true))
            {
                image.DOFade(1, 1);
            }
        }

        void MakeTransparent(GameObject obj)
        {
            // Unlike the DOTween fades, this sets alpha to 0 at once on the object's Image and on
            // every child Image, keeping each colour's RGB values.
            Color color = obj.GetComponent<Image>().color;

            color.a = 0;

            obj.GetComponent<Image>().color = color;
            foreach (Image image in obj.GetComponentsInChildren<Image>(true))
            {
                color = image.color;
                color.a = 0;
                image.color = color;
            }
        }

        private void ShowCutsceneIfNewGame()
        {
            // The quest step's Finished flag marks a game that has already begun.
            if(!tutorialStepsDictionary["quest"].Finished)
            {
                CutsceneManager.Instance.StartCutscene();
                ConsentPanel.SetActive(true);
            }
            else
            {
                LoadingPanel.Instance.ShowLoading();
            }
        }
    }
}
