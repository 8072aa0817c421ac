/*
 * Flies a helicopter at its starting height toward points 300 units from the player along one of
 * the four horizontal axes. A coroutine moves it forward at Speed until it is within Threshold of
 * the target. It then picks a new point around the player's current position and turns to face it,
 * and it stops retargeting once the player object is gone.
 */
using UnityEngine;
using System.Collections;

public class HelicopterHelper : MonoBehaviour {

    GameObject _Player;




    float Speed = 50f;
    float Threshold = 20f;

    Vector3[] RandomPoints;
    Vector3   Target;


    void Start () {

        _Player = GameObject.FindGameObjectWithTag("PlayerTank");
        RandomPoints = new Vector3[]  {new Vector3( -300f, 0f, 0f),
                                       new Vector3(0f, 0f, -300f),
                                       new Vector3(300f, 0f, 0f),
                                       new Vector3(0f, 0f, 300f)};

        // Example: player at (50, 0, 20), height 40 and pick (0, 0, 300) give a target of (50, 40,
        // 320).
        Target = RandomPoints[Random.Range(0, 4)] + Vector3.up * transform.position.y + new Vector3(_Player.transform.position.x, 0f, _Player.transform.position.z);
        transform.LookAt(Target);
        HeliMovement();

    }


    void HeliMovement()
    {
        StartCoroutine("HeliMovementRoutine");
    }

    IEnumerator HeliMovementRoutine()
    {

        while (_Player)
        {
            while (Vector3.Distance(Target, transform.position) > Threshold)
            {
                // Movement follows the local forward axis set by LookAt, so the heading stays
                // fixed between targets.
                transform.Translate(Vector3.forward * Speed * Time.deltaTime, Space.Self);
                yield return new WaitForEndOfFrame();
            }
            if (_Player)
            {
                Target = RandomPoints[Random.Range(0, 4)] + Vector3.up * transform.position.y + new Vector3(_Player.transform.position.x, 0f, _Player.transform.position.z);
                transform.LookAt(Target);
            }
        }
    }
	
	void Update () {
	
	}
}
