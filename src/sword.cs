using UnityEngine;

public class sword : MonoBehaviour {
    GameObject parent;
    // Use this for initialization
    void Start () {
        parent = transform.parent.gameObject;
    }
	
    // Update is called once per frame
    void Update () {
	
    }

    /// <summary>
    /// Passes the blade's collisions on to the parent character so its attack target is updated.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll) {
        Debug.Log("HITTT");
        parent.SendMessage("OnCollisionEnter2D", coll);
    }

    void OnCollisionExit2D(Collision2D coll) {
        parent.SendMessage("OnCollisionExit2D", coll);
    }
}
