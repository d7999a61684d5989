/*
 * Passes a UI edit on to subscribers with this object's transform. When there are no subscribers,
 * it does nothing.
 */
using System;
using UnityEngine;

namespace Voxel_World_Gen
{
    public class UIEvent : MonoBehaviour
    {
        public Action<Transform> editHappend;

        public void Edit()
        {
            editHappend?.Invoke(transform);
        }
    }
}
