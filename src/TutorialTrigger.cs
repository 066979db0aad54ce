using UnityEngine;
[System.Serializable]
public class TutorialTrigger : MonoBehaviour {
	//один из способов вызвать туториал-окошко - заставить его сработать, "коснувшись" триггера.
	public GameObject nextTutorial;

	/// <summary>
	/// nextTutorial must carry a TutorialScript; the trigger destroys itself, so it fires once.
	/// </summary>
	public virtual void Done() {
		nextTutorial.SetActive (true);
		(nextTutorial.GetComponent (typeof(TutorialScript)) as TutorialScript).ActivateByTrigger();
		Destroy (this.gameObject);
	}
}
