using UnityEngine;

public class SoldierAnimScript : MonoBehaviour {

	public const int A_RUN = 0;
	public const int A_IDLE = 1;
	public const int A_FIRE_POSE = 2;
	public const int A_FIRE = 3;
	public const int A_SITIDLE = 4;
	public const int A_DEATHSTANDING = 10;
	public const int A_DEATHSITTING = 11;
    
    protected Animator animator;
    protected int lastAnimState;
   
	// Use this for initialization
	void Start () {
        animator = this.GetComponent<Animator>();
        
        //default to run
        animator.SetInteger("Anim", A_RUN);
        
	}
	
    /// <summary>
    /// A sitting death requested right after running is swapped for the standing death, and the
    /// swapped state is the one stored.
    /// </summary>
    public void setAnimState(int state) {
        //make sure we play the standing death if we were running
        if(state == A_DEATHSITTING && lastAnimState == A_RUN) {
            state = A_DEATHSTANDING;
        }
        
        animator.SetInteger("Anim", state);
        lastAnimState = state;
    }
    
    /// <summary>
    /// Resets on every enable, so a re-enabled soldier again counts as running.
    /// </summary>
    void OnEnable() {
        lastAnimState = A_RUN;
    }
    
	// Update is called once per frame
	void Update () {
	
	}
}
