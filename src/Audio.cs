using UnityEngine;

public class Audio : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Plays whatever clip the attached AudioSource holds once the object starts; needs an
        // AudioSource on the same object.
        GetComponent<AudioSource>().Play();
    }
    // Update is called once per frame
    void Update()
    {
    }
}
