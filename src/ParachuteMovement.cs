using UnityEngine;

public class ParachuteMovement : MonoBehaviour {

    // Use this for initialization
    void Start() {
        // Rocks the parachute to -15 degrees on X and back, 1 s each way, forever.
        LeanTween.rotateX(gameObject, -15f, 1f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
    }

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {
	

	}
}
