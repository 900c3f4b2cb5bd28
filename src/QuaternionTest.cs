using UnityEngine;

public class QuaternionTest : MonoBehaviour
{
    public Transform target1;
    public Transform target2;
    public Transform target3;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Quaternion rot1 = target1.rotation;
        Quaternion rot2 = target2.rotation;

        Quaternion diff = Math.QuaternionDifference(rot1, rot2);

        target3.rotation = rot1 * diff;
    }
}
