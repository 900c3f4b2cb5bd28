/*
 * Holds aspect-to-scale pairs set in the Inspector and looks up the scale for an exact aspect.
 */
using System.Linq;
using UnityEngine;

public class UIMatchElement : MonoBehaviour
{
    [System.Serializable]
    class MatchItem
    {
        public float aspect;
        public float scale;

        public MatchItem(float aspect, float scale)
        {
            this.aspect = aspect;
            this.scale = scale;
        }
    }

    [SerializeField]
    private MatchItem[] matchItems;

    public float GetScale(float aspect)
    {
        // Uses exact float equality. SingleOrDefault throws if two entries share an aspect, and -1
        // is returned when none match.
        MatchItem item = matchItems.SingleOrDefault((mi) => mi.aspect == aspect);
        if (item != null)
        {
            return item.scale;
        }
        else
        {
            return -1;
        }
    }
}
