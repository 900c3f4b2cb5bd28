/*
 * While enabled, records the object's world matrix every interval-th frame; each Update first ages
 * every record by the frame time, fading its alpha from 1 to 0 over lifeTime and dropping it once
 * expired, and OnDisable empties the list and restarts the count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 残影：启用时每隔几帧记录一次物体的变换，残影随时间变淡，到时间后移除（不做渲染）
/// </summary>
public class AboutVFXGhostTrail : MonoBehaviour
{
    [Header("每隔几帧记录一次残影")]
    public int interval = 3;
    [Header("残影存在的时间")]
    public float lifeTime = 0.3f;

    private List<AboutVFXGhostItem> items = new List<AboutVFXGhostItem>();
    private int frame;

    private void Update()
    {
        for (int i = items.Count - 1; i >= 0; i--)
        {
            var item = items[i];
            item.Age += Time.deltaTime;
            item.FadeLerp = Mathf.Clamp01(item.Age / lifeTime);
            item.Alpha = 1 - item.FadeLerp;
            if (item.Age >= lifeTime)
                items.RemoveAt(i);
        }

        if (++frame % interval == 0)
            items.Add(new AboutVFXGhostItem(null, transform.localToWorldMatrix, null));
    }

    private void OnDisable()
    {
        items.Clear();
        frame = 0;
    }
} // class AboutVFXGhostTrail
