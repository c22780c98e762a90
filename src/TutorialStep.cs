/*
 * Asset holding the keys of objects to show and hide, the bottom text and whether it appears, and
 * the completion and transparency flags for a single step.
 */
using UnityEngine;

/**
 *Stores all information need for one tutorial step 
 */
[CreateAssetMenu()]
public class TutorialStep : ScriptableObject
{
    #region Fields

    public string   ActivatedObjectKey; //Item which will be activated in this step
    public string   HideObjectKey;      //Item which will be hiden in this step
    public string   Description;        //Text shown at the button of screen
    public bool     ShowDescription;
    public bool     Finished;           //Finish means that there is another element of this interface concerning this step which will update step. Until it is finished it will be displayed
    public bool     KeepTransparent;    //Should area under it be transparent when tutorial is finished
    #endregion
}
