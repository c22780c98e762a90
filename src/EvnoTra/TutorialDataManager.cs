/*
 * Holds the tutorial step data that TutorialManager reads when it starts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace EvnoTra
{
    public class TutorialDataManager : Singleton<TutorialDataManager>
    {
        public TutorialStep[] TutorialSteps;
    }
}
