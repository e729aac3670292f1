/*
 * Runs a step-by-step purchase tutorial over the meta screen. Awake decides from the active
 * profile whether the tutorial runs and swaps the regular and tutorial canvases to match. Start
 * then waits two frames, forces the dialogs open and moves to step 1. After that, UI buttons call
 * NextStep with the step they belong to, and each accepted call moves one arrow, locks or unlocks
 * buttons, and at step 6 restores the regular canvas.
 */
using System.Collections;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Profile;
using Belmera.Utils.Singleton;
using Belmera.Common.Profiles;
using Belmera.Common.Events;
using Level.Dialogs;

public class TutorialInMeta : MonoBehaviour
{
    [SerializeField] private GameObject[] arrows;
	[SerializeField] private Button buyButton;
    [SerializeField] private Image nextDialogButton;
	[SerializeField] private GameObject regularCanvas;
	[SerializeField] private GameObject tutorialCanvas;
	[SerializeField] private EquipItem firstItem;

	private int currentStep;
	private bool isActive;

	private void Awake()
	{
        var profile = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();

		// The tutorial runs only for a profile with no equipment, a positive "tutorial" resource
		// and enough Money for firstItem. If money is short, no branch matches and isActive keeps
		// its default false.
		if (profile.Equip.Count() > 0)
			this.isActive = false;
		else if (profile.GetPersistentResourceCount("tutorial") <= 0)
		{
			this.isActive = false;
		}
		else if ((int)profile.GetPersistentResourceCount("Money") >= this.firstItem.Price)
		{
			this.isActive = true;
		}

		this.regularCanvas.SetActive(!this.isActive);
		this.tutorialCanvas.SetActive(this.isActive);
	}

	private IEnumerator Start()
	{
		if(!this.isActive)
			yield break;

		yield return null;

		yield return null;

		FindObjectOfType<DialogsUI>().ForceShow();

		this.currentStep = 0;
		// NextStep(0) matches currentStep 0, so it advances to step 1 and shows the first arrow.
		this.NextStep(0);
		SceneSingleton<EventManager>.Instance.AddEventListener<DialogEvent>(OnDialogEvent);
	}

	public void NextStep(int step = 0)
	{
		// Only a call whose step equals the current one advances, so repeated or stale clicks are
		// ignored. For example, at currentStep 2 only NextStep(2) moves to 3.
		if (step != this.currentStep)
			return;

		this.currentStep++;

        foreach (var arrow in arrows)
        {
            arrow.SetActive(false);
        }

        // currentStep counts from 1, so step n shows arrows[n-1]. Past the last arrow, every arrow
        // stays hidden.
        if (this.currentStep <= arrows.Count())
        {
            arrows[this.currentStep - 1].SetActive(true);
        }

        Debug.Log(this.currentStep);
		if (this.currentStep > 1)
			FindObjectOfType<DialogsUI>().Hide();

        // Buy works only at step 5. The next-dialog image catches clicks at steps 3 and 4 and from
        // 6 on.
        this.buyButton.interactable = (this.currentStep == 5);
		this.nextDialogButton.raycastTarget = (this.currentStep >= 3 && this.currentStep != 5);

		if(this.currentStep >= 6)
		{
            this.regularCanvas.SetActive(true);
			this.tutorialCanvas.SetActive(false);

			Debug.Log("End tutorial");
        }
	}

	private void OnDialogEvent(DialogEvent obj)
	{

	}

	private void OnDisable()
	{
		SceneSingleton<EventManager>.Instance?.RemoveEventListener<DialogEvent>(OnDialogEvent);
	}
}
