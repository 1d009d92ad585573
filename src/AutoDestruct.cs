/*
 * Destroys its GameObject lifeCycle seconds after Start, using a coroutine started by name.
 */
using UnityEngine;
using System.Collections;

public class AutoDestruct : MonoBehaviour {

    public float lifeCycle = 3;
	
    void Start(){
        StartCoroutine("SelfDestroy");
    }
	
    IEnumerator SelfDestroy(){
	
        yield return new WaitForSeconds(lifeCycle);
		
		Destroy(gameObject);
		
    }
}
