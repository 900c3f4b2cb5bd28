/*
 * A MonoBehaviour whose Start and Update are empty, so attaching it adds no runtime behaviour.
 */
using UnityEngine;

public class BackgroundTreeShape : MonoBehaviour
{
    void Start()
    {
    }


    void Update()
    {
    }
}
