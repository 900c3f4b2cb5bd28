/*
 * Runs actions after a delay measured in real time. A lazily created singleton component keeps
 * pending events in a linked list sorted by due time. Each frame, Update runs and removes every
 * event at the front of the list that has come due.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DelayUtility : MonoBehaviour
{
    public static DelayUtility instance
    {
        get
        {
            if (_instance == null)
            {
                // The first access creates a new GameObject that carries the component.
                _instance = new GameObject("DelayUtility").AddComponent<DelayUtility>();
            }
            return _instance;
        }
    }
    private static DelayUtility _instance;

    private LinkedList<DelayEvent> timer = new LinkedList<DelayEvent>();

    private class DelayEvent
    {
        public float time;
        public Action delayEvent;

        public DelayEvent(float time ,Action delayEvent)
        {
            this.time = time;
            this.delayEvent = delayEvent;
        }
    }

    private void Update()
    {
        // Because the list is sorted, the loop can stop at the first event that is not yet due.
        // Several due events may all run in the same frame.
        while (timer.Count > 0 && timer.First.Value.time <= Time.realtimeSinceStartup)
        {
            timer.First.Value.delayEvent();
            timer.RemoveFirst();
        }
    }

    public void AddListener(float delayTime, Action delayEvent)
    {
        // realtimeSinceStartup ignores Time.timeScale, so delays still run out while the game is
        // paused.
        float t = Time.realtimeSinceStartup + delayTime;

        LinkedListNode<DelayEvent> node = new LinkedListNode<DelayEvent>(new DelayEvent(t, delayEvent));


         //若当前链表为空，直接插入
         if (timer.Count == 0)
        {
            timer.AddLast(node);
        }
        else
        {
           //遍历当前链表，按顺序插入节点
            LinkedListNode<DelayEvent> currNode = timer.First;
            for (int i = 0; i < timer.Count; i++)
            {
                // The walk stops at the first node strictly later than t, so equal times run in
                // the order they were added. Example: with times 1, 2, 2, 3, a new 2 goes before
                // 3.
                if (currNode.Value.time > t)
                {
                    break;
                }
                currNode = currNode.Next;
            }

            // A null node means no existing event is later, so the new one goes at the end.
            if (currNode == null)
            {

                timer.AddLast(node);
            }
            else
            {

                timer.AddBefore(currNode, node);
            }
        }
    }
}
