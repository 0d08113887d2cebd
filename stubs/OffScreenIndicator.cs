// Stand-in for Greyman's off-screen indicator asset (not its code): keeps the tracked targets; draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Greyman
{
    public class OffScreenIndicator : MonoBehaviour
    {
        public static OffScreenIndicator instance;
        public readonly List<Transform> targets = new List<Transform>();

        void Awake()
        {
            instance = this;
        }

        public void AddIndicator(Transform target, int indicatorID)
        {
            if (!targets.Contains(target))
                targets.Add(target);
        }

        public void RemoveIndicator(Transform target)
        {
            targets.Remove(target);
        }
    }
}
