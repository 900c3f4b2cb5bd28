/*
 * The queue is static, so every thread and every instance share it; each instance's Update drains
 * it on the main thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 把其他线程的回调交给主线程执行：任何线程都可以加入队列，Update时在主线程依次执行
/// </summary>
public class UFThreadLoom : MonoBehaviour
{
    private static readonly Queue<Action> actions = new Queue<Action>();

    /// <summary>
    /// 加入一个在主线程执行的操作（线程安全）
    /// </summary>
    public static void QueueOnMainThread(Action action)
    {
        lock (actions)
        {
            actions.Enqueue(action);
        }
    }

    private void Update()
    {
        while (true)
        {
            Action action;
            // The lock is released before the action runs, so an action can queue more work, which
            // this loop then runs too.
            lock (actions)
            {
                if (actions.Count == 0)
                    return;
                action = actions.Dequeue();
            }
            //出错的操作已经出队，剩下的下一帧继续执行
            action();
        }
    }
} // class UFThreadLoom
