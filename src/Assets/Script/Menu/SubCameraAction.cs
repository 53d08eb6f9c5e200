using UnityEngine;
using System.Collections;

public class SubCameraAction : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("SubCameraSequence");
    }


    IEnumerator SubCameraSequence()
    {
        // skip first call
        yield return null;

        // first call
        GetComponent<Camera>().enabled = true;

        // next frame for to be ready
        yield return null;

        // second call
        GetComponent<Camera>().enabled = false;

        // third call
        yield return null;

        // destroy self
        Destroy(gameObject);
    }

}
