using UnityEngine;

public class TestLog : MonoBehaviour {

    public string msg;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Writes the inspector-set msg to the Unity console.
    /// </summary>
    public void Log()
    {
        Debug.Log(msg);
    }
}
