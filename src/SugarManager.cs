using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SugarManager : MonoBehaviour {

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
