/*
 * Plays two staged animations for a button built from separate parts: an assembly sequence over
 * ButtonUpComp, run on Start and by buttonUpAnim, and a break-apart sequence over ButtonDownComp,
 * run by buttonClickAnim. Each coroutine walks the shared field i through fifteen parts (0 up to
 * 14, or 14 down to 0), starting small groups in the same frame and pausing waitTime between
 * groups. While a sequence plays, AnimateMask and tk2dButton are switched off. Each sequence first
 * resets the other set of parts through the disable helpers. It ends by setting its own flag and
 * clearing the other one.
 */
using UnityEngine;
using System.Collections;

public class PlayComponentsAnim : MonoBehaviour {

	public AnimateTweenUsingPositionArray[] ButtonUpComp;
	public AnimateTweenUsingPositionArray[] ButtonDownComp;
	public GameObject UpComp;

	public GameObject DownComp;
	private int i;
	float waitTime = 0.1f;
	public bool buttonUpAnimationPlayed;
	public bool buttonClickAnimPlayed;
	public GameObject animationSprite;
	void Start () {
		 StartCoroutine("AnimateButtonUpComp");
	}

	public void buttonUpAnim() 
		{
		StartCoroutine ("AnimateButtonUpComp");
		}
	
	IEnumerator AnimateButtonUpComp() {
			i =0;
			enableUpComponents();
			disableDownComponents();
			// Switched off so the button ignores input mid-sequence; they are switched back on
			// once the last part's tween has started, not when it finishes.
			GetComponent<AnimateMask>().enabled = false;
			GetComponent<tk2dButton>().enabled = false;
			yield return new WaitForSeconds(waitTime);
			// The part is snapped to six times its size almost at once, then shown, then shrunk to
			// normal over 0.2 s, so it seems to slam into place.
			LeanTween.scale(ButtonUpComp[i].gameObject, Vector3.one*6, 0.005f);
			ButtonUpComp[i].gameObject.SetActive(true);
			LeanTween.scale(ButtonUpComp[i].gameObject, Vector3.one, 0.2f);

			
			i++;
			yield return new WaitForSeconds(waitTime);
						LeanTween.scale(ButtonUpComp[i].gameObject, Vector3.one*6, 0.005f);
						ButtonUpComp[i].gameObject.SetActive(true);
						LeanTween.scale(ButtonUpComp[i].gameObject, Vector3.one, 0.2f);
			i++;
			yield return new WaitForSeconds(waitTime);
			// Parts 2 to 5 start in the same frame and move as one group; later groups are 6 to 8,
			// 9 to 11, then 12 and 13 alone.
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);
			i++;
			ButtonUpComp[i].MoveToPostion(0,false,0.1f); 
			i++;
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);
			i++;
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);

			
			i++;
			yield return new WaitForSeconds(waitTime);
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);
			i++;
			ButtonUpComp[i].MoveToPostion(0,false,0.1f); 
			i++;
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);

			i++;
			yield return new WaitForSeconds(waitTime);
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);
			i++;
			ButtonUpComp[i].MoveToPostion(0,false,0.1f); 
			i++;
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);
			
			i++;
			yield return new WaitForSeconds(waitTime);
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);
			i++;


			yield return new WaitForSeconds(waitTime);
			ButtonUpComp[i].MoveToPostion(0,false,0.1f);
			i++;
			yield return new WaitForSeconds(waitTime);


		// Index 14 is the final part and must carry a CameraShake component.
		LeanTween.scale(ButtonUpComp[i].gameObject, Vector3.one*5, 0.005f);
		ButtonUpComp[i].gameObject.SetActive(true);
		// The callback reads the field i when it fires, about 0.2 s later, so it relies on i still
		// being 14 then.
		LeanTween.scale(ButtonUpComp[i].gameObject, Vector3.one, 0.2f).setOnComplete(() => {
						FindObjectOfType<Tank3DSoundManager >().Play (Tank3DSoundManager.Sound.ObjectHit);
						ButtonUpComp[i].GetComponent<CameraShake>().camTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
						ButtonUpComp[i].GetComponent<CameraShake>().enabled = true;


					});
			GetComponent<AnimateMask>().enabled = true;
			GetComponent<tk2dButton>().enabled = true;
		
			yield return new WaitForSeconds(waitTime);
			buttonUpAnimationPlayed=true;
			buttonClickAnimPlayed=false;
	}

	public void buttonClickAnim() 
		{

			StartCoroutine ("AnimateButtonClickComp");
	}

	IEnumerator AnimateButtonClickComp() {
			
			// The click sequence runs backwards from part 14, so ButtonDownComp needs at least 15
			// entries.
			i =14;
			AnimateMask am = GetComponent<AnimateMask>();
			GetComponent<tk2dButton>().enabled = false;
			am.depthMask.SetActive(false);
			am.enabled = false;
			
			animationSprite.SetActive(false);
			// The assembled parts are hidden or reset before the pressed parts are shown.
			disableUpComponents();
			
			enablePressedComponents();
			// The part grows to five times its size over 0.09 s and then hides. The callback reads
			// i when it fires, and 0.09 s is shorter than the following waitTime, so i is normally
			// still 14 at that point.
			LeanTween.scale(ButtonDownComp[i].gameObject, Vector3.one*5, 0.09f).setOnComplete(() => {ButtonDownComp[i].gameObject.SetActive(false);});


			yield return new WaitForSeconds(waitTime);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			yield return new WaitForSeconds(waitTime);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			yield return new WaitForSeconds(waitTime);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);

			yield return new WaitForSeconds(waitTime);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);

			yield return new WaitForSeconds(waitTime);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			i--;
			ButtonDownComp[i].MoveToPostion(1,false,0.1f);
			
			yield return new WaitForSeconds(waitTime);
			i--;
			LeanTween.scale(ButtonDownComp[i].gameObject, Vector3.one*6, 0.09f).setOnComplete(() => {ButtonDownComp[i].gameObject.SetActive(false);});
			yield return new WaitForSeconds(waitTime);
			i--;
			LeanTween.scale(ButtonDownComp[i].gameObject, Vector3.one*6, 0.005f).setOnComplete(() => {ButtonDownComp[i].gameObject.SetActive(false);});
			yield return new WaitForSeconds(waitTime);
			buttonClickAnimPlayed=true;
			buttonUpAnimationPlayed=false;
	}
	
	void disableUpComponents () {
		foreach(var item in ButtonUpComp)
		{
			// Parts whose two targets match never move, so they are hidden instead. The rest are
			// sent to target 1 with zero duration.
			if( item.positionTarget[0].Equals(item.positionTarget[1]) ) {
				item.gameObject.SetActive(false);
			
			}
			else {
					 item.MoveToPostion(1,false,0f);
			}
		}
	    // Stops the shake that the assembly sequence turned on for part 14 and sets its strength
	    // to 0.2 for the next run.
	    ButtonUpComp[14].GetComponent<CameraShake>().enabled = false;
		ButtonUpComp[14].GetComponent<CameraShake>().shake = 0.2f;
		UpComp.SetActive(false);
	}

	void enableUpComponents() {
		
		UpComp.SetActive(true);
	}

	 void disableDownComponents () {
		foreach(var item in ButtonDownComp)
		{
			// Static parts were enlarged and hidden by the click sequence, so they are restored to
			// unit scale and shown again. Moving parts are placed directly at target 0.
			if( item.positionTarget[0].Equals(item.positionTarget[1])) {
				item.transform.localScale = Vector3.one;
				item.gameObject.SetActive(true);
			}
			else {
					 item.transform.localPosition = new Vector3(item.positionTarget[0].x,item.positionTarget[0].y,item.positionTarget[0].z);
			}
		}
		DownComp.SetActive(false);
	}
	
	void enablePressedComponents() {
		DownComp.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
