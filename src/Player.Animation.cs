/*
 * Switches the player's sprint presentation on and off. PlaySprint enables the IK object and the
 * animator, fires the Sprint trigger and shows the sprint particles. StopAniamtion disables them
 * and writes each RecoveryObject's saved local position and rotation back to its transform. Awake
 * registers the component with GameManager.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    [Header("IK控制器")]
    [SerializeField] private GameObject ik;
    [Header("动画状态机")]
    [SerializeField] private Animator animator;
    [Header("冲刺粒子特效")]
    [SerializeField] private GameObject[] effect;
    [Header("位置复原物体")]
    [SerializeField] private RecoveryObject[] recovery;

    protected virtual void Awake()
    {
        GameManager.instance.playerAnimation = this;
    }

    public void PlaySprint()
    {
        ik.SetActive(true);
        animator.enabled = true;
        animator.SetTrigger("Sprint");
        foreach (var eff in effect)
        {
            eff.SetActive(true);
        }
    }

    public void StopAniamtion()
    {
        ik.SetActive(false);
        animator.enabled = false;
        // The animator is already disabled at this point, so it no longer drives these transforms
        // when the saved pose is restored.
        foreach (var eff in recovery)
        {
            eff.Recovery();
        }
        foreach (var eff in effect)
        {
            eff.SetActive(false);
        }
    }

    [System.Serializable]
    protected class RecoveryObject
    {
        public Transform target;
        public Vector3 position;
        public Vector3 eulerAngles;

        public RecoveryObject() { }

        public RecoveryObject(Transform target, Vector3 position, Vector3 eulerAngles)
        {
            this.target = target;
            this.position = position;
            this.eulerAngles = eulerAngles;
        }

        public void Recovery()
        {
            target.localPosition = position;
            target.localEulerAngles = eulerAngles;
        }
    }
} // class PlayerAnimation
