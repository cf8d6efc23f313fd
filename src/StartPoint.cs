using UnityEngine;

public class StartPoint : MonoBehaviour {

    public static StartPoint self = null;

    void Awake()
    {
        self = this;
    }

	// Use this for initialization
	void Start ()
    {
        self = this;
        this.GetComponent<MeshRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
