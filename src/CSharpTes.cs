/*
 * Unity component whose Start is empty, so attaching it does nothing.
 */
using UnityEngine;

public class CSharpTes : MonoBehaviour
{
    void Start()
    {
    }
}
