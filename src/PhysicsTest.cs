/*
 * Unity component with empty Start and Update, so it has no effect.
 */
using UnityEngine;

public class PhysicsTest : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {

    }
}
