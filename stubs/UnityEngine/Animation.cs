// Stand-in of Unity's Animator and Animation for the headless build: they keep what is set; nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>The triggers set, oldest first, for tests to read.</summary>
        [System.NonSerialized] public readonly List<string> triggers = new();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Animation : Behaviour { }
}
