using UnityEngine;

/// <summary>
/// Holds no behaviour of its own; both callbacks are empty.
/// </summary>
public class DragObjectWithDoors : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	    
	}

    // Update is called once per frame
    void Update()
    {
	    
	}
}
